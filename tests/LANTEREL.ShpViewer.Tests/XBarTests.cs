/*
 * Checks that commands registered with a CommandController through CommandBarControl wrappers
 * dispatch as the viewer needs. Ids 5 and 6 each get a menu item and a toolbar button whose id is
 * the menu id times XControlID.CONST_BUTTONID_INCREASE, each twin with its own CountingTool. A
 * click runs only the clicked twin's tool, raises the clicked id, and moves the checked state
 * between pairs. Later steps cover an item without a command, unknown ids, and enabled states
 * refreshed on repaint before full extent zooms to a loaded shapefile.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Data;
using LANTEREL.UIComponent.UserCommands;
using Xunit;
using ZALRATIA.Core.XBar;
using ZALRATIA.Core.XBar.Command;
using ZALRATIA.Core.XBar.CommandBars;
using ZALRATIA.Core.XBar.Control;

namespace LANTEREL.ShpViewer.Tests
{
    /// <summary>Menu/toolbar dispatch through CommandBarControl and CommandController.</summary>
    public class XBarTests
    {
        /// <summary>A map tool; as in the viewer, the menu item and its toolbar twin each hold their own instance.</summary>
        class CountingTool : ITool
        {
            /// <summary>
            /// Counts Execute calls so the test can tell which of the two twin instances actually
            /// ran.
            /// </summary>
            public int Runs;
            public bool Enabled { get; set; } = true;
            public IMap Map { get; set; }
            public bool IsChecked { get; set; }
            public void OnCreate(object parameter) { Map = parameter as IMap; }
            public void Execute() { Runs++; }
        }

        /// <summary>
        /// Anything that is not a ToolStripButton is cast as a menu item, so any other item type
        /// would throw here.
        /// </summary>
        static bool Checked(ToolStripItem item)
        {
            return item is ToolStripButton ? ((ToolStripButton)item).Checked : ((ToolStripMenuItem)item).Checked;
        }

        [Fact]
        public void ClickRunsToolRaisesIdAndKeepsMenuAndButtonTwinsChecked()
        {
            using (var form = new Form())
            {
                var map = new Map { Dock = DockStyle.Fill };
                var menu = new MenuStrip();
                var bar = new ToolStrip();
                // The Fill map comes first in the collection, so the strips dock before it and it
                // takes the space left over.
                form.Controls.AddRange(new System.Windows.Forms.Control[] { map, bar, menu });
                var cc = new CommandController(map);
                var raised = new List<int>();
                cc.OnCommandExecuteEvent += raised.Add;
                // The 50000 and 60000 keys used below assume this increase is 10000, so button 5
                // has id 50000.
                int inc = XControlID.CONST_BUTTONID_INCREASE;
                var tools = new Dictionary<int, CountingTool>();
                var items = new Dictionary<int, ToolStripItem>();
                foreach (int id in new[] { 5, 6 })
                {
                    var mi = new ToolStripMenuItem("m" + id);
                    var bt = new ToolStripButton("b" + id);
                    menu.Items.Add(mi);
                    bar.Items.Add(bt);
                    items[id] = mi;
                    items[id * inc] = bt;
                    tools[id] = new CountingTool();
                    tools[id * inc] = new CountingTool();
                    cc.AddCommandControl(id, new CommandBarControl(id, mi, tools[id]));
                    cc.AddCommandControl(id * inc, new CommandBarControl(id * inc, bt, tools[id * inc]));
                }
                // Items such as Exit are registered without a command; only the raised id reaches the form.
                var exit = new ToolStripMenuItem("exit");
                menu.Items.Add(exit);
                cc.AddCommandControl(9, new CommandBarControl(9, exit, null));
                var full = new ToolStripMenuItem("full");
                menu.Items.Add(full);
                cc.AddCommandControl(7, new CommandBarControl(7, full, new FullExtentCommand()));
                // Registration handed the controller's map to the button twin's tool.
                Assert.Same(map, tools[50000].Map);

                items[5].PerformClick();
                Assert.Equal(1, tools[5].Runs);
                Assert.Equal(new[] { 5 }, raised);
                // One click checks both twins of id 5 and sets IsChecked on the other twin's tool,
                // not only on the clicked item.
                Assert.True(Checked(items[5]) && Checked(items[50000]) && tools[50000].IsChecked);
                Assert.False(Checked(items[6]) || Checked(items[60000]));

                items[60000].PerformClick();
                Assert.Equal(1, tools[60000].Runs);
                Assert.True(Checked(items[6]) && Checked(items[60000]) && tools[6].IsChecked);
                // Checking pair 6 unchecks pair 5, so the two pairs act as one exclusive group.
                Assert.False(Checked(items[5]) || Checked(items[50000]) || tools[5].IsChecked);

                exit.PerformClick();
                // Raised ids are the ids clicked, so button 60000 is reported rather than the menu
                // id 6 it mirrors.
                Assert.Equal(new[] { 5, 60000, 9 }, raised);

                // An id that is not registered runs nothing and gives no command; a clone of an item
                // with no Click handler does nothing when clicked.
                Assert.Null(cc.ExecuteCommand(99));
                Assert.Null(new CommandBars(map).ExecuteCommand(99));
                new ToolStripMenuItem("no handler").Clone().PerformClick();

                // Each repaint of the map refreshes enabled states: full extent is greyed while the map is empty.
                form.Show();
                // Showing the form first lets Refresh actually paint the map, and that repaint is
                // what updates Enabled.
                map.Refresh();
                Assert.False(full.Enabled);
                string shp = TestShapes.Write(TestShapes.NewFolder(), "pts", new[] { TestShapes.Pt(0, 0), TestShapes.Pt(100, 100) },
                    new[] { TestShapes.Row("ID", 1), TestShapes.Row("ID", 2) });
                var added = new MapLayerCollection();
                added.Add((IFeatureSet)DataManager.DefaultDataManager.OpenFile(shp, false));
                map.Layers.AddRange(added);
                // A one-unit view makes the zoom measurable: the points span 0 to 100, so full
                // extent must widen it to at least 100 each way.
                map.ViewExtents = new Extent(0, 0, 1, 1);
                map.Refresh();
                full.PerformClick();
                Assert.True(map.ViewExtents.Width >= 100 && map.ViewExtents.Height >= 100);
                // An item that carries a command still raises its id, here 7, like any other item.
                Assert.Equal(new[] { 5, 60000, 9, 7 }, raised);
            }
        }
    }
}
