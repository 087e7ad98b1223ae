namespace ZALRATIA.Core.GeoCommon.Constants
{
    /// <summary>
    /// 범례 분류(레이어)의 도형 종류. ToString() 값이 .nss 파일과 레이어 정보 창에 그대로 쓰인다.
    /// </summary>
    public enum GeometryType
    {
        Point,
        Line,
        Polygon
    }
}
