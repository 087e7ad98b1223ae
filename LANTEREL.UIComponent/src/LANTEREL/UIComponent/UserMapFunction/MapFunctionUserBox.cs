using System.Drawing;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Topology;
using Point = System.Drawing.Point;

namespace LANTEREL.UIComponent.UserMapFunction
{
    /// <summary>
    /// 왼쪽 버튼으로 끌어 사각형을 그리거나 한 번 누르는 지도 기능의 공통 부분(확대·축소, 선택, 정보조회).
    /// 끄는 동안 화면에 점선 틀을 그리고, 버튼을 놓으면 그 사각형을 지도 좌표 범위로 넘긴다.
    /// 3 픽셀 이하로 움직였으면 클릭으로 보고, 누른 점 둘레 ±3 픽셀의 범위를 넘긴다.
    /// </summary>
    public abstract class MapFunctionUserBox : MapFunction
    {
        private const int CONST_CLICK_TOLERANCE = 3;
        private Point m_startPoint;
        private Rectangle m_frame = Rectangle.Empty;
        private bool m_isDragging;

        protected MapFunctionUserBox(IMap map)
            : base(map)
        {
            YieldStyle = YieldStyles.LeftButton | YieldStyles.RightButton;
        }

        protected override void OnMouseDown(GeoMouseArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_startPoint = e.Location;
                m_isDragging = true;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(GeoMouseArgs e)
        {
            if (m_isDragging) DrawFrame(BoxOf(m_startPoint, e.Location));
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(GeoMouseArgs e)
        {
            if (m_isDragging && e.Button == MouseButtons.Left)
            {
                m_isDragging = false;
                DrawFrame(Rectangle.Empty);

                Rectangle box = BoxOf(m_startPoint, e.Location);
                bool isClick = box.Width <= CONST_CLICK_TOLERANCE && box.Height <= CONST_CLICK_TOLERANCE;
                if (isClick)
                {
                    box = new Rectangle(e.X - CONST_CLICK_TOLERANCE, e.Y - CONST_CLICK_TOLERANCE, 2 * CONST_CLICK_TOLERANCE, 2 * CONST_CLICK_TOLERANCE);
                }
                // 화면의 아래쪽이 지도의 남쪽이므로 왼쪽 아래와 오른쪽 위 모서리를 변환한다.
                Coordinate lowerLeft = Map.PixelToProj(new Point(box.Left, box.Bottom));
                Coordinate upperRight = Map.PixelToProj(new Point(box.Right, box.Top));
                OnBox(new Envelope(lowerLeft.X, upperRight.X, lowerLeft.Y, upperRight.Y), e, isClick);
            }
            base.OnMouseUp(e);
        }

        protected override void OnDeactivate()
        {
            m_isDragging = false;
            DrawFrame(Rectangle.Empty);
            base.OnDeactivate();
        }

        /// <summary>
        /// 놓은 사각형(지도 좌표)을 처리한다. isClick 이면 누른 점 둘레의 작은 범위이다.
        /// </summary>
        protected abstract void OnBox(IEnvelope box, GeoMouseArgs e, bool isClick);

        private static Rectangle BoxOf(Point a, Point b)
        {
            return Rectangle.FromLTRB(System.Math.Min(a.X, b.X), System.Math.Min(a.Y, b.Y), System.Math.Max(a.X, b.X), System.Math.Max(a.Y, b.Y));
        }

        /// <summary>
        /// 반전(XOR) 틀이라 같은 틀을 다시 그리면 지워진다: 앞의 틀을 지우고 새 틀을 그린다.
        /// </summary>
        private void DrawFrame(Rectangle frame)
        {
            Control mapControl = Map as Control;
            if (mapControl == null) return;
            if (!m_frame.IsEmpty) ControlPaint.DrawReversibleFrame(mapControl.RectangleToScreen(m_frame), Color.Black, FrameStyle.Dashed);
            m_frame = frame;
            if (!m_frame.IsEmpty) ControlPaint.DrawReversibleFrame(mapControl.RectangleToScreen(m_frame), Color.Black, FrameStyle.Dashed);
        }
    }
}
