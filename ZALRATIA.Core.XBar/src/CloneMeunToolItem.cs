/*
 * Builds a new ToolStripMenuItem that copies the original's Text and forwards clicks to a Click
 * handler taken from the original. GetObjectEventList finds that handler by reading, through
 * reflection, the component's non-public Events list and the static key field of the event.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

namespace ZALRATIA.Core.XBar
{
    /// <summary>
    /// 复制ToolStripMenuItem类
    /// </summary>
    public static class CloneMeunToolItem
    {
        public static ToolStripMenuItem Clone(this ToolStripMenuItem OrgMenuItem)
        {
            ToolStripMenuItem ReturnMenu;
            ReturnMenu = new ToolStripMenuItem();
            Delegate[] _List;
            // The key field is looked up on typeof(ToolStripItem), the declaring type: GetField
            // with NonPublic and Static does not find private static fields declared on a base
            // class from a derived type.
            _List = GetObjectEventList(OrgMenuItem, "EventClick", typeof(ToolStripItem));
            // The handler list is read at clone time; if the original had no Click handler the
            // clone's click does nothing.
            ReturnMenu.Click += delegate(object sender, EventArgs e) { if (_List != null) _List[0].DynamicInvoke(sender, e); };
            // Only Text is copied; image, shortcut keys, checked and enabled states start at their
            // defaults.
            ReturnMenu.Text = OrgMenuItem.Text;
            return ReturnMenu;
        }

        public static Delegate[] GetObjectEventList(object p_Object, string p_EventName, Type p_EventType)
        {
            // Events is the protected EventHandlerList of Component, so a non-public instance
            // lookup is needed.
            PropertyInfo _PropertyInfo = p_Object.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);

            if (_PropertyInfo != null)
            {
                object events = _PropertyInfo.GetValue(p_Object, null);

                if (events != null && events is EventHandlerList)
                {
                    EventHandlerList _EventHandlerList = (EventHandlerList)events;

                    // IgnoreCase lets the key field name match regardless of letter case; no
                    // matching field returns null rather than throwing.
                    FieldInfo _FieldInfo = p_EventType.GetField(p_EventName, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.IgnoreCase);
                    if (_FieldInfo == null) return null;
                    // For a static field GetValue ignores the instance, so the value read is the
                    // shared key object used to index the list.
                    var eventDelegate = _EventHandlerList[_FieldInfo.GetValue(p_Object)];
                    if (eventDelegate == null) return null;
                    return eventDelegate.GetInvocationList();
                }
            }

            return null;
        }
    }

}
