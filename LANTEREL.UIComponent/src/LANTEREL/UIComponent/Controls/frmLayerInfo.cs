/*
 * Shows a read-only summary of one map layer: its name, alias, source file, geometry type, feature
 * count, extent corners and projection. The constructor stores the layer, and the Load handler
 * reads it and fills the text boxes, so the layer must be given before the form is shown. If
 * anything fails while the boxes are filled, the error is logged and the remaining boxes stay
 * empty.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Symbology;
using ZALRATIA.Core.LegendSchema.IUSchema;
using LANTEREL.UIComponent.Properties;
using System.Diagnostics;

namespace LANTEREL.UIComponent.Controls
{
    public class frmLayerInfo : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private MapLayer m_MapLayer;

        private IContainer components = null;
        private GroupBox groupBox1;
        private TextBox txtSource;
        private Label label2;
        private TextBox txtLayerName;
        private Label label1;
        private GroupBox groupBox2;
        private TextBox txtProjName;
        private Label label4;
        private TextBox txtData;
        private Button btnCancel;
        private TextBox txtUpperRight;
        private Label label3;
        private TextBox txtUpperLeft;
        private TextBox txtBottomRight;
        private TextBox txtBottomLeft;
        private TextBox txtFeatureCount;
        private Label label6;
        private TextBox txtGeometryType;
        private Label label5;
        private TextBox txtLayerAliasName;
        private Label label7;

        /// <summary>
        /// Passes null, so Load's first read of the layer throws, is logged, and the dialog opens
        /// with its boxes empty.
        /// </summary>
        public frmLayerInfo()
            : this(null)
        {
        }
        public frmLayerInfo(MapLayer maplayer)
        {
            InitializeComponent();
            this.Icon = Resources.LANTEREL32I;
            this.m_MapLayer = maplayer;
        }

        private void frmLayerInfo_Load(object sender, EventArgs e)
        {
            try
            {
                // The chained assignment makes all eleven boxes read-only before they are filled.
                txtLayerName.ReadOnly = txtSource.ReadOnly = txtLayerAliasName.ReadOnly = txtGeometryType.ReadOnly = txtFeatureCount.ReadOnly
                                      = txtUpperLeft.ReadOnly = txtUpperRight.ReadOnly = txtBottomLeft.ReadOnly = txtBottomRight.ReadOnly = txtProjName.ReadOnly = txtData.ReadOnly = true;

                txtLayerName.Text = m_MapLayer.LayerName;
                txtLayerAliasName.Text = m_MapLayer.LayerAliasName;
                txtSource.Text = m_MapLayer.GetFeatureLayer.DataSet.Filename;
                txtGeometryType.Text = m_MapLayer.GeometryType.ToString();
                // The n0 format adds group separators and drops decimals, so 12345 rows show as
                // "12,345" under a comma-grouping culture.
                txtFeatureCount.Text = string.Format("{0:n0}", m_MapLayer.GetFeatureLayer.DataSet.NumRows());

                DotSpatial.Data.IExtent ext = m_MapLayer.Layer.Extent;
                // Each corner pairs one X bound with one Y bound, with Y growing upward; an extent
                // of X 100..200 and Y 50..80 gives an upper left of "X=100, Y=80".
                txtUpperLeft.Text = string.Format("X={0}, Y={1}", ext.MinX, ext.MaxY);
                txtUpperRight.Text = string.Format("X={0}, Y={1}", ext.MaxX, ext.MaxY);
                txtBottomLeft.Text = string.Format("X={0}, Y={1}", ext.MinX, ext.MinY);
                txtBottomRight.Text = string.Format("X={0}, Y={1}", ext.MaxX, ext.MinY);

                DotSpatial.Projections.ProjectionInfo proj = m_MapLayer.Layer.Projection;
                txtProjName.Text = proj.Name;
                // The Proj4 text can be long, which is why it goes into the multiline box.
                txtData.Text = proj.ToProj4String();
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
                Debug.Print(ex.StackTrace);
                log.Error(ex.TargetSite.Name, ex);
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The button also carries DialogResult.Cancel, so ShowDialog returns Cancel when it is
            // used.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.txtFeatureCount = new TextBox();
            this.label6 = new Label();
            this.txtGeometryType = new TextBox();
            this.label5 = new Label();
            this.txtBottomRight = new TextBox();
            this.txtBottomLeft = new TextBox();
            this.txtUpperRight = new TextBox();
            this.label3 = new Label();
            this.txtUpperLeft = new TextBox();
            this.txtSource = new TextBox();
            this.label2 = new Label();
            this.txtLayerName = new TextBox();
            this.label1 = new Label();
            this.groupBox2 = new GroupBox();
            this.txtData = new TextBox();
            this.txtProjName = new TextBox();
            this.label4 = new Label();
            this.btnCancel = new Button();
            this.txtLayerAliasName = new TextBox();
            this.label7 = new Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtLayerAliasName);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.txtFeatureCount);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtGeometryType);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtBottomRight);
            this.groupBox1.Controls.Add(this.txtBottomLeft);
            this.groupBox1.Controls.Add(this.txtUpperRight);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtUpperLeft);
            this.groupBox1.Controls.Add(this.txtSource);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtLayerName);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(615, 232);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "레이어 정보";
            // 
            // txtFeatureCount
            // 
            this.txtFeatureCount.Location = new Point(111, 139);
            this.txtFeatureCount.Name = "txtFeatureCount";
            this.txtFeatureCount.Size = new Size(488, 21);
            this.txtFeatureCount.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(20, 142);
            this.label6.Name = "label6";
            this.label6.Size = new Size(85, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "레이어 객체 수";
            // 
            // txtGeometryType
            // 
            this.txtGeometryType.Location = new Point(111, 112);
            this.txtGeometryType.Name = "txtGeometryType";
            this.txtGeometryType.Size = new Size(488, 21);
            this.txtGeometryType.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 115);
            this.label5.Name = "label5";
            this.label5.Size = new Size(93, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "지오메트리 유형";
            // 
            // txtBottomRight
            // 
            this.txtBottomRight.Location = new Point(365, 197);
            this.txtBottomRight.Name = "txtBottomRight";
            this.txtBottomRight.Size = new Size(220, 21);
            this.txtBottomRight.TabIndex = 8;
            // 
            // txtBottomLeft
            // 
            this.txtBottomLeft.Location = new Point(111, 197);
            this.txtBottomLeft.Name = "txtBottomLeft";
            this.txtBottomLeft.Size = new Size(220, 21);
            this.txtBottomLeft.TabIndex = 7;
            // 
            // txtUpperRight
            // 
            this.txtUpperRight.Location = new Point(365, 170);
            this.txtUpperRight.Name = "txtUpperRight";
            this.txtUpperRight.Size = new Size(220, 21);
            this.txtUpperRight.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(36, 173);
            this.label3.Name = "label3";
            this.label3.Size = new Size(69, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "레이어 범위";
            // 
            // txtUpperLeft
            // 
            this.txtUpperLeft.Location = new Point(111, 170);
            this.txtUpperLeft.Name = "txtUpperLeft";
            this.txtUpperLeft.Size = new Size(220, 21);
            this.txtUpperLeft.TabIndex = 4;
            // 
            // txtSource
            // 
            this.txtSource.Location = new Point(111, 85);
            this.txtSource.Name = "txtSource";
            this.txtSource.Size = new Size(488, 21);
            this.txtSource.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(36, 88);
            this.label2.Name = "label2";
            this.label2.Size = new Size(69, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "레이어 소스";
            // 
            // txtLayerName
            // 
            this.txtLayerName.Location = new Point(111, 31);
            this.txtLayerName.Name = "txtLayerName";
            this.txtLayerName.Size = new Size(488, 21);
            this.txtLayerName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(36, 34);
            this.label1.Name = "label1";
            this.label1.Size = new Size(69, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "레이어 이름";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtData);
            this.groupBox2.Controls.Add(this.txtProjName);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new Point(12, 250);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(615, 128);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "좌표체계";
            // 
            // txtData
            // 
            this.txtData.Location = new Point(111, 55);
            this.txtData.Multiline = true;
            this.txtData.Name = "txtData";
            this.txtData.Size = new Size(488, 62);
            this.txtData.TabIndex = 3;
            // 
            // txtProjName
            // 
            this.txtProjName.Location = new Point(111, 20);
            this.txtProjName.Name = "txtProjName";
            this.txtProjName.Size = new Size(488, 21);
            this.txtProjName.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(64, 23);
            this.label4.Name = "label4";
            this.label4.Size = new Size(41, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "좌표계";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(542, 384);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 32);
            this.btnCancel.TabIndex = 60;
            this.btnCancel.Text = "닫기";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // txtLayerAliasName
            // 
            this.txtLayerAliasName.Location = new Point(111, 58);
            this.txtLayerAliasName.Name = "txtLayerAliasName";
            this.txtLayerAliasName.Size = new Size(488, 21);
            this.txtLayerAliasName.TabIndex = 14;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(36, 61);
            this.label7.Name = "label7";
            this.label7.Size = new Size(69, 12);
            this.label7.TabIndex = 13;
            this.label7.Text = "레이어 별명";
            // 
            // frmLayerInfo
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(639, 422);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLayerInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "레이어 정보";
            this.Load += new EventHandler(this.frmLayerInfo_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
