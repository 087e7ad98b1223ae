using DotSpatial.Controls;
using LANTEREL.UIComponent.UserMapFunction;

namespace LANTEREL.UIComponent.Tools
{
    /// <summary>
    /// 길이측정: 클릭한 점들을 잇는 꺾은선의 길이를 지도 단위로 보여준다.
    /// </summary>
    public class ControlsLineMeasureTool : ControlsMapTool
    {
        protected override FunctionMode FunctionMode { get { return FunctionMode.Measure; } }

        protected override MapFunction CreateMapFunction()
        {
            return new MapFunctionUserMeasure(Map, false);
        }
    }
}
