// Stand-in for DotSpatial 1.x (DotSpatial.Data): only the members LANTEREL ShpViewer calls, reading through NetTopologySuite.
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DotSpatial.Projections;
using DotSpatial.Topology;
using NetTopologySuite.Geometries;
using NtsEnvelope = NetTopologySuite.Geometries.Envelope;

namespace DotSpatial.Data
{
    /// <summary>
    /// Features kept in memory with their attributes in <see cref="DataTable"/>.
    /// Feature index = position in Features = row index in DataTable.
    /// </summary>
    public class FeatureSet : IFeatureSet
    {
        private Extent _extent;

        public FeatureSet()
        {
            Features = new FeatureList();
            DataTable = new DataTable();
            AttributesPopulated = true;
        }

        public string Name { get; set; }
        public string Filename { get; set; }
        public IFeatureList Features { get; private set; }
        public DataTable DataTable { get; protected set; }
        public bool AttributesPopulated { get; protected set; }
        /// <summary>
        /// In this stub, IndexMode is a plain flag that changes nothing about how features are
        /// held. In DotSpatial, setting it switches the set between a list of feature objects and
        /// vertex arrays with shape indices.
        /// </summary>
        public bool IndexMode { get; set; }
        public FeatureType FeatureType { get; protected set; }
        public ProjectionInfo Projection { get; set; }

        /// <summary>A copy of the bounds of all features (computed on first use and by UpdateExtent).</summary>
        public Extent Extent
        {
            get
            {
                if (_extent == null) UpdateExtent();
                return new Extent(_extent.MinX, _extent.MinY, _extent.MaxX, _extent.MaxY);
            }
        }

        public int NumRows()
        {
            return Features.Count;
        }

        public IFeature GetFeature(int index)
        {
            return Features[index];
        }

        /// <summary>Attributes are read with the features; this only reads them when they are not yet.</summary>
        public virtual void FillAttributes()
        {
            AttributesPopulated = true;
        }

        public DataColumn[] GetColumns()
        {
            return DataTable.Columns.Cast<DataColumn>()
                .Select(c => c is Field ? ((Field)c).Copy() : new DataColumn(c.ColumnName, c.DataType))
                .ToArray();
        }

        public void UpdateExtent()
        {
            var env = new NtsEnvelope();
            foreach (var f in Features.OfType<Feature>())
                env.ExpandToInclude(f.Geometry.EnvelopeInternal);
            _extent = env.IsNull ? new Extent() : new Extent(env.MinX, env.MinY, env.MaxX, env.MaxY);
        }

        public List<IFeature> Select(Extent region)
        {
            var result = new List<IFeature>();
            if (region == null || region.IsEmpty()) return result;
            var env = new NtsEnvelope(region.MinX, region.MaxX, region.MinY, region.MaxY);
            var rect = GeometryFactory.Default.ToGeometry(env);
            foreach (var f in Features.OfType<Feature>())
            {
                if (f.Geometry.EnvelopeInternal.Intersects(env) && f.Geometry.Intersects(rect))
                    result.Add(f);
            }
            return result;
        }

        /// <summary>Replaces the content with copies of <paramref name="source"/>'s features (and attributes).</summary>
        public void CopyFeatures(IFeatureSet source, bool copyAttributes)
        {
            Features.Clear();
            DataTable = new DataTable();
            if (copyAttributes) DataTable.Columns.AddRange(source.GetColumns());
            FeatureType = source.FeatureType;
            Projection = source.Projection;
            for (int i = 0; i < source.Features.Count; i++)
            {
                var src = source.Features[i];
                DataRow row = DataTable.NewRow();
                if (copyAttributes) row.ItemArray = src.DataRow.ItemArray;
                DataTable.Rows.Add(row);
                var srcFeature = src as Feature;
                var geometry = srcFeature != null ? srcFeature.Geometry.Copy() : ToNts(src.BasicGeometry);
                Features.Add(new Feature(geometry, row, i + 1, FeatureType));
            }
            AttributesPopulated = true;
            UpdateExtent();
        }

        /// <summary>Transforms every vertex in place to <paramref name="targetProjection"/>.</summary>
        public void Reproject(ProjectionInfo targetProjection)
        {
            if (Projection == null || targetProjection == null) return;
            foreach (var f in Features.OfType<Feature>())
            {
                var g = f.Geometry.Copy();
                g.Apply(new ReprojectFilter(Projection, targetProjection));
                g.GeometryChanged();
                f.Geometry = g;
            }
            Projection = targetProjection;
            UpdateExtent();
        }

        private static Geometry ToNts(IBasicGeometry g)
        {
            var b = g as BasicGeometry;
            return b != null ? b.Inner.Copy() : GeometryCollection.Empty;
        }

        private class ReprojectFilter : ICoordinateSequenceFilter
        {
            private readonly ProjectionInfo _source, _target;

            public ReprojectFilter(ProjectionInfo source, ProjectionInfo target)
            {
                _source = source;
                _target = target;
            }

            public bool Done { get { return false; } }
            public bool GeometryChanged { get { return true; } }

            public void Filter(CoordinateSequence seq, int i)
            {
                var xy = new[] { seq.GetX(i), seq.GetY(i) };
                var z = new[] { seq.HasZ ? seq.GetZ(i) : double.NaN };
                DotSpatial.Projections.Reproject.ReprojectPoints(xy, z, _source, _target, 0, 1);
                seq.SetX(i, xy[0]);
                seq.SetY(i, xy[1]);
                if (seq.HasZ) seq.SetZ(i, z[0]);
            }
        }
    }
}
