/*
 * Shows attributes of features under a click or dragged box. MapFunctionUserBox supplies the
 * map-coordinate envelope; OnBox queries every visible feature layer with it and refills a
 * two-column list in a small owned window, which CreateWindow builds lazily and later calls reuse.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Symbology;
using DotSpatial.Topology;

namespace LANTEREL.UIComponent.UserMapFunction
{
    /// <summary>
    /// 정보간략조회 도구의 지도 기능. 클릭한 점 둘레(또는 그린 사각형)에 걸친, 보이는 레이어의 객체마다
    /// 레이어 이름 줄과 필드별 "이름 / 값" 줄을 작은 창(정보간략조회)에 보여준다. 창은 한 번 만들어 다시 쓴다.
    /// </summary>
    public class MapFunctionUserIdentify : MapFunctionUserBox
    {
        private Form m_window;
        private ListView m_listView;

        public MapFunctionUserIdentify(IMap map)
            : base(map)
        {
        }

        protected override void OnBox(IEnvelope box, GeoMouseArgs e, bool isClick)
        {
            // Rebuilt when never created, or after the user closed and so disposed the window.
            if (m_window == null || m_window.IsDisposed) CreateWindow();

            // BeginUpdate defers redrawing while many rows are added; the EndUpdate below must
            // pair with it.
            m_listView.BeginUpdate();
            m_listView.Items.Clear();
            Extent region = new Extent(box);
            foreach (IFeatureLayer layer in Map.GetFeatureLayers())
            {
                if (!layer.IsVisible) continue;
                foreach (IFeature feature in layer.DataSet.Select(region))
                {
                    // Each feature starts with a bold row of layer legend text and record number,
                    // followed by one row per attribute column.
                    ListViewItem title = m_listView.Items.Add(layer.LegendText);
                    title.Font = new Font(m_listView.Font, FontStyle.Bold);
                    title.SubItems.Add(string.Format("#{0}", feature.RecordNumber));
                    foreach (DataColumn column in feature.DataRow.Table.Columns)
                    {
                        m_listView.Items.Add(column.ColumnName).SubItems.Add(Convert.ToString(feature.DataRow[column]));
                    }
                }
            }
            // With no hits the list still shows one row saying nothing was found rather than
            // staying blank.
            if (m_listView.Items.Count == 0) m_listView.Items.Add("선택된 객체가 없습니다.");
            m_listView.EndUpdate();

            if (!m_window.Visible) m_window.Show();
        }

        private void CreateWindow()
        {
            m_listView = new ListView();
            m_listView.Dock = DockStyle.Fill;
            m_listView.View = View.Details;
            m_listView.FullRowSelect = true;
            m_listView.Columns.Add("항목", 120);
            m_listView.Columns.Add("값", 160);

            m_window = new Form();
            m_window.Text = "정보간략조회";
            m_window.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            m_window.ShowInTaskbar = false;
            m_window.StartPosition = FormStartPosition.CenterParent;
            m_window.Size = new Size(300, 360);
            m_window.Controls.Add(m_listView);
            Control mapControl = Map as Control;
            // Owning the window by the map's form keeps it above that form and closes it with the
            // form.
            if (mapControl != null) m_window.Owner = mapControl.FindForm();
        }
    }
}
