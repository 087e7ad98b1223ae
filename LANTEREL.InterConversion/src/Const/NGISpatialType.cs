namespace LANTEREL.InterConversion.Const
{
    public static class NGISpatialType
    {
        /// <summary>
        /// Geometry type names as they appear in the format text; no comparison in this library
        /// changes their case.
        /// </summary>
        public const string TEXT = "TEXT";
        public const string POINT = "POINT";
        public const string LINESTRING = "LINESTRING";
        public const string POLYGON = "POLYGON";
        public const string NODE = "NODE";
        public const string NETWORKCHAIN = "NETWORKCHAIN";
        public const string MULTIPOINT = "MULTIPOINT";
        public const string MULTILINESTRING = "MULTILINESTRING";
        public const string MULTIPOLYGON = "MULTIPOLYGON";
    }
}
