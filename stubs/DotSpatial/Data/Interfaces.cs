// Stand-in for DotSpatial 1.x (DotSpatial.Data): only the members LANTEREL ShpViewer calls, reading through NetTopologySuite.
using System.Collections.Generic;
using System.Data;
using DotSpatial.Projections;
using DotSpatial.Topology;

namespace DotSpatial.Data
{
    /// <summary>Receives progress messages (status strip).</summary>
    public interface IProgressHandler
    {
        void Progress(string key, int percent, string message);
    }

    public interface IExtent
    {
        double MinX { get; }
        double MinY { get; }
        double MaxX { get; }
        double MaxY { get; }
    }

    /// <summary>A data set opened from a file.</summary>
    public interface IDataSet
    {
        /// <summary>The file name without extension.</summary>
        string Name { get; }
        /// <summary>The full path of the file.</summary>
        string Filename { get; }
        Extent Extent { get; }
    }

    /// <summary>Something with attribute rows.</summary>
    public interface IAttributeSource
    {
        int NumRows();
    }

    public interface IReproject
    {
        ProjectionInfo Projection { get; set; }
    }

    public interface IFeature
    {
        IBasicGeometry BasicGeometry { get; }
        /// <summary>The feature's row; it belongs to the feature set's DataTable.</summary>
        DataRow DataRow { get; }
        FeatureType FeatureType { get; }
        /// <summary>The shapefile record number (1-based, = index in Features + 1).</summary>
        int RecordNumber { get; }
        IEnvelope Envelope { get; }
    }

    public interface IFeatureList : IList<IFeature>
    {
    }

    /// <summary>
    /// Features with attributes. Feature index = position in Features = row index in DataTable.
    /// </summary>
    public interface IFeatureSet : IDataSet, IAttributeSource, IReproject
    {
        IFeatureList Features { get; }
        DataTable DataTable { get; }
        bool AttributesPopulated { get; }
        void FillAttributes();
        /// <summary>Fresh copies of the columns, in no table.</summary>
        DataColumn[] GetColumns();
        void UpdateExtent();
        bool IndexMode { get; set; }
        FeatureType FeatureType { get; }
        /// <summary>The features whose geometry intersects <paramref name="region"/>, in index order.</summary>
        List<IFeature> Select(Extent region);
    }
}
