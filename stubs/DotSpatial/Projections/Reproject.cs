// Stand-in for DotSpatial 1.x (DotSpatial.Projections): only the members LANTEREL ShpViewer calls, transforming with ProjNET.
using System;
using ProjNet.CoordinateSystems.Transformations;

namespace DotSpatial.Projections
{
    public static class Reproject
    {
        private static readonly CoordinateTransformationFactory Factory = new CoordinateTransformationFactory();

        /// <summary>
        /// Transforms points <paramref name="startIndex"/>..+<paramref name="numPoints"/> in place.
        /// <paramref name="xy"/> holds x,y pairs (x = easting/longitude, y = northing/latitude);
        /// <paramref name="z"/> may be null and is used only when its values are numbers.
        /// </summary>
        public static void ReprojectPoints(double[] xy, double[] z, ProjectionInfo source, ProjectionInfo dest, int startIndex, int numPoints)
        {
            if (source == null || dest == null || source.CoordinateSystem == null || dest.CoordinateSystem == null)
                throw new ArgumentException("Both projections must be defined.");
            MathTransform transform = Factory.CreateFromCoordinateSystems(source.CoordinateSystem, dest.CoordinateSystem).MathTransform;
            for (int i = startIndex; i < startIndex + numPoints; i++)
            {
                double x = xy[2 * i], y = xy[2 * i + 1];
                if (z != null && i < z.Length && !double.IsNaN(z[i]))
                {
                    double zi = z[i];
                    transform.Transform(ref x, ref y, ref zi);
                    z[i] = zi;
                }
                else
                {
                    transform.Transform(ref x, ref y);
                }
                xy[2 * i] = x;
                xy[2 * i + 1] = y;
            }
        }
    }
}
