using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using DotSpatial.Projections;
using DotSpatial.Topology;
using LANTEREL.KML.Common;
using LANTEREL.KML.Export;
using Xunit;

namespace LANTEREL.ShpViewer.Tests
{
    /// <summary>
    /// KML export takes MapLayer (WPF), so only its coordinate conversion runs here:
    /// Korea 2000 TM from a .prj to WGS84 lon/lat, and the coordinate text of the geometries,
    /// the point writer's included (it takes no WPF type).
    /// </summary>
    public class KmlTests
    {
        [Fact]
        public void KmlCommon_ConvertsKoreanTmFromPrjToWgs84CoordinateText()
        {
            string prj = Path.Combine(TestShapes.NewFolder(), "seoul.prj");
            File.WriteAllText(prj, TestShapes.Wkt5179);
            ProjectionInfo src = ProjectionInfo.Open(prj);

            double lon, lat;
            KmlCommon.Convert2LatLon(src, new Point(953897.7, 1952041.6), out lon, out lat);
            Assert.InRange(lon, 126.9779, 126.9781);
            Assert.InRange(lat, 37.5665, 37.5667);

            var text = new StringWriter();
            var writer = new XmlTextWriter(text);
            var coords = new List<Coordinate> { new Coordinate(953897.7, 1952041.6), new Coordinate(953897.7, 1952141.6, 25) };
            KmlCommon.ConcatenateCoordsWithDelimeter(writer, src, coords, ",", " ");
            writer.Flush();

            // "lon,lat,z lon,lat,z": KML order, missing Z written as 0, the second point 100 m north.
            string[] tuples = text.ToString().Split(' ');
            Assert.Equal(2, tuples.Length);
            string[] first = tuples[0].Split(','), second = tuples[1].Split(',');
            Assert.Equal(3, first.Length);
            Assert.InRange(double.Parse(first[0], CultureInfo.InvariantCulture), 126.9779, 126.9781);
            Assert.InRange(double.Parse(first[1], CultureInfo.InvariantCulture), 37.5665, 37.5667);
            Assert.Equal("0", first[2]);
            Assert.InRange(double.Parse(second[1], CultureInfo.InvariantCulture) - lat, 0.0008, 0.0010);
            Assert.Equal("25", second[2]);
        }

        [Fact]
        public void KmlDocumentWriter220_WritesPointCoordinatesWithADecimalPointUnderACommaCulture()
        {
            MethodInfo writePoint = typeof(KmlDocumentWriter220).GetMethod("WritePointGeometryElement", BindingFlags.NonPublic | BindingFlags.Instance);
            var text = new StringWriter();
            var writer = new XmlTextWriter(text);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // ru-RU: a comma decimal separator, and NaN is not written "NaN".
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                writePoint.Invoke(new KmlDocumentWriter220(), new object[] { writer, new Point(127.5, 37.25) });
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            writer.Flush();
            Assert.Contains("<coordinates>127.5,37.25,0</coordinates>", text.ToString());
        }
    }
}
