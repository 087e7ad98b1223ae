using System;
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Topology;

namespace LANTEREL.UIComponent.UserMapFunction
{
    /// <summary>
    /// 확대·축소 도구의 지도 기능. 클릭하면 누른 점을 가운데로 두 배 확대(축소)한다.
    /// 끌면 확대는 그린 사각형이 화면을 채우게, 축소는 지금 화면이 그린 사각형 크기로 줄어들게 한다.
    /// </summary>
    public class MapFunctionUserZoom : MapFunctionUserBox
    {
        private readonly bool m_isZoomIn;

        public MapFunctionUserZoom(IMap map, bool isZoomIn)
            : base(map)
        {
            m_isZoomIn = isZoomIn;
        }

        protected override void OnBox(IEnvelope box, GeoMouseArgs e, bool isClick)
        {
            Extent view = Map.ViewExtents;
            double factor = 0.5;
            double centerX = e.GeographicLocation.X;
            double centerY = e.GeographicLocation.Y;
            if (!isClick)
            {
                // 사각형의 가로·세로 중 화면에 비해 더 큰 쪽에 맞추므로 사각형 전체가 화면에 들어온다.
                factor = Math.Max(box.Width / view.Width, box.Height / view.Height);
                centerX = (box.Minimum.X + box.Maximum.X) / 2;
                centerY = (box.Minimum.Y + box.Maximum.Y) / 2;
            }
            if (!m_isZoomIn) factor = 1 / factor;

            double halfWidth = view.Width * factor / 2;
            double halfHeight = view.Height * factor / 2;
            Map.ViewExtents = new Extent(centerX - halfWidth, centerY - halfHeight, centerX + halfWidth, centerY + halfHeight);
        }
    }
}
