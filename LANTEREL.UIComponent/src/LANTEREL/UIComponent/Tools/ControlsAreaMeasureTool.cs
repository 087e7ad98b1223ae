using DotSpatial.Controls;
using LANTEREL.UIComponent.UserMapFunction;

namespace LANTEREL.UIComponent.Tools
{
    /// <summary>
    /// 면적측정: 클릭한 점들로 닫은 다각형의 면적을 지도 단위의 제곱으로 보여준다.
    /// </summary>
    public class ControlsAreaMeasureTool : ControlsMapTool
    {
        protected override FunctionMode FunctionMode { get { return FunctionMode.Measure; } }

        protected override MapFunction CreateMapFunction()
        {
            return new MapFunctionUserMeasure(Map, true);
        }
    }
}
