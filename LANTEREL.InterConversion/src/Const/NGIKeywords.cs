/*
 * Marker lines and tokens of the NDA text layout. NDAReader matches most of them against whole
 * lines, so a marker line must equal the constant exactly, with no extra spaces. RECORD is matched
 * as a line prefix, and ATTRIB is stripped from inside field definition lines.
 */
namespace LANTEREL.InterConversion.Const
{
    public static class NGIKeywords
    {
        public const string LAYER_START = "<LAYER_START>";
        public const string LAYER_END = "<LAYER_END>";
        public const string HEADER = "<HEADER>";
        public const string DATA = "<DATA>";
        public const string SECTION_END = "<END>";
        public const string LAYER_ID = "$LAYER_ID";
        public const string LAYER_NAME = "$LAYER_NAME";
        public const string END = "$END";
        public const string VERSION = "$VERSION";
        public const string GEOMETRIC_METADATA = "$GEOMETRIC_METADATA";
        public const string MASK = "MASK";
        public const string DIM = "DIM";
        public const string BOUND = "BOUND";
        public const string RECORD = "$RECORD";
        public const string NUMPARTS = "NUMPARTS";
        public const string ASPATIAL_FIELD_DEF = "$ASPATIAL_FIELD_DEF";
        public const string ATTRIB = "ATTRIB";
    }
}
