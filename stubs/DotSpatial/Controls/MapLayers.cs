// Stand-in for DotSpatial 1.x (DotSpatial.Controls): only the members LANTEREL ShpViewer calls; drawing is a plain stand-in.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using DotSpatial.Data;
using DotSpatial.Projections;
using DotSpatial.Symbology;
using DotSpatial.Topology;

namespace DotSpatial.Controls
{
    public interface IMapLayer : ILayer
    {
    }

    public interface IMapFeatureLayer : IMapLayer, IFeatureLayer
    {
    }

    public interface IMapPolygonLayer : IMapFeatureLayer
    {
        IPolygonScheme Symbology { get; set; }
    }

    public interface IMapLineLayer : IMapFeatureLayer
    {
        ILineScheme Symbology { get; set; }
    }

    public interface IMapPointLayer : IMapFeatureLayer
    {
        IPointScheme Symbology { get; set; }
    }

    /// <summary>
    /// Feature layer over a feature set: LegendText starts as the file name without extension; the selection
    /// lives in DrawnStates; categories are matched to rows through their filter expressions.
    /// </summary>
    public abstract class MapFeatureLayer : IMapFeatureLayer
    {
        private readonly IndexSelection _selection;
        private FeatureScheme _scheme, _matchedScheme;
        private int _matchedVersion;
        private Dictionary<IFeature, int> _featureIndex;
        private ILabelLayer _labelLayer;
        private bool _visible = true;

        protected MapFeatureLayer(IFeatureSet featureSet, IFeatureSymbolizer selectionSymbolizer)
        {
            DataSet = featureSet;
            LegendText = string.IsNullOrEmpty(featureSet.Filename) ? featureSet.Name : Path.GetFileNameWithoutExtension(featureSet.Filename);
            SelectionSymbolizer = selectionSymbolizer;
            DrawnStates = featureSet.Features.Select(f => new FastDrawnState()).ToArray();
            _selection = new IndexSelection(featureSet, DrawnStates);
            _selection.Changed += (s, e) =>
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
                ItemChanged?.Invoke(this, EventArgs.Empty);
                Invalidate();
            };
        }

        public event EventHandler ItemChanged;
        public event EventHandler SelectionChanged;

        public IFeatureSet DataSet { get; private set; }
        IDataSet ILayer.DataSet { get { return DataSet; } }
        public string LegendText { get; set; }
        public bool IsVisible { get { return _visible; } set { _visible = value; Invalidate(); } }
        public bool Visible { get { return IsVisible; } set { IsVisible = value; } }
        public bool IsSelected { get; set; }
        public LegendType LegendType { get { return LegendType.Layer; } }
        public Extent Extent { get { return DataSet.Extent; } }
        public ProjectionInfo Projection { get { return DataSet.Projection; } set { DataSet.Projection = value; } }

        public ISelection Selection { get { return _selection; } }
        public IFeatureSymbolizer SelectionSymbolizer { get; private set; }
        public bool ShowLabels { get; set; }
        public bool EditMode { get { return false; } }
        public FastDrawnState[] DrawnStates { get; private set; }
        public IProgressHandler ProgressHandler { get; set; }

        /// <summary>Setting a label layer connects it to this layer's features.</summary>
        public ILabelLayer LabelLayer
        {
            get { return _labelLayer; }
            set
            {
                _labelLayer = value;
                if (value != null) value.FeatureLayer = this;
            }
        }

        /// <summary>The map frame whose Layers hold this layer (null while in a standalone collection).</summary>
        internal MapFrame Frame { get; set; }

        protected FeatureScheme Scheme
        {
            get { return _scheme; }
            set { _scheme = value; Invalidate(); }
        }

        public void Invalidate()
        {
            if (Frame != null) Frame.Invalidate();
        }

        public void Select(IEnumerable<int> indices) { _selection.AddRange(indices); }
        public void UnSelect(IEnumerable<int> indices) { _selection.RemoveRange(indices); }
        public void SelectAll() { _selection.AddRange(Enumerable.Range(0, DrawnStates.Length)); }
        public void InvertSelection() { _selection.Invert(); }
        public void ClearSelection() { _selection.Clear(); }

        public void SelectByAttribute(string filterExpression)
        {
            DataTable table = DataSet.DataTable;
            var rowIndex = new Dictionary<DataRow, int>();
            for (int i = 0; i < table.Rows.Count; i++) rowIndex[table.Rows[i]] = i;
            DataRow[] rows = table.Select(filterExpression);
            _selection.SuspendChanges();
            try
            {
                _selection.Clear();
                _selection.AddRange(rows.Select(r => rowIndex[r]));
            }
            finally
            {
                _selection.ResumeChanges();
            }
        }

        public bool Select(IEnvelope region, out IEnvelope affectedArea)
        {
            affectedArea = null;
            List<IFeature> found = DataSet.Select(new Extent(region));
            foreach (IFeature f in found)
            {
                if (f.Envelope == null || f.Envelope.IsNull) continue;
                if (affectedArea == null) affectedArea = f.Envelope.Copy();
                else affectedArea.Union(f.Envelope);
            }
            _selection.AddRange(found.Select(IndexOf).ToList());
            return found.Count > 0;
        }

        /// <summary>Sets the map view to the selection; a single point gets a margin of 1/20 of the layer extent.</summary>
        public void ZoomToSelectedFeatures()
        {
            IEnvelope env = _selection.Envelope;
            if (env == null || Frame == null) return;
            var ext = new Extent(env);
            if (ext.Width == 0 && ext.Height == 0)
            {
                Extent all = Extent;
                double d = all == null || all.IsEmpty() ? 0 : Math.Max(all.Width, all.Height) / 20;
                if (d <= 0) d = 1;
                ext = new Extent(ext.MinX - d, ext.MinY - d, ext.MaxX + d, ext.MaxY + d);
            }
            Frame.ViewExtents = ext;
        }

        public IFeatureCategory GetCategory(IFeature feature)
        {
            MatchCategories();
            return DrawnStates[IndexOf(feature)].Category;
        }

        private int IndexOf(IFeature feature)
        {
            if (_featureIndex == null)
            {
                _featureIndex = new Dictionary<IFeature, int>();
                for (int i = 0; i < DataSet.Features.Count; i++) _featureIndex[DataSet.Features[i]] = i;
            }
            return _featureIndex[feature];
        }

        /// <summary>Stores each feature's category in its drawn state; redone only when the categories changed.</summary>
        private void MatchCategories()
        {
            if (_scheme == null || (_scheme == _matchedScheme && _scheme.Version == _matchedVersion)) return;
            List<IFeatureCategory> cats = _scheme.GetCategories().ToList();
            IFeatureCategory fallback = cats.FirstOrDefault(c => string.IsNullOrEmpty(c.FilterExpression)) ?? cats.FirstOrDefault();
            var matched = new bool[DrawnStates.Length];
            foreach (FastDrawnState s in DrawnStates) s.Category = fallback;
            DataTable table = DataSet.DataTable;
            var rowIndex = new Dictionary<DataRow, int>();
            for (int i = 0; i < table.Rows.Count; i++) rowIndex[table.Rows[i]] = i;
            foreach (IFeatureCategory cat in cats.Where(c => !string.IsNullOrEmpty(c.FilterExpression)))
            {
                foreach (DataRow row in table.Select(cat.FilterExpression))
                {
                    int i = rowIndex[row];
                    if (i < matched.Length && !matched[i])
                    {
                        matched[i] = true;
                        DrawnStates[i].Category = cat;
                    }
                }
            }
            _matchedScheme = _scheme;
            _matchedVersion = _scheme.Version;
        }

        /// <summary>Plain stand-in drawing: each visible part's outline in its category colour (selection colour when selected).</summary>
        internal void DrawOutlines(Graphics g, IEnvelope view, Func<Coordinate, PointF> toPixel)
        {
            // Draws only 1-pixel outlines and 4-pixel squares for points. Fills, point shapes,
            // line and outline widths, and labels are not rendered, so widths set on a symbolizer
            // have no visible effect here. DotSpatial's map layers render fills, symbols and
            // widths through their symbolizers.
            MatchCategories();
            var pens = new Dictionary<Color, Pen>();
            try
            {
                for (int i = 0; i < DrawnStates.Length; i++)
                {
                    IFeature f = DataSet.Features[i];
                    if (f.BasicGeometry == null || (f.Envelope != null && !f.Envelope.Intersects(view))) continue;
                    Color c = OutlineColor(DrawnStates[i].Selected ? SelectionSymbolizer : CategorySymbolizer(DrawnStates[i].Category));
                    if (c.A == 0) continue;
                    Pen pen;
                    if (!pens.TryGetValue(c, out pen)) pens[c] = pen = new Pen(c);
                    for (int p = 0; p < f.BasicGeometry.NumGeometries; p++)
                    {
                        IBasicGeometry part = f.BasicGeometry.GetBasicGeometryN(p);
                        var poly = part as IBasicPolygon;
                        if (poly != null)
                        {
                            DrawLine(g, pen, poly.Shell.Coordinates, toPixel);
                            foreach (IBasicLineString hole in poly.Holes) DrawLine(g, pen, hole.Coordinates, toPixel);
                        }
                        else if (f.FeatureType == FeatureType.Point || f.FeatureType == FeatureType.MultiPoint)
                        {
                            foreach (Coordinate co in part.Coordinates)
                            {
                                PointF pt = toPixel(co);
                                g.DrawRectangle(pen, pt.X - 2, pt.Y - 2, 4, 4);
                            }
                        }
                        else DrawLine(g, pen, part.Coordinates, toPixel);
                    }
                }
            }
            finally
            {
                foreach (Pen pen in pens.Values) pen.Dispose();
            }
        }

        private static void DrawLine(Graphics g, Pen pen, IList<Coordinate> coords, Func<Coordinate, PointF> toPixel)
        {
            if (coords != null && coords.Count > 1) g.DrawLines(pen, coords.Select(toPixel).ToArray());
        }

        private static IFeatureSymbolizer CategorySymbolizer(IFeatureCategory cat)
        {
            if (cat is IPolygonCategory) return ((IPolygonCategory)cat).Symbolizer;
            if (cat is ILineCategory) return ((ILineCategory)cat).Symbolizer;
            if (cat is IPointCategory) return ((IPointCategory)cat).Symbolizer;
            return null;
        }

        private static Color OutlineColor(IFeatureSymbolizer s)
        {
            var poly = s as IPolygonSymbolizer;
            if (poly != null) return poly.OutlineSymbolizer.GetFillColor().A != 0 ? poly.OutlineSymbolizer.GetFillColor() : poly.GetFillColor();
            var line = s as ILineSymbolizer;
            if (line != null) return line.GetFillColor();
            var point = s as IPointSymbolizer;
            var sym = point == null ? null : point.Symbols.OfType<ISimpleSymbol>().FirstOrDefault();
            return sym != null ? sym.GetColor() : Color.Gray;
        }
    }

    public class MapPolygonLayer : MapFeatureLayer, IMapPolygonLayer
    {
        public MapPolygonLayer(IFeatureSet featureSet) : base(featureSet, new PolygonSymbolizer(Color.Cyan, Color.DarkCyan, 1))
        {
            Symbology = new PolygonScheme();
        }

        public IPolygonScheme Symbology { get { return (IPolygonScheme)Scheme; } set { Scheme = (FeatureScheme)value; } }
    }

    public class MapLineLayer : MapFeatureLayer, IMapLineLayer
    {
        public MapLineLayer(IFeatureSet featureSet) : base(featureSet, new LineSymbolizer(Color.Cyan, 2))
        {
            Symbology = new LineScheme();
        }

        public ILineScheme Symbology { get { return (ILineScheme)Scheme; } set { Scheme = (FeatureScheme)value; } }
    }

    public class MapPointLayer : MapFeatureLayer, IMapPointLayer
    {
        public MapPointLayer(IFeatureSet featureSet) : base(featureSet, new PointSymbolizer(Color.Cyan, PointShape.Ellipse, 6))
        {
            Symbology = new PointScheme();
        }

        public IPointScheme Symbology { get { return (IPointScheme)Scheme; } set { Scheme = (FeatureScheme)value; } }
    }

    /// <summary>Labels of a feature layer (drawing them is left to the plain stand-in): CreateLabels redraws the layer.</summary>
    public class MapLabelLayer : ILabelLayer
    {
        public MapLabelLayer()
        {
            Symbology = new LabelScheme();
        }

        public IFeatureLayer FeatureLayer { get; set; }
        public ILabelScheme Symbology { get; set; }
        public LabelSymbolizer Symbolizer { get { return Symbology == null ? null : Symbology.Categories.Select(c => c.Symbolizer).FirstOrDefault(); } }

        public void CreateLabels()
        {
            // Only asks the feature layer to redraw and computes nothing from the features. In
            // DotSpatial, CreateLabels builds the label text and positions for the layer's
            // features.
            if (FeatureLayer != null) FeatureLayer.Invalidate();
        }
    }
}
