using System.Collections.Generic;

namespace LANTEREL.KML.Export
{
    /// <summary>
    /// Writes map layers as a KML document; the version-specific writer derives from this.
    /// </summary>
    public abstract class KmlDocumentWriter
    {
        public delegate void ProcessEventHandler(string name, long totalCount, long count);
        public abstract event ProcessEventHandler OnCurrentProcessStatus;

        /// <summary>
        /// nameField names the column whose value becomes each placemark's name. True only when the
        /// whole document was written.
        /// </summary>
        public abstract bool WriteDocument(IList<ZALRATIA.Core.LegendSchema.IUSchema.MapLayer> LayerList,
                                            string KmlFileName, string RefXsdFileName, string nameField, string DescField);
    }
}
