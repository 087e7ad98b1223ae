// Stand-in for DotSpatial 1.x (DotSpatial.Topology): only the members LANTEREL ShpViewer calls, over NetTopologySuite.
namespace DotSpatial.Topology
{
    /// <summary>The kind of shape a feature or feature set holds.</summary>
    public enum FeatureType
    {
        Unspecified,
        Point,
        Line,
        Polygon,
        MultiPoint
    }
}
