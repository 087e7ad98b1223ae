/*
 * Coordinate dimension counts: 2 for planar data, 3 for data with height.
 */
namespace LANTEREL.InterConversion.Const
{
    public static class NGISpatialDimension
    {
        public const int DIM2 = 2;
        public const int DIM3 = 3;
    }
}
