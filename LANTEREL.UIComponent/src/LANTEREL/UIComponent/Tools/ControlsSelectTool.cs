using DotSpatial.Controls;
using LANTEREL.UIComponent.UserMapFunction;

namespace LANTEREL.UIComponent.Tools
{
    /// <summary>
    /// 객체선택: 클릭하거나 사각형을 그려 레이어 선택 목록에서 고른 레이어(없으면 모든 레이어)의 객체를 선택한다.
    /// </summary>
    public class ControlsSelectTool : ControlsMapTool
    {
        protected override FunctionMode FunctionMode { get { return FunctionMode.Select; } }

        protected override MapFunction CreateMapFunction()
        {
            return new MapFunctionUserSelect(Map);
        }
    }
}
