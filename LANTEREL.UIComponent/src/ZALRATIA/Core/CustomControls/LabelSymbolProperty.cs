using System.Windows.Media;

namespace ZALRATIA.Core.CustomControls
{
    /// <summary>
    /// 라벨 속성 창(CustomLabelDialog)이 고치는 값: 글꼴 이름, 글자 색, 글자 크기, 굵게.
    /// </summary>
    public class LabelSymbolProperty
    {
        public string FontName { get; set; }
        public SolidColorBrush FontColor { get; set; }
        public float TextSize { get; set; }
        public bool IsBold { get; set; }
    }
}
