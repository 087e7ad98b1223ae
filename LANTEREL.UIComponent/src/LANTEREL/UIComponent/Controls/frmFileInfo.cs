/*
 * Shows the layer's source path and one list row per shapefile part. The rows are built once in
 * the Load handler by swapping the source path's extension, so nothing is refreshed while the
 * dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZALRATIA.Core.LegendSchema.IUSchema;
using LANTEREL.UIComponent.Properties;

namespace LANTEREL.UIComponent.Controls
{
    /// <summary>
    /// Read-only dialog listing a layer's shapefile parts (.shp, .shx, .dbf, .prj) with their size
    /// and last write time. A missing part is listed as "없음".
    /// </summary>
    public class frmFileInfo : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Parts looked for beside the layer's file, in the order their rows appear.
        /// </summary>
        private static readonly string[] CONST_EXTENSIONS = { ".shp", ".shx", ".dbf", ".prj" };
        private MapLayer m_MapLayer;

        private IContainer components = null;
        private TextBox txtSource;
        private ListView lvFiles;
        private Button btnCancel;

        public frmFileInfo(MapLayer maplayer)
        {
            InitializeComponent();
            this.Icon = Resources.LANTEREL32I;
            this.m_MapLayer = maplayer;
        }

        private void frmFileInfo_Load(object sender, EventArgs e)
        {
            try
            {
                string source = m_MapLayer.FilePath;
                txtSource.Text = source;
                foreach (string extension in CONST_EXTENSIONS)
                {
                    // ChangeExtension swaps only the extension, so a source of roads.shp yields
                    // roads.shp, roads.shx, roads.dbf and roads.prj in the same folder.
                    FileInfo file = new FileInfo(Path.ChangeExtension(source, extension));
                    ListViewItem item = lvFiles.Items.Add(file.Name);
                    if (file.Exists)
                    {
                        // n0 groups digits by the current culture with no decimals, so 1234567
                        // shows as 1,234,567 bytes under a comma-grouping culture.
                        item.SubItems.Add(string.Format("{0:n0} bytes", file.Length));
                        item.SubItems.Add(file.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    else
                    {
                        // A missing part fills only the size column, and its date column stays
                        // empty.
                        item.SubItems.Add("없음");
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop and is only logged, so the list can hold fewer than
                // four rows.
                log.Error(ex.TargetSite.Name, ex);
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

        private void InitializeComponent()
        {
            this.txtSource = new TextBox();
            this.lvFiles = new ListView();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // txtSource
            // 
            this.txtSource.Location = new Point(12, 12);
            this.txtSource.Name = "txtSource";
            this.txtSource.ReadOnly = true;
            this.txtSource.Size = new Size(460, 21);
            this.txtSource.TabIndex = 0;
            // 
            // lvFiles
            // 
            this.lvFiles.Columns.Add("파일", 160);
            this.lvFiles.Columns.Add("크기", 130);
            this.lvFiles.Columns.Add("수정한 날짜", 150);
            this.lvFiles.FullRowSelect = true;
            this.lvFiles.Location = new Point(12, 41);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new Size(460, 110);
            this.lvFiles.TabIndex = 1;
            this.lvFiles.View = View.Details;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(387, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 32);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "닫기";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmFileInfo
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(484, 204);
            this.Controls.Add(this.txtSource);
            this.Controls.Add(this.lvFiles);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFileInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "파일 정보";
            this.Load += new EventHandler(this.frmFileInfo_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
