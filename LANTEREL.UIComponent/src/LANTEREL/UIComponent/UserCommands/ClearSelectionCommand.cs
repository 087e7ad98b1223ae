namespace LANTEREL.UIComponent.UserCommands
{
    /// <summary>
    /// 선택객체해제: 모든 피처 레이어의 선택을 지운다.
    /// </summary>
    public class ClearSelectionCommand : UserMapCommand
    {
        protected override void OnExecute()
        {
            if (Map.ClearSelection()) Map.Invalidate();
        }
    }
}
