/*
 * Fills the writer fields that the base exporter leaves null, so Export and MultiExport have
 * writers to call.
 */
using LANTEREL.KML.Common;

namespace LANTEREL.KML.Export
{
    public class KmlExporter220 : KmlExporter
    {
        public KmlExporter220()
            : base()
        {
            m_eKmlVersion= KmlVersion.VerUndefined;
            m_pKmlSchemaWriter = new KmlSchemaWriter220();
            // Export subscribes to this writer's progress event and calls it directly, so it must
            // exist before any export.
            m_pKmlDocumentWriter = new KmlDocumentWriter220();
        }   
    }
}
