// Stand-in for DotSpatial 1.x (DotSpatial.Data): only the members LANTEREL ShpViewer calls, reading through NetTopologySuite.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using DotSpatial.Projections;
using DotSpatial.Topology;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;

namespace DotSpatial.Data
{
    /// <summary>A feature set read from a .shp/.shx/.dbf (and .prj) with NetTopologySuite.IO.Esri.</summary>
    public class Shapefile : FeatureSet
    {
        public Shapefile()
        {
            Attributes = new AttributeTable();
        }

        /// <summary>The DBF fields (the same Field objects as DataTable.Columns, same order).</summary>
        public AttributeTable Attributes { get; private set; }

        /// <summary>
        /// Reads the shapes, the attributes and the .prj of <paramref name="fileName"/>; before the records are read,
        /// <paramref name="progressHandler"/> (if any) is told "Reading Shape Data NAME.shp, N rows".
        /// </summary>
        public void Open(string fileName, IProgressHandler progressHandler = null)
        {
            Filename = Path.GetFullPath(fileName);
            Name = Path.GetFileNameWithoutExtension(fileName);
            Features.Clear();
            DataTable = new DataTable(Name);
            Attributes.Columns.Clear();

            var options = new ShapefileReaderOptions { Encoding = GuessEncoding(Filename) };
            using (var reader = NetTopologySuite.IO.Esri.Shapefile.OpenRead(Filename, options))
            {
                FeatureType = ToFeatureType(reader.ShapeType);
                if (progressHandler != null)
                    progressHandler.Progress(Filename, 0, string.Format("Reading Shape Data {0}, {1} rows", Path.GetFileName(Filename), reader.RecordCount));
                foreach (var f in reader.Fields)
                {
                    var field = new Field(f.Name, (char)f.FieldType, f.Length, f.NumericScale);
                    DataTable.Columns.Add(field);
                    Attributes.Columns.Add(field);
                }
                bool deleted;
                while (reader.Read(out deleted))
                {
                    if (deleted) continue;
                    DataRow row = DataTable.NewRow();
                    for (int i = 0; i < reader.Fields.Count; i++)
                        row[i] = ToCell(reader.Fields[i].Value, DataTable.Columns[i].DataType);
                    DataTable.Rows.Add(row);
                    Features.Add(new Feature(reader.Geometry, row, Features.Count + 1, FeatureType));
                }
            }
            DataTable.AcceptChanges();
            AttributesPopulated = true;

            string prj = Path.ChangeExtension(Filename, ".prj");
            Projection = null;
            if (File.Exists(prj))
            {
                try { Projection = ProjectionInfo.Open(prj); }
                catch (Exception) { /* an unreadable .prj leaves the layer without projection */ }
            }
            UpdateExtent();
        }

        private static object ToCell(object value, Type type)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            if (type == typeof(string)) return value.ToString().Trim();
            if (type.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static FeatureType ToFeatureType(ShapeType type)
        {
            if (type.IsPoint()) return FeatureType.Point;
            if (type.IsMultiPoint()) return FeatureType.MultiPoint;
            if (type.IsPolyLine()) return FeatureType.Line;
            if (type.IsPolygon()) return FeatureType.Polygon;
            return FeatureType.Unspecified;
        }

        /// <summary>DBF text encoding: the .cpg file, else the DBF language driver id (null: the reader decodes it), else CP949.</summary>
        private static Encoding GuessEncoding(string shpPath)
        {
            string cpg = Path.ChangeExtension(shpPath, ".cpg");
            if (File.Exists(cpg))
            {
                string name = File.ReadAllText(cpg).Trim();
                int codePage;
                try
                {
                    if (int.TryParse(name.ToUpperInvariant().Replace("CP", ""), out codePage)) return Encoding.GetEncoding(codePage);
                    return Encoding.GetEncoding(name);
                }
                catch (ArgumentException) { }
                catch (NotSupportedException) { }
            }
            string dbf = Path.ChangeExtension(shpPath, ".dbf");
            if (File.Exists(dbf))
            {
                using (var stream = File.OpenRead(dbf))
                {
                    if (stream.Length > 29)
                    {
                        stream.Position = 29;
                        // A language driver id is decoded by the reader itself (null = let it choose).
                        if (stream.ReadByte() > 0) return null;
                    }
                }
            }
            return Encoding.GetEncoding(949);
        }
    }
}
