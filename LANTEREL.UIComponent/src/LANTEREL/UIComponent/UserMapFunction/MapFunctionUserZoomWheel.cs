using System;
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Topology;

namespace LANTEREL.UIComponent.UserMapFunction
{
    /// <summary>
    /// 마우스 휠 확대·축소. 커서 아래의 지점이 화면에서 제자리에 남도록 범위를 줄이거나 늘린다.
    /// 휠 한 칸(120)마다 위로 굴리면 1.25배 확대, 아래로 굴리면 1.25배 축소한다.
    /// AlwaysOn 이므로 다른 도구가 켜지거나 FunctionMode 가 바뀌어도 꺼지지 않는다.
    /// </summary>
    public class MapFunctionUserZoomWheel : MapFunction
    {
        private const double CONST_ZOOM_STEP = 0.8;

        public MapFunctionUserZoomWheel(Map map)
            : base(map)
        {
            YieldStyle = YieldStyles.Scroll | YieldStyles.AlwaysOn;
        }

        protected override void OnMouseWheel(GeoMouseArgs e)
        {
            if (e.Delta != 0 && !Map.IsBusy)
            {
                Extent view = Map.ViewExtents;
                Coordinate center = e.GeographicLocation;
                double factor = Math.Pow(CONST_ZOOM_STEP, e.Delta / 120.0);
                Map.ViewExtents = new Extent(center.X - (center.X - view.MinX) * factor, center.Y - (center.Y - view.MinY) * factor,
                                             center.X + (view.MaxX - center.X) * factor, center.Y + (view.MaxY - center.Y) * factor);
            }
            base.OnMouseWheel(e);
        }
    }
}
