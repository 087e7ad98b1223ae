namespace ZALRATIA.Core.GeoCommon.Constants
{
    /// <summary>
    /// 단순 점 심볼의 모양. 범례 항목(LgndItem)과 선택 심볼(SelectedSymbolItem)이 같은 다섯 모양을
    /// 서로 다른 이름으로 부르므로, 뒤쪽 이름은 같은 값의 별칭이다.
    /// PointShape 대응: Rectangle ↔ Rectangle, Arrow ↔ Triangle, Cross_North ↔ Undefined,
    /// Star_4 ↔ Star, Circle ↔ Ellipse.
    /// </summary>
    public enum SimplePointSymbolType
    {
        Rectangle,
        Arrow,
        Cross_North,
        Star_4,
        Circle,

        Square = Rectangle,
        LeftTriangle = Arrow,
        Cross = Cross_North,
        Pentagram = Star_4
    }
}
