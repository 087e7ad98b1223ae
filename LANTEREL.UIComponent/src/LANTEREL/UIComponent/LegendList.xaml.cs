/*
 * Drives a WPF legend panel that mirrors the layers of a DotSpatial map. Each map layer is wrapped
 * in a MapLayer and kept in the observable m_MapLayers collection, which is bound to the lvLegend
 * list view; the top legend row stands for the layer the map draws last. The map must be given
 * through SetMapControl before the control loads, because the Loaded handler subscribes to the map
 * frame's events, sets up drag-and-drop reordering and reads layer codes from
 * Schema\NGILayersDef.nst. Layers enter the legend through RefreshLegendView, which places them by
 * geometry type. The drag, reorder and show/hide-all commands write back to the map by clearing
 * its layer list and adding the legend's layers in reverse. Long operations wrap their work in
 * SuspendEvents/ResumeEvents and BeginInit/EndInit, and most of them also raise
 * OnIsEnabledLegendView(false) before and (true) after, so the host can lock its UI.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Reflection;
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Symbology;
using DotSpatial.Topology;
using log4net;
using LANTEREL.UIComponent.Controls;
using LANTEREL.UIComponent.DragUI;
using ZALRATIA.Core.LegendSchema.IUSchema;
using ZALRATIA.Core.CustomControls;
using System.Xml;
using System.IO;
using ZALRATIA.Core.Utility;
using ZALRATIA.Core.GeoCommon;
using Constants = ZALRATIA.Core.GeoCommon.Constants;

namespace LANTEREL.UIComponent
{
    public partial class LegendList : UserControl
    {
        /// <summary>
        /// Logger for this class; every catch block in the file logs the exception under the name
        /// of the method that threw it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Layer code table filled by ReadNGILayerCode and handed to every MapLayer built in
        /// RefreshLegendView; it is null until the first read, and after a failed read it holds
        /// only the entries parsed before the error.
        /// </summary>
        IList<NGILayerCode> m_NGILayerCodes = null;
        /// <summary>
        /// Signature shared by OnOpenTable, OnRemoveTable and OnClearLayers, which pass the
        /// affected layer, or null in the case of OnClearLayers.
        /// </summary>
        public delegate void LegendViewTableEventHandler(ILayer pLayer);
        /// <summary>
        /// Signature for OnIsEnabledLegendView: false is raised before a long legend or map update
        /// and true after it, so the host can disable and re-enable its controls.
        /// </summary>
        public delegate void LegendViewEnabledEventHandler(bool isEnabled);

        /// <summary>
        /// Signature for OnChangeLayerList, which receives the m_MapLayers collection object itself
        /// rather than a copy.
        /// </summary>
        public delegate void LayerListChangeEventHandler(IList<MapLayer> mapLayers);
        /// <summary>
        /// Backing collection of the legend, index 0 being the top row; it is bound as
        /// lvLegend.ItemsSource, and wherever the map is rebuilt from it the map gets the reverse
        /// order. btnLayerOrder_Click replaces this instance, so a reference taken earlier, for
        /// example one passed through OnChangeLayerList, can point to a collection no longer shown.
        /// </summary>
        private ObservableCollection<MapLayer> m_MapLayers = new ObservableCollection<MapLayer>();

        /// <summary>
        /// Only XAML initialization happens here; everything that touches m_MapControl waits for
        /// Loaded, so the map can be assigned through SetMapControl after construction.
        /// </summary>
        public LegendList()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(LegendList_Loaded);
        }

        /// <summary>
        /// Loaded can fire again when the control is re-added to a visual tree; this runs only on
        /// the first, so the handlers in InitEvents are subscribed once and the legend is not
        /// cleared again. m_MapControl must be assigned through SetMapControl before this runs.
        /// </summary>
        private void LegendList_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= LegendList_Loaded;
            InitEvents();
            InitDragListView();
            // Layer codes are read after the legend is bound; any layer added through
            // RefreshLegendView before this point is built with a null code list.
            ReadNGILayerCode();
        }

        /// <summary>
        /// Map whose layer collection and frame this control reads and rebuilds; the event setup
        /// run on Loaded dereferences it without a null check.
        /// </summary>
        IMap m_MapControl;
        /// <summary>
        /// Write-only; takes the concrete Map and stores it through the IMap interface.
        /// </summary>
        public Map SetMapControl { set { m_MapControl = value; } }
        /// <summary>
        /// Returns a snapshot list, so callers can enumerate it while the legend collection
        /// changes, and changes made to the returned list do not reach the legend.
        /// </summary>
        public IList<MapLayer> GetMapLayers { get { return this.m_MapLayers.ToList(); } }

        #region PublicFunction

        /// <summary>
        /// 이벤트 추가 설정
        /// </summary>
        private bool bAddEventLengendView = false;
        public bool AddEventLengendView { get { return bAddEventLengendView; } set { bAddEventLengendView = value; } }

        /// <summary>
        /// Legend화면 Clear
        /// </summary>
        public void ClearsLegendView()
        {
            // Map layer events are suspended and the list view held in BeginInit while the
            // collection is emptied; the finally block undoes both even when a step in between
            // throws.
            try
            {
                m_MapControl.Layers.SuspendEvents();
                lvLegend.BeginInit();
                m_MapLayers.Clear();
                // Clearing the binding and assigning the same collection again makes lvLegend
                // rebuild its items from m_MapLayers; the same pattern follows every bulk change
                // in this file.
                lvLegend.ClearValue(ItemsControl.ItemsSourceProperty);
                lvLegend.ItemsSource = m_MapLayers;
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
            finally
            {
                lvLegend.UpdateLayout();
                lvLegend.EndInit();
                m_MapControl.Layers.ResumeEvents();
            }
        }

        /// <summary>
        /// Legend화면 새로고침
        /// </summary>
        public void RefreshLegendView(IMapLayerCollection mapLayerCollection)
        {
            // A null collection is ignored without touching the legend or the map.
            if (mapLayerCollection == null) return;

            try
            {
                m_MapControl.Layers.SuspendEvents();
                lvLegend.BeginInit();

                // The branch depends on the map's layer count, not the legend's: when the map
                // already has layers, each new one is placed by geometry type; otherwise each is
                // inserted at the top.
                if (m_MapControl.Layers.Count > 0)
                {
                    foreach (IMapLayer mapLayer in mapLayerCollection)
                    {
                        // Each legend entry is built with the current symbol definition and layer
                        // code table, then has its visibility controls set for the type chosen in
                        // cboNgiType; a null SelectedValue makes the cast throw, the catch logs it
                        // and the remaining layers are not added.
                        MapLayer newMapLayer = new MapLayer(mapLayer, SelectedGeometrySymbolDefinition, m_NGILayerCodes);
                        newMapLayer.VisibilityLayerControlRefresh((NGILayerTypeConstants)cboNgiType.SelectedValue);

                        // Default position is the top row; Polygon and any geometry type not
                        // handled below stay there.
                        int insertNo = 0;

                        switch (newMapLayer.GeometryType)
                        {
                            // Points go at the first existing Point row; if that search gives 0
                            // and any non-Point row exists, they go to the end instead. For
                            // example, [Polygon, Line, Point] gives 2, [Polygon, Line] gives 2
                            // (the end), and [Point, Line] also gives 2 because its first Point is
                            // already at index 0.
                            case Constants.GeometryType.Point:

                                for (int i = 0; i < m_MapLayers.Count; i++)
                                {
                                    if (m_MapLayers[i].GeometryType == Constants.GeometryType.Point)
                                    {
                                        insertNo = i;
                                        break;
                                    }
                                }

                                if (insertNo == 0 && m_MapLayers.Where(x => x.GeometryType != Constants.GeometryType.Point).Count() > 0)
                                    insertNo = m_MapLayers.Count;
                                break;
                            // Lines go at the first existing Line row; if that gives 0, at the
                            // first Point row; if still 0 while any Polygon row exists, at the
                            // end. For example, [Polygon, Point] gives 1, [Polygon] gives 1, and
                            // [Point] gives 0.
                            case Constants.GeometryType.Line:

                                for (int i = 0; i < m_MapLayers.Count; i++)
                                {
                                    if (m_MapLayers[i].GeometryType == Constants.GeometryType.Line)
                                    {
                                        insertNo = i;
                                        break;
                                    }
                                }

                                if (insertNo == 0 && m_MapLayers.Where(x => x.GeometryType == Constants.GeometryType.Point).Count() > 0)
                                {
                                    for (int i = 0; i < m_MapLayers.Count; i++)
                                    {
                                        if (m_MapLayers[i].GeometryType == Constants.GeometryType.Point)
                                        {
                                            insertNo = i;
                                            break;
                                        }
                                    }
                                }

                                if (insertNo == 0 && m_MapLayers.Where(x => x.GeometryType == Constants.GeometryType.Polygon).Count() > 0)
                                {
                                    for (int i = 0; i < m_MapLayers.Count; i++)
                                    {
                                        if (m_MapLayers[i].GeometryType == Constants.GeometryType.Polygon)
                                        {
                                            // The loop only confirms that a Polygon row exists;
                                            // the position taken is the collection count, not the
                                            // index found.
                                            insertNo = m_MapLayers.Count;
                                            break;
                                        }
                                    }
                                }
                                break;
                            // Polygons always go to the top row, above every existing entry.
                            case Constants.GeometryType.Polygon:
                                insertNo = 0;
                                break;
                        }

                        // Each insert raises CollectionChanged, which, once InitEvents has
                        // subscribed, reaches OnChangeLayerList once per layer added.
                        m_MapLayers.Insert(insertNo, newMapLayer);
                    }
                }
                else
                {
                    // With an empty map every layer is inserted at index 0, so the legend ends up
                    // in the reverse of mapLayerCollection's enumeration order: A, B, C becomes C,
                    // B, A.
                    foreach (IMapLayer mapLayer in mapLayerCollection)
                    {
                        MapLayer newMapLayer = new MapLayer(mapLayer, SelectedGeometrySymbolDefinition, m_NGILayerCodes);
                        newMapLayer.VisibilityLayerControlRefresh((NGILayerTypeConstants)cboNgiType.SelectedValue);
                        m_MapLayers.Insert(0, newMapLayer);
                    }
                }

                lvLegend.ClearValue(ItemsControl.ItemsSourceProperty);
                lvLegend.ItemsSource = m_MapLayers;

            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
            finally
            {
                lvLegend.UpdateLayout();
                lvLegend.EndInit();
                m_MapControl.Layers.ResumeEvents();
            }
        }

        /// <summary>
        /// 지형지물 분류값이 0 보다 큰 레이어가 하나라도 있는지 체크
        /// </summary>
        /// <returns></returns>
        public bool ExistsLayerFearures()
        {
            // Returns true at the first layer whose FeatureLgndCategory has any entry; an empty
            // legend, or one where every category is empty, returns false.
            foreach (var item in m_MapLayers)
            {
                if (item.FeatureLgndCategory.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// NGILayersDef.nst 를 읽어 NGILayerCode 에 List로 가지고 있음
        /// </summary>
        public void ReadNGILayerCode()
        {
            try
            {
                // The list is replaced before reading, so a reread discards earlier codes, and a
                // file that fails midway leaves only the entries read before the failure.
                m_NGILayerCodes = new List<NGILayerCode>();

                // The schema path is resolved against the application base directory, not the
                // current working directory.
                string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Schema\NGILayersDef.nst");
                XmlDocument xdoc = new XmlDocument();
                // With no resolver, external resources the document refers to, such as a DTD or
                // external entities, are not fetched while loading.
                xdoc.XmlResolver = null;
                xdoc.Load(strPath);
                // Only Layer elements directly under a root Layers element are read; a file with
                // another root yields no codes and no error.
                XmlNodeList xnList = xdoc.SelectNodes("/Layers/Layer");

                foreach (XmlNode xnValue in xnList)
                {
                    // All six attributes are required and looked up by exact, case-sensitive name,
                    // including the lowercase order; a missing one makes the indexer return null,
                    // the .Value access throws, and the catch logs it and shows the error box.
                    string strCdName = xnValue.Attributes["CdName"].Value;
                    string strNgiName = xnValue.Attributes["NgiName"].Value;
                    string strAlias = xnValue.Attributes["Alias"].Value;
                    string strGeometryType = xnValue.Attributes["GeometryType"].Value; //Point / Line / Polygon / Etc
                    string strNGILayerType = xnValue.Attributes["NGILayerType"].Value;
                    string strOrder = xnValue.Attributes["order"].Value;

                    // Values reach NGILayerCode as raw strings; geometry type and order text are
                    // not checked here.
                    NGILayerCode nglayerCode = new NGILayerCode(strCdName, strNgiName, strAlias, strGeometryType, strNGILayerType, strOrder);
                    m_NGILayerCodes.Add(nglayerCode);
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
                MessageBox.Show("NGILayersDef.nst 파일을 읽을 수 없습니다.");
            }
        }

        #endregion
        #region Events

        /// <summary>
        /// Raised by mnuItem_OpenTable_Click with the selected row's ILayer.
        /// </summary>
        public event LegendViewTableEventHandler OnOpenTable;
        /// <summary>
        /// Raised from MapFrame_LayerRemoved with the layer the map frame reports as removed.
        /// </summary>
        public event LegendViewTableEventHandler OnRemoveTable;
        /// <summary>
        /// Raised with null after Layers_ItemChanged empties the legend because the map has no
        /// layers left.
        /// </summary>
        public event LegendViewTableEventHandler OnClearLayers;
        /// <summary>
        /// Raised on every change to m_MapLayers and after each change notice from the map's layer
        /// collection, always with m_MapLayers as its argument.
        /// </summary>
        public event LayerListChangeEventHandler OnChangeLayerList;
        public event LegendViewEnabledEventHandler OnIsEnabledLegendView;

        private void InitEvents()
        {
            // ClearsLegendView runs first because it assigns m_MapLayers to lvLegend.ItemsSource;
            // the CollectionChanged subscription below would throw on a null ItemsSource.
            ClearsLegendView();
            //Layer Removed //Raised when a layer is removed from this Data set to inform the parent that it has been removed.
            m_MapControl.MapFrame.LayerRemoved += new EventHandler<LayerEventArgs>(MapFrame_LayerRemoved);
            //Layer Change
            m_MapControl.MapFrame.Layers.ItemChanged += new EventHandler(Layers_ItemChanged);
            ((INotifyCollectionChanged)lvLegend.ItemsSource).CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(LegendList_CollectionChanged);
        }

        private void LegendList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Fires for every kind of change, including the Reset raised by Clear, and passes the
            // whole collection rather than the changed items.
            if (OnChangeLayerList != null)
            {
                this.OnChangeLayerList(this.m_MapLayers);
            }
        }

        /// <summary>
        /// Layer 변경
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Layers_ItemChanged(object sender, EventArgs e)
        {
            // Only change notices whose sender is a map layer collection are handled; any other
            // sender is ignored.
            if (sender is IMapLayerCollection)
            {
                IMapLayerCollection layers = (IMapLayerCollection)sender;
                // When the map has no layers left but the legend still has rows, the legend is
                // cleared to match; clearing also raises CollectionChanged, so together with the
                // call below OnChangeLayerList is raised twice in this case.
                if (layers.Count == 0 && m_MapLayers.Count > 0)
                {
                    try
                    {
                        m_MapControl.Layers.SuspendEvents();
                        lvLegend.BeginInit();
                        m_MapLayers.Clear();
                        lvLegend.ClearValue(ItemsControl.ItemsSourceProperty);
                        lvLegend.ItemsSource = m_MapLayers;
                    }
                    catch (Exception error)
                    {
                        log.Error(error.TargetSite.Name, error);
                    }
                    finally
                    {
                        lvLegend.UpdateLayout();
                        lvLegend.EndInit();
                        m_MapControl.Layers.ResumeEvents();
                    }

                    // Raised after the finally block, so the legend is already empty and layer
                    // events have resumed when subscribers run.
                    if (OnClearLayers != null)
                    {
                        this.OnClearLayers(null);
                    }
                }

                if (this.OnChangeLayerList != null)
                {
                    this.OnChangeLayerList(this.m_MapLayers);
                }
            }
        }

        private void MapFrame_LayerRemoved(object sender, LayerEventArgs e)
        {
            if (OnRemoveTable != null)
            {
                this.OnRemoveTable(e.Layer);
            }
        }

        /// <summary>
        /// Layer 메뉴 팝업 열림
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctxmnuLvLegend_Opened(object sender, RoutedEventArgs e)
        {
            try
            {
                ContextMenu ctxMenu = (ContextMenu)sender;

                if (ctxMenu != null)
                {
                    // The menu item is looked up by name in the menu's logical tree; if it is not
                    // found, nothing is changed.
                    MenuItem mnuItem_RemoveLayer = LogicalTreeHelper.FindLogicalNode(ctxMenu, "mnuItem_RemoveLayer") as MenuItem;

                    if (mnuItem_RemoveLayer != null)
                    {
                        // Remove is enabled only for exactly one selected row, since the click
                        // handler removes just SelectedItem.
                        mnuItem_RemoveLayer.IsEnabled = lvLegend.SelectedItems.Count == 1 ? true : false;
                    }
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
        }

        /// <summary>
        /// Layer 삭제
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItem_RemoveLayer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The list is disabled and map frame events are suspended for the removal; finally
                // restores both even if a step throws.
                lvLegend.IsEnabled = false;
                m_MapControl.MapFrame.SuspendEvents();
                MapLayer selectedLayer = (MapLayer)lvLegend.SelectedItem;
                if (selectedLayer != null)
                {
                    // The legend row is removed and the list rebound first, then the layer is
                    // removed from the map frame; with nothing selected neither happens.
                    m_MapLayers.Remove(selectedLayer);

                    lvLegend.BeginInit();
                    lvLegend.ClearValue(ItemsControl.ItemsSourceProperty);
                    lvLegend.ItemsSource = m_MapLayers;
                    lvLegend.UpdateLayout();
                    lvLegend.EndInit();

                    m_MapControl.MapFrame.Remove(selectedLayer.Layer);
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
            finally
            {
                m_MapControl.MapFrame.ResumeEvents();
                lvLegend.IsEnabled = true;
            }
        }

        /// <summary>
        /// Layer 속성
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItem_PropertyLayer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MapLayer selectedLayer = (MapLayer)lvLegend.SelectedItem;
                if (selectedLayer != null)
                {
                    // Opens the property dialog modally; the reference is dropped once it closes.
                    frmLgndProperty frm = new frmLgndProperty(selectedLayer);
                    frm.ShowDialog();
                    frm = null;
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
        }

        /// <summary>
        /// 선택된 도형 위치로 이동
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItem_MoveSelectedEntity_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MapLayer selectedLayer = (MapLayer)lvLegend.SelectedItem;
                if (selectedLayer != null)
                {
                    ILayer layer = selectedLayer.Layer;
                    // Only feature layers carry a selection; any other layer type makes this cast
                    // throw, and the catch logs it.
                    IMapFeatureLayer featureLayer = (IMapFeatureLayer)layer;
                    ISelection selection = featureLayer.Selection;
                    // With no selected features the view is left as it is; otherwise the view
                    // extents become the selection's bounding envelope and the map redraws.
                    if (selection.Count > 0)
                    {
                        m_MapControl.ViewExtents = new Extent(selection.Envelope);
                        m_MapControl.Invalidate();
                    }
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
        }

        /// <summary>
        /// 레이어 속성정보
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItem_OpenTable_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // With no selected row selectedLayer is null; if a subscriber exists, reading
                // .Layer then throws, the catch logs it and OnOpenTable is not raised.
                MapLayer selectedLayer = (MapLayer)lvLegend.SelectedItem;
                if (this.OnOpenTable != null)
                {
                    this.OnOpenTable(selectedLayer.Layer);
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
        }

        private void btnLabelProp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MapLayer selectedLayer = (MapLayer)lvLegend.SelectedItem;
                if (selectedLayer != null)
                {
                    // The layer's current label settings are copied into the dialog's property
                    // object, converting the System.Drawing font color into a WPF brush.
                    LabelProperty labelProperty = selectedLayer.FeatureLgndCategory.LabelProperty;

                    CustomLabelDialog clgDialog = new CustomLabelDialog();

                    LabelSymbolProperty properties = new LabelSymbolProperty();

                    properties.FontName = labelProperty.FontName;
                    properties.FontColor = new System.Windows.Media.SolidColorBrush(ZALRATIA.Core.Utility.Tools.ConvertDrawing2MediaColor(labelProperty.FontColor));
                    properties.TextSize = labelProperty.TextSize;
                    properties.IsBold = labelProperty.IsBold;

                    clgDialog.LabelSymbolProperty = properties;

                    // Only an OK result writes the edited values back, converting the brush color
                    // to a System.Drawing color; a cancelled dialog leaves the label settings
                    // untouched.
                    if (clgDialog.ShowDialog() == true)
                    {
                        properties = clgDialog.LabelSymbolProperty;

                        labelProperty.FontName = properties.FontName;
                        labelProperty.FontColor = ZALRATIA.Core.Utility.Tools.ConvertMedia2DrawingColor(properties.FontColor.Color);
                        labelProperty.TextSize = properties.TextSize;
                        labelProperty.IsBold = properties.IsBold;

                        // The edited label object is assigned back to the category after its
                        // fields are set.
                        selectedLayer.FeatureLgndCategory.LabelProperty = labelProperty;
                    }
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
        }

        #endregion
        #region Properties


        /// <summary>
        /// GeometrySymbolDefinition
        /// </summary>
        private GeometrySymbolDefinition selectedSymbolDefinition;
        /// <summary>
        /// Symbol definition given to each MapLayer built by RefreshLegendView and applied to all
        /// layers by ApplySelectedSymbol; it is null until the host sets it.
        /// </summary>
        public GeometrySymbolDefinition SelectedGeometrySymbolDefinition { get { return selectedSymbolDefinition; } set { selectedSymbolDefinition = value; } }

        private void SetSelectedSymbol()
        {
        }

        /// <summary>
        /// 그래픽 심볼 일괄 적용
        /// </summary>
        public void ApplySelectedSymbol()
        {
            try
            {
                // Iterates over the GetMapLayers snapshot, so changes to m_MapLayers during the
                // loop cannot break enumeration; null entries are skipped.
                foreach (var item in GetMapLayers)
                {
                    if (item != null)
                    {
                        item.ApplySelectedSymbol(SelectedGeometrySymbolDefinition);
                    }
                }

                lvLegend.BeginInit();
                lvLegend.ClearValue(ItemsControl.ItemsSourceProperty);
                lvLegend.ItemsSource = m_MapLayers;
                lvLegend.UpdateLayout();
                lvLegend.EndInit();

                // The map is invalidated after the legend rebinds so it redraws with the new
                // symbols.
                m_MapControl.Invalidate();
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
        }

        #endregion

        #region DragDrop


        /// <summary>
        /// Drag-and-drop helper for lvLegend; created once in InitDragListView during Loaded.
        /// </summary>
        ListViewDragDropManager<MapLayer> m_dragMgr;
        private void InitDragListView()
        {
            // The manager is given the list view through both its constructor and its ListView
            // property, and calls m_dragMgr_OnDropMapRefresh after a drop.
            m_dragMgr = new ListViewDragDropManager<MapLayer>(this.lvLegend);
            m_dragMgr.OnDropMapRefresh += new ListViewDragDropManager<MapLayer>.MapRefreshEventHandler(m_dragMgr_OnDropMapRefresh);
            m_dragMgr.ListView = lvLegend;
            m_dragMgr.ShowDragAdorner = false;
            m_dragMgr.DragAdornerOpacity = 1;
        }

        /// <summary>
        /// DragListView 변경 후 MapControl 새로고침
        /// </summary>
        /// <param name="items"></param>
        private void m_dragMgr_OnDropMapRefresh(ObservableCollection<MapLayer> items)
        {
            try
            {
                // The map is flagged busy, its frame events are suspended and this control is
                // disabled while the map's layers are replaced; finally restores all three.
                m_MapControl.IsBusy = true;
                m_MapControl.MapFrame.SuspendEvents();
                this.IsEnabled = false;
                // With fewer than two layers on either side the order cannot change, so nothing is
                // rebuilt. Otherwise the map is rebuilt from the dropped order reversed, since the
                // legend's top row corresponds to the map's last layer: legend [A, B, C] becomes
                // map layers [C, B, A].
                if (m_MapControl.Layers.Count > 1 && items.Count > 1)
                {
                    m_MapControl.Layers.Clear();
                    m_MapControl.Layers.AddRange(items.Reverse().Select(x => x.Layer));
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
            finally
            {
                m_MapControl.MapFrame.ResumeEvents();
                m_MapControl.IsBusy = false;
                this.IsEnabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Layer 정보
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItem_InfomationLayer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MapLayer selectedLayer = (MapLayer)lvLegend.SelectedItem;
                if (selectedLayer != null)
                {
                    // Shows the selected layer's details in a modal dialog; with no selection
                    // nothing opens.
                    frmLayerInfo frm = new frmLayerInfo(selectedLayer);
                    frm.ShowDialog();
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
        }
        /// <summary>
        /// 파일 정보
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuItem_InfomationShapeFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MapLayer selectedLayer = (MapLayer)lvLegend.SelectedItem;
                if (selectedLayer != null)
                {
                    // Shows file details for the selected layer in a modal dialog; with no
                    // selection nothing opens.
                    frmFileInfo frm = new frmFileInfo(selectedLayer);
                    frm.ShowDialog();
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
        }

        /// <summary>
        /// 선택된 Layer 변경
        /// </summary>
        /// <param name="curLayer"></param>
        public void ChangeSeletedLayer(MapLayer curLayer)
        {
            try
            {
                // A null argument changes nothing; otherwise every legend entry is unflagged
                // before curLayer is flagged, so at most one legend row stays selected. curLayer
                // is flagged even if it is not in m_MapLayers.
                if (curLayer != null)
                {
                    m_MapLayers.ToList().ForEach(x => x.IsSelectedLayer = false);
                    curLayer.IsSelectedLayer = true;
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
        }

        /// <summary>
        /// NGILayerType 선택된 것에 따른 Visibility 변경
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboNgiType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no legend rows the handler returns before touching m_MapControl or raising
            // OnIsEnabledLegendView, so a selection change before any layer loads does nothing.
            if (m_MapLayers.Count == 0) return;

            // The host is told to disable its legend controls; the finally block re-enables them
            // even if a refresh fails.
            if (this.OnIsEnabledLegendView != null)
            {
                this.OnIsEnabledLegendView(false);
            }

            try
            {
                m_MapControl.Layers.SuspendEvents();
                lvLegend.BeginInit();

                foreach (var lyr in m_MapLayers)
                {
                    // Each row recomputes its visibility controls for the newly chosen type; a
                    // null SelectedValue makes the cast throw, and the catch logs it.
                    lyr.VisibilityLayerControlRefresh((NGILayerTypeConstants)cboNgiType.SelectedValue);
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
            finally
            {
                lvLegend.UpdateLayout();
                lvLegend.EndInit();
                m_MapControl.Layers.ResumeEvents();

                if (this.OnIsEnabledLegendView != null)
                {
                    this.OnIsEnabledLegendView(true);
                }
            }
        }
        /// <summary>
        /// 심볼 노출 전체
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAllSymbolVisible_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnIsEnabledLegendView != null)
            {
                this.OnIsEnabledLegendView(false);
            }

            try
            {
                // The chosen type sets the scope: All affects every row, and any other value only
                // rows whose NGILayerType matches it.
                NGILayerTypeConstants selNGILayerType = (NGILayerTypeConstants)cboNgiType.SelectedValue;

                m_MapControl.IsBusy = true;
                m_MapControl.Layers.SuspendEvents();
                lvLegend.BeginInit();

                switch (selNGILayerType)
                {
                    case NGILayerTypeConstants.All:
                        {
                            // Only the legend flag IsVisibleLegend changes; the map's layer list
                            // is not rebuilt. The filter runs on a copy, so setting the flag
                            // cannot disturb enumeration of m_MapLayers.
                            m_MapLayers.ToList().Where(x => !x.IsVisibleLegend).ToList().ForEach(x => x.IsVisibleLegend = true);
                        }
                        break;
                    default:
                        {
                            m_MapLayers.ToList().Where(x => !x.IsVisibleLegend && x.NGILayerType.NGILayerTypeConst == selNGILayerType).ToList().ForEach(x => x.IsVisibleLegend = true);
                        }
                        break;

                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
            finally
            {
                lvLegend.UpdateLayout();
                lvLegend.EndInit();
                m_MapControl.Layers.ResumeEvents();
                m_MapControl.IsBusy = false;

                if (this.OnIsEnabledLegendView != null)
                {
                    this.OnIsEnabledLegendView(true);
                }
            }
        }
        /// <summary>
        /// 심볼 숨김 전체
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAllSymbolHide_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnIsEnabledLegendView != null)
            {
                this.OnIsEnabledLegendView(false);
            }

            try
            {
                NGILayerTypeConstants selNGILayerType = (NGILayerTypeConstants)cboNgiType.SelectedValue;

                m_MapControl.IsBusy = true;
                m_MapControl.Layers.SuspendEvents();
                lvLegend.BeginInit();

                switch (selNGILayerType)
                {
                    case NGILayerTypeConstants.All:
                        {
                            // Mirror of btnAllSymbolVisible_Click: clears IsVisibleLegend on the
                            // rows in scope and leaves the map's layers as they are.
                            m_MapLayers.ToList().Where(x => x.IsVisibleLegend).ToList().ForEach(x => x.IsVisibleLegend = false);
                        }
                        break;
                    default:
                        {
                            m_MapLayers.ToList().Where(x => x.IsVisibleLegend && x.NGILayerType.NGILayerTypeConst == selNGILayerType).ToList().ForEach(x => x.IsVisibleLegend = false);
                        }
                        break;
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
            finally
            {
                lvLegend.UpdateLayout();
                lvLegend.EndInit();

                m_MapControl.Layers.ResumeEvents();
                m_MapControl.IsBusy = false;

                if (this.OnIsEnabledLegendView != null)
                {
                    this.OnIsEnabledLegendView(true);
                }
            }
        }
        /// <summary>
        /// 레이어 노출 전체
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAllLayerVisible_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnIsEnabledLegendView != null)
            {
                this.OnIsEnabledLegendView(false);
            }

            NGILayerTypeConstants selNGILayerType = (NGILayerTypeConstants)cboNgiType.SelectedValue;

            // The map stays busy with frame events suspended through both phases below and is
            // released only in the second finally block.
            m_MapControl.IsBusy = true;
            m_MapControl.MapFrame.SuspendEvents();

            try
            {
                // First phase: set MapLayer.IsVisible on the legend rows in scope.
                lvLegend.BeginInit();
                switch (selNGILayerType)
                {
                    case NGILayerTypeConstants.All:
                        {
                            m_MapLayers.Where(x => !x.IsVisible).ToList().ForEach(x => x.IsVisible = true);
                        }
                        break;
                    default:
                        {
                            m_MapLayers.Where(x => !x.IsVisible && x.NGILayerType.NGILayerTypeConst == selNGILayerType).ToList().ForEach(x => x.IsVisible = true);
                        }
                        break;
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
            finally
            {
                lvLegend.UpdateLayout();
                lvLegend.EndInit();
            }


            try
            {
                //Map에 Layer 재설정 (will reference the last modified render system, causing it to redraw all layers)
                //https://dotspatial.codeplex.com/discussions/563392
                MapLayerCollection layerCollection = new MapLayerCollection();
                // Second phase: the map's layers are cleared and re-added so the whole map
                // redraws; each layer's Visible is first synced from its legend row. For All every
                // layer is synced, otherwise only layers of the chosen type, but every layer is
                // re-added either way.
                m_MapControl.Layers.Clear();
                switch (selNGILayerType)
                {
                    case NGILayerTypeConstants.All:
                        {
                            m_MapLayers.ToList().ForEach(x =>
                            {
                                if (x.IsVisible != x.Layer.Visible)
                                    x.Layer.Visible = x.IsVisible;

                                layerCollection.Add(x.Layer);
                            });
                        }
                        break;
                    default:
                        {
                            m_MapLayers.ToList().ForEach(x =>
                            {
                                if (x.IsVisible != x.Layer.Visible && x.NGILayerType.NGILayerTypeConst == selNGILayerType)
                                    x.Layer.Visible = x.IsVisible;

                                layerCollection.Add(x.Layer);
                            });
                        }
                        break;
                }
                // Reversing turns legend order into drawing order: legend [A, B, C] is added to
                // the map as C, B, A.
                m_MapControl.Layers.AddRange(layerCollection.AsEnumerable().Reverse());
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
            finally
            {
                // Frame events resume and the busy flag clears here even when the first phase
                // failed.
                m_MapControl.MapFrame.ResumeEvents();
                m_MapControl.IsBusy = false;

                if (this.OnIsEnabledLegendView != null)
                {
                    this.OnIsEnabledLegendView(true);
                }
            }
        }
        /// <summary>
        /// 레이어 숨김 전체
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAllLayerHide_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnIsEnabledLegendView != null)
            {
                this.OnIsEnabledLegendView(false);
            }

            NGILayerTypeConstants selNGILayerType = (NGILayerTypeConstants)cboNgiType.SelectedValue;
            m_MapControl.IsBusy = true;
            // Same two-phase flow as btnAllLayerVisible_Click, with IsVisible set to false for the
            // rows in scope.
            m_MapControl.MapFrame.SuspendEvents();

            try
            {
                lvLegend.BeginInit();
                switch (selNGILayerType)
                {
                    case NGILayerTypeConstants.All:
                        {
                            m_MapLayers.Where(x => x.IsVisible).ToList().ForEach(x => x.IsVisible = false);
                        }
                        break;
                    default:
                        {
                            m_MapLayers.Where(x => x.IsVisible && x.NGILayerType.NGILayerTypeConst == selNGILayerType).ToList().ForEach(x => x.IsVisible = false);
                        }
                        break;
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
            finally
            {
                lvLegend.UpdateLayout();
                lvLegend.EndInit();
            }

            try
            {
                //Map에 Layer 재설정 (will reference the last modified render system, causing it to redraw all layers)
                //https://dotspatial.codeplex.com/discussions/563392
                MapLayerCollection layerCollection = new MapLayerCollection();
                // The rebuild matches the visible case: sync Visible from the legend rows in
                // scope, then re-add all layers in reverse legend order.
                m_MapControl.Layers.Clear();
                switch (selNGILayerType)
                {
                    case NGILayerTypeConstants.All:
                        {
                            m_MapLayers.ToList().ForEach(x =>
                            {
                                if (x.IsVisible != x.Layer.Visible)
                                    x.Layer.Visible = x.IsVisible;

                                layerCollection.Add(x.Layer);
                            });
                        }
                        break;
                    default:
                        {
                            m_MapLayers.ToList().ForEach(x =>
                            {
                                if (x.IsVisible != x.Layer.Visible && x.NGILayerType.NGILayerTypeConst == selNGILayerType)
                                    x.Layer.Visible = x.IsVisible;

                                layerCollection.Add(x.Layer);
                            });
                        }
                        break;
                }
                m_MapControl.Layers.AddRange(layerCollection.AsEnumerable().Reverse());
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
            finally
            {
                m_MapControl.MapFrame.ResumeEvents();
                m_MapControl.IsBusy = false;

                if (this.OnIsEnabledLegendView != null)
                {
                    this.OnIsEnabledLegendView(true);
                }
            }
        }
        /// <summary>
        /// 레이어 순서 재정비
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLayerOrder_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnIsEnabledLegendView != null)
            {
                this.OnIsEnabledLegendView(false);
            }

            try
            {
                m_MapControl.IsBusy = true;
                m_MapControl.MapFrame.SuspendEvents();
                lvLegend.BeginInit();

                // The default order is descending, so the highest LayerDefaultOrder sits at the
                // top of the legend. A new collection instance is created, which is why
                // ItemsSource is reassigned below and the layer-list subscription is moved to it.
                this.m_MapLayers = new ObservableCollection<MapLayer>(this.m_MapLayers.OrderByDescending(x => x.LayerDefaultOrder));
                this.m_MapLayers.CollectionChanged += LegendList_CollectionChanged;
                m_MapControl.Layers.Clear();
                // The map is rebuilt in reverse of the sorted legend, so the layer with the
                // highest LayerDefaultOrder is added last. For example, orders 1, 3, 2 give legend
                // 3, 2, 1 and map 1, 2, 3.
                m_MapControl.Layers.AddRange(m_MapLayers.Reverse().Select(x => x.Layer));

                lvLegend.ClearValue(ItemsControl.ItemsSourceProperty);
                lvLegend.ItemsSource = m_MapLayers;
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
            finally
            {
                lvLegend.UpdateLayout();
                lvLegend.EndInit();

                // Here OnIsEnabledLegendView(true) is raised before map frame events resume and
                // the busy flag clears.
                if (this.OnIsEnabledLegendView != null)
                {
                    this.OnIsEnabledLegendView(true);
                }
                m_MapControl.MapFrame.ResumeEvents();
                m_MapControl.IsBusy = false;
            }
        }

        /// <summary>
        /// 레이어 가시성 변경
        /// </summary>
        private void chkVisible_Checked(object sender, RoutedEventArgs e)
        {
            m_MapControl.IsBusy = true;

            try
            {
                // Pending Windows Forms messages are processed and the thread waits 100 ms after
                // the map is marked busy, before the check box is read.
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                CheckBox changeVisible = (CheckBox)sender;

                if (sender is CheckBox)
                {
                    // Only a check box bound to a MapLayer changes anything; for other senders the
                    // finally block still raises OnIsEnabledLegendView(true) without a matching
                    // false.
                    if (changeVisible.DataContext is MapLayer)
                    {
                        if (this.OnIsEnabledLegendView != null)
                        {
                            this.OnIsEnabledLegendView(false);
                        }

                        // The map's max-extent flag is cleared before the visibility change.
                        m_MapControl.IsZoomedToMaxExtent = false;
                        MapLayer mapLayer = (MapLayer)changeVisible.DataContext;
                        m_MapControl.MapFrame.SuspendEvents();

                        // The ILayer's visibility is set straight from the check box; a null
                        // IsChecked (indeterminate state) makes .Value throw, and the catch logs
                        // it.
                        mapLayer.Layer.IsVisible = changeVisible.IsChecked.Value;

                        m_MapControl.MapFrame.ResumeEvents();
                    }
                }
            }
            catch (Exception error)
            {
                log.Error(error.TargetSite.Name, error);
            }
            finally
            {
                m_MapControl.IsBusy = false;
                if (this.OnIsEnabledLegendView != null)
                {
                    this.OnIsEnabledLegendView(true);
                }
            }
        }
    }
}
