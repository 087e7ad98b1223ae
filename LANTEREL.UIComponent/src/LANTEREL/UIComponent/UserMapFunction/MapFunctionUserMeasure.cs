/*
 * Measures length or area from clicked map points. Left presses append to m_points, mouse moves
 * track a provisional cursor point, and CurrentPoints merges the two for both ShowResult and the
 * Paint handler, so label and red line agree. A right press or double-click finishes; the next
 * left press starts over.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Topology;
using Point = System.Drawing.Point;

namespace LANTEREL.UIComponent.UserMapFunction
{
    /// <summary>
    /// 길이측정·면적측정 도구의 지도 기능. 왼쪽 클릭마다 점을 더하고, 커서까지의 선을 따라 값을 바로 보여준다.
    /// 더블클릭이나 오른쪽 클릭으로 측정을 끝내며, 그다음 왼쪽 클릭은 새 측정을 시작한다.
    /// 길이는 꺾은선 길이의 합, 면적은 점들을 닫은 다각형의 면적이고, 단위는 지도 좌표 단위이다.
    /// 결과는 작은 창(길이측정/면적측정)에 보이고, 측정선은 지도 위에 그린다.
    /// </summary>
    public class MapFunctionUserMeasure : MapFunction
    {
        private readonly bool m_isArea;
        private readonly List<Coordinate> m_points = new List<Coordinate>();
        private Coordinate m_cursor;
        private bool m_isFinished;
        private Form m_window;
        private Label m_resultLabel;

        public MapFunctionUserMeasure(IMap map, bool isArea)
            : base(map)
        {
            m_isArea = isArea;
            YieldStyle = YieldStyles.LeftButton | YieldStyles.RightButton;
            Control mapControl = map as Control;
            // Subscribed for the object's lifetime, so the handler checks Enabled itself to draw
            // nothing while the function is inactive.
            if (mapControl != null) mapControl.Paint += MapControl_Paint;
        }

        protected override void OnMouseDown(GeoMouseArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A finished measurement stays on screen until the next left press, which discards
                // it and starts a new one with this point.
                if (m_isFinished)
                {
                    m_points.Clear();
                    m_isFinished = false;
                }
                m_points.Add(e.GeographicLocation);
                ShowResult();
            }
            else if (e.Button == MouseButtons.Right)
            {
                Finish();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(GeoMouseArgs e)
        {
            // Cursor tracking starts only after the first point and stops once finished, so the
            // preview segment never appears otherwise.
            if (m_points.Count > 0 && !m_isFinished)
            {
                m_cursor = e.GeographicLocation;
                ShowResult();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDoubleClick(GeoMouseArgs e)
        {
            Finish();
            base.OnMouseDoubleClick(e);
        }

        protected override void OnDeactivate()
        {
            // Clearing the state and invalidating makes the next paint draw nothing, so no
            // leftover line stays when another tool is chosen.
            m_points.Clear();
            m_cursor = null;
            m_isFinished = false;
            Map.Invalidate();
            base.OnDeactivate();
        }

        private void Finish()
        {
            m_isFinished = true;
            m_cursor = null;
            ShowResult();
        }

        /// <summary>
        /// 찍은 점들, 측정 중이면 커서 위치까지 더한 점들.
        /// </summary>
        private List<Coordinate> CurrentPoints()
        {
            List<Coordinate> points = new List<Coordinate>(m_points);
            if (m_cursor != null && !m_isFinished) points.Add(m_cursor);
            return points;
        }

        private static double Length(IList<Coordinate> points)
        {
            double length = 0;
            // Sums segment lengths: (0,0),(3,4),(3,8) gives 5 + 4 = 9; fewer than two points gives
            // 0.
            for (int i = 1; i < points.Count; i++)
            {
                double dx = points[i].X - points[i - 1].X;
                double dy = points[i].Y - points[i - 1].Y;
                length += Math.Sqrt(dx * dx + dy * dy);
            }
            return length;
        }

        /// <summary>
        /// 신발끈 공식: 마지막 점과 첫 점을 이어 닫은 다각형의 면적. 점이 셋 미만이면 0.
        /// </summary>
        private static double Area(IList<Coordinate> points)
        {
            double twice = 0;
            // The modulo pairs the last point with the first to close the ring: (0,0),(4,0),(4,3)
            // gives terms 0, 12, 0, so area 6. With two points the terms cancel to 0.
            for (int i = 0; i < points.Count; i++)
            {
                Coordinate a = points[i];
                Coordinate b = points[(i + 1) % points.Count];
                twice += a.X * b.Y - b.X * a.Y;
            }
            return Math.Abs(twice) / 2;
        }

        private void ShowResult()
        {
            // The window is rebuilt if it was never made or the user closed and thereby disposed
            // it.
            if (m_window == null || m_window.IsDisposed)
            {
                m_resultLabel = new Label();
                m_resultLabel.Dock = DockStyle.Fill;
                m_resultLabel.TextAlign = ContentAlignment.MiddleCenter;
                m_window = new Form();
                m_window.Text = m_isArea ? "면적측정" : "길이측정";
                m_window.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                m_window.ShowInTaskbar = false;
                m_window.Size = new Size(260, 90);
                m_window.Controls.Add(m_resultLabel);
                Control mapControl = Map as Control;
                if (mapControl != null) m_window.Owner = mapControl.FindForm();
            }

            List<Coordinate> points = CurrentPoints();
            string unit = (Map.Projection != null && Map.Projection.Unit != null) ? Map.Projection.Unit.Name : "지도 단위";
            m_resultLabel.Text = m_isArea
                ? string.Format("면적: {0:N3} (제곱 {1})", Area(points), unit)
                : string.Format("길이: {0:N3} ({1})", Length(points), unit);
            if (!m_window.Visible) m_window.Show();
            Map.Invalidate();
        }

        private void MapControl_Paint(object sender, PaintEventArgs e)
        {
            if (!Enabled) return;
            // Converts on every paint so the line follows pans and zooms; under two pixels there
            // is nothing to draw.
            Point[] pixels = CurrentPoints().Select(x => Map.ProjToPixel(x)).ToArray();
            if (pixels.Length < 2) return;
            using (Pen pen = new Pen(Color.Red, 2))
            {
                // A closed polygon needs three points; area mode with two points draws a single
                // segment.
                if (m_isArea && pixels.Length > 2) e.Graphics.DrawPolygon(pen, pixels);
                else e.Graphics.DrawLines(pen, pixels);
            }
        }
    }
}
