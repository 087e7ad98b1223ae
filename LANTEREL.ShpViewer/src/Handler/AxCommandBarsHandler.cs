/*
 * Builds the menu bar and toolbar of a DotSpatial map viewer and binds each item to a command or
 * map tool through an ICommandController created over the map. The constructor does all the
 * wiring: it creates the controller, fills both strips in AddCommands, then subscribes to the
 * controller's execute event and to the map's events. Most entries are registered twice, once as a
 * menu item under an NGUserCommand id and once as a toolbar button under an NGUserToolCommand id,
 * and each registration gets its own command object where one is given. On every map repaint the
 * Paint handler enables or disables the registered items from the layer count and the busy flags.
 * After any command runs, the zoom-wheel map functions are activated again.
 */
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Symbology;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using LANTEREL.UIComponent.DataStatics;
using ZALRATIA.Core.LegendSchema.IUSchema;
using ZALRATIA.Core.XBar.CommandBars;
using ZALRATIA.Core.XBar.Command;
using LANTEREL.UIComponent;
using LANTEREL.UIComponent.UserCommands;
using LANTEREL.UIComponent.UserMapFunction;
using LANTEREL.UIComponent.Tools;
using LANTEREL.ShpViewer.Properties;

namespace LANTEREL.ShpViewer.Handler
{
    /// <summary>
    /// Holds one map, its controller and the two strips for the life of the instance. Only the
    /// logger is shared between instances. AddCommands and FindControl are virtual so a subclass
    /// can supply its own command set or lookup.
    /// </summary>
    public class AxCommandBarsHandler
    {
        /// <summary>
        /// Map given to the constructor. When it is null, no controller is created, AddCommands
        /// never runs and the strips keep whatever items they already had.
        /// </summary>
        protected readonly DotSpatial.Controls.Map m_uxMapControl;

        /// <summary>
        /// Assigned only when the map is non-null, so it stays null otherwise. It maps integer ids
        /// to CommandBarControl entries and raises OnCommandExecuteEvent.
        /// </summary>
        ICommandController m_commandController;
        /// <summary>
        /// Receives the top-level menus. AddCommands clears it before adding anything, so items put
        /// there earlier are lost.
        /// </summary>
        MenuStrip m_MenuStrip;
        /// <summary>
        /// Receives the image-only buttons, the layer combo box and the separators. With the
        /// two-argument constructor this is a new ToolStrip that the handler alone references.
        /// </summary>
        ToolStrip m_ToolStrip;

        private CommandBarControl m_selectedControl;

        /// <summary>
        /// Static, so every handler writes to the same logger, which is named after this class
        /// through reflection on the current method.
        /// </summary>
        private static log4net.ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Menu only: the toolbar items are built on a strip of their own that no form shows.
        /// </summary>
        public AxCommandBarsHandler(DotSpatial.Controls.Map uxMapControl, MenuStrip menuStrip)
            : this(uxMapControl, menuStrip, new ToolStrip())
        {
        }
        private int m_MapPrevAndNext = 0;

        /// <summary>
        /// Builds the whole command UI at once. The map may be null, but then the
        /// controller-dependent members (CommandController, FindControl, the event wiring) have
        /// nothing behind them.
        /// </summary>
        public AxCommandBarsHandler(DotSpatial.Controls.Map uxMapControl, MenuStrip menuStrip, ToolStrip toolStrip)
        {

            // The fields are assigned before the null check so the strips are stored even when no
            // map is given.
            m_uxMapControl = uxMapControl;
            m_MenuStrip = menuStrip;
            m_ToolStrip = toolStrip;

            // Without a map there is nothing to bind commands to, so registration and event hooks
            // are skipped entirely.
            if (m_uxMapControl != null)
            {
                // The controller is built over the same map that the Paint handler and
                // ActivateMouseWheel read later.
                m_commandController = new CommandController(uxMapControl);

                // AddCommands is virtual and is called from this constructor, so an override runs
                // before a derived class's own constructor body has set its fields.
                AddCommands();

                // Any executed command, whatever its id, ends in OnCommandExecuteEvent, which
                // turns the zoom-wheel function back on.
                m_commandController.OnCommandExecuteEvent += this.OnCommandExecuteEvent;

                // Enable and disable states in this class are recomputed only here, on each
                // repaint of the map, and not when a layer is added or a busy flag changes.
                m_uxMapControl.Paint += m_uxMapControl_Paint;
                m_uxMapControl.Layers.ItemChanged += Layers_ItemChanged;
                m_uxMapControl.Invalidated += m_uxMapControl_Invalidated;
            }
        }

        /// <summary>
        /// ReadOnlyAttribute only affects how designers and property grids show the member. The
        /// getter already makes it read-only in code.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        protected DotSpatial.Controls.Map MapControl
        {
            get { return m_uxMapControl; }
        }

        /// <summary>
        /// Returns null when the handler was built without a map.
        /// </summary>
        public ICommandController CommandController
        {
            get { return m_commandController; }
        }

        /// <summary>
        /// Returns the strip passed to the constructor, filled by AddCommands.
        /// </summary>
        public MenuStrip GetMenuStrip
        {
            get
            {
                return m_MenuStrip;
            }
        }
        /// <summary>
        /// Returns the given strip or, with the two-argument constructor, the one created there.
        /// </summary>
        public ToolStrip GetToolStrip
        {
            get { return m_ToolStrip; }
        }

        /// <summary>
        /// Looks the id up in the controller. It needs a non-null controller, so it fails when the
        /// handler was built without a map.
        /// </summary>
        public virtual CommandBarControl FindControl(int id)
        {
            return m_commandController.GetCommandControl(id);
        }



        /// <summary>
        /// Clears both strips and rebuilds them top to bottom in one fixed order, which is the
        /// order the items appear on screen. Each entry is created, registered with the controller
        /// under an id, given an image under that same id, and then added to its strip. A menu
        /// entry and its toolbar twin use ids from different enums, so the two are separate
        /// controller entries.
        /// </summary>
        public virtual void AddCommands()
        {
            // Clearing first means the strips hold exactly what this method adds, even if they had
            // designer items before.
            m_MenuStrip.Items.Clear();
            m_ToolStrip.Items.Clear();

            ToolStripMenuItem menu;
            ToolStripMenuItem menuItem;
            ToolStripButton toolButton;


            // The first top-level menu. Every later menu item is added to whichever menu this
            // variable currently refers to, so each menu must be assigned before its items.
            menu = new ToolStripMenuItem();
            menu.Name = "fileMenu";
            menu.Text = "파일";
            m_MenuStrip.Items.Add(menu);




            // The entry is set up in pairs: a drop-down item under the NGUserCommand id, then a
            // toolbar button under the matching NGUserToolCommand id. Later entries follow the
            // same pattern.
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "newToolStripMenuItem";
            menuItem.Text = "새로만들기";
            // The CommandBarControl gets the same id it is keyed by, the strip item it drives and
            // a command object. The toolbar twin below gets a separate NewMapLayerCommand
            // instance.
            m_commandController.AddCommandControl((int)NGUserCommand.NewMap, new CommandBarControl((int)NGUserCommand.NewMap, menuItem, new NewMapLayerCommand()));
            // The icon is registered by id rather than set on the item directly, so the id here
            // must match the one used in AddCommandControl just above.
            m_commandController.LoadIcon(Resources.ICO_NEW_DOCUMENT, (int)NGUserCommand.NewMap);
            menu.DropDownItems.Add(menuItem);
            // The menu item has already been added to the menu, so the same variables can now be
            // reused for the toolbar twin.
            toolButton = new ToolStripButton();
            toolButton.Name = "newToolStripMenuItem_tool";
            toolButton.Text = "새로만들기";
            // Image display hides the text on the button. Text is still set because a
            // ToolStripButton uses it for its tooltip by default.
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.NewMap, new CommandBarControl((int)NGUserToolCommand.NewMap, toolButton, new NewMapLayerCommand()));
            m_commandController.LoadIcon(Resources.ICO_NEW_DOCUMENT, (int)NGUserToolCommand.NewMap);
            m_ToolStrip.Items.Add(toolButton);

            menuItem = new ToolStripMenuItem();
            menuItem.Name = "openToolStripMenuItem";
            menuItem.Text = "열기";
            // Null is passed as the command object. The CommandBarControl entry and its icon are
            // still registered, so the Paint handler can enable or disable the item like any
            // other.
            m_commandController.AddCommandControl((int)NGUserCommand.OpenMap, new CommandBarControl((int)NGUserCommand.OpenMap, menuItem, null));
            m_commandController.LoadIcon(Resources.ICO_OPEN_DOCUMENT, (int)NGUserCommand.OpenMap);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "openToolStripMenuItem_tool";
            toolButton.Text = "열기";
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.OpenMap, new CommandBarControl((int)NGUserToolCommand.OpenMap, toolButton, null));
            m_commandController.LoadIcon(Resources.ICO_OPEN_DOCUMENT, (int)NGUserToolCommand.OpenMap);
            m_ToolStrip.Items.Add(toolButton);


            menuItem = new ToolStripMenuItem();
            menuItem.Name = "saveToolStripMenuItem";
            menuItem.Text = "저장";
            m_commandController.AddCommandControl((int)NGUserCommand.SaveMap, new CommandBarControl((int)NGUserCommand.SaveMap, menuItem, null));
            m_commandController.LoadIcon(Resources.ICO_SAVE_DOCUMENT, (int)NGUserCommand.SaveMap);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "saveToolStripMenuItem_tool";
            toolButton.Text = "저장";
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.SaveMap, new CommandBarControl((int)NGUserToolCommand.SaveMap, toolButton, null));
            m_commandController.LoadIcon(Resources.ICO_SAVE_DOCUMENT, (int)NGUserToolCommand.SaveMap);
            m_ToolStrip.Items.Add(toolButton);
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "addLayerToolStripMenuItem";
            menuItem.Text = "데이터 추가";
            m_commandController.AddCommandControl((int)NGUserCommand.AddShape, new CommandBarControl((int)NGUserCommand.AddShape, menuItem, null));
            m_commandController.LoadIcon(Resources.ICO_ADD_LAYER, (int)NGUserCommand.AddShape);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "addLayerToolStripMenuItem_tool";
            toolButton.Text = "데이터 추가";
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.AddShape, new CommandBarControl((int)NGUserToolCommand.AddShape, toolButton, null));
            m_commandController.LoadIcon(Resources.ICO_ADD_LAYER, (int)NGUserToolCommand.AddShape);
            m_ToolStrip.Items.Add(toolButton);


            // This separator is added to both the file menu and the toolbar, keeping the two
            // layouts aligned up to this point.
            menu.DropDownItems.Add(new ToolStripSeparator());
            m_ToolStrip.Items.Add(new ToolStripSeparator());

            menuItem = new ToolStripMenuItem();
            menuItem.Name = "exitToolStripMenuItem";
            menuItem.Text = "종료";
            m_commandController.AddCommandControl((int)NGUserCommand.ExitApplication, new CommandBarControl((int)NGUserCommand.ExitApplication, menuItem, null));
            m_commandController.LoadIcon(Resources.ICO_EXIT, (int)NGUserCommand.ExitApplication);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "exitToolStripMenuItem_tool";
            toolButton.Text = "종료";
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.ExitApplication, new CommandBarControl((int)NGUserToolCommand.ExitApplication, toolButton, null));
            m_commandController.LoadIcon(Resources.ICO_EXIT, (int)NGUserToolCommand.ExitApplication);
            m_ToolStrip.Items.Add(toolButton);



            // The file menu ends with a separator after its last item. The toolbar gets one too,
            // between the file and view groups.
            menu.DropDownItems.Add(new ToolStripSeparator());
            m_ToolStrip.Items.Add(new ToolStripSeparator());



            // Reassigning menu starts the view menu. From here on, menuItem entries are added
            // under it.
            menu = new ToolStripMenuItem();
            menu.Name = "viewMenu";
            menu.Text = "보기";
            m_MenuStrip.Items.Add(menu);


            menuItem = new ToolStripMenuItem();
            menuItem.Name = "legendToolStripMenuItem";
            menuItem.Text = "레이어목록";
            // With CheckOnClick off, clicking never toggles Checked on its own, so any check mark
            // on this item must be set by code.
            menuItem.CheckOnClick = false;
            menuItem.Checked = false;

            m_commandController.AddCommandControl((int)NGUserCommand.Legend, new CommandBarControl((int)NGUserCommand.Legend, menuItem, null));
            m_commandController.LoadIcon(Resources.ICO_LEGEND, (int)NGUserCommand.Legend);

            menu.DropDownItems.Add(menuItem);

            toolButton = new ToolStripButton();
            toolButton.Name = "legendToolStripMenuItem_tool";
            toolButton.Text = "레이어목록";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.Legend, new CommandBarControl((int)NGUserToolCommand.Legend, toolButton, null));
            m_commandController.LoadIcon(Resources.ICO_LEGEND, (int)NGUserToolCommand.Legend);
            m_ToolStrip.Items.Add(toolButton);
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "attributeToolStripMenuItem";
            menuItem.Text = "속성 테이블";
            menuItem.CheckOnClick = false;
            menuItem.Checked = false;
            m_commandController.AddCommandControl((int)NGUserCommand.TableView, new CommandBarControl((int)NGUserCommand.TableView, menuItem, null));
            m_commandController.LoadIcon(Resources.ICO_DTABLE, (int)NGUserCommand.TableView);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "attributeToolStripMenuItem_tool";
            toolButton.Text = "속성 테이블";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.TableView, new CommandBarControl((int)NGUserToolCommand.TableView, toolButton, null));
            m_commandController.LoadIcon(Resources.ICO_DTABLE, (int)NGUserToolCommand.TableView);
            m_ToolStrip.Items.Add(toolButton);




            // Toolbar-only separator. The view menu has no trailing separator.
            m_ToolStrip.Items.Add(new ToolStripSeparator());


            // Map navigation menu. Its items are bound to map tools or commands instead of null.
            menu = new ToolStripMenuItem();
            menu.Name = "mapMenu";
            menu.Text = "지도";
            m_MenuStrip.Items.Add(menu);


            menuItem = new ToolStripMenuItem();
            menuItem.Name = "zoominToolStripMenuItem";
            menuItem.Text = "확대";
            menuItem.CheckOnClick = false;
            menuItem.Checked = false;
            // A ControlsZoomInTool is created for this menu entry. The toolbar entry below gets
            // another one, so the two registrations never share a tool object.
            m_commandController.AddCommandControl((int)NGUserCommand.ZoomInMap, new CommandBarControl((int)NGUserCommand.ZoomInMap, menuItem, new ControlsZoomInTool()));
            m_commandController.LoadIcon(Resources.ICO_ZOOM_IN, (int)NGUserCommand.ZoomInMap);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "zoominToolStripMenuItem_tool";
            toolButton.Text = "확대";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            // Second, independent zoom-in tool for the toolbar id.
            m_commandController.AddCommandControl((int)NGUserToolCommand.ZoomInMap, new CommandBarControl((int)NGUserToolCommand.ZoomInMap, toolButton, new ControlsZoomInTool()));
            m_commandController.LoadIcon(Resources.ICO_ZOOM_IN, (int)NGUserToolCommand.ZoomInMap);
            m_ToolStrip.Items.Add(toolButton);
            // CheckOnClick is not set here, but false is already the ToolStripMenuItem default, so
            // it acts like the items that set it.
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "zoomoutToolStripMenuItem";
            menuItem.Text = "축소";
            m_commandController.AddCommandControl((int)NGUserCommand.ZoomOutMap, new CommandBarControl((int)NGUserCommand.ZoomOutMap, menuItem, new ControlsZoomOutTool()));
            m_commandController.LoadIcon(Resources.ICO_ZOOM_OUT, (int)NGUserCommand.ZoomOutMap);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "zoomoutToolStripMenuItem_tool";
            toolButton.Text = "축소";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.ZoomOutMap, new CommandBarControl((int)NGUserToolCommand.ZoomOutMap, toolButton, new ControlsZoomOutTool()));
            m_commandController.LoadIcon(Resources.ICO_ZOOM_OUT, (int)NGUserToolCommand.ZoomOutMap);
            m_ToolStrip.Items.Add(toolButton);
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "panToolStripMenuItem";
            menuItem.Text = "이동";
            menuItem.CheckOnClick = false;
            menuItem.Checked = false;
            m_commandController.AddCommandControl((int)NGUserCommand.PanMap, new CommandBarControl((int)NGUserCommand.PanMap, menuItem, new ControlsPanTool()));
            m_commandController.LoadIcon(Resources.ICO_MOVE, (int)NGUserCommand.PanMap);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "panToolStripMenuItem_tool";
            toolButton.Text = "이동";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.PanMap, new CommandBarControl((int)NGUserToolCommand.PanMap, toolButton, new ControlsPanTool()));
            m_commandController.LoadIcon(Resources.ICO_MOVE, (int)NGUserToolCommand.PanMap);
            m_ToolStrip.Items.Add(toolButton);
            // Full extent uses a command object rather than a map tool, one instance per
            // registration as with the tools.
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "fullextentToolStripMenuItem";
            menuItem.Text = "전체보기";
            m_commandController.AddCommandControl((int)NGUserCommand.FullExtent, new CommandBarControl((int)NGUserCommand.FullExtent, menuItem, new FullExtentCommand()));
            m_commandController.LoadIcon(Resources.ICO_FULL_EXTENT, (int)NGUserCommand.FullExtent);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "fullextentToolStripMenuItem_tool";
            toolButton.Text = "전체보기";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.FullExtent, new CommandBarControl((int)NGUserToolCommand.FullExtent, toolButton, new FullExtentCommand()));
            m_commandController.LoadIcon(Resources.ICO_FULL_EXTENT, (int)NGUserToolCommand.FullExtent);
            m_ToolStrip.Items.Add(toolButton);
            // Separates the extent-history pair from the navigation tools in both the menu and the
            // toolbar.
            menu.DropDownItems.Add(new ToolStripSeparator());
            m_ToolStrip.Items.Add(new ToolStripSeparator());
            // Previous-extent and next-extent entries, each with its own ZoomToPreviousCommand or
            // ZoomToNextCommand per registration.
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "zoomprevToolStripMenuItem";
            menuItem.Text = "이전영역으로 이동";
            m_commandController.AddCommandControl((int)NGUserCommand.MovePrevViewPort, new CommandBarControl((int)NGUserCommand.MovePrevViewPort, menuItem, new ZoomToPreviousCommand()));
            m_commandController.LoadIcon(Resources.ICO_PREV_EXTENT, (int)NGUserCommand.MovePrevViewPort);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "zoomprevToolStripMenuItem_tool";
            toolButton.Text = "이전영역으로 이동";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.MovePrevViewPort, new CommandBarControl((int)NGUserToolCommand.MovePrevViewPort, toolButton, new ZoomToPreviousCommand()));
            m_commandController.LoadIcon(Resources.ICO_PREV_EXTENT, (int)NGUserToolCommand.MovePrevViewPort);
            m_ToolStrip.Items.Add(toolButton);
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "zoomnextpanToolStripMenuItem";
            menuItem.Text = "다음영역으로 이동";
            m_commandController.AddCommandControl((int)NGUserCommand.MoveNextViewPort, new CommandBarControl((int)NGUserCommand.MoveNextViewPort, menuItem, new ZoomToNextCommand()));
            m_commandController.LoadIcon(Resources.ICO_NEXT_EXTENT, (int)NGUserCommand.MoveNextViewPort);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "zoomnextpanToolStripMenuItem_tool";
            toolButton.Text = "다음영역으로 이동";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.MoveNextViewPort, new CommandBarControl((int)NGUserToolCommand.MoveNextViewPort, toolButton, new ZoomToNextCommand()));
            m_commandController.LoadIcon(Resources.ICO_NEXT_EXTENT, (int)NGUserToolCommand.MoveNextViewPort);
            m_ToolStrip.Items.Add(toolButton);
            // Toolbar-only separator. Nothing after the last map menu item marks the end of that
            // menu.
            m_ToolStrip.Items.Add(new ToolStripSeparator());


            // Selection menu. Its toolbar group starts with a layer combo box that has no menu
            // counterpart.
            menu = new ToolStripMenuItem();
            menu.Name = "selectMenu";
            menu.Text = "선택";
            m_MenuStrip.Items.Add(menu);



            // Drop-down list style lets the user only pick an existing entry, not type one. The
            // items are expected to be MapLayer objects, because the DropDown handler casts each
            // of them to MapLayer.
            ToolStripComboBox selectToolStripMenuItem = new ToolStripComboBox();
            selectToolStripMenuItem.Name = "selectListToolStripMenuItem_tool";
            selectToolStripMenuItem.DropDownStyle = ComboBoxStyle.DropDownList;
            // AutoSize is turned off first so the fixed width of 150 is kept and not recomputed
            // from the contents.
            selectToolStripMenuItem.AutoSize = false;
            selectToolStripMenuItem.Width = 150;


            // The visible box stays 150 wide. Only the list that opens is widened, in
            // cbobtnItem_DropDown.
            selectToolStripMenuItem.DropDown += this.cbobtnItem_DropDown;

            // Stored under the CkbSelectLayerItem key, the id that the Paint handler's switch
            // tests for this combo box. No icon is loaded because the item is a combo box.
            m_commandController.AddCommandControl((int)NGUserToolCommand.CkbSelectLayerItem, new CommandBarControl((int)NGUserCommand.SelectMap, selectToolStripMenuItem, null));
            m_ToolStrip.Items.Add(selectToolStripMenuItem);


            // Feature selection uses a ControlsSelectTool, again one per registration.
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "selectToolStripMenuItem";
            menuItem.Text = "객체선택";
            menuItem.CheckOnClick = false;
            menuItem.Checked = false;
            m_commandController.AddCommandControl((int)NGUserCommand.SelectMap, new CommandBarControl((int)NGUserCommand.SelectMap, menuItem, new ControlsSelectTool()));
            m_commandController.LoadIcon(Resources.ICO_SELECT_FEATURE, (int)NGUserCommand.SelectMap);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "selectToolStripMenuItem_tool";
            toolButton.Text = "객체선택";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.SelectMap, new CommandBarControl((int)NGUserToolCommand.SelectMap, toolButton, new ControlsSelectTool()));
            m_commandController.LoadIcon(Resources.ICO_SELECT_FEATURE, (int)NGUserToolCommand.SelectMap);
            m_ToolStrip.Items.Add(toolButton);
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "clearToolStripMenuItem";
            menuItem.Text = "선택객체해제";
            m_commandController.AddCommandControl((int)NGUserCommand.ClearSelectMap, new CommandBarControl((int)NGUserCommand.ClearSelectMap, menuItem, new ClearSelectionCommand()));
            m_commandController.LoadIcon(Resources.ICO_CLEAR_FEATURE, (int)NGUserCommand.ClearSelectMap);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "clearToolStripMenuItem_tool";
            toolButton.Text = "선택객체해제";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.ClearSelectMap, new CommandBarControl((int)NGUserToolCommand.ClearSelectMap, toolButton, new ClearSelectionCommand()));
            m_commandController.LoadIcon(Resources.ICO_CLEAR_FEATURE, (int)NGUserToolCommand.ClearSelectMap);
            m_ToolStrip.Items.Add(toolButton);
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "zoomselectedToolStripMenuItem";
            menuItem.Text = "선택객체로 확대";
            m_commandController.AddCommandControl((int)NGUserCommand.ZoomToSelectFeatures, new CommandBarControl((int)NGUserCommand.ZoomToSelectFeatures, menuItem, new ZoomToSelectedFeaturesCommand()));
            // IMG_ resources are registered through LoadBitmap and ICO_ resources through
            // LoadIcon. Both are keyed by the same id as the control.
            m_commandController.LoadBitmap(Resources.IMG_ZOOM_SELECTION, (int)NGUserCommand.ZoomToSelectFeatures);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "zoomselectedToolStripMenuItem_tool";
            toolButton.Text = "선택객체로 확대";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.ZoomToSelectFeatures, new CommandBarControl((int)NGUserToolCommand.ZoomToSelectFeatures, toolButton, new ZoomToSelectedFeaturesCommand()));
            m_commandController.LoadBitmap(Resources.IMG_ZOOM_SELECTION, (int)NGUserToolCommand.ZoomToSelectFeatures);
            m_ToolStrip.Items.Add(toolButton);
            m_ToolStrip.Items.Add(new ToolStripSeparator());



            // The select-symbol entry is still under the selection menu, which only changes
            // further down.
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "selectedPropertyToolStripMenuItem";
            menuItem.Text = "선택도형 심볼설정";
            m_commandController.AddCommandControl((int)NGUserCommand.SetSelectSymbol, new CommandBarControl((int)NGUserCommand.SetSelectSymbol, menuItem, null));
            m_commandController.LoadBitmap(Resources.IMG_SEL_COLOR, (int)NGUserCommand.SetSelectSymbol);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "selectedPropertyToolStripMenuItem_tool";
            toolButton.Text = "선택도형 심볼설정";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.SetSelectSymbol, new CommandBarControl((int)NGUserToolCommand.SetSelectSymbol, toolButton, null));
            m_commandController.LoadBitmap(Resources.IMG_SEL_COLOR, (int)NGUserToolCommand.SetSelectSymbol);
            m_ToolStrip.Items.Add(toolButton);

            // Closes the selection group in both strips. The selection menu therefore ends with a
            // separator.
            menu.DropDownItems.Add(new ToolStripSeparator());
            m_ToolStrip.Items.Add(new ToolStripSeparator());

            // Tools menu: tool reset, feature identify, and length and area measurement, each
            // bound to its own map tool instance.
            menu = new ToolStripMenuItem();
            menu.Name = "toolMenu";
            menu.Text = "도구";
            m_MenuStrip.Items.Add(menu);


            // ControlsInitializeTool is bound like the other tools, one instance per registration.
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "initToolStripMenuItem";
            menuItem.Text = "도구초기화";
            menuItem.CheckOnClick = false;
            menuItem.Checked = false;
            m_commandController.AddCommandControl((int)NGUserCommand.Initialize, new CommandBarControl((int)NGUserCommand.Initialize, menuItem, new ControlsInitializeTool()));
            m_commandController.LoadIcon(Resources.ICO_CURSOR, (int)NGUserCommand.Initialize);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "initToolStripMenuItem_tool";
            toolButton.Text = "도구초기화";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.Initialize, new CommandBarControl((int)NGUserToolCommand.Initialize, toolButton, new ControlsInitializeTool()));
            m_commandController.LoadIcon(Resources.ICO_CURSOR, (int)NGUserToolCommand.Initialize);
            m_ToolStrip.Items.Add(toolButton);
            // Identify tool, registered with a separate instance for the menu and for the toolbar.
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "infoToolStripMenuItem";
            menuItem.Text = "정보간략조회";
            menuItem.CheckOnClick = false;
            menuItem.Checked = false;
            m_commandController.AddCommandControl((int)NGUserCommand.FeatureInfo, new CommandBarControl((int)NGUserCommand.FeatureInfo, menuItem, new ControlsIdentifyWindowTool()));
            m_commandController.LoadIcon(Resources.ICO_INFORMATION, (int)NGUserCommand.FeatureInfo);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "infoToolStripMenuItem_tool";
            toolButton.Text = "정보간략조회";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.FeatureInfo, new CommandBarControl((int)NGUserToolCommand.FeatureInfo, toolButton, new ControlsIdentifyWindowTool()));
            m_commandController.LoadIcon(Resources.ICO_INFORMATION, (int)NGUserToolCommand.FeatureInfo);
            m_ToolStrip.Items.Add(toolButton);
            // Length measurement, and area measurement below, follow the same paired pattern with
            // ICO_ icons.
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "distmeaToolStripMenuItem";
            menuItem.Text = "길이측정";
            menuItem.CheckOnClick = false;
            menuItem.Checked = false;
            m_commandController.AddCommandControl((int)NGUserCommand.DistMeasure, new CommandBarControl((int)NGUserCommand.DistMeasure, menuItem, new ControlsLineMeasureTool()));
            m_commandController.LoadIcon(Resources.ICO_DIST_MEASURE, (int)NGUserCommand.DistMeasure);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "distmeaToolStripMenuItem_tool";
            toolButton.Text = "길이측정";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.DistMeasure, new CommandBarControl((int)NGUserToolCommand.DistMeasure, toolButton, new ControlsLineMeasureTool()));
            m_commandController.LoadIcon(Resources.ICO_DIST_MEASURE, (int)NGUserToolCommand.DistMeasure);
            m_ToolStrip.Items.Add(toolButton);
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "areameaToolStripMenuItem";
            menuItem.Text = "면적측정";
            menuItem.CheckOnClick = false;
            menuItem.Checked = false;
            m_commandController.AddCommandControl((int)NGUserCommand.AreaMeasure, new CommandBarControl((int)NGUserCommand.AreaMeasure, menuItem, new ControlsAreaMeasureTool()));
            m_commandController.LoadIcon(Resources.ICO_MEASURE, (int)NGUserCommand.AreaMeasure);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "areameaToolStripMenuItem_tool";
            toolButton.Text = "면적측정";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.AreaMeasure, new CommandBarControl((int)NGUserToolCommand.AreaMeasure, toolButton, new ControlsAreaMeasureTool()));
            m_commandController.LoadIcon(Resources.ICO_MEASURE, (int)NGUserToolCommand.AreaMeasure);
            m_ToolStrip.Items.Add(toolButton);
            // Closes the tools group on the toolbar only.
            m_ToolStrip.Items.Add(new ToolStripSeparator());

            // Format conversion menu. All three entries pass null as the command object, and their
            // enable state is driven by the Paint handler.
            menu = new ToolStripMenuItem();
            menu.Name = "formatMenu";
            menu.Text = "포맷변환";
            m_MenuStrip.Items.Add(menu);



            // The menu text and the toolbar text are the same visible label, and the button shows
            // only its bitmap.
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "sHPNGIToolStripMenuItem";
            menuItem.Text = "SHP -> NGI";
            m_commandController.AddCommandControl((int)NGUserCommand.ExportNGI, new CommandBarControl((int)NGUserCommand.ExportNGI, menuItem, null));
            m_commandController.LoadBitmap(Resources.IMG_EXP_NGI, (int)NGUserCommand.ExportNGI);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "sHPNGIToolStripMenuItem_tool";
            toolButton.Text = "SHP -> NGI";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.ExportNGI, new CommandBarControl((int)NGUserToolCommand.ExportNGI, toolButton, null));
            m_commandController.LoadBitmap(Resources.IMG_EXP_NGI, (int)NGUserToolCommand.ExportNGI);
            m_ToolStrip.Items.Add(toolButton);
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "sHPGMLToolStripMenuItem";
            menuItem.Text = "SHP -> GML";
            m_commandController.AddCommandControl((int)NGUserCommand.ExportGML, new CommandBarControl((int)NGUserCommand.ExportGML, menuItem, null));
            m_commandController.LoadBitmap(Resources.IMG_EXP_GML, (int)NGUserCommand.ExportGML);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "sHPGMLToolStripMenuItem_tool";
            toolButton.Text = "SHP -> GML";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.ExportGML, new CommandBarControl((int)NGUserToolCommand.ExportGML, toolButton, null));
            m_commandController.LoadBitmap(Resources.IMG_EXP_GML, (int)NGUserToolCommand.ExportGML);
            m_ToolStrip.Items.Add(toolButton);
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "sHPKMLToolStripMenuItem";
            menuItem.Text = "SHP -> KML";
            m_commandController.AddCommandControl((int)NGUserCommand.ExportKML, new CommandBarControl((int)NGUserCommand.ExportKML, menuItem, null));
            m_commandController.LoadBitmap(Resources.IMG_EXP_KML, (int)NGUserCommand.ExportKML);
            menu.DropDownItems.Add(menuItem);
            toolButton = new ToolStripButton();
            toolButton.Name = "sHPKMLToolStripMenuItem_tool";
            toolButton.Text = "SHP -> KML";
            toolButton.CheckOnClick = false;
            toolButton.Checked = false;
            toolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            m_commandController.AddCommandControl((int)NGUserToolCommand.ExportKML, new CommandBarControl((int)NGUserToolCommand.ExportKML, toolButton, null));
            m_commandController.LoadBitmap(Resources.IMG_EXP_KML, (int)NGUserToolCommand.ExportKML);
            m_ToolStrip.Items.Add(toolButton);
            // Last toolbar separator. The help entries that follow have no toolbar buttons.
            m_ToolStrip.Items.Add(new ToolStripSeparator());

            // Help menu with menu-only entries, so only NGUserCommand ids are registered from here
            // on.
            menu = new ToolStripMenuItem();
            menu.Name = "helpMenu";
            menu.Text = "도움말";
            m_MenuStrip.Items.Add(menu);


            menuItem = new ToolStripMenuItem();
            menuItem.Name = "helpToolStripMenuItem";
            menuItem.Text = "도움말 보기";
            m_commandController.AddCommandControl((int)NGUserCommand.Help, new CommandBarControl((int)NGUserCommand.Help, menuItem, null));
            m_commandController.LoadIcon(Resources.ICO_HELP, (int)NGUserCommand.Help);
            menu.DropDownItems.Add(menuItem);
            // No icon is loaded for this entry, unlike every other registered item.
            menuItem = new ToolStripMenuItem();
            menuItem.Name = "appInfoToolStripMenuItem";
            menuItem.Text = "연속수치지형도 Shape 뷰어 정보";
            m_commandController.AddCommandControl((int)NGUserCommand.AboutMe, new CommandBarControl((int)NGUserCommand.AboutMe, menuItem, null));
            menu.DropDownItems.Add(menuItem);
        }

        /// <summary>
        /// Runs each time the layer combo box opens. It widens the list so the longest layer alias
        /// fits, and never narrows it.
        /// </summary>
        private void cbobtnItem_DropDown(object sender, EventArgs e)
        {
            try
            {
                // The handler is attached only to the layer combo box, so the sender is that
                // ToolStripComboBox.
                ToolStripComboBox comboBox = (ToolStripComboBox)sender;
                // Starting from the current DropDownWidth means a width grown on an earlier
                // opening is kept.
                int width = comboBox.DropDownWidth;
                // The Graphics holds a GDI handle, so it is disposed on every open.
                using (Graphics g = comboBox.ComboBox.CreateGraphics())
                {
                    Font font = comboBox.Font;
                    // The vertical scrollbar's width is added only when the list has more items
                    // than MaxDropDownItems and will scroll. For example, 10 items with a limit of
                    // 8 add the system scrollbar width, while 8 items add 0.
                    int scrollWidth = (comboBox.Items.Count > comboBox.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;
                    int newWidth;
                    string s = string.Empty;

                    // The loop variable's explicit type casts every item to MapLayer. An item of
                    // any other type throws InvalidCastException, which the catch below logs.
                    foreach (MapLayer layer in comboBox.Items)
                    {
                        s = layer.LayerAliasName;
                        // MeasureString returns a float, and the cast truncates it. For example, a
                        // current width of 150, an alias measuring 180.6 and a scrollbar of 17
                        // give 180 + 17 = 197, which replaces 150.
                        newWidth = (int)g.MeasureString(s, font).Width + scrollWidth;
                        if (width < newWidth)
                        {
                            width = newWidth;
                        }
                    }
                }
                // Assigned only after the loop finishes. If any measurement or cast throws, the
                // drop-down keeps its previous width.
                comboBox.DropDownWidth = width;

            }
            catch (Exception ex)
            {
                // Errors are only logged, so opening the list never raises an exception to the
                // user. The method name of the throwing site is the log message.
                AxCommandBarsHandler.log.Error(ex.TargetSite.Name, ex);

            }
        }

        /// <summary>
        /// The id is ignored, so every executed command has the same effect.
        /// </summary>
        private void OnCommandExecuteEvent(int id)
        {
            try
            {
                // Logged and swallowed, so a failure here does not surface from the command
                // execution.
                ActivateMouseWheel();
            }
            catch (Exception ex)
            {
                AxCommandBarsHandler.log.Error(ex.TargetSite.Name, ex);
            }
        }

        /// <summary>
        /// Walks the map's function list and calls Activate on each MapFunctionUserZoomWheel,
        /// whether or not it is already active.
        /// </summary>
        private void ActivateMouseWheel()
        {
            m_uxMapControl.MapFunctions.ForEach(delegate(IMapFunction x)
            {
                // The as-check also matches subclasses of MapFunctionUserZoomWheel. Functions of
                // other types are left as they are.
                if ((x as MapFunctionUserZoomWheel) != null)
                {
                    x.Activate();
                }
            });
        }
        /// <summary>
        /// Recomputes the enabled state of registered items on every repaint. Only the ids listed
        /// in the switch are changed, and each group follows its own rule.
        /// </summary>
        private void m_uxMapControl_Paint(object sender, PaintEventArgs e)
        {
            // Only entries that the controller returns from GetNullCommandBarControlMap are
            // visited. Controls missing from that map keep whatever state they had.
            foreach (KeyValuePair<int, CommandBarControl> KeyVal in m_commandController.GetNullCommandBarControlMap())
            {



                // Ids from NGUserCommand and NGUserToolCommand share one switch, so no two case
                // labels may have the same numeric value; duplicates will not compile.
                int commandIndex = KeyVal.Key;
                switch (commandIndex)
                {

                    // Table view and the three exports need at least one layer and an idle map.
                    // With 0 layers they are disabled even while the map is idle.
                    case (int)NGUserCommand.TableView:
                    case (int)NGUserCommand.ExportNGI:
                    case (int)NGUserCommand.ExportKML:
                    case (int)NGUserCommand.ExportGML:
                    case (int)NGUserToolCommand.TableView:
                    case (int)NGUserToolCommand.ExportNGI:
                    case (int)NGUserToolCommand.ExportKML:
                    case (int)NGUserToolCommand.ExportGML:
                        // Both conditions must hold. For example, 3 layers with IsBusy true gives
                        // false, and 3 layers with IsBusy false gives true.
                        KeyVal.Value.EnabedToolItem = m_uxMapControl.Layers.Count > 0 && !m_uxMapControl.IsBusy;
                        break;
                    // New, exit, save, add data and layer list depend only on the map's busy flag,
                    // so they stay enabled on an empty map.
                    case (int)NGUserCommand.NewMap:
                    case (int)NGUserCommand.ExitApplication:

                    case (int)NGUserCommand.SaveMap:

                    case (int)NGUserCommand.AddShape:
                    case (int)NGUserCommand.Legend:

                    case (int)NGUserToolCommand.NewMap:
                    case (int)NGUserToolCommand.ExitApplication:
                    case (int)NGUserToolCommand.SaveMap:

                    case (int)NGUserToolCommand.AddShape:
                    case (int)NGUserToolCommand.Legend:
                        KeyVal.Value.EnabedToolItem = !m_uxMapControl.IsBusy;
                        break;

                    // Open is tied to the controller's busy flag rather than the map's, so it can
                    // stay enabled while the map itself is busy.
                    case (int)NGUserCommand.OpenMap:
                    case (int)NGUserToolCommand.OpenMap:
                        KeyVal.Value.EnabedToolItem = !m_commandController.IsBusy;
                        break;
                    // Select-symbol and the layer combo box use the same rule as table view: at
                    // least one layer and an idle map.
                    case (int)NGUserCommand.SetSelectSymbol:
                    case (int)NGUserToolCommand.SetSelectSymbol:
                    case (int)NGUserToolCommand.CkbSelectLayerItem:
                        KeyVal.Value.EnabedToolItem = m_uxMapControl.Layers.Count > 0 && !m_uxMapControl.IsBusy;
                        break;

                    // Navigation, selection, measurement, help and about entries are not touched
                    // here, so their enabled state comes only from elsewhere.
                    default:
                        break;
                }
            }
        }

        void Layers_ItemChanged(object sender, System.EventArgs e)
        {
        }

        void m_uxMapControl_Invalidated(object sender, InvalidateEventArgs e)
        {
        }
    }
}
