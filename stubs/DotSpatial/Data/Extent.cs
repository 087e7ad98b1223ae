// Stand-in for DotSpatial 1.x (DotSpatial.Data): only the members LANTEREL ShpViewer calls, reading through NetTopologySuite.
using System;
using DotSpatial.Topology;

namespace DotSpatial.Data
{
    /// <summary>A rectangle in map units. The parameterless ctor makes an empty extent (NaN bounds).</summary>
    public class Extent : IExtent
    {
        public Extent()
        {
            MinX = MinY = MaxX = MaxY = double.NaN;
        }

        public Extent(double minX, double minY, double maxX, double maxY)
        {
            MinX = minX;
            MinY = minY;
            MaxX = maxX;
            MaxY = maxY;
        }

        public Extent(IEnvelope env) : this()
        {
            if (env == null || env.IsNull) return;
            MinX = env.Minimum.X;
            MinY = env.Minimum.Y;
            MaxX = env.Maximum.X;
            MaxY = env.Maximum.Y;
        }

        public double MinX { get; set; }
        public double MinY { get; set; }
        public double MaxX { get; set; }
        public double MaxY { get; set; }

        public double Width { get { return MaxX - MinX; } }
        public double Height { get { return MaxY - MinY; } }

        /// <summary>True while no bounds are set.</summary>
        public bool IsEmpty()
        {
            return double.IsNaN(MinX) || double.IsNaN(MinY) || double.IsNaN(MaxX) || double.IsNaN(MaxY);
        }

        /// <summary>A new envelope with these bounds (changing it leaves this extent alone).</summary>
        public IEnvelope ToEnvelope()
        {
            return IsEmpty() ? new Envelope() : new Envelope(MinX, MaxX, MinY, MaxY);
        }

        /// <summary>Grows this extent to cover <paramref name="other"/>.</summary>
        public void ExpandToInclude(Extent other)
        {
            if (other == null || other.IsEmpty()) return;
            if (IsEmpty())
            {
                MinX = other.MinX; MinY = other.MinY; MaxX = other.MaxX; MaxY = other.MaxY;
                return;
            }
            MinX = Math.Min(MinX, other.MinX);
            MinY = Math.Min(MinY, other.MinY);
            MaxX = Math.Max(MaxX, other.MaxX);
            MaxY = Math.Max(MaxY, other.MaxY);
        }
    }

    public class ExtentArgs : EventArgs
    {
    }
}
