/*
 * Shows a feature layer's attribute table in a WinForms DataGridView and keeps the grid's row
 * selection and the layer's selection matched in both directions. Setting FeatureLayer binds the
 * grid in one of two ways. If the layer's attributes are in memory, the grid binds the layer's
 * DataTable plus an added, hidden integer FID column. Otherwise it runs in virtual mode and pulls
 * cells from an AttributeCache. The layer's SelectionChanged drives SetSelectionFromLayer, and the
 * grid's SelectionChanged drives dgViewTableSelectionChanged. Two ignore flags are set around
 * every programmatic change so that neither side echoes the other's updates back. A toolbar clears
 * the selection, zooms to it, toggles a view of only selected rows and runs a prefix search over
 * string columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
#region USING
using DotSpatial.Symbology;
using DotSpatial.Data;
using LANTEREL.UIComponent.Properties;
using log4net;
#endregion

namespace LANTEREL.UIComponent
{
    public class AttributeTablePane : UserControl
    {
        /// <summary>
        /// 검색버튼 텍스트 상수 정의
        /// </summary>
        private const string CONST_INPUT_HIND = "검색내용을 입력하세요";
        #region Private Variables

        /// <summary>
        /// The bound layer. It is null until FeatureLayer is set and becomes null again when the
        /// control is disposed.
        /// </summary>
        private IFeatureLayer _featureLayer;
        /// <summary>
        /// Name of the integer column that AddFid appends to the layer's DataTable: "FID" plus the
        /// lowest number not already taken. It stays empty while no such column exists, as in
        /// virtual mode.
        /// </summary>
        private string _fidField = string.Empty;
        /// <summary>
        /// Set while this control is itself changing the layer or the grid. While it is set,
        /// SetSelectionFromLayer and the On* raisers return at once instead of reacting to changes
        /// the control just made.
        /// </summary>
        private bool _ignoreSelectionChanged;
        /// <summary>
        /// Set while code assigns grid row selection. This makes dgViewTableSelectionChanged skip
        /// writing those rows back to the layer.
        /// </summary>
        private bool _ignoreTableSelectionChanged;
        /// <summary>
        /// InitializeControls copies this initial true into dgViewTable.ReadOnly, and only
        /// afterwards does InitializeVariable set it to false.
        /// </summary>
        private bool _isEditable = true;
        /// <summary>
        /// Full-table row indices (FID values) taken as selected. It is the baseline for the diff
        /// in dgViewTableSelectionChanged, is refilled by ShowOnlySelectedRows and SelectAll, is
        /// emptied by SelectNone, and tells ShowAllRows which rows to reselect.
        /// </summary>
        private List<int> _selectedRows;
        /// <summary>
        /// Created on first use by ShowOnlySelectedRows and refilled there with the same indices as
        /// _selectedRows.
        /// </summary>
        private List<int> _selectionIndices;
        /// <summary>
        /// True while the grid shows only selected rows. ShowOnlySelectedRows sets it last, and
        /// ShowAllRows clears it first.
        /// </summary>
        private bool _showOnlySelectedRows;

        #endregion Private Variables

        #region Cache Stuff

        /// <summary>
        /// Page cache that serves cells in virtual mode, built with 16 as its second argument. It
        /// spans the whole dataset when built by the FeatureLayer setter or ShowAllRows, and only
        /// the layer's Selection when built by ShowOnlySelectedRows. Its Pages' index ranges are
        /// what the virtual-mode selection loops walk.
        /// </summary>
        private AttributeCache _attributeCache;
        
        /// <summary>
        /// While true, OnSelectionChanged raises nothing.
        /// </summary>
        private bool _hiddenorclosed = false;
        #endregion Cache Stuff

        /// <summary>
        /// 선택집합 변경 이벤트
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// 선택집합 줌 변경
        /// </summary>
        public event EventHandler SelectionZoom;

        /// <summary>
        /// 맵 갱신
        /// </summary>
        public event EventHandler MapRefreshed;

       
        #region Initialize Controls

        /// <summary>
        /// One-time grid and toolbar setup, called from the constructor before any layer is set. It
        /// ends by resetting all state through InitializeVariable.
        /// </summary>
        private void InitializeControls()
        {
            // Filling the panel overrides the location and size the designer gave the grid.
            dgViewTable.Dock = DockStyle.Fill;
            #region agregado por tabla en modo de edición
            // _isEditable still holds its initial true at this point, so the grid starts
            // read-only.
            dgViewTable.ReadOnly = _isEditable;
            #endregion agregado por tabla en modo de edición

            dgViewTable.AllowUserToAddRows = false;
            dgViewTable.AllowUserToDeleteRows = false;
            dgViewTable.AllowUserToResizeRows = false;
            // Full-row multi-select matches the model here: one grid row stands for one feature.
            dgViewTable.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgViewTable.RowHeadersWidth = 20;
            dgViewTable.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgViewTable.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgViewTable.MultiSelect = true;
            dgViewTable.DefaultCellStyle.SelectionBackColor = Color.Red;
            dgViewTable.DefaultCellStyle.SelectionForeColor = Color.Black;
            // With CheckOnClick, each click toggles Checked and raises CheckedChanged. The handler
            // for that event is attached only while a layer is bound.
            tsShowBtn.CheckOnClick = true;

            //////////////////////////////////////////////////////////////////////
            //TEXTBOX 문구
            tsInput.ForeColor = SystemColors.GrayText;
            // The placeholder is drawn in gray. tsInput_Enter and tsInput_Leave swap it out and
            // back in.
            tsInput.Text = CONST_INPUT_HIND;
            tsInput.Enter += new EventHandler(tsInput_Enter);
            tsInput.Leave += new EventHandler(tsInput_Leave);

            //////////////////////////////////////////////////////////////////////

            InitializeVariable();
        }
        /// <summary>
        /// Returns every field to the unbound state, including unchecking the show-only button.
        /// </summary>
        private void InitializeVariable()
        {
            _featureLayer = null;
            _fidField = string.Empty;
            _ignoreSelectionChanged = false;
            _ignoreTableSelectionChanged = false;
            _isEditable = false;
            // The list is non-null from here on, so the Contains and Remove calls elsewhere need
            // no null check.
            _selectedRows = new List<int>();
            _selectionIndices = null;
            _showOnlySelectedRows = false;
            _attributeCache = null;

            //Show Only Selected Rows
            tsShowBtn.Checked = false;
            
        }
        /// <summary>
        /// Attaches or detaches the grid's and the show button's handlers together. The
        /// FeatureLayer setter detaches them for the old layer and attaches them only after the new
        /// one is bound, so each handler is attached at most once.
        /// </summary>
        private void InitializeEvents(bool enabled)
        {
            if (enabled)
            {
                dgViewTable.RowHeaderMouseDoubleClick += dgViewTable_RowHeaderMouseDoubleClick;
                dgViewTable.SelectionChanged += dgViewTableSelectionChanged;
                tsShowBtn.CheckedChanged += tsShowBtn_CheckedChanged;
            }
            else
            {
                dgViewTable.RowHeaderMouseDoubleClick -= dgViewTable_RowHeaderMouseDoubleClick;
                dgViewTable.SelectionChanged -= dgViewTableSelectionChanged;
                tsShowBtn.CheckedChanged -= tsShowBtn_CheckedChanged;

                // CheckedChanged is already detached here, so unchecking does not run ShowAllRows
                // against the old layer. It also means the next layer starts in the full view.
                tsShowBtn.Checked = false;  //Turn off button
                
            }
        }
       
        /// <summary>
        /// Cancelling the event stops any row the user tries to delete from being removed.
        /// </summary>
        private void dgViewTable_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            e.Cancel = true;
        }

        #endregion Initialize Controls

      #region Constructor, Destructor
        /// <summary>
        /// 생성자
        /// </summary>
        public AttributeTablePane()
            : this(null)
        {

        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="layer"></param>
        public AttributeTablePane(IFeatureLayer layer)
        {
            InitializeComponent();
            // The controls are configured and the variables reset before the layer is set, so
            // neither wipes the layer, its FID field or its cache.
            InitializeControls();

            // The setter does all the binding. A null layer leaves the grid empty, with no
            // handlers attached.
            FeatureLayer = layer;
            // This replaces the list InitializeVariable made. The setter above has not filled it,
            // because the show button is unchecked at this point.
            _selectedRows = new List<int>();

            // Setting the layer to null here runs the setter's teardown. That detaches from the
            // layer's SelectionChanged and removes the added FID column from the layer's
            // DataTable.
            this.Disposed += (e, x) =>
            {
                 FeatureLayer = null;
            };

            // Selection is read from the layer on Load, when the grid exists and is bound.
            this.Load +=(e,x)=>
            {
                SetSelectionFromLayer();
            };
        
        }
     #endregion  Constructor, Destructor
        #region Event Handlers

        /// <summary>
        /// Virtual-mode edit path. Each committed cell value is written into the cache's EditRow,
        /// under the grid column's name, for the row being edited.
        /// </summary>
        private void dgViewTable_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            // Switching EditRowIndex only when the current row differs keeps several edits on one
            // row in the same EditRow until RowValidated saves it.
            if(!(_attributeCache.EditRowIndex == dgViewTable.CurrentCell.RowIndex ))
            {
                _attributeCache.EditRowIndex = dgViewTable.CurrentCell.RowIndex;
            }

            // Grid columns in virtual mode are named after the dataset's columns, so this name
            // selects the matching field.
            _attributeCache.EditRow[dgViewTable.Columns[e.ColumnIndex].Name] = e.Value;
        }

        /// <summary>
        /// Runs when the user leaves a row. Any pending EditRow is saved, and resetting
        /// EditRowIndex to -1 makes the next push start a fresh row.
        /// </summary>
        private void dgViewTable_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            if(_attributeCache.EditRow != null)
            {
                _attributeCache.SaveChanges();
            }
            _attributeCache.EditRowIndex = -1;
        }

        /// <summary>
        /// The grid asks for each cell it displays. Row and column indices map straight onto the
        /// cache because the columns were added in GetColumns order and the RowCount is the
        /// dataset's row count.
        /// </summary>
        private void dgViewTableCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            e.Value = _attributeCache.RetrieveElement(e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Double-clicking any row header zooms the map to the layer's current selection. Errors
        /// are logged instead of thrown.
        /// </summary>
        private void dgViewTable_RowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                ZoomToSelected();
            }
            catch (Exception ex)
            {
                // The failing method's name serves as the log message, and the exception is
                // attached.
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        /// <summary>
        /// Handler for the layer's SelectionChanged. The FeatureLayer setter also calls it directly
        /// for the first sync.
        /// </summary>
        private void SelectedFeaturesChanged(object sender, EventArgs e)
        {
            SetSelectionFromLayer();
        }

        /// <summary>
        /// Copies the layer's selection onto the grid rows. Both flags are raised first, so the
        /// grid SelectionChanged events caused by each row.Selected assignment are not pushed back
        /// to the layer, and nested layer changes are ignored.
        /// </summary>
        private void SetSelectionFromLayer() 
        {
            // The early returns here come before the flags are set, so they need no cleanup.
            if (_featureLayer == null) return;
            if (_ignoreSelectionChanged) return;
            
            dgViewTable.SuspendLayout();
            _ignoreSelectionChanged = true;
            _ignoreTableSelectionChanged = true;
            Cursor = Cursors.WaitCursor;

            try
            {
                // Outside edit mode, selection is read from the layer's DrawnStates array by
                // feature index. In edit mode, it is read from the selection filter's DrawnStates,
                // keyed by feature object.
                if (_featureLayer.EditMode == false)
                {

                    var stateList = _featureLayer.DrawnStates;
                    if (stateList == null) return;

                    if (_featureLayer.DataSet.AttributesPopulated)
                    {
                        foreach (DataGridViewRow row in dgViewTable.Rows)
                        {
                            // The FID cell gives the full-table index even when the grid is
                            // sorted. For example, a grid row carrying FID 7 takes stateList[7],
                            // wherever it sits in the grid.
                            var key = (int)row.Cells[_fidField].Value;
                            row.Selected = stateList[key].Selected;
                        }
                    }
                    else
                    {
                        // In virtual mode, the grid row index equals the dataset index. Only rows
                        // inside the cache's pages are set here, and other rows keep their
                        // previous state.
                        foreach (AttributeCache.DataPage page in _attributeCache.Pages)
                        {
                            for (int row = page.LowestIndex; row <= page.HighestIndex; row++)
                            {
                                dgViewTable.Rows[row].Selected = stateList[row].Selected;
                            }
                        }
                    }
                }
                else
                {
                    //EditMode 가 온인 경우
                    IFeatureSelection sel = _featureLayer.Selection as IFeatureSelection;
                    if (sel == null) return;

                    if (_featureLayer.DataSet.AttributesPopulated)
                    {
                        foreach (DataGridViewRow row in dgViewTable.Rows)
                        {
                            var key = (int)row.Cells[_fidField].Value;
                            // Here the key picks the feature object from DataSet.Features, and
                            // that object is looked up in the filter's states.
                            row.Selected = sel.Filter.DrawnStates[_featureLayer.DataSet.Features[key]].IsSelected;
                        }
                    }
                    else
                    {
                        //캐시 값 설정
                        foreach (AttributeCache.DataPage page in _attributeCache.Pages)
                        {
                            for (int row = page.LowestIndex; row <= page.HighestIndex; row++)
                            {
                                dgViewTable.Rows[row].Selected = sel.Filter.DrawnStates[_featureLayer.DataSet.Features[row]].IsSelected;
                            }

                            
                        }
                    }

                }

                // Re-runs the show-only filter so the filtered view holds the new selection. That
                // filter sets and clears the same flags itself, and the finally block below clears
                // them again.
                if (tsShowBtn.Checked == true)
                {
                    tsShowBtn_CheckedChanged(null, EventArgs.Empty);
                }

                // The count shown is the layer's Selection count, not the number of selected grid
                // rows.
                DisplaySelectedRowNumberLabel(_featureLayer.Selection.Count);
            }
            finally
            {
                // The finally block also runs for the returns inside try, such as a null
                // DrawnStates or Selection, so the flags and the cursor are always restored.
                _ignoreSelectionChanged = false;
                _ignoreTableSelectionChanged = false;
                dgViewTable.ResumeLayout();
                Cursor = Cursors.Default;
            }
        }
        
        /// <summary>
        /// 선택한 레이어로 이동
        /// </summary>
        public void ZoomToSelected()
        {
            // Does nothing when no layer is bound or nothing is selected.
            if (_featureLayer == null) return;
            if (_featureLayer.Selection.Count == 0) return;

            _featureLayer.ZoomToSelectedFeatures();
        }
        /// <summary>
        /// Total comes from the dataset's NumRows, and the selected count from the argument. The
        /// label is blank when no layer is bound.
        /// </summary>
        public void DisplaySelectedRowNumberLabel(int numRows)
        {
            tsLabel.Text = _featureLayer != null ? string.Format("전체레코드={0}, 선택레코드={1}", _featureLayer.DataSet.NumRows(), numRows) : "";
        }

        #endregion Event Handlers

        #region Properties
        /// <summary>
        /// Set by the host. While true, OnSelectionChanged stops raising SelectionChanged.
        /// </summary>
        public bool HiddenOrClosed
        {
            get { return _hiddenorclosed; }
            set { _hiddenorclosed = value; }
        }
        /// <summary>
        /// Assigning the current value does nothing. Otherwise the view switches directly, without
        /// changing tsShowBtn.Checked.
        /// </summary>
        public bool ShowSelectedRowsOnly
        {
            get { return _showOnlySelectedRows; }
            set
            {
                if (value == _showOnlySelectedRows) return;

                if (value)
                {
                    ShowOnlySelectedRows();
                }
                else
                {
                    ShowAllRows();
                }
            }
        }
        /// <summary>
        /// Rebinds the grid to a new layer. Assigning the same layer returns at once, so nothing is
        /// rebound or resynced.
        /// </summary>
        public IFeatureLayer FeatureLayer
        {
            get { return _featureLayer; }
            set
            {
                if (_featureLayer == value) return;
                if (_featureLayer != null)
                {
                    // The old layer is unhooked before anything else so its selection events stop
                    // reaching this control.
                    _featureLayer.SelectionChanged -= SelectedFeaturesChanged;
                    InitializeEvents(false);

                    if (_fidField != null)
                    {
                        // The FID column is removed only if it is still present, so the old
                        // layer's table is left with its own columns.
                        if (_featureLayer.DataSet != null && _featureLayer.DataSet.DataTable.Columns.IndexOf(_fidField) != -1)
                        {
                            _featureLayer.DataSet.DataTable.Columns.Remove(_fidField);
                        }
                        // Empty rather than null: HiddenFIDColumn looks the column up by this name.
                        _fidField = string.Empty;
                    }
                }
                _featureLayer = value;

                // The three virtual-mode handlers are always removed here, because only the
                // virtual branch below reattaches them. Removing a handler that is not attached
                // has no effect in .NET.
                dgViewTable.CellValueNeeded -= dgViewTableCellValueNeeded;
                dgViewTable.CellValuePushed -= dgViewTable_CellValuePushed;
                dgViewTable.RowValidated -= dgViewTable_RowValidated;
                if (_featureLayer != null)
                {
                    // The grid is emptied before the new layer is bound, so the previous layer's
                    // rows, columns and binding never carry over.
                    dgViewTable.DataSource = null;
                    dgViewTable.Columns.Clear();
                    _featureLayer.ProgressHandler = null;

                    // Layers with fewer than 10000 rows get their attributes loaded into memory.
                    // For example, 9999 rows are filled and shown from the DataTable, while 10000
                    // unloaded rows stay in virtual mode.
                    if (_featureLayer.DataSet.NumRows() < 10000)
                    {
                        if (_featureLayer.DataSet.AttributesPopulated == false)
                        {
                            _featureLayer.DataSet.FillAttributes();
                        }
                    }

                    if (_featureLayer.DataSet.AttributesPopulated)
                    {
                        dgViewTable.VirtualMode = false;
                        // The FID column is added before binding, so the grid creates a column for
                        // it, which HiddenFIDColumn then hides.
                        AddFid(_featureLayer.DataSet.DataTable);
                        dgViewTable.DataSource = _featureLayer.DataSet.DataTable;
                    }
                    else
                    {
                        dgViewTable.VirtualMode = true;
                        dgViewTable.CellValueNeeded += dgViewTableCellValueNeeded;
                        dgViewTable.CellValuePushed += new DataGridViewCellValueEventHandler(dgViewTable_CellValuePushed);
                        dgViewTable.RowValidated += new DataGridViewCellEventHandler(dgViewTable_RowValidated);
                     
                        // Cell values in virtual mode come only from this cache.
                        _attributeCache = new AttributeCache(_featureLayer.DataSet, 16);
                        
                        // Naming each grid column after its dataset column is what lets
                        // CellValuePushed use Columns[e.ColumnIndex].Name as the field name.
                        foreach (DataColumn col in _featureLayer.DataSet.GetColumns())
                        {
                            dgViewTable.Columns.Add(col.ColumnName, col.ColumnName);
                        }
                        // Setting RowCount makes the grid request cells on demand through
                        // CellValueNeeded.
                        dgViewTable.RowCount = _featureLayer.DataSet.NumRows();
                    }

                    HiddenFIDColumn();

                    // The grid is synced from the layer before subscribing, and the constructor's
                    // Load handler syncs again once the control loads.
                    SelectedFeaturesChanged(null, EventArgs.Empty);
                    _featureLayer.SelectionChanged += SelectedFeaturesChanged;

                    InitializeEvents(true);

                    // This branch runs only if the button was checked while no layer was bound.
                    // Switching away from a bound layer unchecks it in InitializeEvents(false).
                    if (tsShowBtn.Checked == true)
                    {
                        tsShowBtn_CheckedChanged(null, EventArgs.Empty);
                    }
                }
            }
        }
        /// <summary>
        /// The grid's selected rows. In bound mode, each row's hidden FID cell holds its full-table
        /// index.
        /// </summary>
        public DataGridViewSelectedRowCollection Selection
        {
            get { return dgViewTable.SelectedRows; }
        }
        /// <summary>
        /// Lets the host suppress SetSelectionFromLayer and the On* raisers while it changes the
        /// layer selection itself.
        /// </summary>
        public bool IgnoreSelectionChanged
        {
            get { return _ignoreSelectionChanged; }
            set { _ignoreSelectionChanged = value; }
        }
        /// <summary>
        /// Reads DataSet from the bound layer, which must be set.
        /// </summary>
        public IFeatureSet FeatureSetData
        {
            get { return _featureLayer.DataSet; }
        }
        #endregion Properties

        #region Private Functions
        /// <summary>
        /// Picks the first free name among "FID0", "FID1" and so on. For example, if FID0 already
        /// exists, the column becomes FID1. Each row gets its position 0..Count-1, which matches
        /// the indices DrawnStates and DataSet.Features use elsewhere.
        /// </summary>
        private void AddFid(DataTable table)
        {
            var index = 0;
            while (table.Columns.Contains("FID" + index))
            {
                index++;
            }
            _fidField = "FID" + index;
            table.Columns.Add(_fidField, typeof(int));
            for (var i = 0; i < table.Rows.Count; i++)
            {
                table.Rows[i][_fidField] = i;
            }
        }

        /// <summary>
        /// Pushes the grid's selection to the layer. The label is updated first, even when the push
        /// itself is skipped.
        /// </summary>
        private void dgViewTableSelectionChanged(object sender, EventArgs e)
        {
            tsLabel.Text = _featureLayer != null ? string.Format("전체레코드={0}, 선택레코드={1}", _featureLayer.DataSet.NumRows(), dgViewTable.SelectedRows.Count) : "";

            if (_featureLayer == null) return;
            // Virtual mode has no FID column, so grid selection is not pushed to the layer there.
            if (!_featureLayer.DataSet.AttributesPopulated) return;

            Debug.Assert(_fidField != null);

            if (_ignoreTableSelectionChanged) return;
            // Stops the layer's SelectionChanged from re-entering SetSelectionFromLayer and
            // rewriting the grid mid-update.
            _ignoreSelectionChanged = true;
            try
            {
                // Layer selection edits are bracketed by SuspendChanges here and ResumeChanges in
                // finally, so suspension is lifted even if an edit throws.
                _featureLayer.Selection.SuspendChanges();
                // An IndexSelection is replaced wholesale with the selected rows' FIDs. Any other
                // selection gets a diff against _selectedRows instead. For example, with a
                // baseline of {1,2} and grid FIDs 2 and 3 selected, Select receives [3], UnSelect
                // receives [1], and the baseline becomes {2,3}.
                var indexSelection = _featureLayer.Selection as IndexSelection;
                if (indexSelection != null)
                {
                    indexSelection.Clear();
                    var sel = dgViewTable.SelectedRows.Cast<DataGridViewRow>().
                        Select(x => (int)x.Cells[_fidField].Value).ToList();

                    indexSelection.AddRange(sel);
                }
                else
                {
                    var selected = new List<int>();
                    var rowIndexes = _selectedRows.ToList();
                    foreach (DataGridViewRow row in dgViewTable.SelectedRows)
                    {
                        // The FID value, like _selectedRows, is the full-table index, whatever
                        // the grid's sort or filter.
                        var fid = (int)row.Cells[_fidField].Value;
                        if (!_selectedRows.Contains(fid))
                        {
                            selected.Add(fid);
                        }
                        rowIndexes.Remove(fid);
                    }
                    _featureLayer.Select(selected);
                    _featureLayer.UnSelect(rowIndexes);
                    // The baseline becomes the grid's selection, so a row deselected later is
                    // unselected on the layer too.
                    _selectedRows.AddRange(selected);
                    _selectedRows.RemoveAll(rowIndexes.Contains);
                }
                
            }
            finally
            {
                // The label is refreshed again after the layer has been updated.
                _featureLayer.Selection.ResumeChanges();
                _ignoreSelectionChanged = false;

                //label 에 선택한 갯수 표시
                tsLabel.Text = _featureLayer != null ? string.Format("전체레코드={0}, 선택레코드={1}", _featureLayer.DataSet.NumRows(), dgViewTable.SelectedRows.Count) : "";

            }
        }

        #endregion Private Functions


        #region On Events

        /// <summary>
        /// Fires the SelectionChanged EventHandler unless the pane is hidden or closed,
        /// or selection changes are being ignored.
        /// </summary>
        protected virtual void OnSelectionChanged()
        {
            if (HiddenOrClosed == true) return;
            if (_ignoreSelectionChanged) return;

            // The flag stays raised while subscribers run, so selection changes they make are not
            // echoed back through SetSelectionFromLayer.
            _ignoreSelectionChanged = true;
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }

            _ignoreSelectionChanged = false;

        }


        /// <summary>
        /// Selection row zoom 변경
        /// </summary>
        protected virtual void OnSelectionZoom()
        {
            // Raised by the zoom button after zooming, with the same guard as OnSelectionChanged.
            if (_ignoreSelectionChanged) return;

            _ignoreSelectionChanged = true;
            if (SelectionZoom != null)
            {
                SelectionZoom(this, EventArgs.Empty);
            }

            _ignoreSelectionChanged = false;
        }

        /// <summary>
        /// 맵 리프레쉬
        /// </summary>
        protected virtual void OnRefreshMap()
        {
            // Same guard pattern as the other raisers: no event while a change is in progress, and
            // the flag is raised while handlers run.
            if (_ignoreSelectionChanged) return;

            _ignoreSelectionChanged = true;

            if(MapRefreshed!= null)
            {
                MapRefreshed(this, EventArgs.Empty);
            }

            _ignoreSelectionChanged = false;

        }

        #endregion On Events

        #region ToolStrip

        /// <summary>
        /// Zooms, then raises SelectionZoom. The event is raised even when ZoomToSelected returned
        /// without zooming because nothing was selected.
        /// </summary>
        private void tsZoomtoSelectedBtn_Click(object sender, EventArgs e)
        {
            try
            {
                //zoom to select
                ZoomToSelected();
                OnSelectionZoom();
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
        }
     
        /// <summary>
        /// Also called directly, with a null sender, by SetSelectionFromLayer and the FeatureLayer
        /// setter to reapply the current view.
        /// </summary>
        private void tsShowBtn_CheckedChanged(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                //Show Only Selected  
                if(Equals(tsShowBtn.Checked, true))
                {
                    ShowOnlySelectedRows();
                }
                else
                {
                    ShowAllRows();
                }

            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Clears the selection, then unchecks the show button. If the button was checked, its
        /// CheckedChanged handler shows all rows, and none are reselected because SelectNone
        /// emptied _selectedRows.
        /// </summary>
        private void tsClearBtn_Click(object sender, EventArgs e)
        {
            try
            {
                //Clear
                SelectNone();

                tsShowBtn.Checked = false;
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        #endregion ToolStrip

        #region Show/Hidden Rows

        /// <summary>
        /// FID필드 속성테이블에서 숨김 처리한다.
        /// </summary>
        private void HiddenFIDColumn()
        {
            // The FID column is hidden rather than removed because the selection code reads
            // row.Cells[_fidField].Value.
            if (dgViewTable.Columns.Contains(_fidField))
            {
                dgViewTable.Columns[_fidField].Visible = false;
            }
        }

        /// <summary>
        /// 전체 데이타를 보여줍니다.
        /// </summary>
        private void ShowAllRows()
        {
            // Cleared first, so a failure further on does not leave the control still reporting
            // the filtered view.
            _showOnlySelectedRows = false;

            if (_featureLayer.DataSet.AttributesPopulated)  //속성테이블이 필 수이면
            {
                // Rebinding and setting row.Selected both raise grid SelectionChanged. With these
                // flags raised, none of it reaches the layer.
                _ignoreTableSelectionChanged = true;
                _ignoreSelectionChanged = true;

                dgViewTable.DataSource = _featureLayer.DataSet.DataTable;
                HiddenFIDColumn();

                // These are full-table row indices recorded by ShowOnlySelectedRows or SelectAll,
                // so each grid row is found by its FID cell (a sorted grid shows rows in another
                // order), and every other row, the one the grid selects on rebinding too, is
                // unselected. After SelectNone the list is empty, so nothing is reselected.
                foreach (DataGridViewRow row in dgViewTable.Rows)
                {
                    row.Selected = _selectedRows.Contains((int)row.Cells[_fidField].Value);
                }
                _ignoreTableSelectionChanged = false;
                _ignoreSelectionChanged = false;
            }
            else
            {
                // Virtual mode gets a fresh cache over the whole dataset and one grid row per
                // entry in DrawnStates. Grid selection is not restored in this branch.
                _attributeCache = new AttributeCache(_featureLayer.DataSet, 16);
                dgViewTable.RowCount = _featureLayer.DrawnStates.Length;
            }
            
            // Repaints so the rebound or resized grid is drawn at once.
            Refresh();
        }

        /// <summary>
        /// 선택한 행만 보여줍니다.
        /// </summary>
        private void ShowOnlySelectedRows()
        {
            // Replaces the grid's source with a new table holding only the selected features. Both
            // flags stay raised throughout, so building the view changes nothing on the layer.
            _ignoreSelectionChanged = true;
            _ignoreTableSelectionChanged = true;

            //속성이 필에 있는 경우
            if (_featureLayer.DataSet.AttributesPopulated)  
            {
                var rowCount = _featureLayer.DataSet.DataTable.Rows.Count;
                dgViewTable.SuspendLayout();

                //필터 데이타 테이블을 만듬
                var filteredData = new DataTable();
                // Row values are copied by position through ItemArray. The filtered table
                // therefore needs the layer table's column order, with the FID column at the end,
                // where AddFid appended it.
                filteredData.Columns.AddRange(_featureLayer.DataSet.GetColumns());
                if (!filteredData.Columns.Contains(_fidField))
                {
                    filteredData.Columns.Add(_fidField, typeof(int));
                }

                //필터 데이타 선택집합 넣음
                if (_selectionIndices == null) _selectionIndices = new List<int>();
                _selectionIndices.Clear();

                _selectedRows.Clear();
                // Table row i and DrawnStates[i] describe the same feature. For example, if rows 3
                // and 8 are selected, the filtered table gets two rows with FID 3 and 8, and
                // _selectedRows becomes {3,8}.
                for (var i = 0; i < rowCount; i++)
                {
                    if (_featureLayer.DrawnStates[i].Selected == false)
                    {
                    }
                    else
                    {
                        var newRow = filteredData.NewRow();
                        newRow.ItemArray = _featureLayer.DataSet.DataTable.Rows[i].ItemArray;
                        filteredData.Rows.Add(newRow);
                        _selectionIndices.Add(i);
                        _selectedRows.Add(i);
                    }
                }
                dgViewTable.DataSource = filteredData;
                HiddenFIDColumn();
                // Every row shown here is a selected feature, so all are marked selected.
                dgViewTable.SelectAll();
                dgViewTable.ResumeLayout();
            }
            else
            {
                // In virtual mode the cache spans only the layer's Selection, so grid row i shows
                // the i-th selected feature.
                _attributeCache = new AttributeCache(_featureLayer.Selection, 16);
                dgViewTable.Rows.Clear();

                dgViewTable.RowCount = _featureLayer.Selection.Count;
            }

            _ignoreTableSelectionChanged = false;
            _ignoreSelectionChanged = false;
            _showOnlySelectedRows = true;
        }

        #endregion Show/Hidden Rows


        #region Selected

        /// <summary>
        /// 전체 Row를 선택한다.
        /// </summary>
        private void SelectAll()
        {
            // Behaviour depends on the current view. In the filtered view, it selects what is
            // shown. In the full view, it selects every feature.
            if (_showOnlySelectedRows)
            {
                if (_featureLayer != null)
                {
                    if (_featureLayer.DataSet.AttributesPopulated)
                    {
                        _ignoreSelectionChanged = true;
                        _ignoreTableSelectionChanged = true;
                        
                        var featureIds = new List<int>();
                        foreach (DataGridViewRow row in dgViewTable.Rows)
                        {
                            row.Selected = true;
                            featureIds.Add((int)row.Cells[_fidField].Value);
                        }
                        // The FIDs of every shown row are sent to the layer, as full-table
                        // indices.
                        _featureLayer.Select(featureIds);

  
                        _ignoreSelectionChanged = false;
                        _ignoreTableSelectionChanged = false;

                        
                    }
                    else
                    {
                        // The row count is reset to the full dataset count, and rows within the
                        // cache's pages are marked selected.
                        if (_showOnlySelectedRows) dgViewTable.RowCount = _featureLayer.DataSet.NumRows();

                        foreach (AttributeCache.DataPage page in _attributeCache.Pages)
                        {
                            for (var row = page.LowestIndex; row <= page.HighestIndex; row++)
                            {
                                dgViewTable.Rows[row].Selected = true;
                            }
                        }
                    }
                }
            }
            else
            {
                _ignoreSelectionChanged = true;
                // _selectedRows becomes 0..NumRows-1, so a later ShowAllRows reselects every row.
                // For example, 5 rows give {0,1,2,3,4}.
                _selectedRows = new List<int>();
                for (var i = 0; i < _featureLayer.DataSet.NumRows(); i++)
                {
                    _selectedRows.Add(i);
                }
                if (_featureLayer != null)
                {
                    // The layer selects everything itself, and Invalidate asks for a redraw.
                    _featureLayer.SelectAll();
                    _featureLayer.Invalidate();
                    _ignoreTableSelectionChanged = true;
                    if (_featureLayer.DataSet.AttributesPopulated)
                    {
                        dgViewTable.SelectAll();
                    }
                    else
                    {
                        if (_showOnlySelectedRows) dgViewTable.RowCount = _featureLayer.DataSet.NumRows();
                        if (dgViewTable.VirtualMode)
                        {
                            foreach (DataGridViewRow row in dgViewTable.Rows)
                            {
                                row.Selected = true;
                            }
                        }
                        else
                        {
                            foreach (AttributeCache.DataPage page in _attributeCache.Pages)
                            {
                                for (var row = page.LowestIndex; row <= page.HighestIndex; row++)
                                {
                                    dgViewTable.Rows[row].Selected = true;
                                }
                            }
                        }
                    }
                    _ignoreTableSelectionChanged = false;
                }
                _ignoreSelectionChanged = false;
            }
        }

        /// <summary>
        /// 모든 Row를 선택해체 한다.
        /// </summary>
        private void SelectNone()
        {
            // Empties the baseline and the layer's selection, then clears the grid. Both flags are
            // raised so the grid's events are not pushed back to the layer.
            _ignoreSelectionChanged = true;
            _selectedRows = new List<int>();
            _ignoreTableSelectionChanged = true;
            if (_featureLayer != null)
            {
                _featureLayer.ClearSelection();
                if (!_featureLayer.DataSet.AttributesPopulated)
                {
                    // In virtual mode, only rows inside the cache's pages are deselected one by
                    // one.
                    foreach (AttributeCache.DataPage page in _attributeCache.Pages)
                    {
                        for (var row = page.LowestIndex; row <= page.HighestIndex; row++)
                        {
                            dgViewTable.Rows[row].Selected = false;
                        }
                    }
                }
                else
                {
                    dgViewTable.ClearSelection();
                }
            }
            _ignoreTableSelectionChanged = false;
            _ignoreSelectionChanged = false;
        }

        /// <summary>
        /// 선택집합 변경
        /// </summary>
        private void InvertSelection()
        {
            // In bound mode, each grid row is flipped and both sets of FIDs are pushed to the
            // layer. In virtual mode, the layer inverts itself and the cached rows are copied back
            // from DrawnStates.
            if (_ignoreSelectionChanged) return;
            _ignoreSelectionChanged = true;

            if (_featureLayer != null)
            {
                if (_featureLayer.DataSet.AttributesPopulated)
                {
                    // Bound mode needs the FID column in the layer's table to map rows to
                    // features.
                    if (string.IsNullOrEmpty(_fidField) || !_featureLayer.DataSet.DataTable.Columns.Contains(_fidField)) return;
                    _ignoreTableSelectionChanged = true;

                    var selected = new List<int>();
                    var unselected = new List<int>();
                    foreach (DataGridViewRow row in dgViewTable.Rows)
                    {
                        var isSelected = !row.Selected;
                        row.Selected = isSelected;
                        if (isSelected)
                        {
                            selected.Add((int)row.Cells[_fidField].Value);
                        }
                        else
                        {
                            unselected.Add((int)row.Cells[_fidField].Value);
                        }
                    }

                    // Select and UnSelect run between SuspendChanges and ResumeChanges, the same
                    // bracketing dgViewTableSelectionChanged uses.
                    _featureLayer.Selection.SuspendChanges();
                    _featureLayer.Select(selected);
                    _featureLayer.UnSelect(unselected);
                    _featureLayer.Selection.ResumeChanges();

                    _ignoreTableSelectionChanged = false;
                }
                else
                {
                    _featureLayer.InvertSelection();
                    _featureLayer.Invalidate();
                    foreach (AttributeCache.DataPage page in _attributeCache.Pages)
                    {
                        for (var row = page.LowestIndex; row <= page.HighestIndex; row++)
                        {
                            dgViewTable.Rows[row].Selected = _featureLayer.DrawnStates[row].Selected;
                        }
                    }
                }
            }
            _ignoreSelectionChanged = false;
        }

        #endregion Selected

        #region Find
        /// <summary>
        /// Trims and lower-cases the text, then selects features matching the built expression. It
        /// returns whether the layer's selection is non-empty afterwards, and false for null.
        /// </summary>
        private bool FindString(string exp)
        {
            if (exp == null) return false;

            exp = exp.Trim().ToLower();
            string filterExpression = BuildFindExpression(exp);
            _featureLayer.SelectByAttribute(filterExpression);
            return _featureLayer.Selection.Count > 0;
        }

        /// <summary>
        /// Builds one prefix LIKE criterion per string-typed column and joins them with OR. For
        /// example, columns NAME and ADDR with input ab give "[NAME] LIKE 'ab%' OR [ADDR] LIKE
        /// 'ab%'". A layer with no string columns yields an empty string.
        /// </summary>
        private string BuildFindExpression(string findString)
        {
            var criteriaListByField = new List<string>();
            var escapedFindString = EscapeLikeValue(findString);
            foreach (DataColumn col in _featureLayer.DataSet.GetColumns())
            {
                if (col.DataType != typeof(string)) continue;
                ////////////////////////////////////////////
                var criteria = string.Format("[{0}] LIKE '{1}%'", col.ColumnName, escapedFindString);
                criteriaListByField.Add(criteria);
                ////////////////////////////////////////////
            }

            //Create concatenated expression with an "or" between each field
            return string.Join(" OR ", criteriaListByField);
        }

        /// <summary>
        /// LIKE 식에 넣을 값의 따옴표와 와일드카드 문자를 이스케이프한다.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            // Makes the user's text match literally inside the quoted LIKE value. The wildcards *
            // and % and the brackets are each wrapped in brackets, and a single quote is doubled.
            // For example, 50% becomes 50[%] and o'k becomes o''k.
            var sb = new StringBuilder(value.Length);
            foreach (var c in value)
            {
                switch (c)
                {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        // 검색버튼 Click  
        private void tsFind_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            try
            {
                //find
                var findStr = tsInput.Text;

                // The hint text counts as no input. The length limit of two or more characters is
                // checked after trimming, as FindString searches the trimmed text.
                if (!string.IsNullOrEmpty(findStr) && findStr != CONST_INPUT_HIND && findStr.Trim().Length > 1)
                {
                    // The untrimmed text is passed on, because FindString trims it itself.
                    FindString(tsInput.Text);
                }
                else
                {
                    // Shown for empty input, the placeholder, or fewer than two non-blank
                    // characters.
                    MessageBox.Show("검색내용은 두글자 이상이어야 합니다.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The text is cleared only when it equals the placeholder, so text the user typed survives
        /// focus changes.
        /// </summary>
        private void tsInput_Enter(object sender, EventArgs e)
        {
            if (tsInput.Text == CONST_INPUT_HIND)
            {
                tsInput.Text = "";
                tsInput.ForeColor = SystemColors.WindowText;
            }
        }

        /// <summary>
        /// The placeholder returns only for truly empty text. Whitespace-only input is kept.
        /// </summary>
        private void tsInput_Leave(object sender, EventArgs e)
        {
            if (tsInput.Text.Length == 0)
            {
                tsInput.Text = CONST_INPUT_HIND;
                tsInput.ForeColor = SystemColors.GrayText;
            }
        }

        #endregion Find

       
        

        #region Control on Add

        /// <summary>
        /// Shared logger for this type. Every UI handler's catch block writes to it.
        /// </summary>
        private static readonly ILog log =
        LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Designer Generated Code

        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스가 삭제되어야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            // base.Dispose raises Disposed, which runs the constructor's handler that unbinds the
            // layer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributeTablePane));
            this.tstripTable = new System.Windows.Forms.ToolStrip();
            this.tsClearBtn = new System.Windows.Forms.ToolStripButton();
            this.tsZoomtoSelectedBtn = new System.Windows.Forms.ToolStripButton();
            this.tsShowBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsFindLabel = new System.Windows.Forms.ToolStripLabel();
            this.tsInput = new System.Windows.Forms.ToolStripTextBox();
            this.tsFind = new System.Windows.Forms.ToolStripButton();
            this.sstripTable = new System.Windows.Forms.StatusStrip();
            this.tsLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgViewTable = new System.Windows.Forms.DataGridView();
            this.tstripTable.SuspendLayout();
            this.sstripTable.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewTable)).BeginInit();
            this.SuspendLayout();
            // 
            // tstripTable
            // 
            this.tstripTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsClearBtn,
            this.tsZoomtoSelectedBtn,
            this.tsShowBtn,
            this.toolStripSeparator1,
            this.tsFindLabel,
            this.tsInput,
            this.tsFind});
            this.tstripTable.Location = new System.Drawing.Point(0, 0);
            this.tstripTable.Name = "tstripTable";
            this.tstripTable.Size = new System.Drawing.Size(675, 25);
            this.tstripTable.TabIndex = 1;
            this.tstripTable.Text = "toolStrip1";
            // 
            // tsClearBtn
            // 
            this.tsClearBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsClearBtn.Image = ((System.Drawing.Image)(resources.GetObject("tsClearBtn.Image")));
            this.tsClearBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsClearBtn.Name = "tsClearBtn";
            this.tsClearBtn.Size = new System.Drawing.Size(23, 22);
            this.tsClearBtn.Text = "선택해제";
            this.tsClearBtn.ToolTipText = "선택한 객체를 해제합니다.";
            this.tsClearBtn.Click += new System.EventHandler(this.tsClearBtn_Click);
            // 
            // tsZoomtoSelectedBtn
            // 
            this.tsZoomtoSelectedBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsZoomtoSelectedBtn.Image = ((System.Drawing.Image)(resources.GetObject("tsZoomtoSelectedBtn.Image")));
            this.tsZoomtoSelectedBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsZoomtoSelectedBtn.Name = "tsZoomtoSelectedBtn";
            this.tsZoomtoSelectedBtn.Size = new System.Drawing.Size(23, 22);
            this.tsZoomtoSelectedBtn.Text = "선택이동";
            this.tsZoomtoSelectedBtn.ToolTipText = "선택한 객체로 이동합니다.";
            this.tsZoomtoSelectedBtn.Click += new System.EventHandler(this.tsZoomtoSelectedBtn_Click);
            // 
            // tsShowBtn
            // 
            this.tsShowBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsShowBtn.Image = global::LANTEREL.UIComponent.Properties.Resources.IMG_SELECTEDROW;
            this.tsShowBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsShowBtn.Name = "tsShowBtn";
            this.tsShowBtn.Size = new System.Drawing.Size(23, 22);
            this.tsShowBtn.Text = "toolStripButton1";
            this.tsShowBtn.ToolTipText = "선택 레코드만 보여줍니다.";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsFindLabel
            // 
            this.tsFindLabel.Name = "tsFindLabel";
            this.tsFindLabel.Size = new System.Drawing.Size(38, 22);
            this.tsFindLabel.Text = "검색 :";
            // 
            // tsInput
            // 
            this.tsInput.Name = "tsInput";
            this.tsInput.Size = new System.Drawing.Size(150, 25);
            // 
            // tsFind
            // 
            this.tsFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsFind.Image = global::LANTEREL.UIComponent.Properties.Resources.IMG_FIND;
            this.tsFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsFind.Name = "tsFind";
            this.tsFind.Size = new System.Drawing.Size(23, 22);
            this.tsFind.Text = "toolStripButton1";
            this.tsFind.ToolTipText = "현재 데이터에서 검색합니다.";
            this.tsFind.Click += new System.EventHandler(this.tsFind_Click);
            // 
            // sstripTable
            // 
            this.sstripTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsLabel});
            this.sstripTable.Location = new System.Drawing.Point(0, 200);
            this.sstripTable.Name = "sstripTable";
            this.sstripTable.Size = new System.Drawing.Size(675, 22);
            this.sstripTable.TabIndex = 3;
            this.sstripTable.Text = "statusStrip1";
            // 
            // tsLabel
            // 
            this.tsLabel.Name = "tsLabel";
            this.tsLabel.Size = new System.Drawing.Size(41, 17);
            this.tsLabel.Text = "Total=";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgViewTable);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(675, 175);
            this.panel1.TabIndex = 4;
            // 
            // dgViewTable
            // 
            this.dgViewTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgViewTable.Location = new System.Drawing.Point(26, 15);
            this.dgViewTable.Name = "dgViewTable";
            this.dgViewTable.RowTemplate.Height = 23;
            this.dgViewTable.Size = new System.Drawing.Size(276, 98);
            this.dgViewTable.TabIndex = 1;
            // 
            // AttributeTablePane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.sstripTable);
            this.Controls.Add(this.tstripTable);
            this.Name = "AttributeTablePane";
            this.Size = new System.Drawing.Size(675, 222);
            this.tstripTable.ResumeLayout(false);
            this.tstripTable.PerformLayout();
            this.sstripTable.ResumeLayout(false);
            this.sstripTable.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgViewTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ToolStrip tstripTable;
        private System.Windows.Forms.ToolStripButton tsClearBtn;
        private System.Windows.Forms.ToolStripButton tsZoomtoSelectedBtn;
        private System.Windows.Forms.StatusStrip sstripTable;
        private System.Windows.Forms.ToolStripStatusLabel tsLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dgViewTable;
        private System.Windows.Forms.ToolStripButton tsShowBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel tsFindLabel;
        private System.Windows.Forms.ToolStripTextBox tsInput;
        private System.Windows.Forms.ToolStripButton tsFind;

        #endregion
    }
}
