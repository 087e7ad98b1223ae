// Stand-in for DotSpatial 1.x (DotSpatial.Topology): only the members LANTEREL ShpViewer calls, over NetTopologySuite.
using System.Collections.Generic;
using System.Linq;
using Nts = NetTopologySuite.Geometries;

namespace DotSpatial.Topology
{
    /// <summary>A shape seen as parts and vertices.</summary>
    public interface IBasicGeometry
    {
        /// <summary>Number of parts; 1 for a single point, line or polygon.</summary>
        int NumGeometries { get; }
        /// <summary>Part <paramref name="n"/>; a single-part shape returns itself for 0.</summary>
        IBasicGeometry GetBasicGeometryN(int n);
        /// <summary>All vertices, in order.</summary>
        IList<Coordinate> Coordinates { get; }
        FeatureType FeatureType { get; }
    }

    public interface IGeometry : IBasicGeometry
    {
        IEnvelope Envelope { get; }
    }

    public interface IPoint : IBasicGeometry
    {
        double X { get; }
        double Y { get; }
        /// <summary>NaN for 2-D data.</summary>
        double Z { get; }
    }

    public interface IBasicLineString : IBasicGeometry
    {
    }

    public interface IBasicPolygon : IBasicGeometry
    {
        IBasicLineString Shell { get; }
        IEnumerable<IBasicLineString> Holes { get; }
        int NumHoles { get; }
    }

    public interface IPolygon : IBasicPolygon, IGeometry
    {
    }

    /// <summary>
    /// Adapter over an NTS geometry. Multi-part shapes use this class; single points, lines and
    /// polygons use the subclasses below. <see cref="Wrap"/> picks the right one.
    /// </summary>
    public class BasicGeometry : IGeometry
    {
        private IList<Coordinate> _coordinates;

        internal BasicGeometry(Nts.Geometry geometry)
        {
            Inner = geometry;
        }

        /// <summary>The NTS geometry behind the adapter (for hit tests and drawing inside the stand-in).</summary>
        internal Nts.Geometry Inner { get; private set; }

        internal static BasicGeometry Wrap(Nts.Geometry g)
        {
            if (g == null) return null;
            if (g is Nts.Point) return new Point((Nts.Point)g);
            if (g is Nts.LineString) return new LineString((Nts.LineString)g);
            if (g is Nts.Polygon) return new Polygon((Nts.Polygon)g);
            return new BasicGeometry(g);
        }

        public int NumGeometries { get { return Inner.NumGeometries; } }

        public IBasicGeometry GetBasicGeometryN(int n)
        {
            var part = Inner.GetGeometryN(n);
            return ReferenceEquals(part, Inner) ? this : Wrap(part);
        }

        public IList<Coordinate> Coordinates
        {
            get
            {
                if (_coordinates == null)
                    _coordinates = Inner.Coordinates.Select(c => new Coordinate(c.X, c.Y, c.Z)).ToList();
                return _coordinates;
            }
        }

        public FeatureType FeatureType
        {
            get
            {
                switch (Inner.OgcGeometryType)
                {
                    case Nts.OgcGeometryType.Point: return FeatureType.Point;
                    case Nts.OgcGeometryType.MultiPoint: return FeatureType.MultiPoint;
                    case Nts.OgcGeometryType.LineString:
                    case Nts.OgcGeometryType.MultiLineString: return FeatureType.Line;
                    case Nts.OgcGeometryType.Polygon:
                    case Nts.OgcGeometryType.MultiPolygon: return FeatureType.Polygon;
                    default: return FeatureType.Unspecified;
                }
            }
        }

        public IEnvelope Envelope { get { return new Envelope(Inner.EnvelopeInternal); } }
    }

    public class Point : BasicGeometry, IPoint
    {
        internal Point(Nts.Point point) : base(point) { }

        public Point(double x, double y) : base(Nts.GeometryFactory.Default.CreatePoint(new Nts.Coordinate(x, y))) { }

        public Point(Coordinate c)
            : base(Nts.GeometryFactory.Default.CreatePoint(double.IsNaN(c.Z) ? new Nts.Coordinate(c.X, c.Y) : new Nts.CoordinateZ(c.X, c.Y, c.Z))) { }

        public double X { get { return ((Nts.Point)Inner).X; } }
        public double Y { get { return ((Nts.Point)Inner).Y; } }
        public double Z { get { return ((Nts.Point)Inner).Coordinate.Z; } }
    }

    public class LineString : BasicGeometry, IBasicLineString
    {
        internal LineString(Nts.LineString line) : base(line) { }
    }

    public class Polygon : BasicGeometry, IPolygon
    {
        internal Polygon(Nts.Polygon polygon) : base(polygon) { }

        private Nts.Polygon NtsPolygon { get { return (Nts.Polygon)Inner; } }

        public IBasicLineString Shell { get { return new LineString(NtsPolygon.Shell); } }

        public IEnumerable<IBasicLineString> Holes
        {
            get { return NtsPolygon.Holes.Select(h => (IBasicLineString)new LineString(h)).ToList(); }
        }

        public int NumHoles { get { return NtsPolygon.NumInteriorRings; } }
    }
}
