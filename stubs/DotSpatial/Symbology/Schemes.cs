// Stand-in for DotSpatial 1.x (DotSpatial.Symbology): only the members LANTEREL ShpViewer calls; drawing is a plain stand-in.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace DotSpatial.Symbology
{
    public class FeatureEditorSettings
    {
        public ClassificationType ClassificationType { get; set; } = ClassificationType.Custom;
        public string FieldName { get; set; }
    }

    public interface IFeatureScheme
    {
        FeatureEditorSettings EditorSettings { get; }
        void CreateCategories(DataTable table);
        void ClearCategories();
        IEnumerable<IFeatureCategory> GetCategories();
    }

    public interface IPolygonScheme : IFeatureScheme
    {
        PolygonCategoryCollection Categories { get; }
        void AddCategory(IPolygonCategory category);
    }

    public interface ILineScheme : IFeatureScheme
    {
        LineCategoryCollection Categories { get; }
        void AddCategory(ILineCategory category);
    }

    public interface IPointScheme : IFeatureScheme
    {
        PointCategoryCollection Categories { get; }
        void AddCategory(IPointCategory category);
    }

    /// <summary>Non-generic face of the schemes, so a layer can tell when its categories changed.</summary>
    public abstract class FeatureScheme : IFeatureScheme
    {
        private static int _nextColor;

        public FeatureEditorSettings EditorSettings { get; } = new FeatureEditorSettings();
        public abstract void CreateCategories(DataTable table);
        public abstract void ClearCategories();
        public abstract IEnumerable<IFeatureCategory> GetCategories();
        internal abstract int Version { get; }

        internal static Color NextDefaultColor()
        {
            return PaletteColor(_nextColor++);
        }

        /// <summary>Fill colours for new categories: hues spread by the golden angle.</summary>
        internal static Color PaletteColor(int index)
        {
            double h = (index * 137.508) % 360 / 60.0, s = 0.55, v = 0.9;
            double c = v * s, x = c * (1 - Math.Abs(h % 2 - 1)), m = v - c;
            double r = 0, g = 0, b = 0;
            switch ((int)h)
            {
                case 0: r = c; g = x; break;
                case 1: r = x; g = c; break;
                case 2: g = c; b = x; break;
                case 3: g = x; b = c; break;
                case 4: r = x; b = c; break;
                default: r = c; b = x; break;
            }
            return Color.FromArgb((int)((r + m) * 255), (int)((g + m) * 255), (int)((b + m) * 255));
        }

        /// <summary>DataTable filter "[field] = value" for one unique value.</summary>
        internal static string Filter(string field, object value)
        {
            string name = "[" + field.Replace("\\", "\\\\").Replace("]", "\\]") + "]";
            string literal;
            if (value is string || value is char) literal = "'" + value.ToString().Replace("'", "''") + "'";
            else if (value is bool) literal = (bool)value ? "true" : "false";
            else if (value is DateTime) literal = "#" + ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss.fffffff", CultureInfo.InvariantCulture) + "#";
            else if (value is double) literal = ((double)value).ToString("R", CultureInfo.InvariantCulture);
            else if (value is float) literal = ((float)value).ToString("R", CultureInfo.InvariantCulture);
            else literal = Convert.ToString(value, CultureInfo.InvariantCulture);
            return name + " = " + literal;
        }
    }

    /// <summary>
    /// A new scheme holds one default category. CreateCategories rebuilds the list: for UniqueValues one
    /// category per distinct non-null value of EditorSettings.FieldName (sorted, LegendText = the value,
    /// FilterExpression picking its rows); otherwise the single default category.
    /// </summary>
    public abstract class FeatureScheme<TCat, TColl> : FeatureScheme
        where TCat : class, IFeatureCategory
        where TColl : CategoryCollection<TCat>, new()
    {
        protected FeatureScheme()
        {
            Categories = new TColl();
            Categories.Add(NewCategory(NextDefaultColor()));
        }

        public TColl Categories { get; private set; }
        internal override int Version { get { return Categories.Version; } }

        protected abstract TCat NewCategory(Color color);

        public void AddCategory(TCat category) { Categories.Add(category); }
        public override void ClearCategories() { Categories.Clear(); }
        public override IEnumerable<IFeatureCategory> GetCategories() { return Categories.Cast<IFeatureCategory>(); }

        public override void CreateCategories(DataTable table)
        {
            string field = EditorSettings.FieldName;
            // Only unique-value classification builds categories here. DotSpatial's quantity
            // classification has no counterpart in this stub's ClassificationType, so any other
            // type, or an empty field name, resets the list to one default category.
            if (EditorSettings.ClassificationType != ClassificationType.UniqueValues || string.IsNullOrEmpty(field))
            {
                ClearCategories();
                Categories.Add(NewCategory(NextDefaultColor()));
                return;
            }
            DataColumn column = table.Columns[field];
            if (column == null) throw new ArgumentException("No field named " + field, "table");
            var values = table.Rows.Cast<DataRow>().Select(r => r[column]).Where(v => v != null && !(v is DBNull))
                .Distinct().OrderBy(v => v, Comparer<object>.Default).ToList();
            ClearCategories();
            for (int i = 0; i < values.Count; i++)
            {
                TCat cat = NewCategory(PaletteColor(i));
                cat.LegendText = Convert.ToString(values[i]);
                cat.FilterExpression = Filter(column.ColumnName, values[i]);
                Categories.Add(cat);
            }
        }
    }

    public class PolygonScheme : FeatureScheme<IPolygonCategory, PolygonCategoryCollection>, IPolygonScheme
    {
        protected override IPolygonCategory NewCategory(Color color) { return new PolygonCategory(color); }
    }

    public class LineScheme : FeatureScheme<ILineCategory, LineCategoryCollection>, ILineScheme
    {
        protected override ILineCategory NewCategory(Color color) { return new LineCategory(color); }
    }

    public class PointScheme : FeatureScheme<IPointCategory, PointCategoryCollection>, IPointScheme
    {
        protected override IPointCategory NewCategory(Color color) { return new PointCategory(color); }
    }
}
