/*
 * Wraps a line feature layer for a legend view. It copies the layer's line categories into
 * numbered legend items and records the selection symbol and the classification settings. It also
 * lists the data table's column names so a label field can be chosen. Labels are driven through
 * LabelField, whose setter rewrites the layer's label layer to a single category for that field,
 * or hides labels when the field is empty, then redraws and raises PropertyChanged. The
 * constructor reads any existing label expression first, so the legend starts in step with the
 * map; LegendRefresh later rebuilds only the legend items and classification settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using DotSpatial.Symbology;
using System.Reflection;
using log4net;
using DotSpatial.Controls;
using DotSpatial.Data;
using ZALRATIA.Core.GeoCommon.Constants;

namespace ZALRATIA.Core.LegendSchema.IUSchema
{
    /// <summary>
    /// Must be given a layer that is both an IMapLineLayer and an IFeatureLayer, since members cast
    /// it to each of these and to its feature set.
    /// </summary>
    public class LineLgndCategory: IFeatureLgndCategory, INotifyPropertyChanged
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The one layer every member reads and changes; nothing here swaps it after construction.
        /// </summary>
        private ILayer _layer;
        private IList<LgndItem> _lgnditems = new List<LgndItem>();
        private IList<string> _fieldnamelist = new List<string>();
        /// <summary>
        /// Column names headed by a blank entry, which stands for showing no label.
        /// </summary>
        private IList<string> _labelfieldnamelist = new List<string>();
        private string _labelfield = "";
        /// <summary>
        /// Null until LabelField is first set or the constructor meets a multi-field expression;
        /// once set, the LabelField setter reuses it instead of building a new one.
        /// </summary>
        private LabelProperty _labelproperty;

        public event PropertyChangedEventHandler PropertyChanged;
        public LineLgndCategory(ILayer lyr)
        {
            // An exception at any step is logged and ends construction there, leaving the later
            // members at their initial values.
            try
            {
                _layer = lyr;
                _lgnditems = new List<LgndItem>();

                IMapLineLayer LineLyr;
                LineLyr = _layer as IMapLineLayer;
                LineCategoryCollection LineCates = LineLyr.Symbology.Categories;
                int count = 0;
                // Items are numbered by position from 0, so three categories give indices 0, 1 and
                // 2 in the symbology's order.
                foreach (ILineCategory item in LineCates)
                {
                    Size size = item.GetLegendSymbolSize();
                    _lgnditems.Add(new LgndItem(count++,item, size.Width, size.Height));
                }
                GeometryType = GeometryType.Line;

                if (_layer is IFeatureLayer)
                {
                    IFeatureLayer featureLayer = (IFeatureLayer)_layer;
                    IFeatureSymbolizer symbolizer = featureLayer.SelectionSymbolizer;
                    // The selection symbol is shown at its own legend size, read from the layer's
                    // selection symbolizer.
                    SelectedSymbolItem = new SelectedSymbolItem(symbolizer, symbolizer.GetLegendSymbolSize().Width, symbolizer.GetLegendSymbolSize().Height);

                }
                _fieldnamelist = CalculateFieldNames();
                // The label list is a copy, so the blank entry inserted next heads only
                // LabelFieldNameList, not FieldNameList.
                _labelfieldnamelist = new List<string>(_fieldnamelist);
                _labelfieldnamelist.Insert(0, "");

                if (LineLyr.LabelLayer != null && LineLyr.LabelLayer.Symbology != null && LineLyr.LabelLayer.Symbology.Categories.Count > 0)
                {
                    // Recovers the field name from an existing label expression of one field, e.g.
                    // "[NAME]" becomes "NAME". Assigning LabelField then rebuilds the label
                    // category from this name. An expression that combines fields or text names no
                    // field: it is kept as it is, LabelField stays empty and the label style is
                    // read from its symbolizer.
                    string expression = LineLyr.LabelLayer.Symbology.Categories[0].Expression;
                    string field = expression.Replace("[", "").Replace("]", "");
                    // The text matches only when one pair of brackets wraps the whole name: "[A]
                    // [B]" strips to "A B" and rewraps to "[A B]", which differs, so the else
                    // branch runs.
                    if (expression == "[" + field + "]")
                        LabelField = field;
                    else
                        _labelproperty = new LabelProperty((LabelSymbolizer)LineLyr.LabelLayer.Symbolizer);
                }
                else
                {
                    // Index 0 of the label list is always the blank entry inserted above, so labels
                    // start hidden on this path, also for a label layer with no categories.
                    LabelField = _labelfieldnamelist.Count > 0 ? _labelfieldnamelist[0] : "";
                }


                // Taken from the symbology editor settings, the same source LegendRefresh reads
                // again later.
                ClassificationType = LineLyr.Symbology.EditorSettings.ClassificationType;
                UniqueFieldName = LineLyr.Symbology.EditorSettings.FieldName;
              
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        public GeometryType GeometryType
        {
            get;
            set;
        }

        public IList<LgndItem> LgndItemList
        {
            get
            {
                return _lgnditems;
            }
            set
            {
                _lgnditems = value;
            }
        }

        public IList<string> FieldNameList
        {
            get
            {
                return _fieldnamelist;
            }
        }

        public IList<string> LabelFieldNameList
        {
            get
            {
                return _labelfieldnamelist;
            }
        }

        /// <summary>
        /// Row count of the layer's feature set, read fresh on every call; the data set must be an
        /// IFeatureSet.
        /// </summary>
        public int Count
        {
            get
            {
                IFeatureSet featureset = (IFeatureSet)_layer.DataSet;
                return featureset.NumRows();
            }
        }

        public string LabelField
        {
            get
            {
                return _labelfield;
            }
            // The value is stored before any layer change, so if a later step throws, the getter
            // already returns the new field although the map and listeners were not updated.
            set
            {
                try
                {
                    _labelfield = value;
                    IFeatureLayer featureLayer = _layer as IFeatureLayer;
                    LabelSymbolizer symbolizer = null;
                  
                    // An existing label layer's symbolizer is preferred; the default below, size 8
                    // black text placed bottom-centre with an X offset of 5 and collisions
                    // prevented, is used only when there is none.
                    if (featureLayer.LabelLayer != null && featureLayer.LabelLayer.Symbolizer != null)
                    {
                        symbolizer = (LabelSymbolizer)featureLayer.LabelLayer.Symbolizer;
                    }
                    else
                    {
                        symbolizer = new LabelSymbolizer()
                        {
                            FontFamily = "굴림",
                            FontColor = Color.Black,
                            FontSize = 8,
                            Orientation = System.Drawing.ContentAlignment.BottomCenter,
                            PartsLabelingMethod = PartLabelingMethod.LabelLargestPart,
                            OffsetX = 5,
                            PreventCollisions = true
                        };
                    }
                    // Created only once; later calls keep this object, so the symbolizer chosen on
                    // the first call is the one every later label category uses.
                    if (_labelproperty == null)
                    {
                        _labelproperty = new LabelProperty(symbolizer);
                    }
                  
                    if (!string.IsNullOrEmpty(_labelfield))
                    {                     
                        symbolizer = _labelproperty.LabelSymbolizer;
                        // For field NAME the category is named NAME and its expression is [NAME].
                        LabelCategory lbcategory = new LabelCategory()
                        {
                            Name = string.Format("{0}", _labelfield),
                            Expression = string.Format("[{0}]", _labelfield),
                            Symbolizer = symbolizer
                        };
                        if (featureLayer.LabelLayer == null)
                        {
                            featureLayer.LabelLayer = new MapLabelLayer();
                            featureLayer.ShowLabels = true;
                            // Clearing first leaves exactly one category, which the LabelProperty
                            // setter later addresses as index 0.
                            featureLayer.LabelLayer.Symbology.Categories.Clear();
                            featureLayer.LabelLayer.Symbology.Categories.Add(lbcategory);
                            featureLayer.LabelLayer.CreateLabels();
                        }
                        else
                        {
                            featureLayer.ShowLabels = true;
                            // Any other categories on an existing label layer are dropped here,
                            // leaving only the one for the chosen field.
                            featureLayer.LabelLayer.Symbology.Categories.Clear();
                            featureLayer.LabelLayer.Symbology.Categories.Add(lbcategory);
                            featureLayer.LabelLayer.CreateLabels();
                        }
                    }
                    else
                    {
                        // An empty or null field only hides labels; the label layer and its
                        // category remain, so choosing a field again rebuilds them.
                        featureLayer.ShowLabels = false;
                    }
                    // The redraw and the change event run on both branches, but only when no
                    // earlier step threw.
                    featureLayer.Invalidate();
                    OnPropertyChanged("LabelField");
                }
                catch (Exception ex)
                {
                    log.Error(ex.TargetSite.Name, ex);
                }
            }
        }

        public LabelProperty LabelProperty
        {
            get
            {
                return _labelproperty;
            }
            set
            {
                // The value is kept only when a label layer exists; otherwise the assignment is
                // dropped and the getter still returns the previous object.
                IFeatureLayer featureLayer = _layer as IFeatureLayer;
                if (featureLayer.LabelLayer != null)
                {
                    _labelproperty = value;
                    // A null value clears the stored property without a redraw, so the next
                    // LabelField set builds a new one from the layer's symbolizer.
                    if (_labelproperty != null)
                    {
                        // Needs at least one label category, as the LabelField setter leaves; the
                        // new symbolizer replaces that category's and the map redraws.
                        featureLayer.LabelLayer.Symbology.Categories[0].Symbolizer = _labelproperty.LabelSymbolizer;
                        featureLayer.Invalidate();
                    }
                }

            }
        }

        public SelectedSymbolItem SelectedSymbolItem
        {
            get;
            set;
        }


        public string UniqueFieldName
        { get; set; }

        public ClassificationType ClassificationType
        { get; set; }

        /// <summary>
        /// Rebuilds the legend items and classification settings from the layer's current
        /// symbology, numbered from 0 as the constructor does; field lists, labels and the
        /// selection symbol are left as they are and no change event is raised.
        /// </summary>
        public void LegendRefresh()
        {
            try
            {
                // A new list replaces the old one, so a list obtained earlier from LgndItemList
                // keeps the old items; if the layer is not a line layer the new list stays empty.
                _lgnditems = new List<LgndItem>();
                if (_layer is IMapLineLayer)
                {
                    IMapLineLayer LineLyr;
                    LineLyr = _layer as IMapLineLayer;
                    LineCategoryCollection LineCates = LineLyr.Symbology.Categories;
                    int count = 0;
                    foreach (ILineCategory item in LineCates)
                    {
                        Size size = item.GetLegendSymbolSize();
                        _lgnditems.Add(new LgndItem(count++, item, size.Width, size.Height));
                    }
                    ClassificationType = LineLyr.Symbology.EditorSettings.ClassificationType;
                    UniqueFieldName = LineLyr.Symbology.EditorSettings.FieldName;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
        }
        /// <summary>
        /// Returns the column names in table order; if reading the table fails, the error is logged
        /// and the names gathered so far, possibly none, are returned.
        /// </summary>
        private IList<string> CalculateFieldNames()
        {
            IList<string> fieldnames = new List<string>();
            try
            {
                DataColumnCollection dataCols = null;
                IMapLineLayer LineLyr = _layer as IMapLineLayer;
                dataCols = LineLyr.DataSet.DataTable.Columns;

                if (dataCols != null)
                {
                    foreach (DataColumn colData in dataCols)
                    {
                        fieldnames.Add(colData.ColumnName);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
            return fieldnames;
        }

        #region INotifyPropetyChanged Members
        /// <summary>
        /// In the code shown, only the LabelField setter raises this, after its redraw.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

    }
}
