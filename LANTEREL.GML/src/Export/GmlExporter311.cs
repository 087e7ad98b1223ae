/*
 * Sets up the shared Export flow with a GmlSchemaWriter311 and GmlDocumentWriter311 pair created
 * in the constructor.
 */
using LANTEREL.GML.Common;

namespace LANTEREL.GML.Export
{
    public class GmlExporter311 : GmlExporter
    {
        public GmlExporter311()
        {
            m_eGmlVersion = GmlVersion.VerUndefined;
            m_pGmlSchemaWriter = new GmlSchemaWriter311();
            m_pGmlDocumentWriter = new GmlDocumentWriter311();
        }
    }
}
