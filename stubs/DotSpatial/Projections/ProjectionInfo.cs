// Stand-in for DotSpatial 1.x (DotSpatial.Projections): only the members LANTEREL ShpViewer calls, parsing ESRI WKT with ProjNET.
using System.Globalization;
using System.IO;
using System.Text;
using ProjNet.CoordinateSystems;

namespace DotSpatial.Projections
{
    /// <summary>A coordinate system read from ESRI WKT (.prj).</summary>
    public class ProjectionInfo
    {
        private static readonly CoordinateSystemFactory Factory = new CoordinateSystemFactory();

        /// <summary>An empty projection (no coordinate system until one is parsed).</summary>
        public ProjectionInfo() { }

        internal ProjectionInfo(CoordinateSystem cs)
        {
            CoordinateSystem = cs;
        }

        /// <summary>The ProjNET coordinate system behind this projection.</summary>
        internal CoordinateSystem CoordinateSystem { get; private set; }

        /// <summary>Reads the ESRI WKT of a .prj file.</summary>
        public static ProjectionInfo Open(string prjPath)
        {
            return FromEsriString(File.ReadAllText(prjPath));
        }

        public static ProjectionInfo FromEsriString(string esriString)
        {
            // The WKT is parsed by ProjNET's CoordinateSystemFactory, not by the ESRI-string
            // parser that DotSpatial's ProjectionInfo has, so text ProjNET cannot read fails
            // inside CreateFromWkt, and the cast fails on WKT that ProjNET reads as some other
            // kind of system.
            return new ProjectionInfo((CoordinateSystem)Factory.CreateFromWkt(esriString.Trim()));
        }

        public string Name { get { return CoordinateSystem == null ? null : CoordinateSystem.Name; } }

        /// <summary>The unit of the coordinates (metre, degree, ...).</summary>
        public LinearUnit Unit
        {
            get
            {
                var pcs = CoordinateSystem as ProjectedCoordinateSystem;
                if (pcs != null) return new LinearUnit(pcs.LinearUnit.Name);
                var gcs = CoordinateSystem as GeographicCoordinateSystem;
                if (gcs != null) return new LinearUnit(gcs.AngularUnit.Name);
                return new LinearUnit("Unknown");
            }
        }

        /// <summary>A proj4 definition built from the parameters (for display).</summary>
        public string ToProj4String()
        {
            var sb = new StringBuilder();
            var pcs = CoordinateSystem as ProjectedCoordinateSystem;
            var gcs = pcs != null ? pcs.GeographicCoordinateSystem : CoordinateSystem as GeographicCoordinateSystem;
            if (pcs != null)
            {
                var proj = pcs.Projection;
                sb.Append("+proj=").Append(Proj4Name(proj.ClassName));
                for (int i = 0; i < proj.NumParameters; i++)
                {
                    var p = proj.GetParameter(i);
                    // Only the parameters named in Proj4Parameter become proj4 keys; every other
                    // parameter is dropped, and a projection class that Proj4Name does not list is
                    // written after +proj= under its WKT name.
                    string key = Proj4Parameter(p.Name);
                    if (key != null) sb.Append(" +").Append(key).Append('=').Append(p.Value.ToString("R", CultureInfo.InvariantCulture));
                }
            }
            else if (gcs != null)
            {
                sb.Append("+proj=longlat");
            }
            else
            {
                return string.Empty;
            }
            if (gcs != null)
            {
                var datum = gcs.HorizontalDatum;
                var el = datum.Ellipsoid;
                sb.Append(" +a=").Append(el.SemiMajorAxis.ToString("R", CultureInfo.InvariantCulture));
                sb.Append(" +rf=").Append(el.InverseFlattening.ToString("R", CultureInfo.InvariantCulture));
                var w = datum.Wgs84Parameters;
                if (w != null && !w.HasZeroValuesOnly)
                    sb.Append(string.Format(CultureInfo.InvariantCulture, " +towgs84={0},{1},{2},{3},{4},{5},{6}", w.Dx, w.Dy, w.Dz, w.Ex, w.Ey, w.Ez, w.Ppm));
                if (gcs.PrimeMeridian != null && gcs.PrimeMeridian.Longitude != 0)
                    sb.Append(" +pm=").Append(gcs.PrimeMeridian.Longitude.ToString("R", CultureInfo.InvariantCulture));
            }
            if (pcs != null && pcs.LinearUnit != null)
            {
                if (pcs.LinearUnit.MetersPerUnit == 1) sb.Append(" +units=m");
                else sb.Append(" +to_meter=").Append(pcs.LinearUnit.MetersPerUnit.ToString("R", CultureInfo.InvariantCulture));
            }
            sb.Append(" +no_defs");
            return sb.ToString();
        }

        private static string Proj4Name(string className)
        {
            switch (className.ToLowerInvariant().Replace(' ', '_').Replace('-', '_'))
            {
                case "transverse_mercator": return "tmerc";
                case "mercator":
                case "mercator_1sp":
                case "mercator_2sp": return "merc";
                case "popular_visualisation_pseudo_mercator": return "merc";
                case "lambert_conformal_conic":
                case "lambert_conformal_conic_1sp":
                case "lambert_conformal_conic_2sp": return "lcc";
                case "albers":
                case "albers_conic_equal_area": return "aea";
                case "polar_stereographic": return "stere";
                case "oblique_stereographic": return "sterea";
                case "cassini_soldner": return "cass";
                default: return className;
            }
        }

        private static string Proj4Parameter(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "latitude_of_origin":
                case "latitude_of_center": return "lat_0";
                case "central_meridian":
                case "longitude_of_center": return "lon_0";
                case "scale_factor": return "k";
                case "false_easting": return "x_0";
                case "false_northing": return "y_0";
                case "standard_parallel_1": return "lat_1";
                case "standard_parallel_2": return "lat_2";
                default: return null;
            }
        }

    }

    /// <summary>Unit of a projection's coordinates.</summary>
    public class LinearUnit
    {
        /// <summary>
        /// The unit holds only a name, where DotSpatial's LinearUnit also carries its size in
        /// metres, so code cannot convert with it.
        /// </summary>
        public LinearUnit(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
