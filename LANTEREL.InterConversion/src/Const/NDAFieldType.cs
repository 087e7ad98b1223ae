/*
 * Field type names that NDAReader and NDAWriter switch on.
 */
namespace LANTEREL.InterConversion.Const
{
    public static class NDAFieldType
    {
        public const string STRING = "STRING";
        public const string NUMERIC = "NUMERIC";
        public const string DATE = "DATE";
    }
}
