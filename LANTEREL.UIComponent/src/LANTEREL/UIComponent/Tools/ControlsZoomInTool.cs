using DotSpatial.Controls;
using LANTEREL.UIComponent.UserMapFunction;

namespace LANTEREL.UIComponent.Tools
{
    /// <summary>
    /// 확대: 클릭한 점을 가운데로 두 배 확대하거나, 끌어서 그린 사각형으로 확대한다.
    /// </summary>
    public class ControlsZoomInTool : ControlsMapTool
    {
        protected override FunctionMode FunctionMode { get { return FunctionMode.ZoomIn; } }

        protected override MapFunction CreateMapFunction()
        {
            return new MapFunctionUserZoom(Map, true);
        }
    }
}
