/*
 * Applies a saved legend schema to a DotSpatial map layer, given either as an XML node or as
 * IUSchema definition objects. MakeLabelField checks that the named attribute column exists, then
 * replaces the layer's label layer with one label category built from the font settings.
 * MakeLegendItems first has the library generate categories from the layer's attribute table and
 * keeps clones of them keyed by legend text. It then empties the scheme and re-adds only the
 * clones that a legend item names, restyled from that item. Polygon, line and point layers each
 * get their own scheme type, other layers are left alone, and every method logs its exceptions
 * rather than rethrowing them.
 */
namespace ZALRATIA.Core.LegendSchema
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Drawing;
    using System.Reflection;
    using System.Xml;
    using DotSpatial.Controls;
    using DotSpatial.Symbology;
    using ZALRATIA.Core.Utility;

    /// <summary>
    /// Stateless helpers: every member is static, and the only shared state is the logger.
    /// </summary>
    public class MapTools
    {
        #region Fields

        /// <summary>
        /// Logger named after MapTools; each catch block below writes to it.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Pairs the legend text of a generated category with a clone of that category, so
        /// MakeLegendItems can still look categories up by text after the scheme that produced them
        /// has been cleared.
        /// </summary>
        private class CategoryClone
        {
            private string name;

            private object cat;

            public CategoryClone(string name, object cat)
            {
                // A null legend text is stored as an empty string, so the case-insensitive Equals
                // in the matching queries can be called on every Name without a null check.
                this.Name = name == null ? "" : name;
                this.CategoryObject = cat;
            }

            public string Name
            {
                get { return this.name; }
                set { this.name = value; }
            }

            public object CategoryObject
            {
                get { return this.cat; }
                set { this.cat = value; }
            }
        }

        #endregion //Fields

        #region Methods

        /// <summary>
        /// Turns on labels for a feature layer from the LabelField, FontColor, FontName, IsBold and
        /// TextSize attributes of an XML node. Nothing changes on the layer when the field name is
        /// empty or the layer's table has no such column.
        /// </summary>
        public static void MakeLabelField(IMapLayer layer, System.Xml.XmlNode lgndsxNode)
        {
            try
            {
                // A missing attribute gives a null XmlAttribute here and below; the resulting
                // exception goes to the catch, which logs it before the label layer is touched.
                string labelField = lgndsxNode.Attributes["LabelField"].Value;
                if (string.IsNullOrEmpty(labelField)) return;

                IFeatureLayer fl = layer as IFeatureLayer;
                // Labels are built only when the layer's attribute table has a column with this
                // name; a null column collection also ends the method without changes.
                DataColumnCollection columns = fl.DataSet.DataTable.Columns;
                if (columns != null)
                {
                    if (!columns.Contains(labelField))
                        return;
                }
                else
                    return;

                Color labelColor = Tools.ConvertHexadecimal2DrawingColor(lgndsxNode.Attributes["FontColor"].Value);
                string fontName = lgndsxNode.Attributes["FontName"].Value;
                // bool.Parse accepts only true or false in any letter case, and float.Parse reads
                // TextSize with the current culture's number format, so a value such as 10.5 can
                // fail where the decimal separator is a comma; either failure is logged by the
                // catch.
                bool isBold = bool.Parse(lgndsxNode.Attributes["IsBold"].Value);
                float fontSize = float.Parse(lgndsxNode.Attributes["TextSize"].Value);

                // Fixed style for every label: anchored bottom-centre, shifted 5 on the X offset,
                // only the largest part of a multi-part feature labelled, and overlapping labels
                // suppressed. Only font family, colour, size and bold come from the node.
                LabelSymbolizer ls = new LabelSymbolizer()
                {
                    FontFamily = fontName,
                    FontColor = labelColor,
                    FontSize = fontSize,
                    FontStyle = isBold ? FontStyle.Bold : FontStyle.Regular,
                    Orientation = ContentAlignment.BottomCenter,
                    PartsLabelingMethod = PartLabelingMethod.LabelLargestPart,
                    OffsetX = 5,
                    PreventCollisions = true
                };

                // One category labels every feature with the field's value: for LabelField NAME
                // the category is named NAME and its expression is [NAME], the bracket form that
                // refers to a column.
                LabelCategory lc = new LabelCategory()
                {
                    Name = string.Format("{0}", labelField),
                    Expression = string.Format("[{0}]", labelField),
                    Symbolizer = ls
                };

                // A fresh MapLabelLayer replaces any earlier one on the layer. Its categories are
                // cleared so the single category below is the only one, and CreateLabels then
                // builds the labels from it.
                fl.LabelLayer = new MapLabelLayer();
                fl.ShowLabels = true;
                fl.LabelLayer.Symbology.Categories.Clear();
                fl.LabelLayer.Symbology.Categories.Add(lc);
                fl.LabelLayer.CreateLabels();
            }
            catch (Exception ex)
            {
                // Logged under the name of the method that threw; the layer keeps whatever was set
                // before the failure.
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        /// <summary>
        /// Same steps as the XML overload, but reads already typed values from a LabelDef, so no
        /// text parsing is involved; a null LabelDef or an empty LabelField returns without
        /// touching the layer.
        /// </summary>
        public static void MakeLabelField(IMapLayer layer, ZALRATIA.Core.LegendSchema.IUSchema.LabelDef labelDef)
        {
            try
            {
                if (labelDef == null) return;

                string labelField = labelDef.LabelField;
                if (string.IsNullOrEmpty(labelField)) return;

                IFeatureLayer fl = layer as IFeatureLayer;
                DataColumnCollection columns = fl.DataSet.DataTable.Columns;
                if (columns != null)
                {
                    if (!columns.Contains(labelField))
                        return;
                }
                else
                    return;

                // Only the font colour still goes through a conversion from its hexadecimal text.
                Color labelColor = Tools.ConvertHexadecimal2DrawingColor(labelDef.FontColor);
                string fontName = labelDef.FontName;
                bool isBold = labelDef.IsBold;
                float fontSize = labelDef.TextSize;

                LabelSymbolizer ls = new LabelSymbolizer()
                {
                    FontFamily = fontName,
                    FontColor = labelColor,
                    FontSize = fontSize,
                    FontStyle = isBold ? FontStyle.Bold : FontStyle.Regular,
                    Orientation = ContentAlignment.BottomCenter,
                    PartsLabelingMethod = PartLabelingMethod.LabelLargestPart,
                    OffsetX = 5,
                    PreventCollisions = true
                };

                LabelCategory lc = new LabelCategory()
                {
                    Name = string.Format("{0}", labelField),
                    Expression = string.Format("[{0}]", labelField),
                    Symbolizer = ls
                };

                // Same replacement order as the XML overload: new label layer, labels shown,
                // categories reset to the single one, labels created.
                fl.LabelLayer = new MapLabelLayer();
                fl.ShowLabels = true;
                fl.LabelLayer.Symbology.Categories.Clear();
                fl.LabelLayer.Symbology.Categories.Add(lc);
                fl.LabelLayer.CreateLabels();
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        /// <summary>
        /// Rebuilds the legend of a polygon, line or point layer from the LgndItem children of an
        /// XML node. Generated categories whose legend text matches a LgndItem's LegendText,
        /// ignoring case, are restyled from that item and kept; all others are dropped. The new
        /// scheme is assigned to the layer only at the end of each branch, so an exception part way
        /// through leaves the old symbology in place.
        /// </summary>
        public static void MakeLegendItems(IMapLayer layer, System.Xml.XmlNode lgndsxNode)
        {
            try
            {
                string uniqueFieldName = lgndsxNode.Attributes["UniqueFieldName"].Value;

                ClassificationType classificationType = ClassificationType.Custom;
                // Only CUSTOM or UNIQUEVALUES, in any letter case, let the method go on; any other
                // value returns with the layer unchanged. The scheme below takes its
                // classification from UniqueFieldName, not from this value.
                switch (lgndsxNode.Attributes["classificationType"].Value.ToUpper())
                {
                    case "CUSTOM":
                        classificationType = ClassificationType.Custom;
                        break;

                    case "UNIQUEVALUES":
                        classificationType = ClassificationType.UniqueValues;
                        break;

                    default:
                        return;
                }

                // Only direct LgndItem children of the node are read, because the XPath is
                // relative and has no descendant step.
                XmlNodeList nodeList = lgndsxNode.SelectNodes("LgndItem");

                IList<CategoryClone> lstCatClone = new List<CategoryClone>();

                #region Proces Lgnd items into layers

                // Each branch tests the map-layer interface and then casts to the matching
                // concrete class; a layer of any other kind falls through all branches unchanged.
                if (layer is IMapPolygonLayer)
                {
                    MapPolygonLayer polygonLayer = (MapPolygonLayer)layer;

                    // One clone of the layer's selection symbolizer is made here, and that same
                    // instance is given to every kept category, so they all share one selection
                    // style.
                    IPolygonSymbolizer selectionSymbolizerClone = (IPolygonSymbolizer)polygonLayer.SelectionSymbolizer.Clone();

                    PolygonScheme ps = new PolygonScheme();
                    // An empty UniqueFieldName makes a Custom scheme with no field; otherwise the
                    // scheme is UniqueValues on that field. For UniqueFieldName ZONE the generated
                    // categories come from the distinct values of ZONE in the table.
                    ps.EditorSettings.ClassificationType = string.IsNullOrEmpty(uniqueFieldName) ? ClassificationType.Custom : ClassificationType.UniqueValues;
                    ps.EditorSettings.FieldName = string.IsNullOrEmpty(uniqueFieldName) ? null : uniqueFieldName;

                    // The categories generated here are the only candidates a LgndItem can match.
                    ps.CreateCategories(polygonLayer.DataSet.DataTable);

                    int count = 0;
                    foreach (IPolygonCategory category in ps.Categories)
                    {
                        // Clones are stored because the scheme is cleared next; the clones, not
                        // the generated originals, are restyled and re-added.
                        lstCatClone.Add(new CategoryClone(category.LegendText, category.Clone()));

                        if (count > 100)
                            break;
                    }

                    // Emptying the scheme means any category that no LgndItem names is left out of
                    // the final legend.
                    ps.ClearCategories();

                    // Categories are added back in LgndItem order, so the XML decides the legend
                    // order. An item whose LegendText matches no generated category is skipped.
                    // Two items with the same text both restyle and add the same clone, and the
                    // later item's values stay on it.
                    foreach (XmlNode lgndItemNode in nodeList)
                    {
                        string legendText = lgndItemNode.Attributes["LegendText"].Value;

                        Color theFillColor = Tools.ConvertHexadecimal2DrawingColor(lgndItemNode.Attributes["FillColor"].Value);
                        Color theOutlineColor = Tools.ConvertHexadecimal2DrawingColor(lgndItemNode.Attributes["OutlineColor"].Value);
                        double theOutlineWidth = double.Parse(lgndItemNode.Attributes["OutlineWidth"].Value);


                        int thePointSize = int.Parse(lgndItemNode.Attributes["PointSize"].Value); 
                        var simplePointSymbolType = lgndItemNode.Attributes["SimplePointSymbolType"].Value;

                        var useFillColor = bool.Parse(lgndItemNode.Attributes["UseFillColor"].Value);
                        var useOutline = bool.Parse(lgndItemNode.Attributes["UseOutline"].Value);

                        // A switched-off fill or outline still yields a colour: it is passed
                        // through ColorExt.ToTransparent with 0 and then applied like any other.
                        if (!useFillColor)
                        {
                            theFillColor = ColorExt.ToTransparent(theFillColor, 0);
                        }

                        if (!useOutline)
                        {
                            theOutlineColor = ColorExt.ToTransparent(theOutlineColor, 0);
                        }

                        // Deferred LINQ query: Count() and First() each run it over the clone
                        // list, and the first clone whose name matches wins.
                        var matches = from c in lstCatClone where c.Name.Equals(legendText, StringComparison.OrdinalIgnoreCase) select c;

                        if (matches.Count() == 0) continue;

                        IPolygonCategory nCategory = (IPolygonCategory)matches.First().CategoryObject;

                        // Polygon items use FillColor for the fill, and OutlineColor and
                        // OutlineWidth for the outline symbolizer.
                        nCategory.Symbolizer.SetFillColor(theFillColor);
                        nCategory.Symbolizer.OutlineSymbolizer.SetFillColor(theOutlineColor);
                        nCategory.Symbolizer.OutlineSymbolizer.SetWidth(theOutlineWidth);
                        nCategory.SelectionSymbolizer = selectionSymbolizerClone;
                        // Only the first pattern gets the UseOutline flag; a symbolizer with no
                        // patterns keeps just the colour changes.
                        if (nCategory.Symbolizer.Patterns.Count > 0)
                        {
                            nCategory.Symbolizer.Patterns[0].UseOutline = useOutline;
                        }
                        ps.AddCategory(nCategory);
                    }

                    // Assigning the scheme is the last step, so any earlier failure leaves the
                    // layer's previous symbology.
                    polygonLayer.Symbology = ps;
                }
                else if (layer is IMapLineLayer)
                {
                    MapLineLayer lineLayer = (MapLineLayer)layer;

                    ILineSymbolizer selectionSymbolizerClone = (ILineSymbolizer)lineLayer.SelectionSymbolizer.Clone();

                    LineScheme ps = new LineScheme();
                    ps.EditorSettings.ClassificationType = string.IsNullOrEmpty(uniqueFieldName) ? ClassificationType.Custom : ClassificationType.UniqueValues;
                    ps.EditorSettings.FieldName = string.IsNullOrEmpty(uniqueFieldName) ? null : uniqueFieldName;

                    // As in the polygon branch, categories come from the line layer's table and
                    // are matched by legend text.
                    ps.CreateCategories(lineLayer.DataSet.DataTable);

                    int count = 0;
                    foreach (ILineCategory category in ps.Categories)
                    {
                        lstCatClone.Add(new CategoryClone(category.LegendText, category.Clone()));

                        if (count > 100)
                            break;
                    }

                    ps.ClearCategories();

                    foreach (XmlNode lgndItemNode in nodeList)
                    {
                        string legendText = lgndItemNode.Attributes["LegendText"].Value;

                        Color theFillColor = Tools.ConvertHexadecimal2DrawingColor(lgndItemNode.Attributes["FillColor"].Value);
                        Color theOutlineColor = Tools.ConvertHexadecimal2DrawingColor(lgndItemNode.Attributes["OutlineColor"].Value);
                        double theOutlineWidth = double.Parse(lgndItemNode.Attributes["OutlineWidth"].Value);


                        int thePointSize = int.Parse(lgndItemNode.Attributes["PointSize"].Value);
                        var simplePointSymbolType = lgndItemNode.Attributes["SimplePointSymbolType"].Value;

                        var useFillColor = bool.Parse(lgndItemNode.Attributes["UseFillColor"].Value);
                        var useOutline = bool.Parse(lgndItemNode.Attributes["UseOutline"].Value);

                        if (!useFillColor)
                        {
                            theFillColor = ColorExt.ToTransparent(theFillColor, 0);
                        }

                        if (!useOutline)
                        {
                            theOutlineColor = ColorExt.ToTransparent(theOutlineColor, 0);
                        }

                        var matches = from c in lstCatClone where c.Name.Equals(legendText, StringComparison.OrdinalIgnoreCase) select c;

                        if (matches.Count() == 0) continue;

                        ILineCategory nCategory = (ILineCategory)matches.First().CategoryObject;

                        // A line category takes its stroke colour from OutlineColor, after the
                        // UseOutline check, and its width from OutlineWidth.
                        nCategory.Symbolizer.SetFillColor(theOutlineColor);
                        nCategory.Symbolizer.SetWidth(theOutlineWidth);
                        nCategory.SelectionSymbolizer = selectionSymbolizerClone;
                        ps.AddCategory(nCategory);
                    }

                    // Assigned last, so a failure in any item leaves the previous line symbology.
                    lineLayer.Symbology = ps;
                }
                else if (layer is IMapPointLayer)
                {
                    MapPointLayer pointLayer = (MapPointLayer)layer;

                    IPointSymbolizer selectionSymbolizerClone = (IPointSymbolizer)pointLayer.SelectionSymbolizer.Clone();

                    PointScheme ps = new PointScheme();
                    ps.EditorSettings.ClassificationType = string.IsNullOrEmpty(uniqueFieldName) ? ClassificationType.Custom : ClassificationType.UniqueValues;
                    ps.EditorSettings.FieldName = string.IsNullOrEmpty(uniqueFieldName) ? null : uniqueFieldName;

                    // As in the other branches, categories come from the point layer's table and
                    // are matched by legend text.
                    ps.CreateCategories(pointLayer.DataSet.DataTable);

                    int count = 0;
                    foreach (IPointCategory category in ps.Categories)
                    {
                        lstCatClone.Add(new CategoryClone(category.LegendText, category.Clone()));

                        if (count > 100)
                            break;
                    }

                    ps.ClearCategories();

                    foreach (XmlNode lgndItemNode in nodeList)
                    {
                        string legendText = lgndItemNode.Attributes["LegendText"].Value;

                        Color theFillColor = Tools.ConvertHexadecimal2DrawingColor(lgndItemNode.Attributes["FillColor"].Value);
                        Color theOutlineColor = Tools.ConvertHexadecimal2DrawingColor(lgndItemNode.Attributes["OutlineColor"].Value);
                        double theOutlineWidth = double.Parse(lgndItemNode.Attributes["OutlineWidth"].Value);


                        int thePointSize = int.Parse(lgndItemNode.Attributes["PointSize"].Value);
                        var simplePointSymbolType = lgndItemNode.Attributes["SimplePointSymbolType"].Value;

                        var useFillColor = bool.Parse(lgndItemNode.Attributes["UseFillColor"].Value);
                        var useOutline = bool.Parse(lgndItemNode.Attributes["UseOutline"].Value);

                        if (!useFillColor)
                        {
                            theFillColor = ColorExt.ToTransparent(theFillColor, 0);
                        }

                        if (!useOutline)
                        {
                            theOutlineColor = ColorExt.ToTransparent(theOutlineColor, 0);
                        }

                        var matches = from c in lstCatClone where c.Name.Equals(legendText, StringComparison.OrdinalIgnoreCase) select c;

                        if (matches.Count() == 0) continue;

                        IPointCategory nCategory = (IPointCategory)matches.First().CategoryObject;
                        // The casts expect a PointSymbolizer whose first symbol is a simple
                        // symbol; anything else throws and is logged by the catch before the
                        // layer's symbology is replaced.
                        PointSymbolizer pointSymbol = (PointSymbolizer)nCategory.Symbolizer;
                        ISimpleSymbol simpleSym = (ISimpleSymbol)pointSymbol.Symbols[0];

                        // PointSize sets both sides, so a PointSize of 8 gives an 8 by 8 symbol;
                        // the outline flag, colour and width go on the same symbol.
                        simpleSym.Size = new Size2D(thePointSize, thePointSize);
                        simpleSym.SetColor(theFillColor);
                        simpleSym.UseOutline = useOutline;
                        simpleSym.OutlineColor = theOutlineColor;
                        simpleSym.OutlineWidth = theOutlineWidth;
                        // Shape names are compared case-insensitively. Both the PointShape names
                        // and the SimplePointSymbolType names that a saved .nss holds are read,
                        // with the shapes LgndItem maps them to. An unknown name gives a rectangle.
                        switch (simplePointSymbolType.ToUpper())
                        {
                            case "RECTANGLE":
                            case "SQUARE":
                                simpleSym.PointShape = PointShape.Rectangle;
                                break;
                            case "TRIANGLE":
                            case "ARROW":
                            case "LEFTTRIANGLE":
                                simpleSym.PointShape = PointShape.Triangle;
                                break;
                            case "DIAMOND":
                                simpleSym.PointShape = PointShape.Diamond;
                                break;
                            case "CROSS_NORTH":
                            case "CROSS":
                                simpleSym.PointShape = PointShape.Undefined;
                                break;
                            case "STAR":
                            case "STAR_4":
                            case "PENTAGRAM":
                                simpleSym.PointShape = PointShape.Star;
                                break;
                            case "ELLIPSE":
                            case "CIRCLE":
                                simpleSym.PointShape = PointShape.Ellipse;
                                break;
                            default:
                                simpleSym.PointShape = PointShape.Rectangle;
                                break;
                        }

                        ps.AddCategory(nCategory);
                    }

                    // Assigned last, so a failure in any item leaves the previous point symbology.
                    pointLayer.Symbology = ps;
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Debug.Print writes the stack trace only in debug builds; the log entry is
                // written in every build.
                System.Diagnostics.Debug.Print(ex.StackTrace);
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        /// <summary>
        /// Typed counterpart of the XML overload, reading a LgndItemDefs object. A null object
        /// returns at once; a null LgndItemDefList still assigns the cleared scheme, so the layer
        /// ends up with no categories of its geometry type.
        /// </summary>
        public static void MakeLegendItems(IMapLayer layer, ZALRATIA.Core.LegendSchema.IUSchema.LgndItemDefs lgndItemDefs)
        {
            try
            {
                if (lgndItemDefs == null) return;

                string uniqueFieldName = lgndItemDefs.UniqueFieldName;

                ClassificationType classificationType = ClassificationType.Custom;
                // The same two values gate the method as in the XML overload; a null
                // classificationType throws into the catch and the layer is left unchanged.
                switch (lgndItemDefs.classificationType.ToUpper())
                {
                    case "CUSTOM":
                        classificationType = ClassificationType.Custom;
                        break;

                    case "UNIQUEVALUES":
                        classificationType = ClassificationType.UniqueValues;
                        break;

                    default:
                        return;
                }

                IList<CategoryClone> lstCatClone = new List<CategoryClone>();

                #region Proces Lgnd items into layers

                if (layer is IMapPolygonLayer)
                {
                    MapPolygonLayer polygonLayer = (MapPolygonLayer)layer;

                    IPolygonSymbolizer selectionSymbolizerClone = (IPolygonSymbolizer)polygonLayer.SelectionSymbolizer.Clone();

                    PolygonScheme ps = new PolygonScheme();
                    ps.EditorSettings.ClassificationType = string.IsNullOrEmpty(uniqueFieldName) ? ClassificationType.Custom : ClassificationType.UniqueValues;
                    ps.EditorSettings.FieldName = string.IsNullOrEmpty(uniqueFieldName) ? null : uniqueFieldName;

                    ps.CreateCategories(polygonLayer.DataSet.DataTable);

                    int count = 0;
                    foreach (IPolygonCategory category in ps.Categories)
                    {
                        lstCatClone.Add(new CategoryClone(category.LegendText, category.Clone()));

                        if (count > 100)
                            break;
                    }

                    ps.ClearCategories();

                    // With no list, the cleared scheme is assigned as is, leaving the polygon
                    // layer with no categories.
                    if (lgndItemDefs.LgndItemDefList != null)
                    {
                        foreach (ZALRATIA.Core.LegendSchema.IUSchema.LgndItemDef lgndItemDef in lgndItemDefs.LgndItemDefList)
                        {
                            // Here the match is looked up before the colours are converted, so an
                            // item with no matching category goes no further.
                            var matches = from c in lstCatClone where c.Name.Equals(lgndItemDef.LegendText, StringComparison.OrdinalIgnoreCase) select c;

                            if (matches.Count() == 0) continue;

                            IPolygonCategory nCategory = (IPolygonCategory)matches.First().CategoryObject;

                            // Values arrive typed, so only the two colours go through a text
                            // conversion.
                            Color theFillColor = Tools.ConvertHexadecimal2DrawingColor(lgndItemDef.FillColor);
                            Color theOutlineColor = Tools.ConvertHexadecimal2DrawingColor(lgndItemDef.OutlineColor);
                            double theOutlineWidth = lgndItemDef.OutlineWidth;

                            int thePointSize = lgndItemDef.PointSize;
                            var simplePointSymbolType = lgndItemDef.SimplePointSymbolType;

                            var useFillColor = lgndItemDef.UseFillColor;
                            var useOutline = lgndItemDef.UseOutline;

                            if (!useFillColor)
                            {
                                theFillColor = ColorExt.ToTransparent(theFillColor, 0);
                            }

                            if (!useOutline)
                            {
                                theOutlineColor = ColorExt.ToTransparent(theOutlineColor, 0);
                            }

                            nCategory.Symbolizer.SetFillColor(theFillColor);
                            nCategory.Symbolizer.OutlineSymbolizer.SetFillColor(theOutlineColor);
                            nCategory.Symbolizer.OutlineSymbolizer.SetWidth(theOutlineWidth);
                            nCategory.SelectionSymbolizer = selectionSymbolizerClone;
                            if (nCategory.Symbolizer.Patterns.Count > 0)
                            {
                                nCategory.Symbolizer.Patterns[0].UseOutline = useOutline;
                            }
                            ps.AddCategory(nCategory);
                        }
                    }

                    polygonLayer.Symbology = ps;
                }
                else if (layer is IMapLineLayer)
                {
                    MapLineLayer lineLayer = (MapLineLayer)layer;

                    ILineSymbolizer selectionSymbolizerClone = (ILineSymbolizer)lineLayer.SelectionSymbolizer.Clone();

                    LineScheme ps = new LineScheme();
                    ps.EditorSettings.ClassificationType = string.IsNullOrEmpty(uniqueFieldName) ? ClassificationType.Custom : ClassificationType.UniqueValues;
                    ps.EditorSettings.FieldName = string.IsNullOrEmpty(uniqueFieldName) ? null : uniqueFieldName;

                    ps.CreateCategories(lineLayer.DataSet.DataTable);

                    int count = 0;
                    foreach (ILineCategory category in ps.Categories)
                    {
                        lstCatClone.Add(new CategoryClone(category.LegendText, category.Clone()));

                        if (count > 100)
                            break;
                    }

                    ps.ClearCategories();

                    if (lgndItemDefs.LgndItemDefList != null)
                    {
                        foreach (ZALRATIA.Core.LegendSchema.IUSchema.LgndItemDef lgndItemDef in lgndItemDefs.LgndItemDefList)
                        {
                            var matches = from c in lstCatClone where c.Name.Equals(lgndItemDef.LegendText, StringComparison.OrdinalIgnoreCase) select c;

                            if (matches.Count() == 0) continue;

                            ILineCategory nCategory = (ILineCategory)matches.First().CategoryObject;

                            Color theFillColor = Tools.ConvertHexadecimal2DrawingColor(lgndItemDef.FillColor);
                            Color theOutlineColor = Tools.ConvertHexadecimal2DrawingColor(lgndItemDef.OutlineColor);
                            double theOutlineWidth = lgndItemDef.OutlineWidth;


                            int thePointSize = lgndItemDef.PointSize;
                            var simplePointSymbolType = lgndItemDef.SimplePointSymbolType;

                            var useFillColor = lgndItemDef.UseFillColor;
                            var useOutline = lgndItemDef.UseOutline;

                            if (!useFillColor)
                            {
                                theFillColor = ColorExt.ToTransparent(theFillColor, 0);
                            }

                            if (!useOutline)
                            {
                                theOutlineColor = ColorExt.ToTransparent(theOutlineColor, 0);
                            }

                            // As in the XML overload, line categories take their colour from
                            // OutlineColor and their width from OutlineWidth.
                            nCategory.Symbolizer.SetFillColor(theOutlineColor);
                            nCategory.Symbolizer.SetWidth(theOutlineWidth);
                            nCategory.SelectionSymbolizer = selectionSymbolizerClone;
                            ps.AddCategory(nCategory);
                        }
                    }

                    lineLayer.Symbology = ps;
                }
                else if (layer is IMapPointLayer)
                {
                    MapPointLayer pointLayer = (MapPointLayer)layer;

                    IPointSymbolizer selectionSymbolizerClone = (IPointSymbolizer)pointLayer.SelectionSymbolizer.Clone();

                    PointScheme ps = new PointScheme();
                    ps.EditorSettings.ClassificationType = string.IsNullOrEmpty(uniqueFieldName) ? ClassificationType.Custom : ClassificationType.UniqueValues;
                    ps.EditorSettings.FieldName = string.IsNullOrEmpty(uniqueFieldName) ? null : uniqueFieldName;

                    ps.CreateCategories(pointLayer.DataSet.DataTable);

                    int count = 0;
                    foreach (IPointCategory category in ps.Categories)
                    {
                        lstCatClone.Add(new CategoryClone(category.LegendText, category.Clone()));

                        if (count > 100)
                            break;
                    }

                    ps.ClearCategories();

                    if (lgndItemDefs.LgndItemDefList != null)
                    {
                        foreach (ZALRATIA.Core.LegendSchema.IUSchema.LgndItemDef lgndItemDef in lgndItemDefs.LgndItemDefList)
                        {
                            var matches = from c in lstCatClone where c.Name.Equals(lgndItemDef.LegendText, StringComparison.OrdinalIgnoreCase) select c;

                            if (matches.Count() == 0) continue;

                            IPointCategory nCategory = (IPointCategory)matches.First().CategoryObject;
                            // The symbol casts happen before the item's colours are converted, so
                            // a first symbol that is not simple fails before any item value is
                            // read.
                            PointSymbolizer pointSymbol = (PointSymbolizer)nCategory.Symbolizer;
                            ISimpleSymbol simpleSym = (ISimpleSymbol)pointSymbol.Symbols[0];

                            Color theFillColor = Tools.ConvertHexadecimal2DrawingColor(lgndItemDef.FillColor);
                            Color theOutlineColor = Tools.ConvertHexadecimal2DrawingColor(lgndItemDef.OutlineColor);
                            double theOutlineWidth = lgndItemDef.OutlineWidth;


                            int thePointSize = lgndItemDef.PointSize;
                            var simplePointSymbolType = lgndItemDef.SimplePointSymbolType;

                            var useFillColor = lgndItemDef.UseFillColor;
                            var useOutline = lgndItemDef.UseOutline;

                            if (!useFillColor)
                            {
                                theFillColor = ColorExt.ToTransparent(theFillColor, 0);
                            }

                            if (!useOutline)
                            {
                                theOutlineColor = ColorExt.ToTransparent(theOutlineColor, 0);
                            }

                            // A PointSize of 12 gives a 12 by 12 symbol.
                            simpleSym.Size = new Size2D(thePointSize, thePointSize);
                            simpleSym.SetColor(theFillColor);
                            simpleSym.UseOutline = useOutline;
                            simpleSym.OutlineColor = theOutlineColor;
                            simpleSym.OutlineWidth = theOutlineWidth;
                            // Shape names are read as in the XML overload; unknown names fall
                            // back to a rectangle.
                            switch (simplePointSymbolType.ToUpper())
                            {
                                case "RECTANGLE":
                                case "SQUARE":
                                    simpleSym.PointShape = PointShape.Rectangle;
                                    break;
                                case "TRIANGLE":
                                case "ARROW":
                                case "LEFTTRIANGLE":
                                    simpleSym.PointShape = PointShape.Triangle;
                                    break;
                                case "DIAMOND":
                                    simpleSym.PointShape = PointShape.Diamond;
                                    break;
                                case "CROSS_NORTH":
                                case "CROSS":
                                    simpleSym.PointShape = PointShape.Undefined;
                                    break;
                                case "STAR":
                                case "STAR_4":
                                case "PENTAGRAM":
                                    simpleSym.PointShape = PointShape.Star;
                                    break;
                                case "ELLIPSE":
                                case "CIRCLE":
                                    simpleSym.PointShape = PointShape.Ellipse;
                                    break;
                                default:
                                    simpleSym.PointShape = PointShape.Rectangle;
                                    break;
                            }

                            ps.AddCategory(nCategory);
                        }
                    }

                    // Assigned last, so a failure in any item leaves the previous point symbology.
                    pointLayer.Symbology = ps;
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Same handling as the XML overload: stack trace in debug builds, log entry in
                // every build, no rethrow.
                System.Diagnostics.Debug.Print(ex.StackTrace);
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        #endregion //Methods
    }
}
