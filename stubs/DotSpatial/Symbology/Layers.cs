// Stand-in for DotSpatial 1.x (DotSpatial.Symbology): only the members LANTEREL ShpViewer calls; drawing is a plain stand-in.
using System;
using System.Collections.Generic;
using DotSpatial.Data;
using DotSpatial.Topology;

namespace DotSpatial.Symbology
{
    /// <summary>A map layer; its Projection (IReproject) is the data set's.</summary>
    public interface ILayer : IReproject
    {
        IDataSet DataSet { get; }
        string LegendText { get; set; }
        bool IsVisible { get; set; }

        /// <summary>The same state as IsVisible.</summary>
        bool Visible { get; set; }

        bool IsSelected { get; set; }
        LegendType LegendType { get; }
        Extent Extent { get; }

        /// <summary>Raised when the layer changes, e.g. its selection.</summary>
        event EventHandler ItemChanged;
    }

    /// <summary>
    /// Feature layer: feature index = position in DataSet.Features = row index in DataSet.DataTable.
    /// Every selection change raises SelectionChanged and ItemChanged once (once per ResumeChanges when suspended).
    /// </summary>
    public interface IFeatureLayer : ILayer
    {
        new IFeatureSet DataSet { get; }
        ISelection Selection { get; }
        IFeatureSymbolizer SelectionSymbolizer { get; }
        ILabelLayer LabelLayer { get; set; }
        bool ShowLabels { get; set; }
        bool EditMode { get; }

        /// <summary>One state per feature; Selected mirrors the selection.</summary>
        FastDrawnState[] DrawnStates { get; }

        IProgressHandler ProgressHandler { get; set; }

        event EventHandler SelectionChanged;

        void Invalidate();
        void Select(IEnumerable<int> indices);
        void UnSelect(IEnumerable<int> indices);
        void SelectAll();
        void InvertSelection();
        void ClearSelection();

        /// <summary>Replaces the selection with the rows DataTable.Select(filterExpression) returns.</summary>
        void SelectByAttribute(string filterExpression);

        /// <summary>Adds the features that intersect the region; true when there were any.</summary>
        bool Select(IEnvelope region, out IEnvelope affectedArea);

        void ZoomToSelectedFeatures();

        /// <summary>The category whose filter matches the feature's row, else the default (unfiltered or first) one.</summary>
        IFeatureCategory GetCategory(IFeature feature);
    }

    public interface IGroup
    {
        void SuspendEvents();
        void ResumeEvents();
    }

    public class LayerEventArgs : EventArgs
    {
        public LayerEventArgs(ILayer layer)
        {
            Layer = layer;
        }

        public ILayer Layer { get; private set; }
    }

    public class FastDrawnState
    {
        public bool Selected { get; set; }
        public IFeatureCategory Category { get; set; }
    }

    public interface IDrawnState
    {
        bool IsSelected { get; }
    }

    public interface IDrawingFilter
    {
        IDictionary<IFeature, IDrawnState> DrawnStates { get; }
    }
}
