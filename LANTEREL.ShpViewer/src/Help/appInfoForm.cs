/*
 * Shows a fixed-size about dialog with the program name, the running assembly's version and the
 * provider label; the OK button is both accept and cancel button, so Enter and Esc both close it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LANTEREL.ShpViewer.Help
{
	/// <summary>
	/// 연속수치지형도 Shape 뷰어 정보 (프로그램 이름, 버전, 제공 기관)
	/// </summary>
	public class appInfoForm : Form
	{
		private System.Windows.Forms.PictureBox picIcon;
		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblCompany;
		private System.Windows.Forms.Button btnOk;

		public appInfoForm()
		{
			InitializeComponent();

			this.Icon = global::LANTEREL.ShpViewer.Properties.Resources.LANTEREL32I;
			// Must follow the icon assignment above, since the picture is drawn from this.Icon.
			picIcon.Image = this.Icon.ToBitmap ();
			// The version comes from the assembly that contains this form.
			lblVersion.Text = string.Format ( "버전 {0}", Assembly.GetExecutingAssembly ().GetName ().Version );
		}

		#region Windows Form 디자이너에서 생성한 코드
		private void InitializeComponent()
		{
			this.picIcon = new System.Windows.Forms.PictureBox();
			this.lblProduct = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblCompany = new System.Windows.Forms.Label();
			this.btnOk = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// picIcon
			// 
			this.picIcon.Location = new System.Drawing.Point(16, 16);
			this.picIcon.Name = "picIcon";
			this.picIcon.Size = new System.Drawing.Size(32, 32);
			this.picIcon.TabStop = false;
			// 
			// lblProduct
			// 
			this.lblProduct.AutoSize = true;
			this.lblProduct.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
			this.lblProduct.Location = new System.Drawing.Point(64, 16);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Text = "연속수치지형도 Shape 뷰어";
			// 
			// lblVersion
			// 
			this.lblVersion.AutoSize = true;
			this.lblVersion.Location = new System.Drawing.Point(64, 40);
			this.lblVersion.Name = "lblVersion";
			// 
			// lblCompany
			// 
			this.lblCompany.AutoSize = true;
			this.lblCompany.Location = new System.Drawing.Point(64, 64);
			this.lblCompany.Name = "lblCompany";
			this.lblCompany.Text = "LANTEREL";
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(216, 96);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "확인";
			// 
			// appInfoForm
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnOk;
			this.ClientSize = new System.Drawing.Size(304, 132);
			this.Controls.Add(this.picIcon);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblCompany);
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "appInfoForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "연속수치지형도 Shape 뷰어 정보";
			((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
