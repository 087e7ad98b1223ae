namespace LANTEREL.GML.Common
{
    /// <summary>
    /// GML 버전. KmlVersion 과 같이 미정은 -1, 0 부터가 실제 버전이다.
    /// </summary>
    public enum GmlVersion { VerUndefined = -1, GML212 = 0, GML311 = 1 };
}
