/*
 * Binds one ToolStrip item to an id and an optional ICommand. For menu items and buttons it
 * listens to Click and CheckStateChanged: a click on a tool command checks both the tool and the
 * item, then forwards id and command through OnToolItemClickEvent, and later changes to the item's
 * check state are copied back into the tool. Enabled state flows the other way, from command to
 * item, when RefreshEnabled is called. Combo boxes only forward clicks.
 */
using System;
using System.Windows.Forms;
using ZALRATIA.Core.XBar.Command;
using DotSpatial.Controls;

namespace ZALRATIA.Core.XBar.CommandBars
{
    /// <summary>
    /// CommandControl 类，解决菜单和Command对应关系
    /// </summary>
    public class CommandBarControl : ICommandBarControl
    {
        /// <summary>
        /// control id
        /// </summary>
        private int _id;
        /// <summary>
        /// control item
        /// </summary>
        private ToolStripItem _item;
        /// <summary>
        /// Command command对象
        /// </summary>
        private ICommand _command;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">工具栏按钮对应的id</param>
        /// <param name="item">ToolStripItem工具栏control item</param>
        /// <param name="command">command对象</param>
        public CommandBarControl(int id, ToolStripItem item, ICommand command)
        {
            // This overload wires no events, so clicks never reach OnToolItemClickEvent. Overload
            // resolution uses the static type, so a button or menu item passed as a plain
            // ToolStripItem lands here.
            _id = id;
            _item = item;
            _command = command;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">工具栏按钮对应的id</param>
        /// <param name="item">ToolStripMenuItem工具栏control item</param>
        /// <param name="command">command对象</param>
        public CommandBarControl(int id, ToolStripMenuItem item, ICommand command)
        {
            _id = id;
            _item = item;
            _command = command;
            // Click runs item_Click, and CheckStateChanged keeps the tool's IsChecked equal to the
            // menu item's Checked.
            item.Click += new EventHandler(item_Click);
            item.CheckStateChanged += new EventHandler(item_CheckStateChanged);
        } 
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">工具栏按钮对应的id</param>
        /// <param name="item">ToolStripButton工具栏control item</param>
        /// <param name="command">command对象</param>
        public CommandBarControl(int id, ToolStripButton item, ICommand command)
        {
            _id = id;
            _item = item;
            _command = command;
            item.Click += new EventHandler(item_Click);
            item.CheckStateChanged += new EventHandler(item_CheckStateChanged);
        }

        public CommandBarControl(int id, ToolStripComboBox item, ICommand command)
        {
            _id = id;
            _item = item;
            _command = command;
            // A combo box has no check state, so only Click is forwarded.
            item.Click += new EventHandler(item_Click);
        }

        public int GetId
        {
            get { return _id; }
        }
        /// <summary>
        /// 获取ToolStripItem对象
        /// </summary>
        /// <returns></returns>
        public ToolStripItem GetToolStripItem()
        {
            // Returned whatever its concrete type; the typed getters below return null when the
            // item is of another kind.
            return _item;
        }
        /// <summary>
        /// 获取ToolStripMenuItem对象
        /// </summary>
        /// <returns></returns>
        public ToolStripMenuItem GetToolStripMenuItem()
        {
            if (_item is ToolStripMenuItem)
                return (ToolStripMenuItem)_item;
            else
                return null;
        }
        /// <summary>
        /// 获取ToolStripButton对象
        /// </summary>
        /// <returns></returns>
        public ToolStripButton GetToolStripButton()
        {
            if (_item is ToolStripButton)
                return (ToolStripButton)_item;
            else
                return null;
        }
        /// <summary>
        /// 获取ToolStripComboBox
        /// </summary>
        /// <returns></returns>
        public ToolStripComboBox GetToolStripComboBox()
        {
            if (_item is ToolStripComboBox)
                return (ToolStripComboBox)_item;
            else
                return null;
        }
        /// <summary>
        /// 设置是否可用
        /// </summary>
        public bool EnabedToolItem
        {
            set 
            { 
                // The item is updated even with no command; RefreshEnabled later overwrites it
                // only when a command is set.
                _item.Enabled = value;
                if(_command!=null)
                   _command.Enabled = value; 
            }
        }
        /// <summary>
        /// 获取CommandControl的name
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            return _item.Name; 
        }
        /// <summary>
        /// 获取CommandControl的text
        /// </summary>
        /// <returns></returns>
        public string GetText()
        {
            return _item.Text;
        }
        /// <summary>
        /// 获取CommandControl是否选中
        /// </summary>
        public bool IsChecked 
        {
            get
            {
                // Reads the tool's flag, not the item's; a plain command reports false.
                if (_command is ITool)
                {
                    return ((ITool)_command).IsChecked;
                }
                return false; 
            }
            set
            {
                // Setting Checked on a button or menu item raises CheckStateChanged when the value
                // changes, which, for items built with the typed constructors, also copies it into
                // the tool's IsChecked. Other item kinds ignore the value.
                if (_item is ToolStripButton)
                {
                    ToolStripButton tool = (ToolStripButton)_item;
                    tool.Checked = value;
                }
                else if (_item is ToolStripMenuItem)
                {
                    ToolStripMenuItem menu = (ToolStripMenuItem)_item;
                    menu.Checked = value;
                }
            }
        }
        /// <summary>
        /// CommandBarControl是否可用
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _command.Enabled;
            }
        }
        /// <summary>
        /// 获取Command对象
        /// </summary>
        public ICommand GetCommand
        {
            get
            {
                return _command;
            }
        }
        /// <summary>
        /// 获取ITool对象
        /// </summary>
        public ITool GetTool { get { return _command is ITool ? (ITool)_command : null; } }

        #region 自定义事件

        /// <summary>
        /// 自定义控件的click事件
        /// </summary>
        public event ZALRATIA.Core.XBar.CommandBars.ToolItemClickEventHandler OnToolItemClickEvent;
        #endregion 自定义Click事件
        
        /// <summary>
        /// 对应MenuStrip的item click事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void item_Click(object sender, EventArgs e)
        {
            // Only tool commands get checked on click; a plain command just forwards the click.
            if (_command is ITool)
            {
                 ((ITool)_command).IsChecked = true;
                // The handler is attached to _item itself, so sender is _item and the cast
                // matches.
                if(sender is ToolStripButton)
                {
                    ToolStripButton tool = (ToolStripButton)_item;
                    // This raises CheckStateChanged, which sets IsChecked to true again, so tool
                    // and item agree.
                    tool.Checked = true;
                }
                else if (sender is ToolStripMenuItem)
                {
                    ToolStripMenuItem menu = (ToolStripMenuItem)_item;
                    menu.Checked = true;
                }
            }
            if (OnToolItemClickEvent != null)
            {
                // CommandController subscribes here in AddCommandControl; with no subscriber the
                // click only changes checked states.
                OnToolItemClickEvent(_id, _command);
            }
        }
        /// <summary>
        /// 中转click事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void item_CheckStateChanged(object sender, EventArgs e)
        {
            // Mirrors the item's new state into the tool, so when UpdateToolCheckedState unchecks
            // another entry, its tool is released too.
            if (_command is ITool)
            {
                if (sender is ToolStripButton)
                {
                    ToolStripButton tool = (ToolStripButton)_item;
                    ((ITool)_command).IsChecked = tool.Checked;
                }
                else if (sender is ToolStripMenuItem)
                {
                    ToolStripMenuItem menu = (ToolStripMenuItem)_item;
                    ((ITool)_command).IsChecked = menu.Checked;
                }
            }
        }

        /// <summary>
        /// 刷新显示状态
        /// </summary>
        public void RefreshEnabled()
        {
            // With no command, the item's enabled state is left as it is.
            if (_command != null)
            {
               if(_item is ToolStripButton)
               {
                   ToolStripButton tool = (ToolStripButton)_item;
                   tool.Enabled = _command.Enabled;
               }
               // A button fails this test and the menu test below, so each item kind is set
               // exactly once.
               if (_item is ToolStripComboBox)
               {
                   ToolStripComboBox tool = (ToolStripComboBox)_item;
                   tool.Enabled = _command.Enabled;
               }
               else if (_item is ToolStripMenuItem)
               {
                   ToolStripMenuItem menu = (ToolStripMenuItem)_item;
                   menu.Enabled = _command.Enabled;
               }
            }
        }
    }
}
