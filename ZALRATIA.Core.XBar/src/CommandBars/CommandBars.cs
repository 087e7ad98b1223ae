/*
 * Holds a second, simpler id-keyed registry of CommandBarControl entries tied to a hook object.
 * Adding an entry calls its command's OnCreate with the hook, and ExecuteCommand runs an enabled
 * command, tools only when the hook is an IMap. Unlike CommandController, it wires no click events
 * and refreshes no checked or enabled states after running.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZALRATIA.Core.XBar.Command;
using DotSpatial.Controls;

namespace ZALRATIA.Core.XBar.CommandBars
{
    /// <summary>
    /// 复合 MenuStrip对象
    /// </summary>
    public class CommandBars
    {
        /// <summary>
        /// 存储Tool对象信息
        /// </summary>
        private IDictionary<int, CommandBarControl> m_commandbarControlMap;

        private Object m_hook;

        #region 自定义事件

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="hook">地图对象</param>
        public CommandBars(Object hook)
        {
            m_commandbarControlMap = new Dictionary<int, CommandBarControl>();
            m_hook = hook;
        }
               
        /// <summary>
        /// 提供对map CommandControl的访问
        /// </summary>
        /// <returns></returns>
        public IDictionary<int, CommandBarControl> CommandBarControlMap
        {
            get { return m_commandbarControlMap; }
            // The setter swaps the whole registry; entries placed in the new dictionary skip
            // OnCreate.
            set { m_commandbarControlMap = value; }
        }
        
        /// <summary>
        /// 增加Command控件CommandBarControl
        /// </summary>
        /// <param name="id">Tool对象ID号</param>
        /// <param name="cmdcontrol">CommandBarControl</param>
        public void AddCommandControl(int id, CommandBarControl cmdcontrol)
        {
            // Any exception, such as from a null command or an id already present, is swallowed
            // and the entry is not stored; for a duplicate id OnCreate has still run first.
            try
            {
                if (cmdcontrol != null)
                {
                    cmdcontrol.GetCommand.OnCreate(m_hook);
                    m_commandbarControlMap.Add(id, cmdcontrol);
                }
            }
            catch
            { }
        }
        /// <summary>
        /// 根据Tool的ID获取CommandBarControl
        /// </summary>
        /// <param name="id">ToolID号</param>
        /// <returns></returns>
        public CommandBarControl GetCommandControl(int id)
        {
            CommandBarControl cmdControl = null;
            m_commandbarControlMap.TryGetValue(id, out cmdControl);
            return cmdControl;
        }

        /// <summary>
        /// 执行Command
        /// </summary>
        /// <param name="id">Tool对象ID号</param>
        /// <returns></returns>
        public Command.ICommand ExecuteCommand(int id)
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
                        // A tool runs only with an IMap hook; with any other hook, including null,
                        // it is returned without running.
                        if (m_hook is DotSpatial.Controls.IMap)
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
                }
            }
            // Returned whether it ran or not, so this value does not tell a disabled command from
            // one that ran.
            return cmd;
        }
        /// <summary>
        /// 执行Command
        /// </summary>
        /// <param name="command">Tool Command实例</param>
        /// <returns></returns>
        public Command.ICommand ExecuteCommand( Command.ICommand command)
        {
            // Takes the command directly, so it need not be registered here.
            if (command != null)
            {
                if (command.Enabled)
                {
                    ITool tool = command as ITool;
                    if (tool != null)
                    {
                        if (m_hook is DotSpatial.Controls.IMap)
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
                }
            }
            return command;
        }

        #endregion 
        #region 自定义Command调用事件

        /// <summary>
        /// A nested type, distinct from the delegate of the same name in the Command namespace; a
        /// handler typed as one cannot be assigned to the other without creating a new delegate.
        /// </summary>
        public delegate void CommandClickEventHandler(int id);
        public event CommandClickEventHandler OnCommandExecuteEvent;
        #endregion

    }
}
