/*
 * Exercises the UI component library on a live form. NewMapForm shows a 400x400 map with the
 * parcels layer, and Run creates and executes a command or tool as the command controller does.
 * Mouse, Click and Drag push synthetic events through the map's protected handlers, so its active
 * map functions react. Each test checks the outcome in map terms: the view extent, the selected
 * indices read from the layer's drawn states, or text in the windows the tools open. The
 * attribute-table tests put the pane on its own owned form and drive its toolbar and grid
 * directly.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Projections;
using DotSpatial.Symbology;
using LANTEREL.UIComponent;
using LANTEREL.UIComponent.Controls;
using LANTEREL.UIComponent.Tools;
using LANTEREL.UIComponent.UserCommands;
using LANTEREL.UIComponent.UserMapFunction;
using Xunit;
using ZALRATIA.Core.XBar.Command;
using Geometry = NetTopologySuite.Geometries.Geometry;

namespace LANTEREL.ShpViewer.Tests
{
    /// <summary>
    /// LANTEREL.UIComponent on a 400x400 map showing x 0..50, y -20..30 (8 pixels per map unit, pixel (x, y) = map (x/8, 30 - y/8)).
    /// The "parcels" layer holds three 10x10 squares at x 0, 20 and 40 named alpha, beta, alps.
    /// </summary>
    public class UIComponentTests
    {
        /// <summary>A shapefile whose attributes count as not yet read, as a large NGI sheet: the table pages it.</summary>
        private class UnreadShapefile : Shapefile
        {
            /// <summary>
            /// Opens the file like any shapefile, then marks its attributes as unread; with
            /// FillAttributes emptied, nothing ever loads them.
            /// </summary>
            public UnreadShapefile(string path)
            {
                Open(path);
                AttributesPopulated = false;
            }

            public override void FillAttributes()
            {
            }
        }

        private static Geometry Square(double x)
        {
            // The ring goes round a 10x10 square starting at (x, 0) and returns there to close;
            // Square(20) covers x 20..30, y 0..10.
            return TestShapes.Factory.CreatePolygon(TestShapes.Ring(x, 0, x, 10, x + 10, 10, x + 10, 0, x, 0));
        }

        private static string Parcels(string dir)
        {
            // Features 0, 1 and 2 in this order; "alpha" and "alps" both contain ALP, which the
            // find test uses.
            return TestShapes.Write(dir, "parcels", new[] { Square(0), Square(20), Square(40) },
                new[] { TestShapes.Row("NAME", "alpha"), TestShapes.Row("NAME", "beta"), TestShapes.Row("NAME", "alps") });
        }

        private static IMapFeatureLayer AddLayer(Map map, IFeatureSet featureSet)
        {
            // A fresh MapLayerCollection makes the layer for the feature set; after it is added to
            // the map, its index 0 is that new layer.
            var layers = new MapLayerCollection();
            layers.Add(featureSet);
            map.Layers.AddRange(layers);
            return (IMapFeatureLayer)layers[0];
        }

        /// <summary>A shown form holding a map with the parcels layer and the view described above.</summary>
        private static Form NewMapForm(out Map map, out IMapFeatureLayer parcels)
        {
            var form = new Form { ClientSize = new System.Drawing.Size(400, 400) };
            map = new Map { Dock = DockStyle.Fill };
            form.Controls.Add(map);
            form.Show();
            parcels = AddLayer(map, (IFeatureSet)DataManager.DefaultDataManager.OpenFile(Parcels(TestShapes.NewFolder()), false));
            // The 50x50 extent on the square 400x400 map needs no change of aspect, giving the 8
            // pixels per unit that the pixel arithmetic in these tests uses.
            map.ViewExtents = new Extent(0, -20, 50, 30);
            return form;
        }

        /// <summary>Runs a command the way the command controller does: OnCreate with the map, then Execute.</summary>
        private static T Run<T>(Map map) where T : ICommand, new()
        {
            var command = new T();
            command.OnCreate(map);
            // A command still disabled after OnCreate fails the test here instead of quietly not
            // executing.
            Assert.True(command.Enabled);
            command.Execute();
            return command;
        }

        /// <summary>Raises a mouse event on the map control, which hands it to its enabled map functions.</summary>
        private static void Mouse(Map map, string evt, int x, int y, MouseButtons button = MouseButtons.Left, int delta = 0)
        {
            // The lookup on Control finds the protected OnMouseDown, OnMouseWheel and so on, and
            // Invoke dispatches to Map's override; delta is the wheel amount, 120 per notch.
            typeof(System.Windows.Forms.Control).GetMethod("On" + evt, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(map, new object[] { new MouseEventArgs(button, 1, x, y, delta) });
        }

        private static void Click(Map map, int x, int y)
        {
            Mouse(map, "MouseDown", x, y);
            Mouse(map, "MouseUp", x, y);
        }

        private static void Drag(Map map, int x1, int y1, int x2, int y2)
        {
            // A press, a single move to the end point and a release, so a tool sees both the start
            // and the end of the drag.
            Mouse(map, "MouseDown", x1, y1);
            Mouse(map, "MouseMove", x2, y2);
            Mouse(map, "MouseUp", x2, y2);
        }

        private static int[] Selected(IFeatureLayer layer)
        {
            // Indices of the features whose drawn state is selected, in ascending order.
            return Enumerable.Range(0, layer.DrawnStates.Length).Where(i => layer.DrawnStates[i].Selected).ToArray();
        }

        private static void AssertView(Map map, double minX, double minY, double maxX, double maxY)
        {
            Extent view = map.ViewExtents;
            // Rounding to six places lets exact expected numbers match views that carry
            // floating-point error.
            Assert.Equal(new[] { minX, minY, maxX, maxY }, new[] { view.MinX, view.MinY, view.MaxX, view.MaxY }.Select(v => Math.Round(v, 6)));
        }

        private static T Find<T>(System.Windows.Forms.Control parent, string name = null) where T : System.Windows.Forms.Control
        {
            // Searches the child controls depth-first in collection order and returns the first
            // match, or null when nothing matches.
            foreach (System.Windows.Forms.Control c in parent.Controls)
            {
                if (c is T && (name == null || c.Name == name)) return (T)c;
                T found = Find<T>(c, name);
                if (found != null) return found;
            }
            return null;
        }

        private static ToolStripItem Item(System.Windows.Forms.Control pane, string name)
        {
            // Items[name] gives null when the table toolbar has no item with that name.
            return Find<ToolStrip>(pane, "tstripTable").Items[name];
        }

        /// <summary>Opens the table the way mainForm does: show the window, then hand the pane the layer.</summary>
        private static AttributeTablePane OpenTable(Form owner, IFeatureLayer layer)
        {
            var pane = new AttributeTablePane { Dock = DockStyle.Fill };
            var window = new Form { Owner = owner };
            window.Controls.Add(pane);
            window.Show();
            // The window is shown before the layer is set, the opposite order to constructing the
            // pane with its layer.
            pane.FeatureLayer = layer;
            return pane;
        }

        [Fact]
        public void AttributeTable_ListsRows_AndMirrorsSelectionBothWays()
        {
            Map map; IMapFeatureLayer parcels;
            using (Form form = NewMapForm(out map, out parcels))
            {
                DataGridView grid = Find<DataGridView>(OpenTable(form, parcels));
                Assert.Equal(new[] { "alpha", "beta", "alps" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["NAME"].Value));

                grid.ClearSelection();
                // Selecting grid row 1 alone selects feature 1 in the layer.
                grid.Rows[1].Selected = true;
                Assert.Equal(new[] { 1 }, Selected(parcels));

                parcels.ClearSelection();
                // In the other direction, selecting feature 2 in the layer selects grid row 2.
                parcels.Select(new[] { 2 });
                Assert.Equal(new[] { 2 }, grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));

                // A pane given its layer before it is shown keeps the layer when it loads, and mirrors it.
                using (var window = new Form { Owner = form })
                {
                    var pane = new AttributeTablePane(parcels);
                    window.Controls.Add(pane);
                    window.Show();
                    Assert.Same(parcels, pane.FeatureLayer);
                    parcels.ClearSelection();
                    parcels.Select(new[] { 1 });
                    Assert.Equal(new[] { 1 }, Find<DataGridView>(pane).SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index));
                }
            }
        }

        [Fact]
        public void AttributeTable_ShowOnlySelectedThenAll_OnASortedGrid_KeepsTheLayersSelectionAndHidesFid()
        {
            Map map; IMapFeatureLayer parcels;
            using (Form form = NewMapForm(out map, out parcels))
            {
                AttributeTablePane pane = OpenTable(form, parcels);
                DataGridView grid = Find<DataGridView>(pane);
                var showOnly = (ToolStripButton)Item(pane, "tsShowBtn");
                // Sorted by NAME the rows run alpha, alps, beta, so grid order no longer matches
                // feature order.
                grid.Sort(grid.Columns["NAME"], System.ComponentModel.ListSortDirection.Ascending);
                parcels.ClearSelection();
                parcels.Select(new[] { 1 });

                // The first click shows only the selected feature, beta, and NAME remains the only
                // visible column.
                showOnly.PerformClick();
                Assert.Equal(new[] { "beta" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["NAME"].Value));
                Assert.Equal(new[] { "NAME" }, grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name));

                // The second click brings every row back in sorted order, with beta still selected
                // in both the grid and the layer.
                showOnly.PerformClick();
                Assert.Equal(new[] { "alpha", "alps", "beta" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["NAME"].Value));
                Assert.Equal(new[] { "beta" }, grid.SelectedRows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["NAME"].Value));
                Assert.Equal(new[] { "NAME" }, grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name));
                Assert.Equal(new[] { 1 }, Selected(parcels));
            }
        }

        [Fact]
        public void AttributeTable_FindSelectsMatchingRows_ZoomsToThemAndClears()
        {
            Map map; IMapFeatureLayer parcels;
            using (Form form = NewMapForm(out map, out parcels))
            {
                AttributeTablePane pane = OpenTable(form, parcels);
                // Upper-case "ALP" finds alpha and alps, features 0 and 2, so the match ignores
                // case.
                Item(pane, "tsInput").Text = "ALP";
                ((ToolStripButton)Item(pane, "tsFind")).PerformClick();
                Assert.Equal(new[] { 0, 2 }, Selected(parcels));
                Assert.Equal(2, Find<DataGridView>(pane).SelectedRows.Count);

                // With the view moved far from the parcels, the check accepts any view that holds
                // x 0..50 and is narrower than the 100-unit view it replaced.
                map.ViewExtents = new Extent(100, 100, 200, 200);
                ((ToolStripButton)Item(pane, "tsZoomtoSelectedBtn")).PerformClick();
                Extent view = map.ViewExtents;
                Assert.True(view.MinX <= 0 && view.MaxX >= 50 && view.Width < 100, "view fits the selection");

                ((ToolStripButton)Item(pane, "tsClearBtn")).PerformClick();
                Assert.Empty(Selected(parcels));

                // Two blanks are no search text: the message box (closed here by a timer) and nothing selected.
                var closer = new Timer { Interval = 200 };
                // The message box blocks PerformClick in its own modal loop; the timer keeps
                // ticking there and closes every open modal form.
                closer.Tick += (o, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) f.Close(); };
                closer.Start();
                Item(pane, "tsInput").Text = "  ";
                ((ToolStripButton)Item(pane, "tsFind")).PerformClick();
                closer.Dispose();
                Assert.Empty(Selected(parcels));
            }
        }

        [Fact]
        public void AttributeTable_ReusedForAnotherLayer_ShowsOnlyThatLayer()
        {
            Map map; IMapFeatureLayer parcels;
            using (Form form = NewMapForm(out map, out parcels))
            {
                string roads = TestShapes.Write(TestShapes.NewFolder(), "roads", new Geometry[] { TestShapes.Line(0, 0, 5, 5), TestShapes.Line(5, 5, 9, 0) },
                    new[] { TestShapes.Row("RD", "A1", "LANES", 2), TestShapes.Row("RD", "B2", "LANES", 4) });
                // Because UnreadShapefile's attributes are never filled, the pane shows it in a
                // virtual-mode grid with two rows and just the RD and LANES columns.
                // FormattedValue reads row 1 through that virtual grid.
                IMapFeatureLayer paged = AddLayer(map, new UnreadShapefile(roads));
                AttributeTablePane pane = OpenTable(form, parcels);
                DataGridView grid = Find<DataGridView>(pane);

                pane.FeatureLayer = paged;
                Assert.True(grid.VirtualMode);
                Assert.Equal(2, grid.RowCount);
                Assert.Equal(new[] { "RD", "LANES" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
                Assert.Equal("B2", grid.Rows[1].Cells["RD"].FormattedValue);

                // Switching back gives a bound grid of three rows with only NAME visible, so none
                // of the roads columns remain.
                pane.FeatureLayer = parcels;
                Assert.False(grid.VirtualMode);
                Assert.Equal(3, grid.RowCount);
                Assert.Equal(new[] { "NAME" }, grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name));
            }
        }

        [Fact]
        public void WheelAndZoomTools_ChangeTheView()
        {
            Map map; IMapFeatureLayer parcels;
            using (Form form = NewMapForm(out map, out parcels))
            {
                var wheel = new MapFunctionUserZoomWheel(map);
                map.MapFunctions.Add(wheel);
                // The wheel is active on its own before any tool starts, so it is checked both
                // alone and under the zoom tools.
                wheel.Activate();

                // One notch up at pixel (80, 240) = map (10, 0): 1.25 times closer, (10, 0) stays under the cursor.
                Mouse(map, "MouseWheel", 80, 240, MouseButtons.None, 120);
                // The view shrinks from 50 to 40 units. (10, 0) sits 0.2 of the width from the
                // left and 0.4 of the height from the bottom, so x runs 10 - 8 = 2 to 42 and y
                // runs 0 - 16 = -16 to 24.
                AssertView(map, 2, -16, 42, 24);

                Run<ControlsZoomInTool>(map);
                Assert.Equal(FunctionMode.ZoomIn, map.FunctionMode);
                Assert.True(wheel.Enabled, "the wheel stays on under a tool");
                map.ViewExtents = new Extent(0, -20, 50, 30);
                // Pixel (200, 200) is map (25, 5); the click halves the 50-unit view around it to
                // 25 units: 12.5..37.5 by -7.5..17.5.
                Click(map, 200, 200);
                AssertView(map, 12.5, -7.5, 37.5, 17.5);

                map.ViewExtents = new Extent(0, -20, 50, 30);
                // The box from pixel (160, 160) to (240, 240) is map x 20..30, y 10..0; being
                // square, it becomes the view exactly.
                Drag(map, 160, 160, 240, 240);
                AssertView(map, 20, 0, 30, 10);

                Run<ControlsZoomOutTool>(map);
                // On the 10-unit view, pixel (200, 200) is still (25, 5); zooming out doubles the
                // view to 20 units: 15..35 by -5..15.
                Click(map, 200, 200);
                AssertView(map, 15, -5, 35, 15);
                Assert.True(wheel.Enabled);
            }
        }

        [Fact]
        public void PanAndExtentCommands_MoveThroughTheViewHistory()
        {
            Map map; IMapFeatureLayer parcels;
            using (Form form = NewMapForm(out map, out parcels))
            {
                Run<ControlsPanTool>(map);
                Assert.Equal(FunctionMode.Pan, map.FunctionMode);
                // Dragging 80 pixels right and 40 up moves the content 10 units right and 5 up, so
                // the view shifts 10 left and 5 down.
                Drag(map, 200, 200, 280, 160);
                AssertView(map, -10, -25, 40, 25);

                Run<ZoomToPreviousCommand>(map);
                AssertView(map, 0, -20, 50, 30);
                Run<ZoomToNextCommand>(map);
                AssertView(map, -10, -25, 40, 25);

                // The full extent is the parcels' x 0..50 with the height made 50 around y 5,
                // which is the starting view.
                Run<FullExtentCommand>(map);
                AssertView(map, 0, -20, 50, 30);
            }
        }

        [Fact]
        public void SelectTool_SelectsOnPickedLayerOrAll_ClearAndZoomToSelection()
        {
            Map map; IMapFeatureLayer parcels;
            using (Form form = NewMapForm(out map, out parcels))
            {
                // A second layer with the same three squares, to tell selection on every layer
                // apart from selection on the picked layer.
                IMapFeatureLayer copy = AddLayer(map, (IFeatureSet)DataManager.DefaultDataManager.OpenFile(Parcels(TestShapes.NewFolder()), false));
                Run<ControlsSelectTool>(map);
                Assert.Equal(FunctionMode.Select, map.FunctionMode);

                // With no layer picked, a click at map (25, 5) selects the square at x 20..30,
                // feature 1, in both layers.
                Click(map, 200, 200);
                Assert.Equal(new[] { 1 }, Selected(parcels));
                Assert.Equal(new[] { 1 }, Selected(copy));

                copy.IsSelected = true;
                // With copy picked, the box from map x 0..31.25, y 11.25..-1.25 selects features 0
                // and 1 in copy only, and parcels loses its earlier selection.
                Drag(map, 0, 150, 250, 250);
                Assert.Empty(Selected(parcels));
                Assert.Equal(new[] { 0, 1 }, Selected(copy));

                Run<ZoomToSelectedFeaturesCommand>(map);
                // The selection spans x 0..30, y 0..10; the expected view widens that by 1.5 on
                // each side to 33 units and gives it the same 33 height around y 5 to fit the
                // square map.
                AssertView(map, -1.5, -11.5, 31.5, 21.5);

                Run<ClearSelectionCommand>(map);
                Assert.Empty(Selected(copy));
            }
        }

        [Fact]
        public void IdentifyTool_ShowsTheClickedFeaturesAttributes()
        {
            Map map; IMapFeatureLayer parcels;
            using (Form form = NewMapForm(out map, out parcels))
            {
                Run<ControlsIdentifyWindowTool>(map);
                Assert.Equal(FunctionMode.Info, map.FunctionMode);
                // Clicking map (25, 5) with the info tool opens a window listing the layer and
                // feature number, then one row per field; feature index 1 is listed as #2.
                Click(map, 200, 200);

                // Single throws if no open window, or more than one, has this title.
                Form window = Application.OpenForms.Cast<Form>().Single(f => f.Text == "정보간략조회");
                ListView list = Find<ListView>(window);
                Assert.Equal(new[] { "parcels|#2", "NAME|beta" }, list.Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text));
            }
        }

        [Fact]
        public void MeasureTools_ShowLengthAndArea()
        {
            Map map; IMapFeatureLayer parcels;
            using (Form form = NewMapForm(out map, out parcels))
            {
                // Map (0, 0) -> (30, 0) -> (30, 40): 30 + 40 long; the triangle they close is 600.
                Run<ControlsLineMeasureTool>(map);
                Assert.Equal(FunctionMode.Measure, map.FunctionMode);
                // Pixels (0, 240), (240, 240) and (240, -80) are map (0, 0), (30, 0) and (30, 40);
                // the last lies above the visible map.
                Click(map, 0, 240);
                Click(map, 240, 240);
                // Moving to the third point before clicking it shows the running length, 30 + 40,
                // through the rubber-band segment.
                Mouse(map, "MouseMove", 240, -80);
                Label length = Find<Label>(Application.OpenForms.Cast<Form>().Single(f => f.Text == "길이측정"));
                Assert.Equal(string.Format("길이: {0:N3} (지도 단위)", 70.0), length.Text);
                // A double-click ends the line at its point; moving on no longer changes it.
                Click(map, 240, -80);
                Click(map, 240, -80);
                // The double-click event is raised after two plain clicks, as a real double-click
                // delivers them.
                Mouse(map, "MouseDoubleClick", 240, -80);
                Mouse(map, "MouseMove", 0, 0);
                Assert.Equal(string.Format("길이: {0:N3} (지도 단위)", 70.0), length.Text);

                Run<ControlsAreaMeasureTool>(map);
                Click(map, 0, 240);
                Click(map, 240, 240);
                Click(map, 240, -80);
                // The right-button press ends the area polygon at the three clicked points.
                Mouse(map, "MouseDown", 0, 0, MouseButtons.Right);
                Label area = Find<Label>(Application.OpenForms.Cast<Form>().Single(f => f.Text == "면적측정"));
                Assert.Equal(string.Format("면적: {0:N3} (제곱 지도 단위)", 600.0), area.Text);
            }
        }

        [Fact]
        public void ProjectionDialog_AppliesTheChosenKoreanSystem()
        {
            Map map; IMapFeatureLayer parcels;
            using (Form form = NewMapForm(out map, out parcels))
            using (var dialog = new frmProjection(map))
            {
                ProjectionInfo applied = null;
                // The applied projection is caught from the dialog's event as it fires.
                dialog.OnApplySelectedProjection += p => applied = p;
                dialog.Show();
                // Picks index 2 in the dialog's list of systems; OK then applies it and sets
                // DialogResult.
                Find<ListBox>(dialog).SelectedIndex = 2;
                Find<Button>(dialog, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);

                // The origin of the Central Belt 2010 (EPSG:5186) is 127E 38N at 200000, 600000.
                double[] xy = { 200000, 600000 };
                // Converts the pair in place from the applied system to WGS 84 longitude and
                // latitude; the single z value and the arguments 0, 1 mean one point starting at
                // index 0.
                Reproject.ReprojectPoints(xy, new double[] { 0 }, applied, KnownCoordinateSystems.Geographic.World.WGS1984, 0, 1);
                Assert.Equal(new[] { 127.0, 38.0 }, xy.Select(v => Math.Round(v, 6)));
            }
        }
    }
}
