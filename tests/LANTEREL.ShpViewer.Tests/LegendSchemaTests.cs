/*
 * The tests build shapefiles with TestShapes and open each into a map layer through a
 * MapLayerCollection. They then apply label and legend definitions with MapTools.MakeLabelField
 * and MakeLegendItems. The first test takes those definitions from NGILayerCode objects built in
 * code, the second from XML nodes laid out as a saved legend. AssertLabel checks the single label
 * category that should result, and each test then inspects the layer's symbology categories.
 * Colors in the definitions are eight hex digits read as alpha, red, green, blue, as the expected
 * Color values show.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Xml;
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Symbology;
using NetTopologySuite.Geometries;
using Xunit;
using ZALRATIA.Core.GeoCommon.Constants;
using ZALRATIA.Core.LegendSchema;
using ZALRATIA.Core.LegendSchema.IUSchema;

namespace LANTEREL.ShpViewer.Tests
{
    /// <summary>Code-table and .nss legend/label building (MapTools), on layers made as mainForm makes them.</summary>
    public class LegendSchemaTests
    {
        /// <summary>
        /// Returns the last entry of the new collection, which is the layer the collection made for
        /// the feature set.
        /// </summary>
        static IMapLayer AddLayer(string shp)
        {
            var layers = new MapLayerCollection();
            layers.Add((IFeatureSet)DataManager.DefaultDataManager.OpenFile(shp, false));
            return layers[layers.Count - 1];
        }

        /// <summary>
        /// A unit square with its lower-left corner at (x, 0); the callers space squares two units
        /// apart so none touch.
        /// </summary>
        static Polygon Square(double x)
        {
            return TestShapes.Factory.CreatePolygon(TestShapes.Ring(x, 0, x + 1, 0, x + 1, 1, x, 1, x, 0));
        }

        /// <summary>
        /// Single throws unless there is exactly one label category. Its expression must be the
        /// field name in brackets, its font color is compared as ARGB, and its style must be bold
        /// or regular as asked.
        /// </summary>
        static void AssertLabel(IMapLayer layer, string field, Color color, bool bold)
        {
            var fl = (IFeatureLayer)layer;
            Assert.True(fl.ShowLabels);
            var cat = fl.LabelLayer.Symbology.Categories.Single();
            Assert.Equal("[" + field + "]", cat.Expression);
            var ls = (LabelSymbolizer)cat.Symbolizer;
            Assert.Equal(color.ToArgb(), ls.FontColor.ToArgb());
            Assert.Equal(bold ? FontStyle.Bold : FontStyle.Regular, ls.FontStyle);
        }

        [Fact]
        public void CodeTableEntryLabelsAndClassifiesPolygonLayer()
        {
            string dir = TestShapes.NewFolder();
            string shp = TestShapes.Write(dir, "vegetation", new Geometry[] { Square(0), Square(2), Square(4) },
                new[] { TestShapes.Row("KIND", "Forest", "NAME", "숲"), TestShapes.Row("KIND", "논", "NAME", "북쪽 논"), TestShapes.Row("KIND", "밭", "NAME", "밭") });
            IMapLayer layer = AddLayer(shp);
            var code = new NGILayerCode("vegetation", "D001", "식생", "Polygon", "d", "3")
            {
                LabelDef = new LabelDef { LabelField = "NAME", FontColor = "FF102030", FontName = "굴림", IsBold = true, TextSize = 9 },
                LgndItemDefs = new LgndItemDefs
                {
                    UniqueFieldName = "KIND",
                    classificationType = "UniqueValues",
                    LgndItemDefList = new List<LgndItemDef>
                    {
                        // Matched to "Forest" ignoring case; "없음" names no value; "밭" is in no item and gets no category.
                        new LgndItemDef { LegendText = "FOREST", FillColor = "FF00FF00", OutlineColor = "800000FF", OutlineWidth = 2, UseFillColor = true, UseOutline = true },
                        new LgndItemDef { LegendText = "없음", FillColor = "FFFFFFFF", OutlineColor = "FFFFFFFF", UseFillColor = true, UseOutline = true },
                        new LgndItemDef { LegendText = "논", FillColor = "FFFF0000", OutlineColor = "FF000000", OutlineWidth = 1, UseFillColor = false, UseOutline = true },
                    }
                }
            };

            MapTools.MakeLabelField(layer, code.LabelDef);
            MapTools.MakeLegendItems(layer, code.LgndItemDefs);

            AssertLabel(layer, "NAME", Color.FromArgb(0xFF, 0x10, 0x20, 0x30), true);
            var scheme = ((IMapPolygonLayer)layer).Symbology;
            Assert.Equal(ClassificationType.UniqueValues, scheme.EditorSettings.ClassificationType);
            var cats = scheme.Categories.Cast<IPolygonCategory>().ToList();
            // Only items whose text matches a data value get a category, in item order. FOREST
            // matches Forest ignoring case and takes the data's spelling; 없음 and the value 밭
            // produce none.
            Assert.Equal(new[] { "Forest", "논" }, cats.Select(c => c.LegendText));
            // FF00FF00 is opaque green, which has the same ARGB as Color.Lime; the outline
            // 800000FF is blue at alpha 0x80 with width 2.
            Assert.Equal(Color.Lime.ToArgb(), cats[0].Symbolizer.GetFillColor().ToArgb());
            Assert.Equal(Color.FromArgb(0x80, 0, 0, 0xFF).ToArgb(), cats[0].Symbolizer.OutlineSymbolizer.GetFillColor().ToArgb());
            Assert.Equal(2, cats[0].Symbolizer.OutlineSymbolizer.GetWidth());
            // UseFillColor false on the 논 item leaves its fill with alpha 0, even though FillColor
            // is opaque red.
            Assert.Equal(0, cats[1].Symbolizer.GetFillColor().A);
        }

        [Fact]
        public void SavedLegendNodeRestoresPointLayerAndEveryPointShapeName()
        {
            // mainForm's Save writes SimplePointSymbolType.ToString(); either name of an aliased value may come out.
            string[] names = Enum.GetNames(typeof(SimplePointSymbolType));
            string dir = TestShapes.NewFolder();
            // One point per enum name at (i, i), with KIND and NAME both set to that name, so
            // every LgndItem below has a value to match.
            string shp = TestShapes.Write(dir, "spots", names.Select((n, i) => (Geometry)TestShapes.Pt(i, i)).ToList(),
                names.Select(n => TestShapes.Row("KIND", n, "NAME", n)).ToList());
            IMapLayer layer = AddLayer(shp);

            // FontColor FF0000FF is opaque blue, matching Color.Blue in the later assert, and
            // IsBold False gives regular style.
            var xml = new StringBuilder("<Layer><Label LabelField=\"NAME\" FontColor=\"FF0000FF\" FontName=\"굴림\" IsBold=\"False\" TextSize=\"8\" />");
            xml.Append("<LgndItems UniqueFieldName=\"KIND\" classificationType=\"UniqueValues\">");
            // Each enum name serves as both LegendText and SimplePointSymbolType. Every item has
            // fill FFFF8000 (opaque orange, 255,128,0), size 7 and UseOutline False.
            foreach (string n in names)
                xml.AppendFormat("<LgndItem LegendText=\"{0}\" FillColor=\"FFFF8000\" OutlineColor=\"FF000000\" OutlineWidth=\"1\" PointSize=\"7\" SimplePointSymbolType=\"{0}\" UseFillColor=\"True\" UseOutline=\"False\" />", n);
            var doc = new XmlDocument();
            doc.LoadXml(xml.Append("</LgndItems></Layer>").ToString());

            MapTools.MakeLabelField(layer, doc.SelectSingleNode("/Layer/Label"));
            MapTools.MakeLegendItems(layer, doc.SelectSingleNode("/Layer/LgndItems"));

            AssertLabel(layer, "NAME", Color.Blue, false);
            // The shapes LgndItem reads back as Rectangle, Arrow, Cross_North, Star_4 and Circle.
            var shapes = new[] { PointShape.Rectangle, PointShape.Triangle, PointShape.Undefined, PointShape.Star, PointShape.Ellipse };
            var cats = ((IMapPointLayer)layer).Symbology.Categories.Cast<IPointCategory>().ToList();
            // Every name gets a category, in the same order as the names.
            Assert.Equal(names, cats.Select(c => c.LegendText));
            foreach (IPointCategory cat in cats)
            {
                var sym = (ISimpleSymbol)((PointSymbolizer)cat.Symbolizer).Symbols[0];
                var saved = (SimplePointSymbolType)Enum.Parse(typeof(SimplePointSymbolType), cat.LegendText);
                // The category text is parsed back to the enum, and its integer value indexes
                // shapes. Aliased names parse to the same value and so expect the same shape.
                Assert.Equal(shapes[(int)saved], sym.PointShape);
                Assert.Equal(7, sym.Size.Width);
                Assert.Equal(Color.FromArgb(255, 128, 0).ToArgb(), sym.GetColor().ToArgb());
                // UseOutline False leaves the outline color with alpha 0.
                Assert.Equal(0, sym.OutlineColor.A);
            }
        }
    }
}
