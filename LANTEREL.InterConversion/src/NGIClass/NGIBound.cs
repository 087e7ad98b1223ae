using System.Linq;
using System.Text;

namespace LANTEREL.InterConversion.NGIClass
{
    /// <summary>
    /// NGI의 BOUND에 대한 정보를 처리하는 클래스입니다.
    /// <para>이 클래스는 정면궤, 도면경계, 검수경계, 라벨경계에 대한 X,Y 최대 및 최소값을 가집니다.</para>
    /// </summary>
    public class NGIBound
    {
        #region private variable declaration
        
        /// <summary>
        /// Fields start at 0.0, so the parameterless constructor gives a zero-size bound at the
        /// origin until the properties are set.
        /// </summary>
        private double _minX;
        private double _minY;
        private double _maxX;
        private double _maxY;

        #endregion

        #region public constructer
        
        /// <summary>
        /// NGIBound 클래스의 인스턴스를 초기화 합니다.
        /// </summary>
        public NGIBound() { }

        /// <summary>
        /// NGIBound 클래스의 인스턴스를 특정 값으로 초기화 합니다.
        /// </summary>
        public NGIBound(double minX, double minY, double maxX, double maxY)
        {
            // Values are stored as given; nothing checks that min is not greater than max.
            _minX = minX;
            _minY = minY;
            _maxX = maxX;
            _maxY = maxY;
        }

        #endregion

        #region public properties

        /// <summary>X 최소값을 가져오거나 설정합니다.</summary>
        public double MinX { get { return _minX; } set { _minX = value; } }

        /// <summary>Y 최소값을 가져오거나 설정합니다.</summary>
        public double MinY { get { return _minY; } set { _minY = value; } }

        /// <summary>X 최대값을 가져오거나 설정합니다.</summary>
        public double MaxX { get { return _maxX; } set { _maxX = value; } }

        /// <summary>Y 최대값을 가져오거나 설정합니다.</summary>
        public double MaxY { get { return _maxY; } set { _maxY = value; } }

        #endregion

        #region public methods

        /// <summary>
        /// 개체의 스트링을 출력합니다.
        /// </summary>
        public override string ToString()
        {
            // Output order is minX, minY, maxX, maxY, e.g. "1, 2, 3, 4" for new NGIBound(1, 2, 3,
            // 4). Numbers use the invariant culture's format, so decimals take a period.
            StringBuilder output = new StringBuilder();
            output.Append(_minX.ToString(System.Globalization.CultureInfo.InvariantCulture));
            output.Append(", ");
            output.Append(_minY.ToString(System.Globalization.CultureInfo.InvariantCulture));
            output.Append(", ");
            output.Append(_maxX.ToString(System.Globalization.CultureInfo.InvariantCulture));
            output.Append(", ");
            output.Append(_maxY.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return output.ToString();
        }

        #endregion
    }
}
