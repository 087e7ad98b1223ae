namespace LANTEREL.ShpViewer.BizForms
{
    partial class Shp2NGIForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.spCont = new System.Windows.Forms.SplitContainer();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.lblProgress = new System.Windows.Forms.Label();
            this.progBar = new System.Windows.Forms.ProgressBar();
            this.lvSource = new System.Windows.Forms.ListView();
            this.chdLayerId = new System.Windows.Forms.ColumnHeader();
            this.chdLayerName = new System.Windows.Forms.ColumnHeader();
            this.btnSelectNone = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.chkMergeFile = new System.Windows.Forms.CheckBox();
            this.btnNGIFolerPath = new System.Windows.Forms.Button();
            this.txtFolderPath = new System.Windows.Forms.TextBox();
            this.lblFolderOrFile = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lvTarget = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnConvert = new System.Windows.Forms.Button();
            this.ssStatus = new System.Windows.Forms.StatusStrip();
            this.pbStatus = new System.Windows.Forms.ToolStripProgressBar();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.timerControl = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.spCont)).BeginInit();
            this.spCont.Panel1.SuspendLayout();
            this.spCont.Panel2.SuspendLayout();
            this.spCont.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.ssStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // spCont
            // 
            this.spCont.Location = new System.Drawing.Point(12, 12);
            this.spCont.Name = "spCont";
            // 
            // spCont.Panel1
            // 
            this.spCont.Panel1.Controls.Add(this.groupBox2);
            // 
            // spCont.Panel2
            // 
            this.spCont.Panel2.Controls.Add(this.groupBox11);
            this.spCont.Panel2.Controls.Add(this.groupBox3);
            this.spCont.Size = new System.Drawing.Size(655, 431);
            this.spCont.SplitterDistance = 282;
            this.spCont.TabIndex = 17;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox9);
            this.groupBox2.Controls.Add(this.lvSource);
            this.groupBox2.Controls.Add(this.btnSelectNone);
            this.groupBox2.Controls.Add(this.btnSelectAll);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(259, 408);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "원본레이어";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.lblProgress);
            this.groupBox9.Controls.Add(this.progBar);
            this.groupBox9.Location = new System.Drawing.Point(18, 338);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(60, 64);
            this.groupBox9.TabIndex = 20;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "진행정보";
            this.groupBox9.Visible = false;
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new System.Drawing.Point(5, 59);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(332, 13);
            this.lblProgress.TabIndex = 9;
            // 
            // progBar
            // 
            this.progBar.Location = new System.Drawing.Point(5, 20);
            this.progBar.MarqueeAnimationSpeed = 200;
            this.progBar.Name = "progBar";
            this.progBar.Size = new System.Drawing.Size(333, 23);
            this.progBar.Step = 5;
            this.progBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progBar.TabIndex = 8;
            // 
            // lvSource
            // 
            this.lvSource.CheckBoxes = true;
            this.lvSource.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chdLayerId,
            this.chdLayerName});
            this.lvSource.FullRowSelect = true;
            this.lvSource.GridLines = true;
            this.lvSource.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvSource.Location = new System.Drawing.Point(6, 20);
            this.lvSource.MultiSelect = false;
            this.lvSource.Name = "lvSource";
            this.lvSource.Size = new System.Drawing.Size(243, 353);
            this.lvSource.TabIndex = 2;
            this.lvSource.UseCompatibleStateImageBehavior = false;
            this.lvSource.View = System.Windows.Forms.View.Details;
            // 
            // chdLayerId
            // 
            this.chdLayerId.Text = "레이어 ID";
            this.chdLayerId.Width = 108;
            // 
            // chdLayerName
            // 
            this.chdLayerName.Text = "레이어명";
            this.chdLayerName.Width = 124;
            // 
            // btnSelectNone
            // 
            this.btnSelectNone.Location = new System.Drawing.Point(171, 375);
            this.btnSelectNone.Name = "btnSelectNone";
            this.btnSelectNone.Size = new System.Drawing.Size(78, 29);
            this.btnSelectNone.TabIndex = 4;
            this.btnSelectNone.Text = "전체해제";
            this.btnSelectNone.UseVisualStyleBackColor = true;
            this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(84, 375);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(78, 29);
            this.btnSelectAll.TabIndex = 3;
            this.btnSelectAll.Text = "전체선택";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.chkMergeFile);
            this.groupBox11.Controls.Add(this.btnNGIFolerPath);
            this.groupBox11.Controls.Add(this.txtFolderPath);
            this.groupBox11.Controls.Add(this.lblFolderOrFile);
            this.groupBox11.Location = new System.Drawing.Point(13, 350);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(345, 68);
            this.groupBox11.TabIndex = 23;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "내보내기 폴더";
            // 
            // chkMergeFile
            // 
            this.chkMergeFile.AutoSize = true;
            this.chkMergeFile.Location = new System.Drawing.Point(9, 20);
            this.chkMergeFile.Name = "chkMergeFile";
            this.chkMergeFile.Size = new System.Drawing.Size(146, 16);
            this.chkMergeFile.TabIndex = 22;
            this.chkMergeFile.Text = "1개의 파일로 내보내기";
            this.chkMergeFile.UseVisualStyleBackColor = true;
            this.chkMergeFile.CheckedChanged += new System.EventHandler(this.chkMergeFile_CheckedChanged);
            // 
            // btnNGIFolerPath
            // 
            this.btnNGIFolerPath.Location = new System.Drawing.Point(311, 33);
            this.btnNGIFolerPath.Name = "btnNGIFolerPath";
            this.btnNGIFolerPath.Size = new System.Drawing.Size(28, 28);
            this.btnNGIFolerPath.TabIndex = 21;
            this.btnNGIFolerPath.Text = "..";
            this.btnNGIFolerPath.UseVisualStyleBackColor = true;
            this.btnNGIFolerPath.Click += new System.EventHandler(this.btnNGIFolerPath_Click);
            // 
            // txtFolderPath
            // 
            this.txtFolderPath.Location = new System.Drawing.Point(75, 38);
            this.txtFolderPath.Name = "txtFolderPath";
            this.txtFolderPath.ReadOnly = true;
            this.txtFolderPath.Size = new System.Drawing.Size(231, 21);
            this.txtFolderPath.TabIndex = 16;
            // 
            // lblFolderOrFile
            // 
            this.lblFolderOrFile.AutoSize = true;
            this.lblFolderOrFile.Location = new System.Drawing.Point(7, 41);
            this.lblFolderOrFile.Name = "lblFolderOrFile";
            this.lblFolderOrFile.Size = new System.Drawing.Size(61, 12);
            this.lblFolderOrFile.TabIndex = 15;
            this.lblFolderOrFile.Text = "저장위치 :";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lvTarget);
            this.groupBox3.Location = new System.Drawing.Point(13, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(345, 322);
            this.groupBox3.TabIndex = 22;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "대상레이어";
            // 
            // lvTarget
            // 
            this.lvTarget.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvTarget.FullRowSelect = true;
            this.lvTarget.GridLines = true;
            this.lvTarget.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvTarget.Location = new System.Drawing.Point(7, 18);
            this.lvTarget.Name = "lvTarget";
            this.lvTarget.Size = new System.Drawing.Size(333, 298);
            this.lvTarget.TabIndex = 5;
            this.lvTarget.UseCompatibleStateImageBehavior = false;
            this.lvTarget.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "레이어 ID";
            this.columnHeader1.Width = 139;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "레이어명";
            this.columnHeader2.Width = 141;
            // 
            // btnConvert
            // 
            this.btnConvert.Location = new System.Drawing.Point(483, 449);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(85, 32);
            this.btnConvert.TabIndex = 18;
            this.btnConvert.Text = "변환";
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // ssStatus
            // 
            this.ssStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pbStatus,
            this.lblStatus});
            this.ssStatus.Location = new System.Drawing.Point(0, 490);
            this.ssStatus.Name = "ssStatus";
            this.ssStatus.Size = new System.Drawing.Size(680, 22);
            this.ssStatus.TabIndex = 52;
            this.ssStatus.Text = "statusStrip1";
            // 
            // pbStatus
            // 
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.Size = new System.Drawing.Size(200, 16);
            this.pbStatus.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = false;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(300, 17);
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblStatus.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(582, 449);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 32);
            this.btnCancel.TabIndex = 53;
            this.btnCancel.Text = "종료";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // timerControl
            // 
            this.timerControl.Interval = 20;
            this.timerControl.Tick += new System.EventHandler(this.timerControl_Tick);
            // 
            // Shp2NGIForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(680, 512);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.ssStatus);
            this.Controls.Add(this.btnConvert);
            this.Controls.Add(this.spCont);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Shp2NGIForm";
            this.ShowInTaskbar = false;
            this.Text = "Shape을 NGI로 포맷변환";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Shp2NGIForm_FormClosing);
            this.Load += new System.EventHandler(this.Shp2NGIForm_Load);
            this.spCont.Panel1.ResumeLayout(false);
            this.spCont.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spCont)).EndInit();
            this.spCont.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.ssStatus.ResumeLayout(false);
            this.ssStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.SplitContainer spCont;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ProgressBar progBar;
        private System.Windows.Forms.ListView lvSource;
        private System.Windows.Forms.ColumnHeader chdLayerId;
        private System.Windows.Forms.ColumnHeader chdLayerName;
        private System.Windows.Forms.Button btnSelectNone;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Button btnNGIFolerPath;
        private System.Windows.Forms.TextBox txtFolderPath;
        private System.Windows.Forms.Label lblFolderOrFile;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ListView lvTarget;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button btnConvert;
        private System.Windows.Forms.StatusStrip ssStatus;
        private System.Windows.Forms.ToolStripProgressBar pbStatus;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Timer timerControl;
        private System.Windows.Forms.CheckBox chkMergeFile;
    }
}
