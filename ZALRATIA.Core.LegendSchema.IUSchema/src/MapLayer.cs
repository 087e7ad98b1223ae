/*
 * Wraps a DotSpatial map layer as a WPF-bindable item for a legend and layer panel. The
 * constructor matches the layer's legend text against the given NGILayerCode list to get an alias,
 * type and default order. It then shows the alias as the legend text, styles the layer's selection
 * symbolizer and builds a polygon, line or point legend category. Afterwards it listens to the
 * layer's ItemChanged event. Properties either cache state and raise PropertyChanged for bindings,
 * or read through to the wrapped layer or its legend category. Visibility refreshes and legend
 * refreshes are driven from outside through the two public refresh methods.
 */
using System.ComponentModel;
using System.Windows;
using DotSpatial.Controls;
using DotSpatial.Symbology;
using ZALRATIA.Core.GeoCommon.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using DotSpatial.Data;

namespace ZALRATIA.Core.LegendSchema.IUSchema
{
    public class MapLayer: INotifyPropertyChanged
    {
        private string _layername;
        private string _layeraliasname;
        private bool _isvisible;
        /// <summary>
        /// The legend flag and its Visibility pair start in step (false and Collapsed), and each of
        /// the two setters below keeps them in step.
        /// </summary>
        private bool _isvisiblelegend = false;
        private bool _existselectedfeatures = false;
        /// <summary>
        /// Only VisibilityLayerControlRefresh sets this flag and VisibilityLayerControl together;
        /// before its first call the flag is false while the visibility is Visible.
        /// </summary>
        private bool _isvisibilitylayercontrol;
        private Visibility _visibilitylegend = Visibility.Collapsed;
        private Visibility _visibilitylayercontrol = Visibility.Visible;
        private NGILayerType _ngilayertype;
        private IFeatureLgndCategory _featurelgndcategory;
        /// <summary>
        /// Stays 0 when no NGILayerCode matches the layer name.
        /// </summary>
        private int _layerdefaultorder;
        IMapLayer _layer;

        public MapLayer(IMapLayer lyr, GeometrySymbolDefinition geoSymDef, IList<NGILayerCode> ngicodes)
        {
            // Layer must be assigned first, because LayerName, ApplySelectedSymbol and
            // GetFeatureLayer all read it during construction.
            this.Layer = lyr;
            _layername = lyr.LegendText;
            _isvisible = lyr.IsVisible;

            // Case-insensitive match on either CdName or Alias, and the first match in list order
            // wins. For example, a layer whose legend text is "roads" matches a code whose CdName
            // is "ROADS".
            var ngicode = ngicodes.Where(y => y.CdName.Equals(LayerName, StringComparison.CurrentCultureIgnoreCase) || y.Alias.Equals(LayerName, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
            if (ngicode!=null)
            {
                LayerAliasName = ngicode.Alias;
                NGILayerType = new NGILayerType(ngicode.NgiLayerType);
                _layerdefaultorder = ngicode.LayerDefalutOrder;
            }
            else
            {
                LayerAliasName = LayerName;
                // Without a match the alias falls back to the original name, and the type is built
                // from an empty string.
                NGILayerType = new NGILayerType("");
            }

            this.Layer.LegendText = LayerAliasName;
            // Styles only the layer's selection symbolizer, so selected features draw with
            // geoSymDef and the normal symbology is left alone.
            ApplySelectedSymbol(geoSymDef);

            // Checked in the order polygon, line, point. Any other layer leaves the category null,
            // and the members that read it (GeometryType, the label members, LegendRefresh, the
            // item list) then throw NullReferenceException.
            if (lyr is IMapPolygonLayer)
            {
                _featurelgndcategory = new PolygonLgndCategory(lyr);
            }
            else if (lyr is IMapLineLayer)
            {
                _featurelgndcategory = new LineLgndCategory(lyr);
            }
            else if (lyr is IMapPointLayer)
            {
                _featurelgndcategory = new PointLgndCategory(lyr);
            }

            // The wrapped layer's ItemChanged keeps ExistSelectedFeatures and the bound legend
            // list and label flag current.
            lyr.ItemChanged += new EventHandler(lyr_ItemChanged);
        }

        private void lyr_ItemChanged(object sender, EventArgs e)
        {
            // Any exception is swallowed. For example, if the cast in GetFeatureLayer fails,
            // ExistSelectedFeatures keeps its old value and no notification is raised.
            try
            {
                ExistSelectedFeatures = GetFeatureLayer.Selection.Count > 0;
                // These names belong to computed properties, so raising them makes bindings
                // re-read the category's current list and label field.
                OnPropertyChanged("FeatureLgndCategoryLegendItemList");
                OnPropertyChanged("IsVisibleLabel");
            }
            catch { }
        }

        #region Public Properties
        public int LayerDefaultOrder
        {
            get { return _layerdefaultorder; }
            set { _layerdefaultorder = value; }

        }
        public IMapLayer Layer
        {
            get { return _layer; }
            set { _layer = value; }
        }

        /// <summary>
        /// A hard cast, so a layer that is not an IFeatureLayer throws InvalidCastException here
        /// and in every member that uses it.
        /// </summary>
        public IFeatureLayer GetFeatureLayer
        {
            get { return (IFeatureLayer)Layer; }
        }

        public string LayerName
        {
            get
            {
                return _layername;
            }
        }

        public string LayerAliasName
        {
            get
            {
                return _layeraliasname;
            }
            set
            {
                _layeraliasname = value;
            }
        }

        /// <summary>
        /// Copied from the layer once in the constructor. Setting it only updates this cache and
        /// notifies; the wrapped layer's IsVisible is not changed.
        /// </summary>
        public bool IsVisible
        {
            get { return _isvisible; }
            set
            {
                _isvisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Has no change notification, so bindings are not told when it is replaced.
        /// </summary>
        public NGILayerType NGILayerType
        {
            get { return _ngilayertype; }
            set { _ngilayertype = value; }
        }

        /// <summary>
        /// Reads and writes the layer's IsSelected flag.
        /// </summary>
        public bool IsSelectedLayer
        {
            get
            {
                return Layer.IsSelected;
            }
            set
            {
                Layer.IsSelected = value;
                OnPropertyChanged("IsSelectedLayer");
            }
        }

        /// <summary>
        /// Boolean view of the same state as VisibilityLegend. Both setters raise both names so
        /// bindings to either view stay consistent.
        /// </summary>
        public bool IsVisibleLegend
        {
            get { return _isvisiblelegend; }
            set
            {
                _isvisiblelegend = value;
                _visibilitylegend = _isvisiblelegend ? Visibility.Visible : Visibility.Collapsed;
                OnPropertyChanged("IsVisibleLegend");
                OnPropertyChanged("VisibilityLegend");
            }
        }

        public Visibility VisibilityLegend
        {
            get { return _visibilitylegend; }
            set
            {
                _visibilitylegend = value;
                // Any value other than Visible counts as hidden. For example, setting Hidden gives
                // IsVisibleLegend false, while VisibilityLegend keeps returning Hidden rather than
                // Collapsed.
                this._isvisiblelegend = _visibilitylegend == Visibility.Visible ? true : false;
                OnPropertyChanged("IsVisibleLegend");
                OnPropertyChanged("VisibilityLegend");
            }
        }

        /// <summary>
        /// Written by lyr_ItemChanged whenever the layer reports a change.
        /// </summary>
        public bool ExistSelectedFeatures
        {
            get { return _existselectedfeatures; }
            set
            {
                _existselectedfeatures = value;
                OnPropertyChanged("ExistSelectedFeatures");
            }
        }

        public LegendType LegendType
        {
            get { return Layer.LegendType; }
        }

        public Visibility VisibilityLayerControl
        {
            get { return _visibilitylayercontrol; }
            set
            {
                _visibilitylayercontrol = value;
                OnPropertyChanged("VisibilityLayerControl");
            }
        }

        public bool IsVisibilityLayerControl
        {
            get { return _isvisibilitylayercontrol; }
            set
            {
                _isvisibilitylayercontrol = value;
                OnPropertyChanged("IsVisibilityLayerControl");
            }
        }

        public IFeatureLgndCategory FeatureLgndCategory
        {
            get { return _featurelgndcategory; }
            // The setter notifies only the item list; bindings to GeometryType,
            // LabelFieldNameList, IsVisibleLabel and the classification members are not told.
            set
            {
                _featurelgndcategory = value;
                OnPropertyChanged("FeatureLgndCategoryLegendItemList");
            }
        }

        public GeometryType GeometryType
        {
            get { return _featurelgndcategory.GeometryType; }
        }

        public string FilePath
        {
            // Reads the file name of the feature set behind the layer, through the same cast as
            // GetFeatureLayer.
            get { return this.GetFeatureLayer.DataSet.Filename; }
        }

        public IList<LgndItem> FeatureLgndCategoryLegendItemList
        {
            get { return _featurelgndcategory.LgndItemList; }
        }

        public IList<string> LabelFieldNameList
        {
            get { return _featurelgndcategory.LabelFieldNameList; }
        }

        /// <summary>
        /// Labels show while the legend category has a label field. Setting false clears the field,
        /// which hides the labels; true cannot choose a field, so the getter keeps its value and the
        /// notification resets a bound control to it.
        /// </summary>
        public bool IsVisibleLabel
        {
            get { return !string.IsNullOrEmpty(_featurelgndcategory.LabelField); }
            set
            {
                if (!value) _featurelgndcategory.LabelField = "";
                OnPropertyChanged("IsVisibleLabel");
            }
        }

        public string UniqueFieldName
        {
            // Goes through the FeatureLgndCategory property rather than the field; this matters
            // only if a subclass overrides nothing, since the property here adds no logic.
            get { return FeatureLgndCategory.UniqueFieldName; }
        }

        public ClassificationType ClassificationType
        {
            get { return FeatureLgndCategory.ClassificationType; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// All shows the layer in the layer control regardless of its type. Every other value,
        /// Unknown included, shows it only when it equals this layer's own type constant.
        /// </summary>
        public void VisibilityLayerControlRefresh(NGILayerTypeConstants type)
        {
            switch (type)
            {
                case NGILayerTypeConstants.All:
                    VisibilityLayerControl = Visibility.Visible;
                    IsVisibilityLayerControl = true;
                    break;
                case NGILayerTypeConstants.Unknown:
                default:
                    // For example, with a filter type that differs from the layer's constant,
                    // VisibilityLayerControl becomes Collapsed and IsVisibilityLayerControl
                    // becomes false.
                    VisibilityLayerControl = type == this.NGILayerType.NGILayerTypeConst ? Visibility.Visible : Visibility.Collapsed;
                    IsVisibilityLayerControl = type == this.NGILayerType.NGILayerTypeConst;
                    break;
            }
        }

        public void LegendRefresh()
        {
            // The category rebuilds its items first, and the notification afterwards makes
            // bindings re-read the rebuilt list.
            FeatureLgndCategory.LegendRefresh();
            OnPropertyChanged("FeatureLgndCategoryLegendItemList");
        }

        /// <summary>
        /// The branch follows the same polygon, line, point order as the constructor. A layer of
        /// any other type is left untouched.
        /// </summary>
        public void ApplySelectedSymbol(GeometrySymbolDefinition geoSymbolDefinition)
        {
            Color fillColor;
            Color outlineColor;
            double outlineWidth;

            if (Layer is IMapPolygonLayer)
            {
                fillColor = geoSymbolDefinition.FillColor;
                outlineColor = geoSymbolDefinition.OutlineColor;
                outlineWidth = geoSymbolDefinition.OutlineWidth;

                // A disabled fill or outline is kept as its colour made fully transparent (opacity
                // 0f) instead of being skipped.
                if (!geoSymbolDefinition.UseFillColor)
                {
                    fillColor = fillColor.ToTransparent(0f);
                }
                if (!geoSymbolDefinition.UseOutline)
                {
                    outlineColor = outlineColor.ToTransparent(0f);
                }
                // Assumes the selection symbolizer of a polygon layer is an IPolygonSymbolizer;
                // any other symbolizer makes this cast throw.
                IPolygonSymbolizer symbolizer = (IPolygonSymbolizer)GetFeatureLayer.SelectionSymbolizer;
                symbolizer.SetFillColor(fillColor);
                symbolizer.OutlineSymbolizer.SetFillColor(outlineColor);
                symbolizer.OutlineSymbolizer.SetWidth(outlineWidth);
                // Only the first pattern gets the UseOutline flag; a symbolizer with no patterns
                // just keeps the colours and width set above.
                if (symbolizer.Patterns.Count > 0)
                {
                    symbolizer.Patterns[0].UseOutline = geoSymbolDefinition.UseOutline;
                }
            }
            else if (Layer is IMapLineLayer)
            {
                outlineColor = geoSymbolDefinition.OutlineColor;
                outlineWidth = geoSymbolDefinition.OutlineWidth;
                if (!geoSymbolDefinition.UseOutline)
                {
                    outlineColor = outlineColor.ToTransparent(0f);
                }
                // A line has no fill, so the outline colour becomes the line colour and FillColor
                // and UseFillColor are ignored.
                ILineSymbolizer symbolizer = (ILineSymbolizer)GetFeatureLayer.SelectionSymbolizer;
                symbolizer.SetFillColor(outlineColor);
                symbolizer.SetWidth(outlineWidth);
            }
            else if (Layer is IMapPointLayer)
            {
                fillColor = geoSymbolDefinition.FillColor;
                outlineColor = geoSymbolDefinition.OutlineColor;
                outlineWidth = geoSymbolDefinition.OutlineWidth;
                if (!geoSymbolDefinition.UseFillColor)
                {
                    fillColor = fillColor.ToTransparent(0f);
                }
                if (!geoSymbolDefinition.UseOutline)
                {
                    outlineColor = outlineColor.ToTransparent(0f);
                }
                IPointSymbolizer symbolizer = (IPointSymbolizer)GetFeatureLayer.SelectionSymbolizer;
                // Only the first symbol is styled, and it must be an ISimpleSymbol. An empty
                // Symbols list or another symbol type throws here.
                ISimpleSymbol simplesymbol = (ISimpleSymbol)symbolizer.Symbols[0];// this is exactly one symbol from the scheme
                simplesymbol.SetColor(fillColor);
                // Besides receiving a transparent colour, the point outline is also switched off
                // through UseOutline when the definition disables it.
                simplesymbol.UseOutline = geoSymbolDefinition.UseOutline;
                simplesymbol.OutlineColor = outlineColor;
                simplesymbol.OutlineWidth = outlineWidth;
            }
        }
        #endregion


        #region helper
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local, so an unsubscribe between the null check and the
            // call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

    }
}
