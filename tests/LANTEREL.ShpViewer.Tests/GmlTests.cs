/*
 * Each test writes four small shapefiles with TestShapes, opens them through DataManager into map
 * layers, runs an exporter from GmlExporterFactory, and reads the output back as XmlDocument to
 * check elements by XPath. LoadChecked is the shared check. It finds the .xsd named in the
 * document's schemaLocation, confirms that every feature element and each of its children is
 * declared there, and returns both documents for further asserts. xUnit makes a new instance for
 * each test and disposes it afterwards. The constructor therefore sets de-DE for that one test,
 * and Dispose puts back the culture captured before it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using DotSpatial.Controls;
using DotSpatial.Data;
using LANTEREL.GML.Common;
using LANTEREL.GML.Export;
using NetTopologySuite.Geometries;
using Xunit;

namespace LANTEREL.ShpViewer.Tests
{
    /// <summary>
    /// SHP → GML from GmlExporterFactory on: point, multipoint, line (one two-part) and polygon-with-hole
    /// layers with Korean text, in GML 2.1.2 (the version the form uses) and 3.1.1, each with its .xsd.
    /// Runs under a culture with a decimal comma: coordinates are written with a point all the same.
    /// </summary>
    public class GmlTests : IDisposable
    {
        /// <summary>
        /// A field initializer runs before the constructor body replaces the culture, so this holds
        /// the test thread's previous culture for Dispose.
        /// </summary>
        readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;

        public GmlTests() { Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE"); }

        public void Dispose() { Thread.CurrentThread.CurrentCulture = culture; }

        /// <summary>
        /// One namespace manager is shared by every XPath query here. The prefixes gml, l and xs
        /// are the test's own and need not match what the exporter writes, because XPath matches
        /// elements by namespace URI.
        /// </summary>
        static readonly XmlNamespaceManager Ns = CreateNs();

        static XmlNamespaceManager CreateNs()
        {
            var ns = new XmlNamespaceManager(new NameTable());
            ns.AddNamespace("gml", GmlCommon.NAMESPACE_GML);
            ns.AddNamespace("l", GmlCommon.NAMESPACE_LANTEREL);
            ns.AddNamespace("xs", GmlCommon.NAMESPACE_XS);
            return ns;
        }

        /// <summary>
        /// SelectSingleNode gives null when nothing matches, so a missing node throws
        /// NullReferenceException here and the test fails rather than comparing against an empty
        /// string.
        /// </summary>
        static string Text(XmlNode node, string xpath)
        {
            return node.SelectSingleNode(xpath, Ns).InnerText;
        }

        /// <summary>Writes the four shapefiles (EPSG:5179) and opens them as the program does.</summary>
        static IList<IMapLayer> Layers(string dir)
        {
            var f = TestShapes.Factory;
            // shell is a 100 by 100 square and hole a 20 by 20 square inside it, both closed
            // rings; they form the single polygon of the 건물 layer.
            var shell = TestShapes.Ring(953000, 1952000, 953000, 1952100, 953100, 1952100, 953100, 1952000, 953000, 1952000);
            var hole = TestShapes.Ring(953040, 1952040, 953060, 1952040, 953060, 1952060, 953040, 1952060, 953040, 1952040);
            string[] shps =
            {
                TestShapes.Write(dir, "poi", new Geometry[] { TestShapes.Pt(953897.7, 1952041.6), TestShapes.Pt(953950, 1952100) },
                    new[] { TestShapes.Row("NAME", "서울시청", "CNT", 3, "H", 12.5), TestShapes.Row("NAME", "덕수궁", "CNT", 7, "H", 3.25) }),
                TestShapes.Write(dir, "mpt", new Geometry[] { f.CreateMultiPoint(new[] { TestShapes.Pt(953500, 1952500), TestShapes.Pt(953600, 1952600) }) },
                    new[] { TestShapes.Row("NAME", "정류장") }),
                TestShapes.Write(dir, "road", new Geometry[] { TestShapes.Line(953000, 1952000, 953100, 1952050, 953200, 1952000),
                        f.CreateMultiLineString(new[] { TestShapes.Line(953000, 1952200, 953050, 1952250), TestShapes.Line(953100, 1952200, 953150, 1952300) }) },
                    new[] { TestShapes.Row("도로명", "세종대로"), TestShapes.Row("도로명", "종로") }),
                TestShapes.Write(dir, "건물", new Geometry[] { f.CreatePolygon(shell, new[] { hole }) }, new[] { TestShapes.Row("NAME", "시청사") }),
            };
            // The list keeps the order of shps (poi, mpt, road, 건물), which the tests rely on when
            // they index layers[0] as poi. There are 6 features in all.
            var layers = new List<IMapLayer>();
            foreach (string shp in shps)
                layers.Add(new MapLayerCollection().Add((IFeatureSet)DataManager.DefaultDataManager.OpenFile(shp, false)));
            return layers;
        }

        /// <summary>
        /// Loads the document and the schema its schemaLocation names beside it; the schema must import the GML of
        /// the version and declare each feature type and every element a feature carries (gml:* by ref, columns by name).
        /// </summary>
        static XmlDocument LoadChecked(string gmlPath, string gmlSchemaLocation, out XmlDocument xsd)
        {
            var gml = new XmlDocument();
            gml.Load(gmlPath);
            string xsdName = Path.GetFileNameWithoutExtension(gmlPath) + ".xsd";
            // The schemaLocation value must be the LANTEREL namespace, one space, and the bare
            // .xsd file name, so the schema is referenced relative to the document (for poi.gml,
            // ending in " poi.xsd").
            Assert.Equal(GmlCommon.NAMESPACE_LANTEREL + " " + xsdName, gml.DocumentElement.GetAttribute("schemaLocation", "http://www.w3.org/2001/XMLSchema-instance"));
            xsd = new XmlDocument();
            xsd.Load(Path.Combine(Path.GetDirectoryName(gmlPath), xsdName));
            Assert.Equal(GmlCommon.NAMESPACE_LANTEREL, xsd.DocumentElement.GetAttribute("targetNamespace"));
            // The xs:import of the GML namespace must point at the schema location constant of the
            // version passed in by the caller.
            Assert.Equal(gmlSchemaLocation, Text(xsd, "/xs:schema/xs:import[@namespace='" + GmlCommon.NAMESPACE_GML + "']/@schemaLocation"));
            foreach (XmlNode feature in gml.SelectNodes("//gml:featureMember/*", Ns))
            {
                string name = feature.LocalName;
                // Attribute values are compared as text, so the schema must literally use the
                // prefixes lanterel and gml in the type and substitutionGroup values.
                Assert.NotNull(xsd.SelectSingleNode("/xs:schema/xs:element[@name='" + name + "'][@type='lanterel:" + name + "Type'][@substitutionGroup='gml:_Feature']", Ns));
                // type is not asserted non-null: if the complexType or its gml:AbstractFeatureType
                // extension is missing, the SelectSingleNode on it below throws instead.
                XmlNode type = xsd.SelectSingleNode("/xs:schema/xs:complexType[@name='" + name + "Type']/xs:complexContent/xs:extension[@base='gml:AbstractFeatureType']", Ns);
                foreach (XmlNode child in feature.ChildNodes)
                {
                    // Children in the GML namespace, such as gml:pointProperty, must be declared
                    // as element refs; column elements such as NAME or 도로명 must be declared by
                    // name. The .// lets a declaration sit at any depth, for example inside a
                    // sequence.
                    string declared = child.NamespaceURI == GmlCommon.NAMESPACE_GML ? "@ref='gml:" + child.LocalName + "'" : "@name='" + child.LocalName + "'";
                    Assert.True(type.SelectSingleNode(".//xs:element[" + declared + "]", Ns) != null, name + " schema lacks " + child.Name);
                }
            }
            return gml;
        }

        [Fact]
        public void Gml212_MultiExport_WritesEachLayerWithItsSchema()
        {
            string dir = TestShapes.NewFolder();
            var layers = Layers(dir);
            string outDir = Directory.CreateDirectory(Path.Combine(dir, "gml")).FullName;
            GmlExporter exporter = GmlExporterFactory.CreateExporter(GmlVersion.GML212);
            int events = 0;
            // Every status event counts, whatever its arguments.
            exporter.OnCurrentProcessStatus += (name, total, count) => events++;

            Assert.True(exporter.MultiExport(layers, outDir));
            Assert.Equal(6 + 4, events); // one per feature, one per layer schema

            XmlDocument xsd;
            var poi = LoadChecked(Path.Combine(outDir, "poi.gml"), GmlCommon.SCHEMALOCATION_GML212, out xsd);
            Assert.Equal("FeatureCollection", poi.DocumentElement.LocalName);
            Assert.Equal(GmlCommon.NAMESPACE_LANTEREL, poi.DocumentElement.NamespaceURI);
            Assert.NotNull(xsd.SelectSingleNode("/xs:schema/xs:element[@name='FeatureCollection'][@substitutionGroup='gml:_FeatureCollection']", Ns));
            // The box spans both poi points: 953897.7,1952041.6 is the minimum corner and
            // 953950,1952100 the maximum. It is written x,y with a decimal point even under de-DE.
            Assert.Equal("953897.7,1952041.6 953950,1952100", Text(poi, "/*/gml:boundedBy/gml:Box/gml:coordinates"));
            Assert.Equal(2, poi.SelectNodes("//gml:featureMember", Ns).Count);
            XmlNode first = poi.SelectSingleNode("//gml:featureMember/l:poi", Ns);
            // The first feature's fid is "poi_1", the layer name joined to a 1-based feature
            // index.
            Assert.Equal("poi_1", first.Attributes["fid"].Value);
            Assert.Equal("953897.7,1952041.6", Text(first, "gml:pointProperty/gml:Point/gml:coordinates"));
            Assert.Equal("서울시청", Text(first, "l:NAME"));
            Assert.Equal("xs:string", Text(xsd, "//xs:element[@name='NAME']/@type"));
            Assert.Equal("xs:double", Text(xsd, "//xs:element[@name='H']/@type"));
            // Either integer schema type is accepted for the CNT column.
            Assert.Contains(Text(xsd, "//xs:element[@name='CNT']/@type"), new[] { "xs:int", "xs:long" });

            var mpt = LoadChecked(Path.Combine(outDir, "mpt.gml"), GmlCommon.SCHEMALOCATION_GML212, out xsd);
            // In 2.1.2 the single multipoint feature carries its two points as pointMember
            // elements of one MultiPoint.
            Assert.Equal(2, mpt.SelectNodes("//l:mpt/gml:multiPointProperty/gml:MultiPoint/gml:pointMember/gml:Point/gml:coordinates", Ns).Count);

            var road = LoadChecked(Path.Combine(outDir, "road.gml"), GmlCommon.SCHEMALOCATION_GML212, out xsd);
            XmlNodeList roads = road.SelectNodes("//l:road", Ns);
            Assert.Equal("953000,1952000 953100,1952050 953200,1952000", Text(roads[0], "gml:lineStringProperty/gml:LineString/gml:coordinates"));
            Assert.Equal("세종대로", Text(roads[0], "l:도로명"));
            // The second road is the two-part line, written as a MultiLineString with one
            // lineStringMember per part.
            Assert.Equal(2, roads[1].SelectNodes("gml:multiLineStringProperty/gml:MultiLineString/gml:lineStringMember/gml:LineString", Ns).Count);

            var building = LoadChecked(Path.Combine(outDir, "건물.gml"), GmlCommon.SCHEMALOCATION_GML212, out xsd);
            XmlNode polygon = building.SelectSingleNode("//l:건물/gml:polygonProperty/gml:Polygon", Ns);
            // Contains only checks that one corner appears in each ring, leaving the ring's start
            // point and direction free.
            Assert.Contains("953100,1952100", Text(polygon, "gml:outerBoundaryIs/gml:LinearRing/gml:coordinates"));
            Assert.Contains("953060,1952060", Text(polygon, "gml:innerBoundaryIs/gml:LinearRing/gml:coordinates"));

            // The same layer name from another folder (another map sheet) gets a file of its own.
            string sameNames = Directory.CreateDirectory(Path.Combine(dir, "same")).FullName;
            // Both layers are named poi: layers[0] still gets poi.gml, and the one from the second
            // folder gets poi_2.gml holding its own two features.
            Assert.True(exporter.MultiExport(new[] { layers[0], Layers(TestShapes.NewFolder())[0] }, sameNames));
            Assert.Equal(2, LoadChecked(Path.Combine(sameNames, "poi_2.gml"), GmlCommon.SCHEMALOCATION_GML212, out xsd).SelectNodes("//l:poi", Ns).Count);
            Assert.True(File.Exists(Path.Combine(sameNames, "poi.gml")));
        }

        [Fact]
        public void Gml311_Export_MergesLayersIntoOneDocumentWithSchema()
        {
            string dir = TestShapes.NewFolder();
            string file = Path.Combine(dir, "all.gml");
            var layers = Layers(dir);
            // Export with a list writes all four layers into the single file given.
            Assert.True(GmlExporterFactory.CreateExporter(GmlVersion.GML311).Export(layers, file));

            XmlDocument xsd;
            var gml = LoadChecked(file, GmlCommon.SCHEMALOCATION_GML311, out xsd);
            // In 3.1.1 the root element is in the GML namespace, while the 2.1.2 root above is
            // lanterel's FeatureCollection.
            Assert.Equal(GmlCommon.NAMESPACE_GML, gml.DocumentElement.NamespaceURI);
            // There are exactly four complexTypes, one for each feature type (poi, mpt, road, 건물),
            // so the schema declares no type of its own for the root.
            Assert.Equal(4, xsd.SelectNodes("/xs:schema/xs:complexType", Ns).Count);
            // The envelope covers all six features. The low corner 953000 1952000 comes from the
            // road and the shell. The high x 953950 comes from the second poi point and the high y
            // 1952600 from the multipoint.
            Assert.Equal("953000 1952000", Text(gml, "/*/gml:boundedBy/gml:Envelope/gml:lowerCorner"));
            Assert.Equal("953950 1952600", Text(gml, "/*/gml:boundedBy/gml:Envelope/gml:upperCorner"));
            Assert.Equal(6, gml.SelectNodes("//gml:featureMember", Ns).Count);

            XmlNode poi = gml.SelectSingleNode("//l:poi", Ns);
            Assert.Equal("poi_1", poi.Attributes["gml:id"].Value);
            Assert.Equal("953897.7 1952041.6", Text(poi, "gml:pointProperty/gml:Point/gml:pos"));
            // The one multipoint is expected as two Point positions under l:mpt/gml:pointProperty,
            // not as a MultiPoint.
            Assert.Equal(2, gml.SelectNodes("//l:mpt/gml:pointProperty/gml:Point/gml:pos", Ns).Count);
            // The second road, the two-part line, becomes a MultiCurve with two LineString curve
            // members.
            Assert.Equal(2, gml.SelectNodes("//l:road", Ns)[1].SelectNodes("gml:multiCurveProperty/gml:MultiCurve/gml:curveMember/gml:LineString", Ns).Count);

            XmlNode building = gml.SelectSingleNode("//l:건물", Ns);
            // The polygon is written as a Surface with one PolygonPatch holding the exterior and
            // interior rings as posList.
            XmlNode patch = building.SelectSingleNode("gml:surfaceProperty/gml:Surface/gml:patches/gml:PolygonPatch", Ns);
            Assert.Contains("953100 1952100", Text(patch, "gml:exterior/gml:LinearRing/gml:posList"));
            Assert.Contains("953060 1952060", Text(patch, "gml:interior/gml:LinearRing/gml:posList"));
            Assert.Equal("시청사", Text(building, "l:NAME"));

            // With a single layer the envelope covers only poi, so its lower corner is the first
            // point, which holds both minima.
            Assert.True(GmlExporterFactory.CreateExporter(GmlVersion.GML311).Export(layers[0], Path.Combine(dir, "poi.gml")));
            Assert.Equal("953897.7 1952041.6", Text(LoadChecked(Path.Combine(dir, "poi.gml"), GmlCommon.SCHEMALOCATION_GML311, out xsd), "/*/gml:boundedBy/gml:Envelope/gml:lowerCorner"));
        }

        [Fact]
        public void MultiExport_ReportsFailure_WhenASchemaCannotBeWritten()
        {
            string dir = TestShapes.NewFolder();
            var layers = Layers(dir);
            // A directory named poi.xsd stands where poi's schema file would go, so writing that
            // schema fails.
            Directory.CreateDirectory(Path.Combine(dir, "poi.xsd"));

            // MultiExport reports failure, yet the next line shows it carries on with the other
            // layers: road's schema and document are still written.
            Assert.False(GmlExporterFactory.CreateExporter(GmlVersion.GML311).MultiExport(layers, dir));
            Assert.True(File.Exists(Path.Combine(dir, "road.xsd")) && File.Exists(Path.Combine(dir, "road.gml")));
        }
    }
}
