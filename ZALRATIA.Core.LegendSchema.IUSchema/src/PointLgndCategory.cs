/*
 * Builds a legend model for a DotSpatial point layer and lets a UI change that layer's labels. The
 * constructor snapshots the layer's point categories as LgndItem entries, wraps the selection
 * symbolizer, collects the attribute column names, and adopts any existing single-field label
 * expression. LegendRefresh later rebuilds the items and classification settings. Setting
 * LabelField rewrites the label layer with one category for that field, or hides labels when the
 * field is empty, then repaints and raises PropertyChanged. The constructor, LegendRefresh,
 * CalculateFieldNames and the LabelField setter log errors and swallow them, so a failure there
 * leaves the object partly filled instead of throwing.
 */
namespace ZALRATIA.Core.LegendSchema.IUSchema
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using DotSpatial.Controls;
    using DotSpatial.Data;
    using DotSpatial.Symbology;
    using ZALRATIA.Core.GeoCommon.Constants;
    using log4net;

    #endregion

    public class PointLgndCategory : IFeatureLgndCategory, INotifyPropertyChanged
    {
        #region 전역변수 선언부

        /// <summary>
        /// A single logger shared by every instance.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private ILayer _layer;
        private IList<LgndItem> _lgnditems = new List<LgndItem>();
        private IList<string> _fieldnamelist = new List<string>();
        private IList<string> _labelfieldnamelist = new List<string>();
        /// <summary>
        /// Starts empty, so LabelField reads "" until it is set.
        /// </summary>
        private string _labelfield = "";
        /// <summary>
        /// Stays null until the constructor meets a label expression that is not a bare field, or
        /// the LabelField setter creates it.
        /// </summary>
        private LabelProperty _labelproperty;

        #endregion


        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="lyr"></param>
        public PointLgndCategory(ILayer lyr)
        {
            try
            {
                _layer = lyr;

                _lgnditems = new List<LgndItem>();

                // A layer that is not a point layer gives null here. The next line then throws,
                // the catch logs it, and the items stay empty with the later properties unset.
                var msPointLayer = _layer as IMapPointLayer;

                PointCategoryCollection pccategorys = msPointLayer.Symbology.Categories;

                // Each item receives its category's position (0, 1, 2, ...) and the legend
                // symbol's pixel width and height.
                int i = 0;
                foreach (IPointCategory category in pccategorys)
                {
                    Size lgndsymbolsize = category.GetLegendSymbolSize();
                    _lgnditems.Add(new LgndItem(i++, category, lgndsymbolsize.Width, lgndsymbolsize.Height));
                }

                GeometryType = GeometryType.Point;

                #region SelectedSymbolItem 선정

                if (_layer is IFeatureLayer)
                {
                    var featureLayer = (IFeatureLayer) _layer;


                    IFeatureSymbolizer symbolizer = featureLayer.SelectionSymbolizer;

                    SelectedSymbolItem = new SelectedSymbolItem(symbolizer, symbolizer.GetLegendSymbolSize().Width, symbolizer.GetLegendSymbolSize().Height);
                }

                #endregion

                _fieldnamelist = CalculateFieldNames();

                // The label list is a copy, so the blank entry inserted next appears only in
                // LabelFieldNameList, not in FieldNameList.
                _labelfieldnamelist = new List<string>(_fieldnamelist);
                _labelfieldnamelist.Insert(0, "");

                // An existing label layer's expression of one field such as "[NAME]" is stripped
                // of its brackets so LabelField receives the bare field name "NAME". An expression
                // that combines fields or text names no field: it is kept as it is, LabelField
                // stays empty and the label style is read from its symbolizer.
                if (msPointLayer.LabelLayer != null && msPointLayer.LabelLayer.Symbology != null && msPointLayer.LabelLayer.Symbology.Categories.Count > 0)
                {
                    // A null expression makes Replace throw; the exception is caught below, and
                    // ClassificationType and UniqueFieldName are left unset.
                    string expression = msPointLayer.LabelLayer.Symbology.Categories[0].Expression;
                    string field = expression.Replace("[", "").Replace("]", "");
                    // On a match, the LabelField setter runs at once. It replaces the existing
                    // category with a new one that uses the label layer's Symbolizer, not the old
                    // category's.
                    if (expression == "[" + field + "]")
                        LabelField = field;
                    else
                        _labelproperty = new LabelProperty((LabelSymbolizer) msPointLayer.LabelLayer.Symbolizer);
                }
                else
                {
                    // Index 0 of the label list is the blank entry, so with no label layer, or one
                    // with no categories, this sets an empty field and turns labels off.
                    LabelField = _labelfieldnamelist.Count > 0 ? _labelfieldnamelist[0] : "";
                }

                // These are read last, so any earlier exception leaves them at their defaults.
                ClassificationType = msPointLayer.Symbology.EditorSettings.ClassificationType;
                UniqueFieldName = msPointLayer.Symbology.EditorSettings.FieldName;
            }
            catch (Exception ex)
            {
                // The error is logged under the throwing method's name and not rethrown, so the
                // caller receives a possibly incomplete object.
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        #region 프로퍼티

        public GeometryType GeometryType { get; set; }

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
        /// The number of attribute rows in the layer's feature set. The cast throws if the data set
        /// is not a feature set, and nothing here catches it.
        /// </summary>
        public int Count
        {
            get
            {
                var fset = (IFeatureSet) _layer.DataSet;
                return fset.NumRows();
            }
        }

        public string LabelField
        {
            get
            {
                return _labelfield;
            }
            set
            {
                try
                {
                    // The new value is stored first. If the layer update below throws, the getter
                    // already returns it, but no PropertyChanged is raised.
                    _labelfield = value;

                    var lyrFeatureLayer = _layer as IFeatureLayer;

                    LabelSymbolizer ls = null;

                    // Reusing the layer's own symbolizer keeps its existing font when only the
                    // field changes.
                    if (lyrFeatureLayer.LabelLayer != null && lyrFeatureLayer.LabelLayer.Symbolizer != null)
                    {
                        ls = (LabelSymbolizer) lyrFeatureLayer.LabelLayer.Symbolizer;
                    }
                    else
                    {
                        // Defaults used only when the layer has no label layer or label symbolizer
                        // yet.
                        ls = new LabelSymbolizer
                        {
                            FontFamily = "굴림",
                            FontColor = Color.Black,
                            FontSize = 8,
                            Orientation = ContentAlignment.BottomCenter,
                            PartsLabelingMethod = PartLabelingMethod.LabelLargestPart,
                            OffsetX = 5,
                            PreventCollisions = true
                        };
                    }

                    // Created once and kept. On later calls its values, not the layer's current
                    // symbolizer, decide the style.
                    if (_labelproperty == null)
                    {
                        _labelproperty = new LabelProperty(ls);
                    }

                    if (!string.IsNullOrEmpty(_labelfield))
                    {
                        // This read writes the LabelProperty font values into the symbolizer it
                        // wraps, and the new category then uses that object.
                        ls = _labelproperty.LabelSymbolizer;

                        var labelCategory = new LabelCategory
                        {
                            Name = string.Format("{0}", _labelfield),
                            Expression = string.Format("[{0}]", _labelfield),
                            Symbolizer = ls
                        };

                        if (lyrFeatureLayer.LabelLayer == null)
                        {
                            lyrFeatureLayer.LabelLayer = new MapLabelLayer();
                            lyrFeatureLayer.ShowLabels = true;
                            // Clear followed by Add leaves exactly one category. Both the
                            // constructor and the LabelProperty setter rely on this when they read
                            // Categories[0].
                            lyrFeatureLayer.LabelLayer.Symbology.Categories.Clear();
                            lyrFeatureLayer.LabelLayer.Symbology.Categories.Add(labelCategory);
                            lyrFeatureLayer.LabelLayer.CreateLabels();
                        }
                        else
                        {
                            lyrFeatureLayer.ShowLabels = true;
                            lyrFeatureLayer.LabelLayer.Symbology.Categories.Clear();
                            lyrFeatureLayer.LabelLayer.Symbology.Categories.Add(labelCategory);
                            lyrFeatureLayer.LabelLayer.CreateLabels();
                        }
                    }
                    else
                    {
                        // An empty field only hides labels; the label layer and its category
                        // remain until a field is chosen again.
                        lyrFeatureLayer.ShowLabels = false;
                    }

                    // Repaints the layer so that the label change becomes visible.
                    lyrFeatureLayer.Invalidate();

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
                var featureLayer = _layer as IFeatureLayer;

                // Without a label layer, the assignment is ignored entirely and the previous
                // LabelProperty stays in place.
                if (featureLayer.LabelLayer != null)
                {
                    _labelproperty = value;

                    if (_labelproperty != null)
                    {
                        // This assumes at least one label category exists. Reading LabelSymbolizer
                        // first pushes the property's font values into the symbolizer. No
                        // PropertyChanged is raised here.
                        featureLayer.LabelLayer.Symbology.Categories[0].Symbolizer = _labelproperty.LabelSymbolizer;
                        featureLayer.Invalidate();
                    }
                }
            }
        }

        public SelectedSymbolItem SelectedSymbolItem { get; set; }

        public string UniqueFieldName { get; set; }

        public ClassificationType ClassificationType { get; set; }

        #endregion 프로퍼티
        
        /// <summary>
        /// 범례 새로고침
        /// </summary>
        public void LegendRefresh()
        {
            try
            {
                // A new list replaces the old one rather than clearing it, so a list obtained
                // earlier from LgndItemList keeps its old items. For a non-point layer the list
                // stays empty.
                _lgnditems = new List<LgndItem>();

                if (_layer is IMapPointLayer)
                {
                    var msPointLayer = _layer as IMapPointLayer;

                    PointCategoryCollection pccategorys = msPointLayer.Symbology.Categories;

                    int i = 0;
                    foreach (IPointCategory category in pccategorys)
                    {
                        Size lgndsymbolsize = category.GetLegendSymbolSize();
                        _lgnditems.Add(new LgndItem(i++, category, lgndsymbolsize.Width,
                                                    lgndsymbolsize.Height));
                    }

                    ClassificationType = msPointLayer.Symbology.EditorSettings.ClassificationType;
                    UniqueFieldName = msPointLayer.Symbology.EditorSettings.FieldName;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        /// <summary>
        /// Returns the attribute column names in table order. On an exception it returns whatever
        /// names were collected before the failure, possibly none.
        /// </summary>
        private IList<string> CalculateFieldNames()
        {
            IList<string> fieldnames = new List<string>();

            try
            {
                DataColumnCollection dcc = null;

                var mflayer = _layer as IMapPointLayer;
                dcc = mflayer.DataSet.DataTable.Columns;

                if (dcc != null)
                {
                    foreach (DataColumn dc in dcc)
                    {
                        fieldnames.Add(dc.ColumnName);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }


            return fieldnames;
        }

        #region -- INotifyPropertyChanged Method --

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local avoids a null call if the last subscriber detaches
            // between the check and the invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
