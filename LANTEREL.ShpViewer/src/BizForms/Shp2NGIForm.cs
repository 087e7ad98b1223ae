/*
 * Lets the user pick feature layers from a caller-supplied layer list and converts the picked
 * layers to NGI output on a background thread. Load fills the source list, keeping each layer
 * object in its item's Tag, and checking or unchecking a source row adds or removes the matching
 * row in the target list. Convert copies the target layers and the output path into fields,
 * disables the controls and starts the worker, which runs the converter and forwards its progress
 * events to the status strip through Invoke. A 20 ms timer restores the controls once the worker
 * ends, and FormClosing refuses to close while the worker is alive.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DotSpatial.Data;
using DotSpatial.Projections;
using DotSpatial.Controls;
using ZALRATIA.Core.LegendSchema.IUSchema;
using LANTEREL.InterConversion;

namespace LANTEREL.ShpViewer.BizForms
{
    public partial class Shp2NGIForm : Form
    {
        /// <summary>
        /// 로그를 기록하기 위한 로그객체
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Layers handed in by the caller; Load reads them once to fill the source list, and only
        /// their Layer objects travel further.
        /// </summary>
        private IList<MapLayer> m_MapLayers = null;
        /// <summary>
        /// Built on the UI thread just before the worker starts, so the worker reads this list
        /// instead of touching the ListView controls.
        /// </summary>
        private IList<IMapLayer> m_pSelectedLayerList = new List<IMapLayer>();
        /// <summary>
        /// Null until the first conversion; the timer and FormClosing both check for null before
        /// asking whether it is alive.
        /// </summary>
        private System.Threading.Thread m_pThread = null;
        /// <summary>
        /// Either a folder or a single NGI file path, depending on which dialog filled the text
        /// box.
        /// </summary>
        private string m_sFilePath = "";
        private int m_CompleteCount = 0;
        /// <summary>
        /// Cleared before each worker starts and set by the worker on an exception; the timer reads
        /// it only after the thread has ended.
        /// </summary>
        private bool m_bFailed = false;

        public Shp2NGIForm(IList<MapLayer> layers)
        {
            InitializeComponent();
            this.Icon = LANTEREL.ShpViewer.Properties.Resources.LANTEREL32I;
            m_MapLayers = layers;
            // Must follow InitializeComponent, because lvSource has to exist before its
            // ItemChecked event can be wired.
            InitializeEvent();
        }

        private void InitializeEvent()
        {
            lvSource.ItemChecked += new ItemCheckedEventHandler(lvSource_ItemChecked);
        }

        private void Shp2NGIForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Nothing in this form sets the box back to true, so the folder dialog and
                // per-folder conversion are the paths actually taken.
                chkMergeFile.Visible = false;
                chkMergeFile.Checked = false;
                this.Cursor = Cursors.WaitCursor;
                lvSource.BeginUpdate();
                lvSource.Items.Clear();

                ListViewItem tempItem;
                foreach (MapLayer ly in m_MapLayers)
                {
                    // Layers that are not feature layers are skipped. The Tag keeps the layer
                    // object itself, and the target list and the conversion cast it back to
                    // IMapLayer.
                    if (ly.Layer is IMapFeatureLayer)
                    {
                        tempItem = new ListViewItem();
                        tempItem.Text = ly.LayerName;
                        tempItem.SubItems.Add(ly.LayerAliasName);
                        tempItem.Tag = ly.Layer;
                        lvSource.Items.Add(tempItem);
                    }
                }

                lvSource.EndUpdate();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                System.Diagnostics.Debug.Print(ex.StackTrace);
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
                // Each source row that changes its check state lands here, including rows changed
                // by the Select All and Select None buttons.
                ListViewItem tempItem = (ListViewItem)e.Item.Clone();

                if (tempItem.Checked)
                {
                    ListViewItem NewItem = new ListViewItem(tempItem.Text);
                    NewItem.Tag = tempItem.Tag;
                    // Index 1 is the alias sub-item added in Load, so this depends on the source
                    // rows having both columns.
                    NewItem.SubItems.Add(tempItem.SubItems[1].Text);
                    lvTarget.Items.Add(NewItem);
                }
                else
                {
                    if (lvTarget.Items.Count > 0)
                    {
                        // The target row holding the same layer (Tag) is removed, so a layer whose
                        // name merely starts with or equals this name stays in the list.
                        ListViewItem item = lvTarget.Items.Cast<ListViewItem>().FirstOrDefault(t => t.Tag == tempItem.Tag);
                        if (item != null)
                            lvTarget.Items.Remove(item);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                System.Diagnostics.Debug.Print(ex.StackTrace);
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                // Each Checked assignment below raises lvSource_ItemChecked, which edits lvTarget,
                // so the target list's redraws are batched until finally.
                lvTarget.BeginUpdate();
                this.Cursor = Cursors.WaitCursor;

                foreach (ListViewItem item in lvSource.Items)
                {
                    item.Checked = true;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                System.Diagnostics.Debug.Print(ex.StackTrace);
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
                System.Diagnostics.Debug.Print(ex.Message);
                System.Diagnostics.Debug.Print(ex.StackTrace);
                log.Error(ex.TargetSite.Name, ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                lvTarget.EndUpdate();
            }
        }

        private void btnNGIFolerPath_Click(object sender, EventArgs e)
        {
            // The merge flag decides the kind of path: a folder for per-layer output, or a single
            // .NGI file name for merged output.
            if (chkMergeFile.Checked == false)
            {
                FolderBrowserDialog fb = new FolderBrowserDialog();
                // The previous choice is offered again only if it still names an existing folder.
                if (txtFolderPath.Text != "" && System.IO.Directory.Exists(txtFolderPath.Text))
                    fb.SelectedPath = txtFolderPath.Text;
                if (fb.ShowDialog() == DialogResult.OK)
                    txtFolderPath.Text = fb.SelectedPath;
            }
            else
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "NGI File|*.NGI";
                sfd.Title = "NGI 파일로 저장하기";
                sfd.RestoreDirectory = true;
                if (sfd.ShowDialog() == DialogResult.OK)
                    txtFolderPath.Text = sfd.FileName;
            }
        }

        private void chkMergeFile_CheckedChanged(object sender, EventArgs e)
        {
            // The meaning of the path switches between folder and file with the checkbox, so the
            // old value is dropped.
            txtFolderPath.Text = "";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // This goes through FormClosing, which keeps the form open while a worker is still
            // running.
            this.Close();
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            try
            {
                if (lvTarget.Items.Count == 0)
                {
                    MessageBox.Show("레이어가 선택되지 않았습니다.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (string.IsNullOrEmpty(txtFolderPath.Text) == true)
                {
                    MessageBox.Show("NGI를 저장할 폴더가 지정되지 않았습니다.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The path and the layer list are copied here so the worker uses the values from
                // the moment Convert was pressed.
                m_sFilePath = txtFolderPath.Text;
                //foreach extracts layer name from listView into list
                m_pSelectedLayerList = new List<IMapLayer>();
                for (int i = 0; i < lvTarget.Items.Count; i++)
                {
                    ListViewItem lvItem = lvTarget.Items[i];
                    IMapLayer pLayer = (IMapLayer)lvItem.Tag;

                    m_pSelectedLayerList.Add(pLayer);
                }
                // This stops the selection from changing and a second worker from starting. Only
                // timerControl_Tick turns these controls back on.
                spCont.Enabled = false;
                btnConvert.Enabled = false;
                btnCancel.Enabled = false;

                lblStatus.Text = "";
                lblStatus.Visible = true;
                pbStatus.Value = 0;
                pbStatus.Visible = true;
                // The timer starts before the thread, so no end of the worker can happen before
                // polling begins.
                timerControl.Enabled = true;
                m_bFailed = false;

                m_pThread = new System.Threading.Thread(ExecuteDataExport);
                // The worker runs in a single-threaded apartment. As a background thread, it does
                // not keep the process alive once the foreground threads exit.
                m_pThread.SetApartmentState(System.Threading.ApartmentState.STA);
                m_pThread.IsBackground = true;
                m_pThread.Start();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                System.Diagnostics.Debug.Print(ex.StackTrace);
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        private void ExecuteDataExport()
        {
            try
            {
                ToNGIConverter pConverter = new ToNGIConverter();
                pConverter.OnCurrentProcessStatus += new ToNGIConverter.ProcessEventHandler(pConverter_OnCurrentProcessStatus);

                // The third argument follows the merge checkbox, which matches how the output path
                // was picked.
                if (chkMergeFile.Checked == true)
                {
                    pConverter.ConvertAOLayersToNGI(m_pSelectedLayerList, m_sFilePath, true);
                }
                else
                {
                    pConverter.ConvertAOLayersToNGI(m_pSelectedLayerList, m_sFilePath, false);
                }
                pConverter.OnCurrentProcessStatus -= new ToNGIConverter.ProcessEventHandler(pConverter_OnCurrentProcessStatus);
            }
            catch (Exception ex)
            {
                // An exception ends the worker. The flag makes the timer report a failure
                // instead of completion.
                m_bFailed = true;
                System.Diagnostics.Debug.Print(ex.Message);
                System.Diagnostics.Debug.Print(ex.StackTrace);
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        private long m_TotalFeatureCount = 0;
        /// <summary>
        /// Runs on the worker thread, so both setters below marshal to the UI thread. The integer
        /// percent truncates, for example 37 of 120 gives 3700 / 120 = 30, and is capped at 100.
        /// </summary>
        void pConverter_OnCurrentProcessStatus(string name, int totalCount, int count)
        {
            SetStatusLabel(name);
            int nPercent = (count * 100) / totalCount;
            if (nPercent > 100)
                nPercent = 100;

            SetProgressValue(nPercent);
        }

        private void SetStatusLabel(string value)
        {
            // Invoke blocks the worker until the UI thread has run this same method again, this
            // time on the else branch.
            if (ssStatus.InvokeRequired == true)
            {
                // Need to create a delegate since this is is async.
                Callback<string> del = SetStatusLabel;
                this.Invoke(del, new object[] { value });
            }
            else
            {
                if (ssStatus.Disposing == true)
                    return;

                ((ToolStripStatusLabel)ssStatus.Items[1]).Text = value;
            }
        }

        private void SetProgressValue(int value)
        {
            // The progress handler caps its value at 100 before calling, so this box appears only
            // for other callers.
            if (value > 100)
                MessageBox.Show(value.ToString());

            if (ssStatus.InvokeRequired == true)
            {
                // Need to create a delegate since this is is async.
                Callback<int> del = SetProgressValue;
                this.Invoke(del, new object[] { value });
            }
            else
            {
                if (ssStatus.Disposing == true)
                    return;

                ((ToolStripProgressBar)ssStatus.Items[0]).Value = value;
            }
        }

        /// <summary>
        /// A generic signature lets both setters pass themselves to Invoke with one argument.
        /// </summary>
        private delegate void Callback<T>(T value);

        /// <summary>
        /// This polls every 20 ms. It is the only place that notices the worker has ended, and it
        /// restores the controls on the UI thread. A worker that ended by logging an exception
        /// gets a failure message instead of the completion message.
        /// </summary>
        private void timerControl_Tick(object sender, EventArgs e)
        {
            if (m_pThread != null && m_pThread.IsAlive == false)
            {
                // The timer is turned off before the message box, because the modal box keeps
                // pumping messages and would otherwise let further ticks show more boxes.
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

        private void Shp2NGIForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_pThread != null)
            {
                if (m_pThread.IsAlive == true)
                {
                    // The close is refused without a message. Once the timer sees that the worker
                    // has ended, closing works again.
                    e.Cancel = true;
                    return;
                }
            }
        }
    }
}
