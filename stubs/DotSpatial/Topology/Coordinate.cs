// Stand-in for DotSpatial 1.x (DotSpatial.Topology): only the members LANTEREL ShpViewer calls, over NetTopologySuite.
namespace DotSpatial.Topology
{
    /// <summary>A position; Z is NaN for 2-D data.</summary>
    public class Coordinate
    {
        public double X;
        public double Y;
        public double Z = double.NaN;

        public Coordinate(double x, double y)
        {
            X = x;
            Y = y;
        }

        public Coordinate(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
