namespace ZALRATIA.Core.LegendSchema.IUSchema
{
    #region using

    using System.Drawing;
    using ZALRATIA.Core.GeoCommon.Constants;
    using ZALRATIA.Core.Utility;

    #endregion

    /// <summary>
    /// 범례 분류 하나 또는 선택 강조의 편집 가능한 심볼. 색은 투명 처리 전 값 그대로 두고,
    /// UseFillColor/UseOutline 이 꺼져 있으면 쓰는 쪽이 색을 투명하게 만든다.
    /// </summary>
    public class GeometrySymbolDefinition
    {
        /// <summary>
        /// 선택 심볼처럼 크기와 점 모양을 따로 정하지 않는 경우의 기본값(16x16, 점 8, 사각형).
        /// </summary>
        public GeometrySymbolDefinition() : this(16, 16)
        {
        }

        /// <summary>
        /// width, height 는 면·선 미리보기 크기(Size)이다.
        /// </summary>
        public GeometrySymbolDefinition(int width, int height)
        {
            Size = new Size(width, height);
            FillColor = Color.Cyan;
            UseFillColor = true;
            OutlineColor = Color.Black;
            UseOutline = true;
            OutlineWidth = 1;
            PointSize = 8;
            SimplePointSymbolType = SimplePointSymbolType.Rectangle;
        }

        public Color FillColor { get; set; }
        public bool UseFillColor { get; set; }
        public Color OutlineColor { get; set; }
        public bool UseOutline { get; set; }
        public double OutlineWidth { get; set; }
        public Size Size { get; set; }
        public int PointSize { get; set; }
        public SimplePointSymbolType SimplePointSymbolType { get; set; }

        public string FillColor2Hexa
        {
            get { return Tools.ConvertDrawingColor2Hexadecimal(FillColor); }
        }

        public string OutlineColor2Hexa
        {
            get { return Tools.ConvertDrawingColor2Hexadecimal(OutlineColor); }
        }
    }
}
