/*
 * Builds each list row's ProjectionInfo on demand from m_systems. The constructor lists the rows
 * in array order, so a list index is also a row index; OK or a double-click turns that row into a
 * ProjectionInfo, raises OnApplySelectedProjection and closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Projections;
using LANTEREL.UIComponent.Properties;

namespace LANTEREL.UIComponent.Controls
{
    /// <summary>
    /// 좌표계 파일(.prj)이 없는 Shape 파일에 쓸 좌표계를 고르는 창. 국내 수치지형도에 쓰이는 좌표계 몇 가지와
    /// WGS84 를 보여주고, 확인을 누르면 고른 좌표계로 OnApplySelectedProjection 을 올린 뒤 OK 로 닫는다.
    /// </summary>
    public class frmProjection : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public delegate void ProjectionEventHandler(ProjectionInfo projectionInfo);
        public event ProjectionEventHandler OnApplySelectedProjection;

        /// <summary>
        /// 횡메르카토르 WKT 틀: {0} 이름, {1} GEOGCS, {2} 원점 위도, {3} 중앙 경선, {4} 축척계수, {5} 가산 동거리, {6} 가산 북거리.
        /// </summary>
        private const string CONST_TM_WKT = "PROJCS[\"{0}\",{1},PROJECTION[\"Transverse_Mercator\"],PARAMETER[\"latitude_of_origin\",{2}],PARAMETER[\"central_meridian\",{3}],PARAMETER[\"scale_factor\",{4}],PARAMETER[\"false_easting\",{5}],PARAMETER[\"false_northing\",{6}],UNIT[\"metre\",1]]";
        /// <summary>
        /// Geographic part shared by the five Korea 2000 rows, inserted as {1} of the template.
        /// </summary>
        private const string CONST_GCS_KOREA2000 = "GEOGCS[\"Korea 2000\",DATUM[\"Geocentric_datum_of_Korea\",SPHEROID[\"GRS 1980\",6378137,298.257222101],TOWGS84[0,0,0,0,0,0,0]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]";
        /// <summary>
        /// Geographic part of the Korean 1985 row, whose TOWGS84 shift is non-zero, unlike Korea
        /// 2000.
        /// </summary>
        private const string CONST_GCS_KOREA1985 = "GEOGCS[\"Korean 1985\",DATUM[\"Korean_Datum_1985\",SPHEROID[\"Bessel 1841\",6377397.155,299.1528128],TOWGS84[-115.8,474.99,674.11,1.16,-2.31,-1.63,6.43]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]";

        /// <summary>
        /// 목록에 보일 이름과 그 좌표계. 마지막 WGS84 는 DotSpatial 의 정의를 쓴다.
        /// </summary>
        private static readonly object[][] m_systems =
        {
            new object[] { "Korea 2000 / Unified CS (EPSG:5179)", CONST_GCS_KOREA2000, 38, 127.5, 0.9996, 1000000, 2000000 },
            new object[] { "Korea 2000 / West Belt 2010 (EPSG:5185)", CONST_GCS_KOREA2000, 38, 125, 1, 200000, 600000 },
            new object[] { "Korea 2000 / Central Belt 2010 (EPSG:5186)", CONST_GCS_KOREA2000, 38, 127, 1, 200000, 600000 },
            new object[] { "Korea 2000 / East Belt 2010 (EPSG:5187)", CONST_GCS_KOREA2000, 38, 129, 1, 200000, 600000 },
            new object[] { "Korea 2000 / East Sea Belt 2010 (EPSG:5188)", CONST_GCS_KOREA2000, 38, 131, 1, 200000, 600000 },
            new object[] { "Korean 1985 / Modified Central Belt (EPSG:2097)", CONST_GCS_KOREA1985, 38, 127.0028902777778, 1, 200000, 500000 },
            new object[] { "WGS 84 (EPSG:4326)" },
        };

        private IContainer components = null;
        private Label label1;
        private ListBox lstProjection;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// map 은 좌표계를 받을 지도이다. 지도와 레이어에 적용하는 일은 OnApplySelectedProjection 을 받는 쪽이 한다.
        /// </summary>
        public frmProjection(Map map)
        {
            InitializeComponent();
            this.Icon = Resources.LANTEREL32I;
            foreach (object[] system in m_systems)
            {
                // Only element 0, the display name, is listed; GetProjection later reads the full
                // row at the same index.
                lstProjection.Items.Add(system[0]);
            }
            // The first row starts selected so OK has a row to read even if the user picks
            // nothing.
            lstProjection.SelectedIndex = 0;
        }

        /// <summary>
        /// 목록의 index 번째 좌표계.
        /// </summary>
        private static ProjectionInfo GetProjection(int index)
        {
            object[] system = m_systems[index];
            // A one-element row carries only its name and maps to DotSpatial's predefined WGS
            // 1984.
            if (system.Length == 1) return KnownCoordinateSystems.Geographic.World.WGS1984;
            // The row array itself becomes the format arguments, so elements 0 to 6 fill {0} to
            // {6}; the West Belt row gives latitude_of_origin 38, central_meridian 125,
            // scale_factor 1, false_easting 200000, false_northing 600000. InvariantCulture keeps
            // 127.5 from turning into 127,5 under a comma-decimal culture.
            return ProjectionInfo.FromEsriString(string.Format(CultureInfo.InvariantCulture, CONST_TM_WKT, system));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // A selected index of -1 makes the array lookup throw, which lands in the catch
                // below.
                ProjectionInfo projectionInfo = GetProjection(lstProjection.SelectedIndex);
                if (OnApplySelectedProjection != null)
                {
                    // Subscribers run before the dialog closes; an exception from them also
                    // reaches the catch and leaves the dialog open with a warning.
                    OnApplySelectedProjection(projectionInfo);
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
                MessageBox.Show("좌표계를 적용할 수 없습니다.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Double-clicking an entry runs the same handler as OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.lstProjection = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(400, 30);
            this.label1.Text = "좌표계 파일(.prj)이 없습니다. 데이터의 좌표계를 선택하세요.";
            // 
            // lstProjection
            // 
            this.lstProjection.Location = new Point(12, 42);
            this.lstProjection.Name = "lstProjection";
            this.lstProjection.Size = new Size(400, 124);
            this.lstProjection.TabIndex = 0;
            this.lstProjection.DoubleClick += new EventHandler(this.btnOK_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(236, 176);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 32);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "확인";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(327, 176);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 32);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmProjection
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(424, 220);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lstProjection);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProjection";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "좌표계 선택";
            this.ResumeLayout(false);
        }
    }
}
