using System.Windows.Forms;
using ZALRATIA.Core.XBar.Command;

namespace ZALRATIA.Core.XBar.CommandBars
{
    /// <summary>
    /// 自定义CommandBarControl 应该包含哪些属性
    /// </summary>
    public interface ICommandBarControl
    {
        /// <summary>
        /// The id under which the control is registered in the controller map.
        /// </summary>
        int GetId { get; }
        /// <summary>
        /// 获取ToolStripItem对象
        /// </summary>
        /// <returns></returns>
        ToolStripItem GetToolStripItem();
        /// <summary>
        /// 获取ToolStripMenuItem对象
        /// </summary>
        /// <returns></returns>
        ToolStripMenuItem GetToolStripMenuItem();
        /// <summary>
        /// 获取ToolStripButton对象
        /// </summary>
        /// <returns></returns>
        ToolStripButton GetToolStripButton();
        /// <summary>
        /// 获取CommandControl的name
        /// </summary>
        /// <returns></returns>
        string GetName();
        /// <summary>
        /// 获取CommandControl的text
        /// </summary>
        /// <returns></returns>
        string GetText();
        /// <summary>
        /// 获取Command对象
        /// </summary>
        ICommand GetCommand { get; }
        /// <summary>
        /// 获取Tool对象
        /// </summary>
        ITool GetTool { get; }
        /// <summary>
        /// Raised on every click with the control's id and command.
        /// </summary>
        event ToolItemClickEventHandler OnToolItemClickEvent;
    }

    public delegate void ToolItemClickEventHandler(int id,ICommand command);
}
