// Stand-in for DotSpatial 1.x (DotSpatial.Controls): only the members LANTEREL ShpViewer calls; drawing is a plain stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using DotSpatial.Data;
using DotSpatial.Symbology;
using DotSpatial.Topology;

namespace DotSpatial.Controls
{
    /// <summary>Ordered layers (first drawn first). ItemChanged (sender = the collection) follows add, remove, clear and reorder.</summary>
    public interface IMapLayerCollection : IEnumerable<IMapLayer>
    {
        int Count { get; }
        IMapLayer this[int index] { get; }
        void Add(IMapLayer layer);
        void AddRange(IEnumerable<IMapLayer> layers);
        bool Remove(IMapLayer layer);
        void Clear();

        /// <summary>Holds back ItemChanged until the matching ResumeEvents, which then raises it once.</summary>
        void SuspendEvents();

        void ResumeEvents();
        event EventHandler ItemChanged;
    }

    public class MapLayerCollection : IMapLayerCollection
    {
        private readonly List<IMapLayer> _layers = new List<IMapLayer>();
        private readonly MapFrame _frame;
        private int _suspended;
        private bool _changed;

        /// <summary>A standalone collection, not attached to a map.</summary>
        public MapLayerCollection()
        {
        }

        internal MapLayerCollection(MapFrame frame)
        {
            _frame = frame;
        }

        public event EventHandler ItemChanged;
        public event EventHandler<LayerEventArgs> LayerRemoved;

        public int Count { get { return _layers.Count; } }
        public IMapLayer this[int index] { get { return _layers[index]; } }

        public void Add(IMapLayer layer)
        {
            Insert(layer);
            OnItemChanged();
        }

        /// <summary>Creates a point (Point/MultiPoint), line or polygon layer for the feature set and appends it.</summary>
        public IMapLayer Add(IFeatureSet featureSet)
        {
            IMapLayer layer;
            switch (featureSet.FeatureType)
            {
                case FeatureType.Point:
                case FeatureType.MultiPoint:
                    layer = new MapPointLayer(featureSet);
                    break;
                case FeatureType.Line:
                    layer = new MapLineLayer(featureSet);
                    break;
                case FeatureType.Polygon:
                    layer = new MapPolygonLayer(featureSet);
                    break;
                default:
                    throw new ArgumentException("Unsupported feature type " + featureSet.FeatureType, "featureSet");
            }
            Add(layer);
            return layer;
        }

        public void AddRange(IEnumerable<IMapLayer> layers)
        {
            bool any = false;
            foreach (IMapLayer layer in layers)
            {
                Insert(layer);
                any = true;
            }
            if (any) OnItemChanged();
        }

        public bool Remove(IMapLayer layer)
        {
            if (!_layers.Remove(layer)) return false;
            Detach(layer);
            LayerRemoved?.Invoke(this, new LayerEventArgs(layer));
            OnItemChanged();
            return true;
        }

        public void Clear()
        {
            foreach (IMapLayer layer in _layers) Detach(layer);
            _layers.Clear();
            OnItemChanged();
        }

        /// <summary>Reverses the order in place.</summary>
        public void Reverse()
        {
            _layers.Reverse();
            OnItemChanged();
        }

        public void SuspendEvents() { _suspended++; }

        public void ResumeEvents()
        {
            if (_suspended > 0) _suspended--;
            if (_suspended == 0 && _changed) OnItemChanged();
        }

        public IEnumerator<IMapLayer> GetEnumerator() { return _layers.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        private void Insert(IMapLayer layer)
        {
            _layers.Add(layer);
            var fl = layer as MapFeatureLayer;
            if (_frame != null && fl != null) fl.Frame = _frame;
        }

        private void Detach(IMapLayer layer)
        {
            var fl = layer as MapFeatureLayer;
            if (_frame != null && fl != null && fl.Frame == _frame) fl.Frame = null;
        }

        private void OnItemChanged()
        {
            _changed = true;
            if (_suspended > 0) return;
            _changed = false;
            ItemChanged?.Invoke(this, EventArgs.Empty);
            if (_frame != null) _frame.Invalidate();
        }
    }
}
