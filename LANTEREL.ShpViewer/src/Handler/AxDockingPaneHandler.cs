/*
 * Stores panes as untyped objects in a dictionary keyed by int id, filled through AddPane and read
 * back through FindPane. Assigning PaneMap replaces the dictionary that both methods then use.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace LANTEREL.ShpViewer.Handler
{
    public class AxDockingPaneHandler
    {
        private IDictionary<int, object> m_paneMap;

        public AxDockingPaneHandler()
        {
            m_paneMap = new Dictionary<int, object>();
        }

        public IDictionary<int, object> PaneMap
        {
            get
            {
                return this.m_paneMap;
            }
            set
            {
                this.m_paneMap = value;
            }
        }

        /// <summary>
        /// A null control is skipped, and adding an id that is already present throws inside the
        /// try and is swallowed, so the first pane stored under an id stays.
        /// </summary>
        public void AddPane(int id, object control)
        {
            try
            {
                if (control != null)
                {
                    m_paneMap.Add(id, control);
                }               
            }
            catch
            {
            }
        }

        /// <summary>
        /// TryGetValue leaves pane null when the id is absent, so a missing id returns null.
        /// </summary>
        public object FindPane(int id)
        {
            object pane = null;
            m_paneMap.TryGetValue(id, out pane);

            return pane;
        }
    }
}
