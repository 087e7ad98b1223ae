namespace ZALRATIA.Core.Utility
{
    using System.Drawing;
    using System.Globalization;

    /// <summary>
    /// 설정 파일(.nss/.nst/.nse)의 색 문자열과 GDI/WPF 색 사이의 변환.
    /// 색 문자열은 알파를 앞에 둔 여덟 자리 16진수(AARRGGBB)이다.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// "FF102030" → Color.FromArgb(255, 16, 32, 48). 앞의 '#'는 무시하고, 여섯 자리(RRGGBB)는
        /// 불투명으로 읽는다. 16진수가 아니면 FormatException.
        /// </summary>
        public static Color ConvertHexadecimal2DrawingColor(string hexadecimal)
        {
            string hex = hexadecimal.Trim().TrimStart('#');
            if (hex.Length == 6) hex = "FF" + hex;
            return Color.FromArgb(int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Color.FromArgb(255, 16, 32, 48) → "FF102030".
        /// </summary>
        public static string ConvertDrawingColor2Hexadecimal(Color color)
        {
            return string.Format("{0}{1}{2}{3}", color.A.ToString("X2"), color.R.ToString("X2"), color.G.ToString("X2"), color.B.ToString("X2"));
        }

        public static System.Windows.Media.Color ConvertDrawing2MediaColor(Color color)
        {
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        public static Color ConvertMedia2DrawingColor(System.Windows.Media.Color color)
        {
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
