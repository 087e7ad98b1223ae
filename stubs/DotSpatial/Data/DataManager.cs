// Stand-in for DotSpatial 1.x (DotSpatial.Data): only the members LANTEREL ShpViewer calls, reading through NetTopologySuite.
using System;
using System.IO;

namespace DotSpatial.Data
{
    /// <summary>Opens data files by extension (only shapefiles here).</summary>
    public class DataManager
    {
        private static readonly DataManager Default = new DataManager();

        public static DataManager DefaultDataManager { get { return Default; } }

        public IProgressHandler ProgressHandler { get; set; }

        /// <summary>Opens a .shp as a <see cref="Shapefile"/>; <paramref name="inRam"/> is ignored (always read in memory).</summary>
        public IDataSet OpenFile(string fileName, bool inRam)
        {
            if (!string.Equals(Path.GetExtension(fileName), ".shp", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Only shapefiles (.shp) can be opened: " + fileName);
            var handler = ProgressHandler;
            var shapefile = new Shapefile();
            shapefile.Open(fileName, handler);
            if (handler != null) handler.Progress(fileName, 100, string.Empty);
            return shapefile;
        }
    }
}
