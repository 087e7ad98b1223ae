using System.Drawing;
using ZALRATIA.Core.GeoCommon.Constants;

namespace ZALRATIA.Core.CustomControls
{
    /// <summary>
    /// 선택도형 심볼설정 창(SelectedColorPickerDialog)이 고치는 값. 멤버 형식은 GeometrySymbolDefinition 과 같아
    /// 양쪽으로 그대로 복사된다. Size 는 면·선 미리보기 크기이다.
    /// </summary>
    public class SymbolProperty
    {
        public SymbolProperty(Size size)
        {
            Size = size;
        }

        public Size Size { get; private set; }
        public Color FillColor { get; set; }
        public bool UseFillColor { get; set; }
        public Color OutlineColor { get; set; }
        public bool UseOutline { get; set; }
        public double OutlineWidth { get; set; }
        public SimplePointSymbolType SimplePointSymbolType { get; set; }
        public int PointSize { get; set; }
    }
}
