using DotSpatial.Controls;
using LANTEREL.UIComponent.UserMapFunction;

namespace LANTEREL.UIComponent.Tools
{
    /// <summary>
    /// 축소: 클릭한 점을 가운데로 두 배 축소하거나, 지금 화면을 끌어서 그린 사각형 크기로 줄인다.
    /// </summary>
    public class ControlsZoomOutTool : ControlsMapTool
    {
        protected override FunctionMode FunctionMode { get { return FunctionMode.ZoomOut; } }

        protected override MapFunction CreateMapFunction()
        {
            return new MapFunctionUserZoom(Map, false);
        }
    }
}
