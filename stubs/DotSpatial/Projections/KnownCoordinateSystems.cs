// Stand-in for DotSpatial 1.x (DotSpatial.Projections): only the members LANTEREL ShpViewer calls, over ProjNET.
using ProjNet.CoordinateSystems;

namespace DotSpatial.Projections
{
    /// <summary>The coordinate systems the program names: WGS 84 and Web Mercator.</summary>
    public static class KnownCoordinateSystems
    {
        public static readonly GeographicSystems Geographic = new GeographicSystems();
        public static readonly ProjectedSystems Projected = new ProjectedSystems();
    }

    public class GeographicSystems
    {
        public readonly GeographicWorld World = new GeographicWorld();
    }

    public class GeographicWorld
    {
        public readonly ProjectionInfo WGS1984 = new ProjectionInfo(GeographicCoordinateSystem.WGS84);
    }

    public class ProjectedSystems
    {
        public readonly ProjectedWorld World = new ProjectedWorld();
    }

    public class ProjectedWorld
    {
        public readonly ProjectionInfo WebMercator = new ProjectionInfo(ProjectedCoordinateSystem.WebMercator);
    }
}
