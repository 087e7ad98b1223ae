using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DotSpatial.Controls;
using ZALRATIA.Core.LegendSchema.IUSchema;
using LANTEREL.KML.Export;

namespace LANTEREL.ShpViewer.BizForms
{
	/// <summary>
	/// Shape을 KML로 포맷변환. Shp2GMLForm과 같은 구성이지만, KmlExporter가 MapLayer를 받으므로
	/// 목록의 Tag에는 IMapLayer 대신 MapLayer를 담는다.
	/// </summary>
	public partial class Shp2KMLForm : Form
	{
		#region 전역변수
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private IList<MapLayer> m_MapLayers = null;
		private IList<MapLayer> m_pSelectedLayerList = new List<MapLayer>();
		private Thread m_pThread = null;
		private string m_sFilePath = "";
		private string m_sNameField = "";
		private bool m_bFailed = false;
		#endregion

		#region 생성자
		public Shp2KMLForm(IList<MapLayer> layers)
		{
			InitializeComponent();
			this.Icon = global::LANTEREL.ShpViewer.Properties.Resources.LANTEREL32I;

			this.m_MapLayers = layers;

			lvSource.ItemChecked += new ItemCheckedEventHandler(lvSource_ItemChecked);
		}
		#endregion

		#region 단순조작
		private void Shp2KMLForm_Load(object sender, EventArgs e)
		{
			try
			{
				this.chkMergeFile.Visible = false;
				this.chkMergeFile.Checked = false;
				this.Cursor = Cursors.WaitCursor;
				lvSource.BeginUpdate();
				lvSource.Items.Clear();
				cboNameField.Items.Clear();
				string sLabelField = "";
				ListViewItem item;
				foreach (MapLayer itemInfo in m_MapLayers)
				{
					// Only feature layers are listed; the KML writer reads each one as a feature layer.
					if (itemInfo.Layer is IMapFeatureLayer)
					{
						item = new ListViewItem();
						item.Text = itemInfo.LayerName;
						item.SubItems.Add(itemInfo.LayerAliasName);
						item.Tag = itemInfo;
						lvSource.Items.Add(item);

						// The name field choices are the columns of the listed layers, after the blank
						// entry (no name). The first label field shown on the map is the default.
						foreach (string field in itemInfo.LabelFieldNameList)
						{
							if (!cboNameField.Items.Contains(field))
								cboNameField.Items.Add(field);
						}
						if (sLabelField == "" && !string.IsNullOrEmpty(itemInfo.FeatureLgndCategory.LabelField))
							sLabelField = itemInfo.FeatureLgndCategory.LabelField;
					}
				}
				cboNameField.SelectedItem = sLabelField;

				lvSource.EndUpdate();
			}
			catch (Exception ex)
			{
				Debug.Print(ex.Message);
				Debug.Print(ex.StackTrace);
				log.Error(ex.TargetSite.Name, ex);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void lvSource_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			try
			{
				ListViewItem tmpItem = e.Item;
				if (tmpItem.Checked)
				{
					ListViewItem item = new ListViewItem(tmpItem.Text);
					item.Tag = tmpItem.Tag;
					item.SubItems.Add(tmpItem.SubItems[1].Text);
					lvTarget.Items.Add(item);
				}
				else
				{
					// The row is found by its layer (Tag), not by its name.
					ListViewItem deleteItem = lvTarget.Items.Cast<ListViewItem>().FirstOrDefault(t => t.Tag == tmpItem.Tag);
					if (deleteItem != null)
						lvTarget.Items.Remove(deleteItem);
				}
			}
			catch (Exception ex)
			{
				Debug.Print(ex.Message);
				Debug.Print(ex.StackTrace);
				log.Error(ex.TargetSite.Name, ex);
			}
		}

		private void btnSelectAll_Click(object sender, EventArgs e)
		{
			SetAllChecked(true);
		}

		private void btnSelectNone_Click(object sender, EventArgs e)
		{
			SetAllChecked(false);
		}

		private void SetAllChecked(bool bChecked)
		{
			try
			{
				// Each Checked change raises ItemChecked, so target redraw is suspended during the loop.
				lvTarget.BeginUpdate();
				this.Cursor = Cursors.WaitCursor;
				foreach (ListViewItem item in lvSource.Items)
				{
					item.Checked = bChecked;
				}
			}
			catch (Exception ex)
			{
				Debug.Print(ex.Message);
				Debug.Print(ex.StackTrace);
				log.Error(ex.TargetSite.Name, ex);
			}
			finally
			{
				this.Cursor = Cursors.Default;
				lvTarget.EndUpdate();
			}
		}

		private void btnFolerPath_Click(object sender, EventArgs e)
		{
			if (!this.chkMergeFile.Checked)
			{
				FolderBrowserDialog diagNew = new FolderBrowserDialog();
				if (txtFolderPath.Text != "" && Directory.Exists(txtFolderPath.Text))
					diagNew.SelectedPath = txtFolderPath.Text;
				if (diagNew.ShowDialog() == DialogResult.OK)
					this.txtFolderPath.Text = diagNew.SelectedPath;
			}
			else
			{
				SaveFileDialog diagNew = new SaveFileDialog();
				diagNew.Filter = "KML File|*.kml";
				diagNew.Title = "KML 파일로 저장하기";
				diagNew.RestoreDirectory = true;
				if (diagNew.ShowDialog() == DialogResult.OK)
					this.txtFolderPath.Text = diagNew.FileName;
			}
		}

		private void chkMergeFile_CheckedChanged(object sender, EventArgs e)
		{
			// Merge mode expects a file name and split mode a folder.
			this.txtFolderPath.Text = "";
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void btnConvert_Click(object sender, EventArgs e)
		{
			try
			{
				if (lvTarget.Items.Count == 0)
				{
					MessageBox.Show("레이어가 선택되지 않았습니다.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				if (string.IsNullOrEmpty(txtFolderPath.Text))
				{
					MessageBox.Show("KML를 저장할 폴더가 지정되지 않았습니다.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// The worker reads only these copies, never the controls.
				m_sFilePath = txtFolderPath.Text;
				m_sNameField = Convert.ToString(cboNameField.SelectedItem);
				m_pSelectedLayerList = lvTarget.Items.Cast<ListViewItem>().Select(t => (MapLayer)t.Tag).ToList();

				spCont.Enabled = false;
				btnConvert.Enabled = false;
				btnCancel.Enabled = false;

				lblStatus.Text = "";
				lblStatus.Visible = true;
				pbStatus.Value = 0;
				pbStatus.Visible = true;
				timerControl.Enabled = true;
				m_bFailed = false;

				// STA, because the KML writer encodes the legend icons with WPF imaging.
				m_pThread = new Thread(ExecuteDataExport);
				m_pThread.SetApartmentState(ApartmentState.STA);
				m_pThread.IsBackground = true;
				m_pThread.Start();
			}
			catch (Exception ex)
			{
				Debug.Print(ex.Message);
				Debug.Print(ex.StackTrace);
				log.Error(ex.TargetSite.Name, ex);
			}
		}

		private void ExecuteDataExport()
		{
			try
			{
				KmlExporter pKmlExporter = new KmlExporter220();
				pKmlExporter.OnCurrentProcessStatus += new KmlExporter.ProcessEventHandler(pKmlExporter_OnCurrentProcessStatus);

				// The merge box is hidden and unchecked on load, so this normally takes the
				// MultiExport path: one <feature name>.kml per layer in the folder. The writer catches
				// its own errors and answers false, which counts as a failure too.
				bool bSuccess;
				if (this.chkMergeFile.Checked)
					bSuccess = pKmlExporter.Export(m_pSelectedLayerList, m_sFilePath, m_sNameField);
				else
					bSuccess = pKmlExporter.MultiExport(m_pSelectedLayerList, m_sFilePath, m_sNameField);
				m_bFailed = !bSuccess;

				pKmlExporter.OnCurrentProcessStatus -= new KmlExporter.ProcessEventHandler(pKmlExporter_OnCurrentProcessStatus);
			}
			catch (Exception ex)
			{
				// The flag makes the timer report a failure instead of completion.
				m_bFailed = true;
				Debug.Print(ex.Message);
				Debug.Print(ex.StackTrace);
				log.Error(ex.TargetSite.Name, ex);
			}
		}

		/// <summary>
		/// Runs on the export thread once per placemark; count and totalCount are per layer.
		/// </summary>
		private void pKmlExporter_OnCurrentProcessStatus(string name, long totalCount, long count)
		{
			SetStatusLabel(name);

			int nPercent = (int)((count * 100) / totalCount);
			if (nPercent > 100)
				nPercent = 100;

			SetProgressValue(nPercent);
		}

		delegate void Callback<T>(T value);
		private void SetStatusLabel(string value)
		{
			// Invoke blocks the worker until the UI thread has applied the value.
			if (ssStatus.InvokeRequired)
			{
				this.Invoke(new Callback<string>(SetStatusLabel), new object[] { value });
			}
			else if (!ssStatus.Disposing)
			{
				lblStatus.Text = value;
			}
		}

		private void SetProgressValue(int value)
		{
			if (ssStatus.InvokeRequired)
			{
				this.Invoke(new Callback<int>(SetProgressValue), new object[] { value });
			}
			else if (!ssStatus.Disposing)
			{
				pbStatus.Value = value;
			}
		}

		private void timerControl_Tick(object sender, EventArgs e)
		{
			// The thread is null until the first conversion starts.
			if (m_pThread != null && !m_pThread.IsAlive)
			{
				timerControl.Enabled = false;
				lblStatus.Visible = false;
				pbStatus.Visible = false;
				spCont.Enabled = true;
				btnConvert.Enabled = true;
				btnCancel.Enabled = true;

				if (m_bFailed)
					MessageBox.Show("포맷변환 중 오류가 발생했습니다", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
					MessageBox.Show("포맷변환이 완료되었습니다", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void Shp2KMLForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is refused while the export runs, because the worker still calls Invoke on this form.
			if (m_pThread != null && m_pThread.IsAlive)
				e.Cancel = true;
		}
		#endregion 단순조작
	}
}
