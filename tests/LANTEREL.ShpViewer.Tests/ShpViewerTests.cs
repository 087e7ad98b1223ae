/*
 * Checks the viewer's command bars and status bar without the main form. A Host places a map, menu
 * strip, toolbar and status strip on a plain form, builds the command-bar handler over them, and
 * records each command id its controller raises. The tests click named menu and toolbar items and
 * compare the last recorded id with the one expected for that item. They also look controls up by
 * id, and move the mouse over a projected point layer to read the status bar. AddProjectedLayer
 * writes its shapefile through TestShapes, so each call gets a fresh folder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Projections;
using LANTEREL.Configuration;
using LANTEREL.ShpViewer.Control;
using LANTEREL.ShpViewer.Handler;
using Xunit;

namespace LANTEREL.ShpViewer.Tests
{
    /// <summary>
    /// The menu bar, toolbar and status bar as mainForm builds them (its legend is WPF, so the
    /// form itself cannot load under Mono; the handlers are built here on a plain host the same way).
    /// </summary>
    public class ShpViewerTests
    {
        /// <summary>
        /// Disposing the host disposes its form, and with it every control added to the form,
        /// including the map.
        /// </summary>
        sealed class Host : IDisposable
        {
            public readonly Form Form = new Form();
            public readonly Map Map = new Map();
            public readonly MenuStrip Menu = new MenuStrip();
            public readonly ToolStrip Bar = new ToolStrip();
            public readonly StatusStrip Status = new StatusStrip();
            public readonly AxCommandBarsHandler Bars;
            /// <summary>
            /// Ids in the order the command controller raised them; the click test reads only the
            /// last one.
            /// </summary>
            public readonly List<int> Raised = new List<int>();

            /// <summary>withStatusBar: also the status-bar handler (its timer stops when the map is disposed).</summary>
            public Host(bool withStatusBar = false)
            {
                Form.Controls.AddRange(new System.Windows.Forms.Control[] { Map, Bar, Status, Menu });
                // The 200x200 size is what puts the status test's pixel (100, 100) at the centre
                // of the map.
                Map.Size = new System.Drawing.Size(200, 200);
                Bars = new AxCommandBarsHandler(Map, Menu, Bar);
                // The status-bar handler is not kept in a field; it is built only for its effect
                // on the map and status strip, and it needs the bars' command controller, so Bars
                // must be built first.
                if (withStatusBar) new AxMapControlHandler(Map, Status, Bars.CommandController);
                // Subscribed after both handlers are built, so ids raised while they set up are
                // not recorded.
                Bars.CommandController.OnCommandExecuteEvent += Raised.Add;
            }

            /// <summary>A point layer at Seoul City Hall in Korea 2000 / Unified CS (EPSG:5179), with the map in its projection.</summary>
            public void AddProjectedLayer()
            {
                string shp = TestShapes.Write(TestShapes.NewFolder(), "N3P_F0020000",
                    new[] { TestShapes.Pt(953897.7, 1952041.6) }, new[] { TestShapes.Row("NUME", 38.5) });
                // As mainForm.AddUserLayers: open the feature set, let a MapLayerCollection make its layer, projection from the .prj.
                var featureSet = (IFeatureSet)DataManager.DefaultDataManager.OpenFile(shp, false);
                Map.Layers.Add(new MapLayerCollection().Add(featureSet));
                // Set from the same .prj the layer was written with, so map and layer share
                // EPSG:5179 and positions are read in metres.
                Map.Projection = ProjectionInfo.Open(Path.ChangeExtension(shp, ".prj"));
            }

            /// <summary>
            /// Searches the toolbar items and the drop-down items of each top-level menu. Single
            /// throws if the name is missing or appears twice, and the cast throws if a top-level
            /// menu item is not a ToolStripMenuItem.
            /// </summary>
            public ToolStripItem Item(string name)
            {
                return Bar.Items.Cast<ToolStripItem>()
                    .Concat(Menu.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()))
                    .Single(i => i.Name == name);
            }

            /// <summary>
            /// onMouse names a protected handler such as OnMouseMove; reflection finds Map's
            /// non-public instance method and calls it with a left-button event at pixel (x, y).
            /// </summary>
            public void Raise(string onMouse, int x, int y)
            {
                typeof(Map).GetMethod(onMouse, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Map, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            }

            public void Dispose() { Form.Dispose(); }
        }

        [Fact]
        public void EveryMenuAndToolbarCommandRaisesTheIdMainFormHandles()
        {
            var expected = new Dictionary<string, int>
            {
                { "newToolStripMenuItem", (int)MainFormCommand.NEW_JOB }, { "newToolStripMenuItem_tool", (int)MainFormToolCommand.NEW_JOB_TOOL },
                { "openToolStripMenuItem", (int)MainFormCommand.SETTINGS_OPEN }, { "openToolStripMenuItem_tool", (int)MainFormToolCommand.SETTINGS_OPEN_TOOL },
                { "saveToolStripMenuItem", (int)MainFormCommand.SETTINGS_SAVE }, { "saveToolStripMenuItem_tool", (int)MainFormToolCommand.SETTINGS_SAVE_TOOL },
                { "addLayerToolStripMenuItem", (int)MainFormCommand.ADD_LAYER }, { "addLayerToolStripMenuItem_tool", (int)MainFormToolCommand.ADD_LAYER_TOOL },
                { "exitToolStripMenuItem", (int)MainFormCommand.EXIT }, { "exitToolStripMenuItem_tool", (int)MainFormToolCommand.EXIT_TOOL },
                { "legendToolStripMenuItem", (int)MainFormCommand.LEGEND_LIST_ON_OFF }, { "legendToolStripMenuItem_tool", (int)MainFormToolCommand.LEGEND_LIST_ON_OFF_TOOL },
                { "attributeToolStripMenuItem", (int)MainFormCommand.ATTRIBUTE }, { "attributeToolStripMenuItem_tool", (int)MainFormToolCommand.ATTRIBUTE_TOOL },
                { "selectedPropertyToolStripMenuItem", (int)MainFormCommand.SET_SELECTED_FEATURE_SYMBOL },
                { "selectedPropertyToolStripMenuItem_tool", (int)MainFormToolCommand.SET_SELECTED_FEATURE_SYMBOL_TOOL },
                { "sHPNGIToolStripMenuItem", (int)MainFormCommand.SHP2NGI }, { "sHPNGIToolStripMenuItem_tool", (int)MainFormToolCommand.SHP2NGI_TOOL },
                { "sHPGMLToolStripMenuItem", (int)MainFormCommand.SHP2GML }, { "sHPGMLToolStripMenuItem_tool", (int)MainFormToolCommand.SHP2GML_TOOL },
                { "sHPKMLToolStripMenuItem", (int)MainFormCommand.SHP2KML }, { "sHPKMLToolStripMenuItem_tool", (int)MainFormToolCommand.SHP2KML_TOOL },
                { "helpToolStripMenuItem", (int)MainFormCommand.HELP_CONTENTS }, { "appInfoToolStripMenuItem", (int)MainFormCommand.HELP_ABOUT },
                // mainForm runs these ids itself (pan before work; a checked select tool, menu or button, forces pan).
                { "panToolStripMenuItem", (int)MainFormCommand.MAP_PAN },
                { "selectToolStripMenuItem", (int)MainFormCommand.SELECT_FEATURES }, { "selectToolStripMenuItem_tool", (int)MainFormCommand.SELECT_FEATURE },
            };
            using (var host = new Host())
            {
                host.AddProjectedLayer();   // map tools are enabled only with a layer
                foreach (var kv in expected)
                {
                    host.Item(kv.Key).PerformClick();
                    // Comparing "name=id" strings puts the item's name in the failure message;
                    // LastOrDefault gives 0 when the click raised nothing.
                    Assert.Equal(kv.Key + "=" + kv.Value, kv.Key + "=" + host.Raised.LastOrDefault());
                    // Each expected id must also resolve to a control through FindControl.
                    Assert.NotNull(host.Bars.FindControl(kv.Value));
                }
                // The toolbar's layer picker is the combo mainForm fills and reads under SELECT_LAYER_COMBO.
                Assert.Same(host.Item("selectListToolStripMenuItem_tool"), host.Bars.FindControl((int)MainFormCommand.SELECT_LAYER_COMBO).GetToolStripComboBox());
            }
        }

        [Fact]
        public void MenuOnlyHandlerBuildsItsCommandsAndControlIdsAreDistinct()
        {
            using (var map = new Map())
            {
                // Built with a menu strip only and no toolbar, the handler still resolves
                // EXIT_TOOL, as the next assert checks.
                var bars = new AxCommandBarsHandler(map, new MenuStrip());
                Assert.Equal("exitToolStripMenuItem", bars.FindControl((int)MainFormCommand.EXIT).GetToolStripItem().Name);
                Assert.NotNull(bars.FindControl((int)MainFormToolCommand.EXIT_TOOL));
            }
            // GetFields returns ControlID's public static fields, each read as an int; equal
            // counts before and after Distinct mean no two ids share a value.
            int[] ids = typeof(ControlID).GetFields().Select(f => (int)f.GetValue(null)).ToArray();
            Assert.Equal(ids.Length, ids.Distinct().Count());
        }

        [Fact]
        public void LoadingLineAndMouseOverProjectedLayerShowMapAndDmsCoordinatesInStatusBar()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under the invariant culture, N formatting groups thousands with commas and uses a
            // decimal point, as the expected status text does.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                using (var host = new Host(true))
                {
                    // As mainForm: the map's progress handler reports the data manager's reading into status item 1.
                    DataManager.DefaultDataManager.ProgressHandler = host.Map.ProgressHandler;
                    var shown = new List<string>();
                    // Every text item 1 takes is recorded, because the loading message is gone
                    // again once reading ends, as the next asserts check.
                    host.Status.Items[1].TextChanged += (o, e) => shown.Add(host.Status.Items[1].Text);
                    host.AddProjectedLayer();
                    Assert.Contains("N3P_F0020000.shp 로딩중 Data ...", shown);
                    Assert.Equal("", host.Status.Items[1].Text);
                    // A 200-unit square extent on the 200x200 map gives one map unit per pixel,
                    // centred on the layer's point, so pixel (100, 100) is that point.
                    host.Map.ViewExtents = new Extent(953797.7, 1951941.6, 953997.7, 1952141.6);

                    // The move makes the status handler write the projected coordinates, followed
                    // by their degrees, minutes and seconds, into item 2.
                    host.Raise("OnMouseMove", 100, 100);

                    // Seoul City Hall in Korea 2000 / Unified CS (EPSG:5179) is 37.566586 N, 126.977960 E.
                    Assert.Equal("( 953,897.700, 1,952,041.600 metre ) [ 37°33'59.71\" N, 126°58'40.66\" E ]", host.Status.Items[2].Text);
                }
            }
            finally
            {
                // Restores the thread culture and detaches this map's progress handler from the
                // shared default data manager, which would otherwise keep it after the map is
                // disposed.
                Thread.CurrentThread.CurrentCulture = culture;
                DataManager.DefaultDataManager.ProgressHandler = null;
            }
        }
    }
}
