namespace ZALRATIA.Core.XBar.CommandBars
{
    /// <summary>
    /// Marks a class that loads command-bar (menu and toolbar) images; it has no members.
    /// </summary>
    public interface IImageLoader
    {
    }
}
