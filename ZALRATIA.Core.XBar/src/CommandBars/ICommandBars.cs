/*
 * Declares an event that reports the MenuStrip when one of its main menu entries is executed.
 */
using System.Windows.Forms;


namespace ZALRATIA.Core.XBar.CommandBars
{
    /// <summary>
    /// 自定义 CommandBars接口
    /// </summary>
    public interface ICommandBarsEvent
    {
        event OnExecuteEventHandler OnExecute; // 点击MenuStrip主菜单元素
    }
    public delegate void OnExecuteEventHandler(MenuStrip control);

}
