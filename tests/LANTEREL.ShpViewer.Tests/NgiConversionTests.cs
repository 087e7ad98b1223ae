/*
 * The main test converts shapefiles written by TestShapes into NGI geometry and NDA attribute
 * files with ToNGIConverter. It then parses them with NGIReader and NDAReader and compares ids,
 * masks, bounds, vertex order, record layout and attribute values with the source data. The other
 * tests drive the writers and readers directly. They cover merging same-named layers into one
 * output and refusing a layer name that leads outside the output folder. They also cover period
 * decimals under de-DE, and null values and short records in NDA. The helpers Xy and Layout turn
 * coordinates and record structure into strings, so a whole layout compares in one assert.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DotSpatial.Controls;
using DotSpatial.Data;
using LANTEREL.InterConversion;
using LANTEREL.InterConversion.BaseClass;
using LANTEREL.InterConversion.IO;
using LANTEREL.InterConversion.NGIClass;
using Xunit;
using NG = NetTopologySuite.Geometries;
using static LANTEREL.ShpViewer.Tests.TestShapes;

namespace LANTEREL.ShpViewer.Tests
{
    /// <summary>SHP → NGI/NDA through ToNGIConverter, read back with NGIReader/NDAReader.</summary>
    public class NgiConversionTests
    {
        /// <summary>Opens a shapefile into a map layer the way mainForm does.</summary>
        static IMapLayer Open(string shp)
        {
            var layers = new MapLayerCollection();
            layers.Add((IFeatureSet)DataManager.DefaultDataManager.OpenFile(shp, false));
            return layers[layers.Count - 1];
        }

        static NG.Polygon Poly(NG.LinearRing shell, params NG.LinearRing[] holes) { return Factory.CreatePolygon(shell, holes); }

        /// <summary>
        /// Joins points as "x,y" pairs with default double formatting; both sides of each compare
        /// go through it, so they are formatted alike.
        /// </summary>
        static string Xy(IEnumerable<double[]> xy) { return string.Join(" ", xy.Select(p => p[0] + "," + p[1])); }

        /// <summary>
        /// Gives strings such as "POLYGON 0 [2] [5,5]": spatial type, primitive count, part counts,
        /// then vertex counts.
        /// </summary>
        static string Layout(NGIRecord r) { return r.SpatialType + " " + r.PrimitiveCount + " [" + string.Join(",", r.NumParts) + "] [" + string.Join(",", r.VertexCounts) + "]"; }

        [Fact]
        public void Convert_WritesEveryGeometryKindAndAttributeType_ThatTheReadersReadBack()
        {
            string dir = NewFolder(), outDir = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
            // Shells clockwise and holes counter-clockwise, as shapefiles store them, so vertex order survives.
            var data = new[]
            {
                Tuple.Create("기준점", "POINT", new NG.Geometry[] { Pt(950000.125, 1950000.5), Pt(950010, 1950020) }),
                Tuple.Create("다중점", "MULTIPOINT,POINT", new NG.Geometry[] { Factory.CreateMultiPoint(new[] { Pt(1, 2), Pt(3, 4), Pt(5, 6) }) }),
                Tuple.Create("도로", "MULTILINESTRING,LINESTRING", new NG.Geometry[] { Line(0, 0, 10, 0, 10, 10),
                    Factory.CreateMultiLineString(new[] { Line(20, 0, 30, 0), Line(40, 0, 50, 5, 60, 0) }) }),
                Tuple.Create("건물", "MULTIPOLYGON,POLYGON", new NG.Geometry[] { Poly(Ring(0, 0, 0, 10, 10, 10, 10, 0, 0, 0), Ring(2, 2, 4, 2, 4, 4, 2, 4, 2, 2)),
                    Factory.CreateMultiPolygon(new[] { Poly(Ring(20, 0, 20, 10, 30, 10, 30, 0, 20, 0), Ring(22, 2, 24, 2, 24, 4, 22, 2)), Poly(Ring(40, 0, 40, 5, 45, 0, 40, 0)) }) }),
            };
            var layers = new List<IMapLayer>();
            foreach (var d in data)
            {
                // Every layer has the same columns. DT is set only on the first row and null on
                // the rest, CNT counts up from 7, and SHAPE_Leng is present only to be dropped.
                var rows = d.Item3.Select((g, i) => Row("NAME", "서울 중구 " + i, "DT", i == 0 ? (object)new DateTime(2024, 1, 15) : null, "CNT", 7 + i, "AREA", 12.5, "SHAPE_Leng", 1.0)).ToList();
                layers.Add(Open(Write(dir, d.Item1, d.Item3, rows)));
            }
            var finished = new List<string>();
            var converter = new ToNGIConverter();
            // Keeps the name sent with each status event whose count has reached its total.
            converter.OnCurrentProcessStatus += (name, total, count) => { if (count == total) finished.Add(name); };

            // With false, each layer gets its own .ngi/.nda pair in outDir, named after the layer,
            // which is what the reads below open.
            converter.ConvertAOLayersToNGI(layers, outDir, false);

            Assert.Contains("기준점 을(를) 읽고 있습니다", finished);
            var layouts = new List<string>();
            // layerId starts at 1 and increases per layer, but recordId is never reset: records
            // are numbered 1 to 7 across all four layers.
            int layerId = 1, recordId = 1;
            foreach (var d in data)
            {
                NGILayer ngi = new NGIReader().Read(Path.Combine(outDir, d.Item1 + ".ngi")).Layers[d.Item1];
                NDATable nda = new NDAReader().Read(Path.Combine(outDir, d.Item1 + ".nda")).Tables[d.Item1];
                Assert.Equal(layerId, ngi.Id);
                Assert.Equal(layerId++, nda.Id);
                // The mask lists the layer's geometry kinds, the multi kind first, as the expected
                // strings in data show.
                Assert.Equal(d.Item2, string.Join(",", ngi.Mask));
                NG.Envelope e = Factory.CreateGeometryCollection(d.Item3).EnvelopeInternal;
                // Both bounds go through NGIBound.ToString. The expected one is built from the
                // envelope of all the layer's geometries together.
                Assert.Equal(new NGIBound(e.MinX, e.MinY, e.MaxX, e.MaxY).ToString(), ngi.Bound.ToString());
                // SHAPE_* columns are dropped, floating-point fields get 3 decimals.
                Assert.Equal(new[] { "NAME:STRING:0", "DT:DATE:0", "CNT:NUMERIC:0", "AREA:NUMERIC:3" }, nda.Fields.Select(f => f.Name + ":" + f.Type + ":" + f.Dec));
                Assert.Equal(d.Item3.Length, ngi.Records.Count);
                for (int i = 0; i < d.Item3.Length; i++, recordId++)
                {
                    Assert.Equal(recordId, ngi.Records[i].Id);
                    Assert.Equal(recordId, nda.Records[i].Id);
                    Assert.Equal(Xy(d.Item3[i].Coordinates.Select(c => new[] { c.X, c.Y })), Xy(ngi.Records[i].Vertices.Select(v => new[] { v.X, v.Y })));
                    // Values come back as strings: the date as 20240115, a null date as empty, and
                    // AREA as "12.5".
                    Assert.Equal(new object[] { "서울 중구 " + i, i == 0 ? "20240115" : "", (7 + i).ToString(), "12.5" }, nda.Records[i].Values);
                    layouts.Add(Layout(ngi.Records[i]));
                }
            }
            // Traced: a point has no parts. The multipoint has 3 primitives of 1 vertex each, and
            // the two-part line has parts of 2 and 3 vertices. The polygon has 2 rings of 5
            // vertices. The multipolygon has 2 polygons, the first with 2 rings (5 and 4 vertices)
            // and the second with a 4-vertex shell, so [2,1] [5,4,4].
            Assert.Equal(new[] { "POINT 0 [] []", "POINT 0 [] []", "MULTIPOINT 3 [] [1,1,1]", "LINESTRING 0 [] [3]", "MULTILINESTRING 2 [] [2,3]",
                "POLYGON 0 [2] [5,5]", "MULTIPOLYGON 2 [2,1] [5,4,4]" }, layouts);
        }

        [Fact]
        public void Convert_MergesSameNamedLayersIntoTheFirst_AndWritesOneFileWhenMerging()
        {
            string dir = NewFolder();
            IMapLayer lines = Open(Write(Directory.CreateDirectory(Path.Combine(dir, "a")).FullName, "도로", new NG.Geometry[] { Line(0, 0, 10, 10) }, new[] { Row("NAME", "국도", "CNT", 3) }));
            IMapLayer points = Open(Write(Directory.CreateDirectory(Path.Combine(dir, "b")).FullName, "도로", new NG.Geometry[] { Pt(20, -5) }, new[] { Row("NAME", "표지", "KIND", "x") }));
            IMapLayer other = Open(Write(dir, "건물", new NG.Geometry[] { Pt(1, 1) }, new[] { Row("NAME", "a") }));
            // After the legend text changes, GetLayer finds the layer by that text and still
            // reports its layer name 도로.
            lines.LegendText = "국도별칭";
            Assert.Equal("도로", new BaseLayers(new List<IMapLayer> { other, lines }).GetLayer("국도별칭").LayerName);

            // With true, everything goes into one file pair named from the given path with its
            // extension replaced, map.ngi and map.nda, as the reads below show.
            new ToNGIConverter().ConvertAOLayersToNGI(new List<IMapLayer> { lines, points, other }, Path.Combine(dir, "map.txt"), true);

            NGILayers ngi = new NGIReader().Read(Path.Combine(dir, "map.ngi"));
            NDATables nda = new NDAReader().Read(Path.Combine(dir, "map.nda"));
            // The two 도로 layers from folders a and b become one layer in the first one's position,
            // and 건물 follows.
            Assert.Equal(new[] { "도로", "건물" }, ngi.Layers.Keys);
            Assert.Equal(new[] { "도로", "건물" }, nda.Tables.Keys);
            NGILayer road = ngi.Layers["도로"];
            // The merged mask appends the point layer's POINT after the line kinds. The bound
            // covers (0,-5) from the point to (10,10) and (20,-5), giving 0,-5,20,10.
            Assert.Equal(new[] { "MULTILINESTRING", "LINESTRING", "POINT" }, road.Mask);
            Assert.Equal(new NGIBound(0, -5, 20, 10).ToString(), road.Bound.ToString());
            Assert.Equal(new[] { "LINESTRING", "POINT" }, road.Records.Select(r => r.SpatialType));
            Assert.Equal(2, ngi.Layers["건물"].Id);
            // 건물 is layer 2, and its record id 3 follows the two merged 도로 records.
            Assert.Equal(3, ngi.Layers["건물"].Records[0].Id);
            // Records of the later layer are laid out to the first layer's fields; a missing value becomes the type's default.
            Assert.Equal(new[] { "NAME", "CNT" }, nda.Tables["도로"].Fields.Select(f => f.Name));
            // The point row's KIND column is not among the first layer's fields, so it does not
            // appear in the merged record.
            Assert.Equal(new object[] { "표지", "0" }, nda.Tables["도로"].Records[1].Values);
        }

        [Fact]
        public void WriteLayers_RefusesALayerNameOutsideTheOutputFolder()
        {
            string dir = NewFolder(), outDir = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
            var layers = new NGILayers();
            // The layer name contains "../", so its file path resolves one level above outDir, to
            // dir/밖.ngi.
            layers.Layers.Add("../밖", new NGILayer { Name = "../밖" });

            // The writer must throw IOException and leave no file outside the output folder.
            Assert.Throws<IOException>(() => new NGIWriter().WriteLayers(layers, outDir, false));
            Assert.False(File.Exists(Path.Combine(dir, "밖.ngi")));
        }

        [Fact]
        public void ReadersAndWriters_KeepPeriodDecimals_UnderADecimalCommaLocale()
        {
            string dir = NewFolder(), outDir = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
            // A hand-written one-layer NGI file with period decimals in BOUND and in the vertex
            // line. It is written in Encoding.Default, the same encoding used to read the output
            // back.
            File.WriteAllLines(Path.Combine(dir, "a.ngi"), new[] { "<LAYER_START>", "$LAYER_ID", "1", "$END", "$LAYER_NAME", "\"a\"", "$END", "<HEADER>", "$GEOMETRIC_METADATA",
                "MASK(POINT)", "DIM(2)", "BOUND(950000.125, 1950000.5, 950010, 1950020)", "$END", "<END>", "<DATA>", "$RECORD 1", "POINT", "950000.125 1950000.500", "<END>", "<LAYER_END>" }, Encoding.Default);
            var table = new NDATable { Id = 1, Name = "a" };
            table.Fields.Add(new NDAField("AREA", "NUMERIC", 10, 3, false));
            table.Records.Add(new NDARecord(1, table.Fields));
            table.Records[0].Values.Add(12.5);
            var tables = new NDATables();
            tables.Tables.Add("a", table);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The reads and writes below run under de-DE, whose decimal separator is a comma;
            // finally restores the culture even when an assert fails.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                NGILayers layers = new NGIReader().Read(Path.Combine(dir, "a.ngi"));
                NGILayer read = layers.Layers["a"];
                Assert.Equal(new[] { 950000.125, 1950000.5, 950010, 1950020 }, new[] { read.Bound.MinX, read.Bound.MinY, read.Bound.MaxX, read.Bound.MaxY });
                Assert.Equal(new[] { 950000.125, 1950000.5 }, new[] { read.Records[0].Vertices[0].X, read.Records[0].Vertices[0].Y });

                new NGIWriter().WriteLayers(layers, outDir, false);
                new NDAWriter().WriteTables(tables, outDir, false);
                string[] ngi = File.ReadAllLines(Path.Combine(outDir, "a.ngi"), Encoding.Default);
                // Each line is written back as read: the bound in short form, the vertex with
                // three decimals.
                Assert.Contains("BOUND(950000.125, 1950000.5, 950010, 1950020)", ngi);
                Assert.Contains("950000.125 1950000.500", ngi);
                Assert.Contains("12.5", File.ReadAllLines(Path.Combine(outDir, "a.nda"), Encoding.Default));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void NdaReadsSpacedFieldDefinitions_AndWriterReportsARecordItCannotWrite()
        {
            string dir = NewFolder();
            // The ATTRIB definitions have a space after each comma, and their last argument TRUE
            // or FALSE is read as IsUnique.
            File.WriteAllLines(Path.Combine(dir, "a.nda"), new[] { "<LAYER_START>", "$LAYER_ID", "1", "$END", "$LAYER_NAME", "\"a\"", "$END", "<HEADER>", "$VERSION", "2", "$END",
                "$ASPATIAL_FIELD_DEF", "ATTRIB(\"NAME\", STRING, 10, 0, TRUE)", "ATTRIB(\"CNT\", NUMERIC, 5, 0, FALSE)", "$END", "<END>", "<DATA>", "$RECORD 1", "\"x\", 3", "<END>", "<LAYER_END>" }, Encoding.Default);
            NDATable table = new NDAReader().Read(Path.Combine(dir, "a.nda")).Tables["a"];
            Assert.Equal(new[] { true, false }, table.Fields.Select(f => f.IsUnique));

            // A null number is written as an empty value, so the values line stays whole.
            table.Records[0].Values[1] = null;
            var tables = new NDATables();
            tables.Tables.Add("a", table);
            // With the merge flag true the path given is the output file, so the result is read
            // back from b.nda.
            new NDAWriter().WriteTables(tables, Path.Combine(dir, "b.nda"), true);
            Assert.Equal(new object[] { "x", "" }, new NDAReader().Read(Path.Combine(dir, "b.nda")).Tables["a"].Records[0].Values);

            // A record with fewer values than fields fails the export instead of leaving a truncated file.
            table.Records.Add(new NDARecord(2, table.Fields));
            Assert.Throws<ArgumentOutOfRangeException>(() => new NDAWriter().WriteTables(tables, Path.Combine(dir, "c.nda"), true));
        }
    }
}
