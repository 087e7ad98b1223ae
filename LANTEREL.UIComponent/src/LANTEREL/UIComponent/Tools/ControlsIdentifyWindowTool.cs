using DotSpatial.Controls;
using LANTEREL.UIComponent.UserMapFunction;

namespace LANTEREL.UIComponent.Tools
{
    /// <summary>
    /// 정보간략조회: 클릭한 곳의 객체 속성을 작은 창에 보여준다.
    /// </summary>
    public class ControlsIdentifyWindowTool : ControlsMapTool
    {
        protected override FunctionMode FunctionMode { get { return FunctionMode.Info; } }

        protected override MapFunction CreateMapFunction()
        {
            return new MapFunctionUserIdentify(Map);
        }
    }
}
