using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Topology;

namespace LANTEREL.UIComponent.UserMapFunction
{
    /// <summary>
    /// 이동 도구의 지도 기능. 왼쪽 버튼으로 누른 지점이 놓은 지점으로 오도록 화면을 옮긴다.
    /// 범위는 버튼을 놓을 때 한 번만 바꾸므로 범위 기록(이전/다음 영역)에는 이동 한 번이 한 단계이다.
    /// </summary>
    public class MapFunctionUserPan : MapFunction
    {
        private Coordinate m_startLocation;

        public MapFunctionUserPan(IMap map)
            : base(map)
        {
            YieldStyle = YieldStyles.LeftButton | YieldStyles.RightButton;
        }

        protected override void OnMouseDown(GeoMouseArgs e)
        {
            if (e.Button == MouseButtons.Left) m_startLocation = e.GeographicLocation;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(GeoMouseArgs e)
        {
            if (m_startLocation != null && e.Button == MouseButtons.Left)
            {
                double dx = e.GeographicLocation.X - m_startLocation.X;
                double dy = e.GeographicLocation.Y - m_startLocation.Y;
                m_startLocation = null;
                if (dx != 0 || dy != 0)
                {
                    Extent view = Map.ViewExtents;
                    Map.ViewExtents = new Extent(view.MinX - dx, view.MinY - dy, view.MaxX - dx, view.MaxY - dy);
                }
            }
            base.OnMouseUp(e);
        }

        protected override void OnDeactivate()
        {
            m_startLocation = null;
            base.OnDeactivate();
        }
    }
}
