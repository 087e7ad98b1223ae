namespace LANTEREL.KML.Export
{
    /// <summary>
    /// Held by the exporters but never called: KmlDocumentWriter220 writes its Schema elements
    /// inside the document itself.
    /// </summary>
    public abstract class KmlSchemaWriter
    {
    }

    public class KmlSchemaWriter220 : KmlSchemaWriter
    {
    }
}
