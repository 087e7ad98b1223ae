/*
 * Mutable X/Y coordinate pair for one NGI vertex; the parameterless constructor leaves both at 0,
 * and no Z value is kept.
 */
namespace LANTEREL.InterConversion.NGIClass
{
    /// <summary>
    /// NGI에서의 점좌표 클래스
    /// </summary>
    public class NGIPoint
    {
        private double _x;
        private double _y;

        public NGIPoint() { }
        public NGIPoint(double x, double y)
        {
            _x = x;
            _y = y;
        }

        public double X
        {
            get { return _x; }
            set { _x = value; }
        }

        public double Y
        {
            get { return _y; }
            set { _y = value; }
        }
    }
}
