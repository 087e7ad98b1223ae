// Stand-in for DotSpatial 1.x (DotSpatial.Topology): only the members LANTEREL ShpViewer calls, over NetTopologySuite.
using NtsEnvelope = NetTopologySuite.Geometries.Envelope;

namespace DotSpatial.Topology
{
    /// <summary>An axis-aligned rectangle.</summary>
    public interface IEnvelope
    {
        Coordinate Minimum { get; }
        Coordinate Maximum { get; }
        double Width { get; }
        double Height { get; }
        /// <summary>True for an empty envelope (nothing unioned into it yet).</summary>
        bool IsNull { get; }
        /// <summary>Grows this envelope (in place) to cover <paramref name="other"/>.</summary>
        void Union(IEnvelope other);
        bool Intersects(IEnvelope other);
        IEnvelope Copy();
    }

    /// <summary>Rectangle over an NTS envelope; the parameterless ctor makes an empty one.</summary>
    public class Envelope : IEnvelope
    {
        internal NtsEnvelope Nts;

        public Envelope()
        {
            Nts = new NtsEnvelope();
        }

        public Envelope(double x1, double x2, double y1, double y2)
        {
            Nts = new NtsEnvelope(x1, x2, y1, y2);
        }

        internal Envelope(NtsEnvelope env)
        {
            Nts = env.Copy();
        }

        public Coordinate Minimum { get { return new Coordinate(Nts.MinX, Nts.MinY); } }
        public Coordinate Maximum { get { return new Coordinate(Nts.MaxX, Nts.MaxY); } }
        public double Width { get { return Nts.Width; } }
        public double Height { get { return Nts.Height; } }
        public bool IsNull { get { return Nts.IsNull; } }

        public void Union(IEnvelope other)
        {
            if (other == null || other.IsNull) return;
            Nts.ExpandToInclude(ToNts(other));
        }

        public bool Intersects(IEnvelope other)
        {
            return other != null && !other.IsNull && Nts.Intersects(ToNts(other));
        }

        public IEnvelope Copy()
        {
            return new Envelope(Nts);
        }

        internal static NtsEnvelope ToNts(IEnvelope env)
        {
            var e = env as Envelope;
            if (e != null) return e.Nts;
            return env.IsNull ? new NtsEnvelope() : new NtsEnvelope(env.Minimum.X, env.Maximum.X, env.Minimum.Y, env.Maximum.Y);
        }
    }
}
