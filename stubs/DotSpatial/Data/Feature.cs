// Stand-in for DotSpatial 1.x (DotSpatial.Data): only the members LANTEREL ShpViewer calls, reading through NetTopologySuite.
using System.Collections.Generic;
using System.Data;
using DotSpatial.Topology;
using NtsGeometry = NetTopologySuite.Geometries.Geometry;

namespace DotSpatial.Data
{
    /// <summary>One shape with its attribute row.</summary>
    public class Feature : IFeature
    {
        private readonly FeatureType _featureType;
        private NtsGeometry _geometry;
        private BasicGeometry _basicGeometry;

        internal Feature(NtsGeometry geometry, DataRow row, int recordNumber, FeatureType featureType)
        {
            _geometry = geometry ?? NetTopologySuite.Geometries.GeometryCollection.Empty;
            DataRow = row;
            RecordNumber = recordNumber;
            _featureType = featureType;
        }

        /// <summary>The NTS geometry behind the feature.</summary>
        internal NtsGeometry Geometry
        {
            get { return _geometry; }
            set { _geometry = value; _basicGeometry = null; }
        }

        public IBasicGeometry BasicGeometry
        {
            get { return _basicGeometry ?? (_basicGeometry = Topology.BasicGeometry.Wrap(_geometry)); }
        }

        public DataRow DataRow { get; private set; }

        /// <summary>The feature set's shape type; the geometry's own type when the set has none.</summary>
        public FeatureType FeatureType
        {
            get { return _featureType != FeatureType.Unspecified ? _featureType : BasicGeometry.FeatureType; }
        }

        public int RecordNumber { get; private set; }

        public IEnvelope Envelope
        {
            get { return new Envelope(_geometry.EnvelopeInternal); }
        }
    }

    public class FeatureList : List<IFeature>, IFeatureList
    {
    }
}
