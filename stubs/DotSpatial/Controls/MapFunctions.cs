// Stand-in for DotSpatial 1.x (DotSpatial.Controls): only the members LANTEREL ShpViewer calls; drawing is a plain stand-in.
using System;
using System.Linq;
using System.Windows.Forms;
using DotSpatial.Topology;

namespace DotSpatial.Controls
{
    public enum FunctionMode { None, Pan, ZoomIn, ZoomOut, Select, Info, Measure }

    public enum ActionMode { Prompt, Always, Never, PromptOnce }

    /// <summary>Input a map function claims; functions sharing a style push each other out, AlwaysOn ones stay.</summary>
    [Flags]
    public enum YieldStyles { None = 0, LeftButton = 1, RightButton = 2, Scroll = 4, Keyboard = 8, AlwaysOn = 16 }

    public interface IMapFunction
    {
        void Activate();
        void Deactivate();
        bool Enabled { get; }
        YieldStyles YieldStyle { get; set; }
    }

    /// <summary>Base of the map tools: the Map hands its mouse events to every enabled function.</summary>
    public class MapFunction : IMapFunction
    {
        public MapFunction(IMap map)
        {
            Map = map;
        }

        public bool Enabled { get; private set; }
        public YieldStyles YieldStyle { get; set; }
        public IMap Map { get; set; }

        /// <summary>
        /// Enables this function (adding it to the map's list if missing) and deactivates every other
        /// enabled function of the map that shares an input style with it, unless that one is AlwaysOn.
        /// </summary>
        public void Activate()
        {
            if (Map != null)
            {
                if (!Map.MapFunctions.Contains(this)) Map.MapFunctions.Add(this);
                foreach (IMapFunction f in Map.MapFunctions.ToList())
                {
                    if (f == this || !f.Enabled || (f.YieldStyle & YieldStyles.AlwaysOn) != 0) continue;
                    if ((f.YieldStyle & YieldStyle & ~YieldStyles.AlwaysOn) != 0) f.Deactivate();
                }
            }
            Enabled = true;
            OnActivate();
        }

        public void Deactivate()
        {
            Enabled = false;
            OnDeactivate();
        }

        public void DoMouseDown(GeoMouseArgs e) { OnMouseDown(e); }
        public void DoMouseMove(GeoMouseArgs e) { OnMouseMove(e); }
        public void DoMouseUp(GeoMouseArgs e) { OnMouseUp(e); }
        public void DoMouseWheel(GeoMouseArgs e) { OnMouseWheel(e); }
        public void DoMouseDoubleClick(GeoMouseArgs e) { OnMouseDoubleClick(e); }

        protected virtual void OnActivate() { }
        protected virtual void OnDeactivate() { }
        protected virtual void OnMouseDown(GeoMouseArgs e) { }
        protected virtual void OnMouseMove(GeoMouseArgs e) { }
        protected virtual void OnMouseUp(GeoMouseArgs e) { }
        protected virtual void OnMouseWheel(GeoMouseArgs e) { }
        protected virtual void OnMouseDoubleClick(GeoMouseArgs e) { }
    }

    /// <summary>The keyboard navigation every new Map starts with (the project removes it).</summary>
    public class MapFunctionKeyNavigation : MapFunction
    {
        public MapFunctionKeyNavigation(IMap map) : base(map)
        {
            YieldStyle = YieldStyles.Keyboard | YieldStyles.AlwaysOn;
        }
    }

    public class GeoMouseArgs : MouseEventArgs
    {
        public GeoMouseArgs(MouseEventArgs e, IMap map) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            GeographicLocation = map.PixelToProj(e.Location);
        }

        public Coordinate GeographicLocation { get; private set; }
    }
}
