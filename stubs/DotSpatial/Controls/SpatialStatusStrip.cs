// Stand-in for DotSpatial 1.x (DotSpatial.Controls): only the members LANTEREL ShpViewer calls; drawing is a plain stand-in.
using System.Windows.Forms;
using DotSpatial.Data;

namespace DotSpatial.Controls
{
    /// <summary>Status strip that shows progress: the message in ProgressLabel, the percentage in ProgressBar.</summary>
    public class SpatialStatusStrip : StatusStrip, IProgressHandler
    {
        public ToolStripProgressBar ProgressBar { get; set; }
        public ToolStripStatusLabel ProgressLabel { get; set; }

        public void Progress(string key, int percent, string message)
        {
            if (ProgressBar != null)
            {
                ProgressBar.Value = percent < 0 ? 0 : (percent > 100 ? 100 : percent);
                ProgressBar.Visible = percent > 0 && percent < 100;
            }
            if (ProgressLabel != null) ProgressLabel.Text = message;
        }
    }
}
