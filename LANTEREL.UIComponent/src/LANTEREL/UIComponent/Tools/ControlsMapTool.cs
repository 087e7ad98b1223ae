using DotSpatial.Controls;
using LANTEREL.UIComponent.UserCommands;
using ZALRATIA.Core.XBar.Command;

namespace LANTEREL.UIComponent.Tools
{
    /// <summary>
    /// 지도 도구(ITool)의 공통 부분. 실행하면 지도의 FunctionMode 를 도구의 값으로 바꾸고(그때 AlwaysOn 이 아닌
    /// 지도 기능은 모두 꺼진다), 도구의 지도 기능을 처음 한 번 지도의 MapFunctions 에 넣은 뒤 켠다.
    /// 메뉴 항목과 툴바 단추는 각자 도구 인스턴스를 가지므로 각자 자기 지도 기능을 가진다.
    /// </summary>
    public abstract class ControlsMapTool : UserMapCommand, ITool
    {
        private bool m_IsChecked;
        private MapFunction m_mapFunction;

        public bool IsChecked
        {
            get { return m_IsChecked; }
            set { m_IsChecked = value; }
        }

        protected abstract FunctionMode FunctionMode { get; }

        /// <summary>
        /// 도구가 쓸 지도 기능. 기능 없이 모드만 바꾸는 도구는 null.
        /// </summary>
        protected abstract MapFunction CreateMapFunction();

        protected override void OnExecute()
        {
            Map.FunctionMode = FunctionMode;
            if (m_mapFunction == null)
            {
                m_mapFunction = CreateMapFunction();
                if (m_mapFunction == null) return;
                Map.MapFunctions.Add(m_mapFunction);
            }
            m_mapFunction.Activate();
        }
    }
}
