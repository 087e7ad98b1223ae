/*
 * Builds the shapefiles the tests open. NewFolder makes a unique empty folder under the temp path,
 * and Pt, Line and Ring turn numbers into NetTopologySuite geometries. Row turns name-value pairs
 * into attribute rows, and Write pairs each geometry with its row and writes the shapefile
 * together with a .prj holding the EPSG:5179 text. The assembly attribute runs the tests one at a
 * time, so they never overlap on the forms they open or on the shared default data manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LANTEREL.ShpViewer.Tests
{
    /// <summary>Writes small shapefiles (CP949 DBF, Korea 2000 .prj) into a temporary folder for the tests.</summary>
    public static class TestShapes
    {
        /// <summary>
        /// Passed to the writer as the projection text, so every written layer is in this system;
        /// the viewer tests open the resulting .prj for the map projection.
        /// </summary>
        public const string Wkt5179 = "PROJCS[\"Korea 2000 / Unified CS\",GEOGCS[\"Korea 2000\",DATUM[\"Geocentric_datum_of_Korea\",SPHEROID[\"GRS 1980\",6378137,298.257222101],TOWGS84[0,0,0,0,0,0,0]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]],PROJECTION[\"Transverse_Mercator\"],PARAMETER[\"latitude_of_origin\",38],PARAMETER[\"central_meridian\",127.5],PARAMETER[\"scale_factor\",0.9996],PARAMETER[\"false_easting\",1000000],PARAMETER[\"false_northing\",2000000],UNIT[\"metre\",1]]";

        public static readonly GeometryFactory Factory = new GeometryFactory();

        public static string NewFolder()
        {
            // A GUID folder per call keeps shapefiles of the same name, such as parcels written
            // twice, from overwriting each other.
            string dir = Path.Combine(Path.GetTempPath(), "shpviewer-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Writes dir/name.shp with one feature per geometry; attrs[i] holds the i-th feature's fields.</summary>
        public static string Write(string dir, string name, IList<Geometry> geoms, IList<IDictionary<string, object>> attrs)
        {
            var feats = new List<IFeature>();
            // attrs needs at least as many rows as there are geometries: fewer rows throw at
            // attrs[i], and extra rows are ignored.
            for (int i = 0; i < geoms.Count; i++)
            {
                var table = new AttributesTable();
                foreach (var kv in attrs[i]) table.Add(kv.Key, kv.Value);
                feats.Add(new Feature(geoms[i], table));
            }
            string shp = Path.Combine(dir, name + ".shp");
            // The DBF text is written in code page 949.
            Shapefile.WriteAllFeatures(feats, shp, Wkt5179, Encoding.GetEncoding(949));
            return shp;
        }

        public static Point Pt(double x, double y) { return Factory.CreatePoint(new Coordinate(x, y)); }

        public static LineString Line(params double[] xy) { return Factory.CreateLineString(Coords(xy)); }

        /// <summary>
        /// NetTopologySuite requires a ring to be closed, so its first and last pairs must be
        /// equal, as Square passes them.
        /// </summary>
        public static LinearRing Ring(params double[] xy) { return Factory.CreateLinearRing(Coords(xy)); }

        static Coordinate[] Coords(double[] xy)
        {
            // Coordinates come from consecutive pairs: (0, 0, 5, 5) gives two of them, and an odd
            // trailing value is dropped by the integer division.
            var c = new Coordinate[xy.Length / 2];
            for (int i = 0; i < c.Length; i++) c[i] = new Coordinate(xy[2 * i], xy[2 * i + 1]);
            return c;
        }

        public static IDictionary<string, object> Row(params object[] kv)
        {
            var d = new Dictionary<string, object>();
            // Even positions are names and odd positions their values, so Row("RD", "A1", "LANES",
            // 2) gives RD=A1 and LANES=2. A repeated name throws from Dictionary.Add, and an odd
            // count throws at kv[i + 1].
            for (int i = 0; i < kv.Length; i += 2) d.Add((string)kv[i], kv[i + 1]);
            return d;
        }
    }
}
