/*
 * Sets up the shared Export flow with a GmlSchemaWriter212 and GmlDocumentWriter212 pair created
 * in the constructor.
 */
using LANTEREL.GML.Common;

namespace LANTEREL.GML.Export
{
    public class GmlExporter212 : GmlExporter
    {
        public GmlExporter212()
        {
            m_eGmlVersion = GmlVersion.VerUndefined;
            m_pGmlSchemaWriter = new GmlSchemaWriter212();
            m_pGmlDocumentWriter = new GmlDocumentWriter212();
        }
    }
}
