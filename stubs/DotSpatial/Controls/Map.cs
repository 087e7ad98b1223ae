// Stand-in for DotSpatial 1.x (DotSpatial.Controls): only the members LANTEREL ShpViewer calls; drawing is a plain stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DotSpatial.Data;
using DotSpatial.Projections;
using DotSpatial.Symbology;
using DotSpatial.Topology;

namespace DotSpatial.Controls
{
    public interface ILegend
    {
    }

    public interface IMap
    {
        IMapLayerCollection Layers { get; }
        IMapFrame MapFrame { get; }
        bool IsBusy { get; set; }
        bool IsZoomedToMaxExtent { get; set; }
        Extent ViewExtents { get; set; }
        FunctionMode FunctionMode { get; set; }
        List<IMapFunction> MapFunctions { get; }
        ProjectionInfo Projection { get; set; }

        /// <summary>Union of the layers' extents (widened by 10% with includeBuffer); null without layers.</summary>
        Extent GetMaxExtent(bool includeBuffer);

        Coordinate PixelToProj(System.Drawing.Point position);
        System.Drawing.Point ProjToPixel(Coordinate location);

        /// <summary>Clears the selection of every feature layer; true when something was selected.</summary>
        bool ClearSelection();

        IFeatureLayer[] GetFeatureLayers();
        void ZoomToMaxExtent();
        void Invalidate();
    }

    /// <summary>
    /// Map control: layers and view in its MapFrame, mouse events handed to the enabled map functions.
    /// Drawing is a plain stand-in: background plus the features' outlines.
    /// </summary>
    public class Map : Control, IMap
    {
        private readonly MapFrame _frame;
        private FunctionMode _functionMode;

        public Map()
        {
            DoubleBuffered = true;
            _frame = new MapFrame(this);
            MapFunctions = new List<IMapFunction>();
            new MapFunctionKeyNavigation(this).Activate();
        }

        public IMapLayerCollection Layers { get { return _frame.Layers; } }
        public IMapFrame MapFrame { get { return _frame; } }
        public List<IMapFunction> MapFunctions { get; private set; }
        public bool IsBusy { get; set; }
        public bool IsZoomedToMaxExtent { get; set; }
        public ProjectionInfo Projection { get; set; }
        public IProgressHandler ProgressHandler { get; set; }
        public ILegend Legend { get; set; }
        public ActionMode ProjectionModeDefine { get; set; }
        public ActionMode ProjectionModeReproject { get; set; }
        public bool CollectAfterDraw { get; set; }
        public bool CollisionDetection { get; set; }
        public bool ExtendBuffer { get; set; }
        public bool RedrawLayersWhileResizing { get; set; }
        public bool SelectionEnabled { get; set; } = true;
        public bool ZoomOutFartherThanMaxExtent { get; set; }

        public Extent ViewExtents
        {
            get { return _frame.ViewExtents; }
            set { _frame.ViewExtents = value; }
        }

        /// <summary>Deactivates every map function that is not AlwaysOn, then stores the mode.</summary>
        public FunctionMode FunctionMode
        {
            get { return _functionMode; }
            set
            {
                foreach (IMapFunction f in MapFunctions.ToList())
                    if (f.Enabled && (f.YieldStyle & YieldStyles.AlwaysOn) == 0) f.Deactivate();
                _functionMode = value;
            }
        }

        public Coordinate PixelToProj(System.Drawing.Point position) { return _frame.ToProj(position); }

        public System.Drawing.Point ProjToPixel(Coordinate location) { return System.Drawing.Point.Round(_frame.ToPixel(location)); }

        public Extent GetMaxExtent(bool includeBuffer)
        {
            Extent max = null;
            foreach (IMapLayer layer in Layers)
            {
                Extent e = layer.Extent;
                if (e == null || e.IsEmpty()) continue;
                if (max == null) max = new Extent(e.MinX, e.MinY, e.MaxX, e.MaxY);
                else max.ExpandToInclude(e);
            }
            if (max != null && includeBuffer)
            {
                double bx = max.Width * 0.05, by = max.Height * 0.05;
                max = new Extent(max.MinX - bx, max.MinY - by, max.MaxX + bx, max.MaxY + by);
            }
            return max;
        }

        public void ZoomToMaxExtent()
        {
            Extent max = GetMaxExtent(true);
            if (max == null) return;
            ViewExtents = max;
            IsZoomedToMaxExtent = true;
        }

        public bool ClearSelection()
        {
            bool any = false;
            foreach (IFeatureLayer layer in GetFeatureLayers())
            {
                if (layer.Selection.Count == 0) continue;
                any = true;
                layer.ClearSelection();
            }
            return any;
        }

        public IFeatureLayer[] GetFeatureLayers() { return Layers.OfType<IFeatureLayer>().ToArray(); }

        public void ResetBuffer() { Invalidate(); }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_frame != null) _frame.Refit();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (IsBusy) return;
            IEnvelope view = _frame.ViewExtents.ToEnvelope();
            foreach (MapFeatureLayer layer in Layers.OfType<MapFeatureLayer>().Where(l => l.IsVisible))
                layer.DrawOutlines(e.Graphics, view, _frame.ToPixel);
        }

        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); Forward(e, (f, a) => f.DoMouseDown(a)); }
        protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); Forward(e, (f, a) => f.DoMouseMove(a)); }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); Forward(e, (f, a) => f.DoMouseUp(a)); }
        protected override void OnMouseWheel(MouseEventArgs e) { base.OnMouseWheel(e); Forward(e, (f, a) => f.DoMouseWheel(a)); }
        protected override void OnMouseDoubleClick(MouseEventArgs e) { base.OnMouseDoubleClick(e); Forward(e, (f, a) => f.DoMouseDoubleClick(a)); }

        /// <summary>Hands the event to each enabled map function, in list order, over a copy of the list.</summary>
        private void Forward(MouseEventArgs e, Action<MapFunction, GeoMouseArgs> handler)
        {
            List<MapFunction> enabled = MapFunctions.OfType<MapFunction>().Where(f => f.Enabled).ToList();
            if (enabled.Count == 0) return;
            var args = new GeoMouseArgs(e, this);
            foreach (MapFunction f in enabled) handler(f, args);
        }
    }
}
