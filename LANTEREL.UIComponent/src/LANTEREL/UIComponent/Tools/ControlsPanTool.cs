/*
 * Pan tool: executing it sets the map to Pan mode and, through ControlsMapTool, adds and activates
 * one MapFunctionUserPan per tool instance.
 */
using DotSpatial.Controls;
using LANTEREL.UIComponent.UserMapFunction;

namespace LANTEREL.UIComponent.Tools
{
    /// <summary>
    /// 이동: 지도를 끌어서 옮긴다.
    /// </summary>
    public class ControlsPanTool : ControlsMapTool
    {
        protected override FunctionMode FunctionMode { get { return FunctionMode.Pan; } }

        protected override MapFunction CreateMapFunction()
        {
            return new MapFunctionUserPan(Map);
        }
    }
}
