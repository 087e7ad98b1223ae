// Stand-in for DotSpatial 1.x (DotSpatial.Symbology): only the members LANTEREL ShpViewer calls; drawing is a plain stand-in.
using System;
using System.Drawing;

namespace DotSpatial.Symbology
{
    /// <summary>How a scheme builds its categories. The names are saved and compared as text by the project.</summary>
    public enum ClassificationType { Custom, UniqueValues }

    public enum PointShape { Undefined, Rectangle, Triangle, Diamond, Star, Ellipse }

    public enum PartLabelingMethod { LabelAllParts, LabelLargestPart }

    public enum LegendType { Layer, Group, Scheme, Symbol }

    /// <summary>Opacity helpers on System.Drawing.Color (opacity 0..1, alpha = opacity x 255, clamped).</summary>
    public static class ColorExt
    {
        public static Color ToTransparent(this Color c, float opacity)
        {
            int a = (int)Math.Round(opacity * 255f);
            return Color.FromArgb(a < 0 ? 0 : (a > 255 ? 255 : a), c);
        }

        public static float GetOpacity(this Color c)
        {
            return c.A / 255f;
        }
    }

    public class Size2D
    {
        public Size2D(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }
        public double Height { get; set; }
    }
}
