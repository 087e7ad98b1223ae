namespace LANTEREL.KML.Common
{
    /// <summary>
    /// Numeric values are fixed; undefined is -1 so zero and up are real versions.
    /// </summary>
    public enum KmlVersion {VerUndefined= -1, Ver212=0, Ver220=1 };
    public enum KmlGeometryType {Undefined = -1, Point=0, Multipoint=1,  Polyline=2, Polygon=3 };
}
