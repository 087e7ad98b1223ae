/*
 * Lets the user pick feature layers from a given layer list and export them to GML on a background
 * thread. Load fills lvSource with the feature layers; checking a row copies it into lvTarget and
 * unchecking removes it. Convert copies the lvTarget layers into m_pSelectedLayerList, disables
 * the controls, starts ExecuteDataExport on a worker thread and turns on timerControl. The worker
 * sums row counts, runs the exporter and sets m_bFailed, while exporter callbacks marshal label
 * and progress updates to the UI thread. When the timer sees that the thread has ended, it
 * restores the controls and reports the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Symbology;
using ZALRATIA.Core.LegendSchema.IUSchema;
using LANTEREL.GML.Common;
using LANTEREL.GML.Export;

namespace LANTEREL.ShpViewer.BizForms
{
	public partial class Shp2GMLForm : Form
	{
		#region 전역변수

		/// <summary>
		/// Each catch block logs through this logger, naming the method that threw.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

		#region 전역변수
		/// <summary>
		/// Layers passed in by the caller; Load lists only those whose Layer is an
		/// IMapFeatureLayer.
		/// </summary>
		private IList<MapLayer> m_MapLayers = null;
		/// <summary>
		/// Rebuilt from lvTarget on each Convert and then read by the worker thread; disabling
		/// spCont keeps the user from changing the checked layers while it runs.
		/// </summary>
		private IList<IMapLayer> m_pSelectedLayerList = new List<IMapLayer>();
		private Thread m_pThread = null;
		/// <summary>
		/// Copied from the text box before the thread starts; it is a folder, or a .GML file path
		/// when merge mode is on.
		/// </summary>
		private string m_sFilePath = "";
		/// <summary>
		/// Counts exporter progress callbacks and is divided by m_TotalFeatureCount to get the
		/// percent.
		/// </summary>
		private int m_CompleteCount = 0;
		private long m_TotalFeatureCount = 0;
		/// <summary>
		/// Written by the worker and read by timerControl_Tick only after the thread has ended.
		/// </summary>
		private bool m_bFailed = false;
		#endregion Member Variables

		#region 생성자
		
		/// <summary>
		/// Builds the controls first, because InitializeEvent and Load work on them.
		/// </summary>
		public Shp2GMLForm(IList<MapLayer> layers)
		{
			InitializeComponent();
			this.Icon = global::LANTEREL.ShpViewer.Properties.Resources.LANTEREL32I;

			this.m_MapLayers = layers;

			InitializeEvent();
		}

		#endregion Constructors

		#region 단순조작
		/// <summary>
		/// 이벤트 초기화
		/// </summary>
		private void InitializeEvent()
		{
			lvSource.ItemChecked += new ItemCheckedEventHandler(lvSource_ItemChecked);
		}

		private void Shp2GMLForm_Load(object sender, EventArgs e)
		{
			try
			{
				// The version group and the merge box are hidden, so the user never picks a
				// version or merge mode from this form.
				this.grpVersion.Visible = false;
				this.chkMergeFile.Visible = false;
				this.chkMergeFile.Checked = false;
				this.Cursor = Cursors.WaitCursor;
				lvSource.BeginUpdate();
				lvSource.Items.Clear();
				ListViewItem item;
				foreach (MapLayer itemInfo in m_MapLayers)
				{
					if (itemInfo.Layer is IMapFeatureLayer)
					{
						item = new ListViewItem();
						item.Text = itemInfo.LayerName;
						item.SubItems.Add(itemInfo.LayerAliasName);
						// Tag carries the layer object; lvTarget rows copy it and Convert casts it
						// back to IMapLayer.
						item.Tag = itemInfo.Layer;
						lvSource.Items.Add(item);
					}
				}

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

		/// <summary>
		/// Also fires for each row that Select All or Select None changes, so those buttons fill or
		/// empty lvTarget through this handler.
		/// </summary>
		private void lvSource_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			try
			{
				ListViewItem tmpItem = (ListViewItem)e.Item.Clone();
				if (tmpItem.Checked)
				{
					ListViewItem item = new ListViewItem(tmpItem.Text);
					item.Tag = tmpItem.Tag;
					// SubItems[1] is the alias column that Load added.
					item.SubItems.Add(tmpItem.SubItems[1].Text);
					lvTarget.Items.Add(item);
				}
				else
				{
					if (lvTarget.Items.Count > 0)
					{
						// The row is found by its layer (Tag), so a layer whose name merely starts
						// with or equals this name stays in the list.
						ListViewItem deleteItem = lvTarget.Items.Cast<ListViewItem>().FirstOrDefault(t => t.Tag == tmpItem.Tag);
						if (deleteItem != null)
							lvTarget.Items.Remove(deleteItem);
					}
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
			try
			{
				// Batches the lvTarget rows that this loop adds through ItemChecked into one
				// redraw.
				lvTarget.BeginUpdate();
				this.Cursor = Cursors.WaitCursor;
				foreach (ListViewItem item in lvSource.Items)
				{
					item.Checked = true;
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

		private void btnSelectNone_Click(object sender, EventArgs e)
		{
			try
			{
				lvTarget.BeginUpdate();
				this.Cursor = Cursors.WaitCursor;
				foreach (ListViewItem item in lvSource.Items)
				{
					item.Checked = false;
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

				// Opens the dialog at the previous folder only while that folder still exists.
				if (txtFolderPath.Text != "" && Directory.Exists(txtFolderPath.Text))
					diagNew.SelectedPath = txtFolderPath.Text;

				if (diagNew.ShowDialog() == DialogResult.OK)
				{
					this.txtFolderPath.Text = diagNew.SelectedPath;
				}
			}
			else
			{
				SaveFileDialog diagNew = new SaveFileDialog();

				diagNew.Filter = "GML File|*.GML";
				diagNew.Title = "GML 파일로 저장하기";
				diagNew.RestoreDirectory = true;

				if (diagNew.ShowDialog() == DialogResult.OK)
				{
					this.txtFolderPath.Text = diagNew.FileName;
				}
			}
		}

		private void chkMergeFile_CheckedChanged(object sender, EventArgs e)
		{
			// The path is cleared on a mode switch because a folder path and a file path can't
			// stand in for each other.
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
					MessageBox.Show("GML를 저장할 폴더가 지정되지 않았습니다.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				m_sFilePath = txtFolderPath.Text;

				m_pSelectedLayerList = new List<IMapLayer>();

				for (int i = 0; i < lvTarget.Items.Count; i++)
				{
					ListViewItem item = lvTarget.Items[i];
					IMapLayer pMapLayer = (IMapLayer)item.Tag;

					m_pSelectedLayerList.Add(pMapLayer);
				}

				// With btnCancel disabled and FormClosing refusing while the thread is alive, the
				// form stays open until the export ends.
				spCont.Enabled = false;
				btnConvert.Enabled = false;
				btnCancel.Enabled = false;

				lblStatus.Text = "";
				lblStatus.Visible = true;
				pbStatus.Value = 0;
				pbStatus.Visible = true;

				timerControl.Enabled = true;
				m_bFailed = false;

				m_pThread = new Thread(ExecuteDataExport);
				m_pThread.SetApartmentState(ApartmentState.STA);
				// As a background thread, it won't keep the process alive on exit.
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
				m_TotalFeatureCount = 0;
				m_CompleteCount = 0;

				IFeatureSet pVectorFeatureSet;
				foreach (IMapLayer pMapLayer in m_pSelectedLayerList)
				{
					pVectorFeatureSet = (IFeatureSet)pMapLayer.DataSet;
					// Sums the rows of all selected layers; for example, layers of 300 and 100
					// rows give a total of 400.
					m_TotalFeatureCount += pVectorFeatureSet.NumRows();
				}

				// The version is fixed here, and the radio buttons are not read.
				GmlVersion gmlVersion = GmlVersion.GML212;

				GmlExporter pGmlExporter = GmlExporterFactory.CreateExporter(gmlVersion);
				pGmlExporter.OnCurrentProcessStatus += new GmlExporter.ProcessEventHandler(pGmlExporter_OnCurrentProcessStatus);

				// The merge box is hidden and unchecked on load, so this normally takes the
				// MultiExport path into a folder. A false answer (a writer that caught its own
				// error) counts as a failure.
				if (this.chkMergeFile.Checked)
				{
					m_bFailed = !pGmlExporter.Export(m_pSelectedLayerList, m_sFilePath);
				}
				else
				{
					m_bFailed = !pGmlExporter.MultiExport(m_pSelectedLayerList, m_sFilePath);
				}

				pGmlExporter.OnCurrentProcessStatus -= new GmlExporter.ProcessEventHandler(pGmlExporter_OnCurrentProcessStatus);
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
		/// Runs on the worker thread and counts one call each time. With a total of 400, the 200th
		/// call gives 200*100/400 = 50 percent. If more calls arrive than there are rows, the value
		/// is capped at 100.
		/// </summary>
		private void pGmlExporter_OnCurrentProcessStatus(string name, long totalCount, long count)
		{
			m_CompleteCount++;
			SetStatusLabel(name);

			int nPercent = (int)((m_CompleteCount * 100) / m_TotalFeatureCount);
			if (nPercent > 100)
				nPercent = 100;

			SetProgressValue(nPercent);
		}

		delegate void Callback<T>(T value);
		/// <summary>
		/// The worker calls this, so Invoke hands the update to the UI thread and blocks until it
		/// is applied. Items[1] is lblStatus by the order given in the designer.
		/// </summary>
		private void SetStatusLabel(string value)
		{
			if (ssStatus.InvokeRequired)
			{
				Callback<string> d = new Callback<string>(SetStatusLabel);
				this.Invoke(d, new object[] { value });
			}
			else
			{
				if (ssStatus.Disposing)
				{
					return;
				}

				((ToolStripStatusLabel)ssStatus.Items[1]).Text = value;
			}
		}

		/// <summary>
		/// Items[0] is pbStatus; the value is at most 100 because the caller caps it.
		/// </summary>
		private void SetProgressValue(int value)
		{
			if (value > 100)
				MessageBox.Show(value.ToString());
			if (ssStatus.InvokeRequired)
			{
				Callback<int> d = new Callback<int>(SetProgressValue);
				this.Invoke(d, new object[] { value });
			}
			else
			{
				if (ssStatus.Disposing)
				{
					return;
				}

				((ToolStripProgressBar)ssStatus.Items[0]).Value = value;
			}
		}

		/// <summary>
		/// Polls every 20 ms while it is enabled. Once the worker thread has ended, the timer turns
		/// itself off so the result message appears only once.
		/// </summary>
		private void timerControl_Tick(object sender, EventArgs e)
		{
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

		/// <summary>
		/// Refuses to close while the worker runs; the worker's Invoke calls need the form's
		/// controls to stay alive.
		/// </summary>
		private void Shp2GMLForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (m_pThread != null && m_pThread.IsAlive)
			{
				e.Cancel = true;
			}
		}


		#endregion 단순조작
	}
}
