namespace LANTEREL.UIComponent.UserCommands
{
    /// <summary>
    /// 새로만들기. 지도를 비우는 일은 이 명령 다음에 불리는 메인폼의 NEW_JOB 처리가 사용자에게
    /// 확인을 받은 뒤에 한다(확인 전에 지우면 취소할 수 없으므로). 이 명령은 메뉴·툴바 항목의
    /// 사용 가능 여부만 정한다: 지도가 작업 중이 아니면 레이어가 없어도 쓸 수 있다.
    /// </summary>
    public class NewMapLayerCommand : UserMapCommand
    {
        public override bool Enabled
        {
            get { return Map != null && !Map.IsBusy; }
            set { }
        }

        protected override void OnExecute()
        {
            // 확인과 지우기는 메인폼의 몫이다(위 설명).
        }
    }
}
