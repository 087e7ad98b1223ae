namespace LANTEREL.UIComponent.UserCommands
{
    /// <summary>
    /// 다음영역으로 이동: 이전영역으로 돌아간 뒤 범위 기록에서 한 단계 뒤로 다시 간다.
    /// </summary>
    public class ZoomToNextCommand : UserMapCommand
    {
        public override bool Enabled
        {
            get { return base.Enabled && Map.MapFrame.CanZoomToNext(); }
            set { }
        }

        protected override void OnExecute()
        {
            Map.MapFrame.ZoomToNext();
            Map.Invalidate();
        }
    }
}
