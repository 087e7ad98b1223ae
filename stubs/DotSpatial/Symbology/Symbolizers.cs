// Stand-in for DotSpatial 1.x (DotSpatial.Symbology): only the members LANTEREL ShpViewer calls; drawing is a plain stand-in.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DotSpatial.Symbology
{
    public interface IFeatureSymbolizer : ICloneable
    {
        System.Drawing.Size GetLegendSymbolSize();
    }

    public interface ILineSymbolizer : IFeatureSymbolizer
    {
        Color GetFillColor();
        void SetFillColor(Color color);
        double GetWidth();
        void SetWidth(double width);
    }

    public interface IPattern : ICloneable
    {
        bool UseOutline { get; set; }
    }

    public interface IPolygonSymbolizer : IFeatureSymbolizer
    {
        Color GetFillColor();
        void SetFillColor(Color color);
        IList<IPattern> Patterns { get; }
        ILineSymbolizer OutlineSymbolizer { get; }
    }

    public interface ISymbol : ICloneable
    {
    }

    public interface ISimpleSymbol : ISymbol
    {
        Color GetColor();
        void SetColor(Color color);
        Color OutlineColor { get; set; }
        double OutlineWidth { get; set; }
        bool UseOutline { get; set; }
        PointShape PointShape { get; set; }
        Size2D Size { get; set; }
    }

    public interface IPointSymbolizer : IFeatureSymbolizer
    {
        IList<ISymbol> Symbols { get; }
    }

    public class LineSymbolizer : ILineSymbolizer
    {
        /// <summary>
        /// One colour and one width stand for the whole line, where DotSpatial's line symbolizer
        /// keeps a list of strokes and reads the colour and width from its top stroke.
        /// </summary>
        private Color _color;
        private double _width;

        public LineSymbolizer(Color color, double width)
        {
            _color = color;
            _width = width;
        }

        public Color GetFillColor() { return _color; }
        public void SetFillColor(Color color) { _color = color; }
        public double GetWidth() { return _width; }
        public void SetWidth(double width) { _width = width; }
        public System.Drawing.Size GetLegendSymbolSize() { return new System.Drawing.Size(16, 16); }
        public object Clone() { return new LineSymbolizer(_color, _width); }
    }

    /// <summary>The one pattern a polygon symbolizer holds: only the outline switch is kept here.</summary>
    public class SimplePattern : IPattern
    {
        public bool UseOutline { get; set; } = true;
        public object Clone() { return new SimplePattern { UseOutline = UseOutline }; }
    }

    public class PolygonSymbolizer : IPolygonSymbolizer
    {
        private Color _fill;

        public PolygonSymbolizer(Color fill, Color outline, double outlineWidth)
        {
            _fill = fill;
            OutlineSymbolizer = new LineSymbolizer(outline, outlineWidth);
            Patterns = new List<IPattern> { new SimplePattern() };
        }

        /// <summary>
        /// The fill colour is kept in a field of its own rather than in the top pattern, where
        /// DotSpatial's polygon symbolizer stores it, so SetFillColor leaves Patterns untouched.
        /// </summary>
        public Color GetFillColor() { return _fill; }
        public void SetFillColor(Color color) { _fill = color; }
        public IList<IPattern> Patterns { get; private set; }
        public ILineSymbolizer OutlineSymbolizer { get; private set; }
        public System.Drawing.Size GetLegendSymbolSize() { return new System.Drawing.Size(16, 16); }

        public object Clone()
        {
            var copy = (PolygonSymbolizer)MemberwiseClone();
            copy.OutlineSymbolizer = (ILineSymbolizer)OutlineSymbolizer.Clone();
            copy.Patterns = Patterns.Select(p => (IPattern)p.Clone()).ToList();
            return copy;
        }
    }

    public class SimpleSymbol : ISimpleSymbol
    {
        private Color _color;

        public SimpleSymbol(Color color, PointShape shape, double size)
        {
            _color = color;
            PointShape = shape;
            Size = new Size2D(size, size);
            OutlineColor = Color.Black;
            OutlineWidth = 1;
        }

        public Color GetColor() { return _color; }
        public void SetColor(Color color) { _color = color; }
        public Color OutlineColor { get; set; }
        public double OutlineWidth { get; set; }
        public bool UseOutline { get; set; }
        public PointShape PointShape { get; set; }
        public Size2D Size { get; set; }

        public object Clone()
        {
            var copy = (SimpleSymbol)MemberwiseClone();
            copy.Size = Size == null ? null : new Size2D(Size.Width, Size.Height);
            return copy;
        }
    }

    /// <summary>A point symbolizer always made of simple symbols; the first one is the one the project edits.</summary>
    public class PointSymbolizer : IPointSymbolizer
    {
        public PointSymbolizer(Color color, PointShape shape, double size)
        {
            Symbols = new List<ISymbol> { new SimpleSymbol(color, shape, size) };
        }

        public IList<ISymbol> Symbols { get; private set; }

        /// <summary>The size of the largest simple symbol, at least 1 x 1 pixel.</summary>
        public System.Drawing.Size GetLegendSymbolSize()
        {
            double w = 1, h = 1;
            foreach (var s in Symbols.OfType<ISimpleSymbol>().Where(s => s.Size != null))
            {
                w = Math.Max(w, s.Size.Width);
                h = Math.Max(h, s.Size.Height);
            }
            return new System.Drawing.Size((int)Math.Ceiling(w), (int)Math.Ceiling(h));
        }

        public object Clone()
        {
            var copy = (PointSymbolizer)MemberwiseClone();
            copy.Symbols = Symbols.Select(s => (ISymbol)s.Clone()).ToList();
            return copy;
        }
    }
}
