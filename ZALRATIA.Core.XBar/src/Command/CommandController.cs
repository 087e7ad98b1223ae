/*
 * Keeps an id-keyed registry of CommandBarControl entries and runs their commands against a hook
 * object, usually a DotSpatial map. AddCommandControl calls OnCreate with the hook, stores the
 * entry and subscribes to its click event. A click then comes back through OnToolItemClickEvent,
 * which executes the command, re-syncs checked and enabled states across the registry and raises
 * OnCommandExecuteEvent. Each repaint of a Map hook also refreshes every entry's enabled state.
 * The LoadIcon and LoadBitmap overloads set images on registered items by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ZALRATIA.Core.XBar.CommandBars;
using ZALRATIA.Core.XBar.Control;
using System.Windows.Forms;
using DotSpatial.Controls;


namespace ZALRATIA.Core.XBar.Command
{
    public class CommandController : ICommandController
    {
        /// <summary>
        /// 存储Tool对象信息
        /// </summary>
        private IDictionary<int, CommandBarControl> m_commandbarControlMap;

        /// <summary>
        /// Passed to every command's OnCreate and tested with "is IMap" before a tool runs; the
        /// parameterless constructor leaves it null, so tools never execute and IsBusy stays false.
        /// </summary>
        private Object m_hook;

        public CommandController() : this(null) { }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="hook">地图对象Map</param>
        public CommandController(Object hook)
        {
            m_commandbarControlMap = new Dictionary<int, CommandBarControl>();
            m_hook = hook;
            // Only a concrete Map gets the repaint hook; another IMap implementation still lets
            // tools run but gets no refresh on paint.
            if (m_hook is Map)
            {
                ((Map)m_hook).Paint += new PaintEventHandler(CommandController_Paint);
            }
        }

        private void CommandController_Paint(object sender, PaintEventArgs e)
        {
            // Id 0 usually matches no entry, so this only re-applies each command's Enabled to its
            // item; if an entry is registered under 0, its checked pairing is applied as well.
            UpdateToolCheckedState(0);
        }
        /// <summary>
        /// 提供对map CommandControl的访问
        /// </summary>
        /// <returns></returns>
        public IDictionary<int, CommandBarControl> GetCommandBarControlMap()
        {
            // The live dictionary is returned, so entries a caller adds to it skip OnCreate and
            // click wiring.
            return m_commandbarControlMap;
        }
        public IDictionary<int, CommandBarControl> GetNullCommandBarControlMap()
        {
            // Builds a new dictionary of the entries that have no command; changing it leaves the
            // registry untouched.
            return m_commandbarControlMap.Where(x => x.Value.GetCommand == null).ToDictionary(p => p.Key, p => p.Value);
        }
        /// <summary>
        /// 增加Command控件CommandBarControl
        /// </summary>
        /// <param name="id">Tool对象ID号</param>
        /// <param name="cmdcontrol">CommandBarControl</param>
        public void AddCommandControl(int id, CommandBarControl cmdcontrol)
        {
            if (cmdcontrol != null)
            {
                if (cmdcontrol.GetCommand != null)
                {
                    // OnCreate runs before the entry is stored, so a duplicate id, which makes
                    // Dictionary.Add throw, still has its command created once more.
                    cmdcontrol.GetCommand.OnCreate(m_hook);
                }
                m_commandbarControlMap.Add(id, cmdcontrol);
                // The handler is attached only after Add succeeds; clicks on the item then arrive
                // at OnToolItemClickEvent with this entry's id.
                cmdcontrol.OnToolItemClickEvent += new ToolItemClickEventHandler(OnToolItemClickEvent);
            }
        }
        /// <summary>
        /// 当选中CommandBarControl的事件
        /// </summary>
        public virtual void OnToolItemClickEvent(int id, ICommand command)
        {
            ExecuteCommand(id, command);
            // Raised even when the command is null or disabled and nothing ran.
            if (OnCommandExecuteEvent != null)
            {
                OnCommandExecuteEvent(id);
            }
        }
        /// <summary>
        /// 根据Tool的ID获取CommandBarControl
        /// </summary>
        /// <param name="id">ToolID号</param>
        /// <returns></returns>
        public CommandBarControl GetCommandControl(int id)
        {
            CommandBarControl cmdControl = null;
            // TryGetValue leaves null for an unknown id.
            m_commandbarControlMap.TryGetValue(id, out cmdControl);
            return cmdControl;
        }

        /// <summary>
        /// 执行Command
        /// </summary>
        /// <param name="id">Tool对象ID号</param>
        /// <returns></returns>
        public ICommand ExecuteCommand(int id)
        {
            CommandBarControl cmdControl = GetCommandControl(id);
            // An unknown id gives no control and so no command: null is returned.
            ICommand cmd = cmdControl != null ? cmdControl.GetCommand : null;
            if (cmd != null)
            {
                if (cmd.Enabled)
                {
                    ITool tool = cmd as ITool;
                    if (tool != null)
                    {
                        // A tool runs only when the hook is an IMap; with any other hook it is
                        // skipped, but the state refresh below still happens.
                        if (m_hook is IMap)
                        {
                            tool.Execute();
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        cmd.Execute();
                    }

                    // Reached for any enabled command, tool or not; a disabled or null command
                    // leaves checked and enabled states as they are.
                    UpdateToolCheckedState(id);
                }
            }
            return cmd;
           
        }
        /// <summary>
        /// 执行Command
        /// </summary>
        /// <param name="id">Tool对象ID号</param>
        /// <returns></returns>
        public ICommand ExecuteCommand(int id,ICommand command)
        {
            // Same steps as ExecuteCommand(int), but the command is given directly, so it need not
            // be the one registered under id; id only drives the checked-state update.
            if (command != null)
            {
                if (command.Enabled)
                {
                    ITool tool = command as ITool;
                    if (tool != null)
                    {
                        if (m_hook is IMap)
                        {
                            tool.Execute();
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        command.Execute();
                    }

                    UpdateToolCheckedState(id);
                }
            }
            return command;

        }
        /// <summary>
        /// 更新工具的选中状态
        /// </summary>
        /// <param name="id">选中Tool对象的ID号</param>
        public void UpdateToolCheckedState(int id)
        {
            // Pairing happens only when id names a registered entry whose command is an ITool; the
            // enabled refresh at the end runs for any id.
            CommandBarControl  barControl = GetCommandControl(id);
            if (barControl != null)
            {
                if (barControl.GetTool != null)
                {
                    if (barControl.GetCommand != null)
                    {
                        foreach (var t in m_commandbarControlMap)
                        {
                            if (t.Value.GetTool != null)
                            {
                                // The entry for id itself is skipped, so its checked state stays
                                // as item_Click set it.
                                if (!t.Key.Equals(id))
                                {
                                    if (barControl.GetToolStripButton() != null)
                                    {
                                        // For a button the paired menu id is id divided by
                                        // CONST_BUTTONID_INCREASE with integer division: button
                                        // 30000 checks entry 3 and unchecks every other tool
                                        // entry, and button 30005 also pairs with 3.
                                        t.Value.IsChecked = t.Key.Equals(id / XControlID.CONST_BUTTONID_INCREASE) ? true : false;
                                    }
                                    else if (barControl.GetToolStripMenuItem() != null)
                                    {
                                        // For a menu item the pair is id times the constant: menu
                                        // 3 checks entry 30000 and unchecks the other tools. Ids
                                        // above 214748 overflow int here and wrap without error in
                                        // the default unchecked context.
                                        t.Value.IsChecked = t.Key.Equals(id * XControlID.CONST_BUTTONID_INCREASE) ? true : false;
                                    }
                                }
                            }

                        }
                    }
                }
            }
            // Runs for every id, known or not, copying each command's Enabled onto its item.
            foreach (var t in m_commandbarControlMap)
            {
                t.Value.RefreshEnabled();
            }
        }


        
        /// <summary>
        /// Map是否Busy
        /// </summary>
        public bool IsBusy
        {
            get 
            {
                // With any hook that is not an IMap, including null, the result is false even when
                // IsCommandBusy is set.
                if (m_hook is IMap)
                {
                    return ((IMap)m_hook).IsBusy || this.IsCommandBusy;
                }
                return false;
            }
        }

        bool b_IsCommandBusy = false;

        public bool IsCommandBusy { get { return b_IsCommandBusy; } set { b_IsCommandBusy = value; } }

        public event ZALRATIA.Core.XBar.Command.CommandClickEventHandler OnCommandExecuteEvent;



        #region ICommandController 成员


        /// <summary>
        /// 加载ico图标
        /// </summary>
        /// <param name="path">ico图片路径</param>
        /// <param name="id">工具ID号</param>
        public void LoadIcon(string path, int id)
        {
            CommandBarControl barControl = GetCommandControl(id);
            if (barControl != null)
            {
                if (barControl.GetToolStripItem() != null)
                {
                    // Image.FromFile throws for a missing or unreadable file; the item gets a copy,
                    // so the file is closed at once.
                    using (Image image = Image.FromFile(path)) barControl.GetToolStripItem().Image = new Bitmap(image);
                }
            }
        }
        /// <summary>
        /// 加载bmp位图
        /// </summary>
        /// <param name="path">bmp图片路径</param>
        /// <param name="id">工具ID号</param>
        public void LoadBitmap(string path, int id)
        {
            // Accepts any format Image.FromFile reads; an unknown id does nothing.
            CommandBarControl barControl = GetCommandControl(id);
            if (barControl != null)
            {
                if (barControl.GetToolStripItem() != null)
                {
                    using (Image image = Image.FromFile(path)) barControl.GetToolStripItem().Image = new Bitmap(image);
                }
            }
        }
        /// <summary>
        /// 加载ico图标
        /// </summary>
        /// <param name="icon">ico图片</param>
        /// <param name="id">工具ID号</param>
        public void LoadIcon(Icon icon, int id)
        {
            CommandBarControl barControl = GetCommandControl(id);
            if (barControl != null)
            {
                if (barControl.GetToolStripItem() != null)
                {
                    // ToBitmap gives the item its own bitmap, so the icon can be disposed
                    // afterwards.
                    barControl.GetToolStripItem().Image = icon.ToBitmap();
                }
            }
        }
        /// <summary>
        /// 加载bmp位图
        /// </summary>
        /// <param name="bitmap">bmp图片</param>
        /// <param name="id">工具ID号</param>
        public void LoadBitmap(Bitmap bitmap, int id)
        {
            CommandBarControl barControl = GetCommandControl(id);
            if (barControl != null)
            {
                if (barControl.GetToolStripItem() != null)
                {
                    // The bitmap is assigned as is, not copied, so it is shared with the caller
                    // and must stay alive while the item shows it.
                    barControl.GetToolStripItem().Image = bitmap;
                }
            }
        }
        #endregion
    }
}
