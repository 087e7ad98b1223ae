using DotSpatial.Controls;

namespace LANTEREL.UIComponent.Tools
{
    /// <summary>
    /// 도구초기화: 지도 도구를 모두 끈다(FunctionMode.None). 휠 확대·축소는 AlwaysOn 이라 남는다.
    /// 레이어가 없어도 쓸 수 있다.
    /// </summary>
    public class ControlsInitializeTool : ControlsMapTool
    {
        public override bool Enabled
        {
            get { return Map != null && !Map.IsBusy; }
            set { }
        }

        protected override FunctionMode FunctionMode { get { return FunctionMode.None; } }

        protected override MapFunction CreateMapFunction()
        {
            return null;
        }
    }
}
