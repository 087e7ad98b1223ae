namespace ZALRATIA.Core.GeoCommon
{
    using System;

    /// <summary>
    /// 위도·경도를 고르는 DMS 문자열 형식. LAT 은 N/S, LONG 은 E/W 반구 문자를 붙인다.
    /// </summary>
    public enum enumDmsType
    {
        LAT,
        LONG
    }

    /// <summary>
    /// 십진 도(degree) 값을 도·분·초로 나누어 상태 표시줄용 문자열로 만든다.
    /// </summary>
    public class GeoDMS
    {
        private bool _negative;
        private long _degrees;
        private long _minutes;
        private double _seconds;

        /// <summary>
        /// 초는 소수 둘째 자리까지 반올림한 뒤 나누므로 60.00초나 60분이 나오지 않는다.
        /// 음수는 남위·서경이다.
        /// </summary>
        public static GeoDMS FromDouble(double decimalDegrees)
        {
            long hundredths = (long)Math.Round(Math.Abs(decimalDegrees) * 360000.0);
            GeoDMS dms = new GeoDMS();
            dms._negative = decimalDegrees < 0 && hundredths > 0;
            dms._degrees = hundredths / 360000;
            dms._minutes = hundredths / 6000 % 60;
            dms._seconds = hundredths % 6000 / 100.0;
            return dms;
        }

        /// <summary>
        /// 예: 37°33'59.53" N , 126°58'40.20" E
        /// </summary>
        public string ToString(enumDmsType type)
        {
            string hemisphere = type == enumDmsType.LAT ? (_negative ? "S" : "N") : (_negative ? "W" : "E");
            return string.Format("{0}°{1:00}'{2:00.00}\" {3}", _degrees, _minutes, _seconds, hemisphere);
        }
    }
}
