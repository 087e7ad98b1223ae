using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZALRATIA.Core.CustomControls
{
    /// <summary>
    /// 라벨 속성 창: 글꼴, 글자 색, 글자 크기, 굵게를 고친다. 확인을 누를 때만 LabelSymbolProperty 에 쓴다.
    /// </summary>
    public class CustomLabelDialog : CustomPropertyDialog
    {
        private LabelSymbolProperty m_labelSymbolProperty = new LabelSymbolProperty();
        private readonly ComboBox cboFontName;
        private readonly Button btnFontColor;
        private readonly TextBox txtTextSize;
        private readonly CheckBox chkBold;

        public CustomLabelDialog()
            : base("라벨 속성")
        {
            cboFontName = new ComboBox { IsEditable = true, ItemsSource = Fonts.SystemFontFamilies.Select(x => x.Source).OrderBy(x => x).ToList() };
            btnFontColor = CreateColorButton();
            txtTextSize = new TextBox();
            chkBold = new CheckBox { Content = "굵게" };
            AddRow("글꼴", cboFontName);
            AddRow("글자 색", btnFontColor);
            AddRow("글자 크기", txtTextSize);
            AddRow("", chkBold);
        }

        public LabelSymbolProperty LabelSymbolProperty
        {
            get { return m_labelSymbolProperty; }
            set
            {
                m_labelSymbolProperty = value;
                cboFontName.Text = value.FontName;
                if (value.FontColor != null) btnFontColor.Background = new SolidColorBrush(value.FontColor.Color);
                txtTextSize.Text = value.TextSize.ToString(CultureInfo.CurrentCulture);
                chkBold.IsChecked = value.IsBold;
            }
        }

        protected override void ApplyValues()
        {
            m_labelSymbolProperty.FontName = cboFontName.Text;
            m_labelSymbolProperty.FontColor = new SolidColorBrush(ColorOf(btnFontColor));
            m_labelSymbolProperty.TextSize = (float)ParsePositive(txtTextSize, m_labelSymbolProperty.TextSize);
            m_labelSymbolProperty.IsBold = chkBold.IsChecked == true;
        }
    }
}
