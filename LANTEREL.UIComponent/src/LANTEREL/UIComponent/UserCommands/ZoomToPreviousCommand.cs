namespace LANTEREL.UIComponent.UserCommands
{
    /// <summary>
    /// 이전영역으로 이동: 지도 범위 기록에서 한 단계 앞의 범위로 돌아간다.
    /// </summary>
    public class ZoomToPreviousCommand : UserMapCommand
    {
        public override bool Enabled
        {
            get { return base.Enabled && Map.MapFrame.CanZoomToPrevious(); }
            set { }
        }

        protected override void OnExecute()
        {
            Map.MapFrame.ZoomToPrevious();
            Map.Invalidate();
        }
    }
}
