using System.Windows.Forms;
using System.Drawing.Imaging;

namespace ZALRATIA.Core.XBar.CommandBars
{
    /// <summary>
    /// CommandBarsImageLoader class
    /// </summary>
    public class CommandBarsImageLoader:IImageLoader
    {
        /// <summary>
        /// MenuStrip object
        /// </summary>
        private MenuStrip m_axCommandBars;

        /// <summary>
        /// Constrator
        /// </summary>
        /// <param name="axCommandBars">MenuStrip object</param>
        public CommandBarsImageLoader(MenuStrip axCommandBars)
        {
            // Only stores the menu strip; it is never read inside this class.
            m_axCommandBars=axCommandBars;
        }      
    }
}
