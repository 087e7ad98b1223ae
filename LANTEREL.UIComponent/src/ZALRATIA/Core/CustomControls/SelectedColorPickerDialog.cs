using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using ZALRATIA.Core.GeoCommon.Constants;
using ZALRATIA.Core.Utility;

namespace ZALRATIA.Core.CustomControls
{
    /// <summary>
    /// 선택도형 심볼설정 창: 채우기 색과 사용 여부, 외곽선 색과 사용 여부, 외곽선 두께, 점 모양, 점 크기를 고친다.
    /// 확인을 누를 때만 SymbolProperty 에 쓴다.
    /// </summary>
    public class SelectedColorPickerDialog : CustomPropertyDialog
    {
        private SymbolProperty m_symbolProperty = new SymbolProperty(new System.Drawing.Size(16, 16));
        private readonly Button btnFillColor;
        private readonly CheckBox chkUseFillColor;
        private readonly Button btnOutlineColor;
        private readonly CheckBox chkUseOutline;
        private readonly TextBox txtOutlineWidth;
        private readonly ComboBox cboPointShape;
        private readonly TextBox txtPointSize;

        public SelectedColorPickerDialog()
            : base("선택도형 심볼설정")
        {
            btnFillColor = CreateColorButton();
            chkUseFillColor = new CheckBox { Content = "채우기 사용" };
            btnOutlineColor = CreateColorButton();
            chkUseOutline = new CheckBox { Content = "외곽선 사용" };
            txtOutlineWidth = new TextBox();
            cboPointShape = new ComboBox { ItemsSource = Enum.GetValues(typeof(SimplePointSymbolType)).Cast<SimplePointSymbolType>().Distinct().ToList() };
            txtPointSize = new TextBox();
            AddRow("채우기 색", btnFillColor);
            AddRow("", chkUseFillColor);
            AddRow("외곽선 색", btnOutlineColor);
            AddRow("", chkUseOutline);
            AddRow("외곽선 두께", txtOutlineWidth);
            AddRow("점 모양", cboPointShape);
            AddRow("점 크기", txtPointSize);
        }

        public SymbolProperty SymbolProperty
        {
            get { return m_symbolProperty; }
            set
            {
                m_symbolProperty = value;
                btnFillColor.Background = new SolidColorBrush(Tools.ConvertDrawing2MediaColor(value.FillColor));
                chkUseFillColor.IsChecked = value.UseFillColor;
                btnOutlineColor.Background = new SolidColorBrush(Tools.ConvertDrawing2MediaColor(value.OutlineColor));
                chkUseOutline.IsChecked = value.UseOutline;
                txtOutlineWidth.Text = value.OutlineWidth.ToString(CultureInfo.CurrentCulture);
                cboPointShape.SelectedItem = value.SimplePointSymbolType;
                txtPointSize.Text = value.PointSize.ToString(CultureInfo.CurrentCulture);
            }
        }

        protected override void ApplyValues()
        {
            m_symbolProperty.FillColor = Tools.ConvertMedia2DrawingColor(ColorOf(btnFillColor));
            m_symbolProperty.UseFillColor = chkUseFillColor.IsChecked == true;
            m_symbolProperty.OutlineColor = Tools.ConvertMedia2DrawingColor(ColorOf(btnOutlineColor));
            m_symbolProperty.UseOutline = chkUseOutline.IsChecked == true;
            m_symbolProperty.OutlineWidth = ParsePositive(txtOutlineWidth, m_symbolProperty.OutlineWidth);
            if (cboPointShape.SelectedItem != null) m_symbolProperty.SimplePointSymbolType = (SimplePointSymbolType)cboPointShape.SelectedItem;
            m_symbolProperty.PointSize = (int)ParsePositive(txtPointSize, m_symbolProperty.PointSize);
        }
    }
}
