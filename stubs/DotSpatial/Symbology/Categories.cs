// Stand-in for DotSpatial 1.x (DotSpatial.Symbology): only the members LANTEREL ShpViewer calls; drawing is a plain stand-in.
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace DotSpatial.Symbology
{
    public interface IFeatureCategory : ICloneable
    {
        string LegendText { get; set; }

        /// <summary>DataTable filter that picks this category's rows; null or empty for the default category.</summary>
        string FilterExpression { get; set; }

        System.Drawing.Size GetLegendSymbolSize();
    }

    public interface IPolygonCategory : IFeatureCategory
    {
        IPolygonSymbolizer Symbolizer { get; set; }
        IPolygonSymbolizer SelectionSymbolizer { get; set; }
    }

    public interface ILineCategory : IFeatureCategory
    {
        ILineSymbolizer Symbolizer { get; set; }
        ILineSymbolizer SelectionSymbolizer { get; set; }
    }

    public interface IPointCategory : IFeatureCategory
    {
        IPointSymbolizer Symbolizer { get; set; }
    }

    /// <summary>Category with a symbolizer of type TSym; Clone copies the symbolizers too.</summary>
    public abstract class FeatureCategory<TSym> : IFeatureCategory where TSym : class, IFeatureSymbolizer
    {
        public string LegendText { get; set; } = "";
        public string FilterExpression { get; set; }
        public TSym Symbolizer { get; set; }
        public TSym SelectionSymbolizer { get; set; }

        public System.Drawing.Size GetLegendSymbolSize()
        {
            return Symbolizer == null ? new System.Drawing.Size(16, 16) : Symbolizer.GetLegendSymbolSize();
        }

        public object Clone()
        {
            var copy = (FeatureCategory<TSym>)MemberwiseClone();
            copy.Symbolizer = Symbolizer == null ? null : (TSym)Symbolizer.Clone();
            copy.SelectionSymbolizer = SelectionSymbolizer == null ? null : (TSym)SelectionSymbolizer.Clone();
            return copy;
        }
    }

    public class PolygonCategory : FeatureCategory<IPolygonSymbolizer>, IPolygonCategory
    {
        public PolygonCategory(Color fill)
        {
            Symbolizer = new PolygonSymbolizer(fill, Color.Black, 1);
            SelectionSymbolizer = new PolygonSymbolizer(Color.Cyan, Color.DarkCyan, 1);
        }
    }

    public class LineCategory : FeatureCategory<ILineSymbolizer>, ILineCategory
    {
        public LineCategory(Color color)
        {
            Symbolizer = new LineSymbolizer(color, 1);
            SelectionSymbolizer = new LineSymbolizer(Color.Cyan, 2);
        }
    }

    public class PointCategory : FeatureCategory<IPointSymbolizer>, IPointCategory
    {
        public PointCategory(Color color)
        {
            Symbolizer = new PointSymbolizer(color, PointShape.Ellipse, 6);
            SelectionSymbolizer = new PointSymbolizer(Color.Cyan, PointShape.Ellipse, 6);
        }
    }

    /// <summary>Category list that counts its changes, so layers know when to re-match features.</summary>
    public class CategoryCollection<T> : Collection<T> where T : IFeatureCategory
    {
        internal int Version { get; private set; }

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Version++; }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); Version++; }
        /// <summary>
        /// Every insert, replace, remove and clear raises Version by one, even a Clear of an empty
        /// list. DotSpatial's category collections report changes through events; this stub raises
        /// none, and its change counter is internal.
        /// </summary>
        protected override void RemoveItem(int index) { base.RemoveItem(index); Version++; }
        protected override void ClearItems() { base.ClearItems(); Version++; }
    }

    public class PolygonCategoryCollection : CategoryCollection<IPolygonCategory> { }

    public class LineCategoryCollection : CategoryCollection<ILineCategory> { }

    public class PointCategoryCollection : CategoryCollection<IPointCategory> { }
}
