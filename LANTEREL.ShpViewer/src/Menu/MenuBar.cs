/*
 * Fills a MenuStrip whose top-level menus already exist, adding drop-down entries and binding some
 * of them to commands. The constructor builds CommandBars over the given map before
 * InitializeMainMenu runs, because the command entries are registered through it. Entries under
 * menu 0 get a ControlID key, a CommandBarControl carrying the same id, and a command object.
 * Entries under menus 2 and 3 get only a name and text. The strip and the command bars stay
 * reachable through the two getters.
 */
using System.Windows.Forms;
using ZALRATIA.Core.XBar.CommandBars;
using DotSpatial.Controls;
using LANTEREL.ShpViewer.Control;
using LANTEREL.UIComponent.UserCommands;    

namespace LANTEREL.ShpViewer.Menu
{
    public class MenuBar
    {
        private CommandBars _commandbar;
        private MenuStrip _menuStrip = null;

        public MenuBar(Map map,MenuStrip menuStrip)
        {
            _menuStrip = menuStrip;
            _commandbar = new CommandBars(map);

            InitializeMainMenu();
        }
        public MenuStrip GetMenuStrip
        {
            get
            {
                return _menuStrip;
            }
        }
        public CommandBars GetCommandBars
        {
            get
            {
                return _commandbar;
            }
        }

        /// <summary>
        /// Items at indexes 0, 2 and 3 must exist and be ToolStripMenuItem; a shorter strip throws
        /// ArgumentOutOfRangeException and another item type throws InvalidCastException, both out
        /// of the constructor. Index 1 is left untouched.
        /// </summary>
        private void InitializeMainMenu()
        {
            ToolStripMenuItem item;
            item = new ToolStripMenuItem();
            item.Name = "newToolStripMenuItem";
            item.Text = "새로만들기";
            // Each entry is registered before it is added, and the drop-down order follows call
            // order: new, add data, then exit.
            _commandbar.AddCommandControl(
                ControlID.ID_FILE_NEW,
                new CommandBarControl(ControlID.ID_FILE_NEW, item, new NewMapLayerCommand()));
            
            ((ToolStripMenuItem)_menuStrip.Items[0]).DropDownItems.Add(item);
          
            item = new ToolStripMenuItem();
            item.Name = "addLayerToolStripMenuItem";
            item.Text = "데이터 추가";
            _commandbar.AddCommandControl(
                 ControlID.ID_MAP_ADD_LAYER,
                new CommandBarControl(ControlID.ID_MAP_ADD_LAYER, item, new AddLayerCommand()));
          
            ((ToolStripMenuItem)_menuStrip.Items[0]).DropDownItems.Add(item);
            
            item = new ToolStripMenuItem();
            item.Name = "exitToolStripMenuItem";
            item.Text = "종료";
            _commandbar.AddCommandControl(
                ControlID.ID_APP_EXIT,
                new CommandBarControl(ControlID.ID_APP_EXIT, item, new ExitApplicationCommand()));
            
            ((ToolStripMenuItem)_menuStrip.Items[0]).DropDownItems.Add(item);//[0]이라는 node;


            // Unlike the menu 0 entries, this entry and the ones below it are never passed to
            // AddCommandControl.
            item = new ToolStripMenuItem();
            item.Name = "sHPNGIToolStripMenuItem";
            item.Text = "SHP -> NGI";
            ((ToolStripMenuItem)_menuStrip.Items[2]).DropDownItems.Add(item);

            item = new ToolStripMenuItem();
            item.Name = "sHPGMLToolStripMenuItem";
            item.Text = "SHP -> GML";
            ((ToolStripMenuItem)_menuStrip.Items[2]).DropDownItems.Add(item);

            item = new ToolStripMenuItem();
            item.Name = "sHPKMLToolStripMenuItem";
            item.Text = "SHP -> KML";
            ((ToolStripMenuItem)_menuStrip.Items[2]).DropDownItems.Add(item);


            item = new ToolStripMenuItem();
            item.Name = "helpToolStripMenuItem";
            item.Text = "도움말 보기";
            ((ToolStripMenuItem)_menuStrip.Items[3]).DropDownItems.Add(item);
        }

    }
}
