// Stand-in for DotSpatial 1.x (DotSpatial.Controls): only the members LANTEREL ShpViewer calls; drawing is a plain stand-in.
using System;
using System.Collections.Generic;
using System.Drawing;
using DotSpatial.Data;
using DotSpatial.Symbology;
using DotSpatial.Topology;

namespace DotSpatial.Controls
{
    public interface IMapFrame : IGroup
    {
        /// <summary>The same collection as the map's Layers.</summary>
        IMapLayerCollection Layers { get; }

        /// <summary>The visible extent: the requested one widened to the aspect of the map's client area.</summary>
        Extent ViewExtents { get; set; }

        bool ExtentsInitialized { get; set; }
        event EventHandler<LayerEventArgs> LayerRemoved;

        /// <summary>Removes the layer from Layers, raising LayerRemoved.</summary>
        bool Remove(ILayer layer);

        void ZoomToPrevious();
        void ZoomToNext();
        bool CanZoomToPrevious();
        bool CanZoomToNext();
    }

    /// <summary>Layers and view of a Map. Every ViewExtents change is recorded; moving through the history is not.</summary>
    public class MapFrame : IMapFrame
    {
        private readonly Map _map;
        private readonly MapLayerCollection _layers;
        private readonly List<Extent> _history = new List<Extent>();
        private int _current = -1;
        private Extent _requested = new Extent(-180, -90, 180, 90);
        private Extent _view;

        internal MapFrame(Map map)
        {
            _map = map;
            _layers = new MapLayerCollection(this);
            _view = Fit(_requested);
        }

        public event EventHandler<LayerEventArgs> LayerRemoved { add { _layers.LayerRemoved += value; } remove { _layers.LayerRemoved -= value; } }

        public IMapLayerCollection Layers { get { return _layers; } }
        public bool ExtentsInitialized { get; set; }

        public Extent ViewExtents
        {
            get { return Copy(_view); }
            set
            {
                if (value == null || value.IsEmpty()) return;
                _history.RemoveRange(_current + 1, _history.Count - _current - 1);
                _history.Add(Copy(value));
                _current = _history.Count - 1;
                Show(value);
            }
        }

        /// <summary>Holds back the Layers' ItemChanged until ResumeEvents.</summary>
        public void SuspendEvents() { _layers.SuspendEvents(); }
        public void ResumeEvents() { _layers.ResumeEvents(); }

        public bool Remove(ILayer layer)
        {
            var mapLayer = layer as IMapLayer;
            return mapLayer != null && _layers.Remove(mapLayer);
        }

        public bool CanZoomToPrevious() { return _current > 0; }
        public bool CanZoomToNext() { return _current < _history.Count - 1; }

        public void ZoomToPrevious()
        {
            if (CanZoomToPrevious()) Show(_history[--_current]);
        }

        public void ZoomToNext()
        {
            if (CanZoomToNext()) Show(_history[++_current]);
        }

        internal void Invalidate() { _map.Invalidate(); }

        /// <summary>Refits the requested extent after the client area changed size.</summary>
        internal void Refit()
        {
            _view = Fit(_requested);
        }

        internal PointF ToPixel(Coordinate c)
        {
            System.Drawing.Size size = ClientSize();
            return new PointF((float)((c.X - _view.MinX) * size.Width / _view.Width), (float)((_view.MaxY - c.Y) * size.Height / _view.Height));
        }

        internal Coordinate ToProj(System.Drawing.Point p)
        {
            System.Drawing.Size size = ClientSize();
            return new Coordinate(_view.MinX + p.X * _view.Width / size.Width, _view.MaxY - p.Y * _view.Height / size.Height);
        }

        private void Show(Extent requested)
        {
            _requested = Copy(requested);
            _view = Fit(_requested);
            _map.Invalidate();
        }

        /// <summary>Widens the extent about its centre to the client aspect (a point becomes 1 x 1 unit).</summary>
        private Extent Fit(Extent e)
        {
            System.Drawing.Size size = ClientSize();
            double w = e.Width, h = e.Height, ratio = (double)size.Width / size.Height;
            if (w <= 0 && h <= 0) w = h = 1;
            if (h <= 0 || w / h > ratio) h = w / ratio;
            else w = h * ratio;
            double cx = (e.MinX + e.MaxX) / 2, cy = (e.MinY + e.MaxY) / 2;
            return new Extent(cx - w / 2, cy - h / 2, cx + w / 2, cy + h / 2);
        }

        private System.Drawing.Size ClientSize()
        {
            System.Drawing.Size s = _map.ClientSize;
            return new System.Drawing.Size(Math.Max(1, s.Width), Math.Max(1, s.Height));
        }

        private static Extent Copy(Extent e)
        {
            return new Extent(e.MinX, e.MinY, e.MaxX, e.MaxY);
        }
    }
}
