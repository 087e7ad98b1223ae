using System.Windows.Forms;

namespace LANTEREL.UIComponent.UserCommands
{
    /// <summary>
    /// 종료: 지도가 놓인 창을 닫는다. 닫기 전 확인은 그 창의 FormClosing 이 한다.
    /// </summary>
    public class ExitApplicationCommand : UserMapCommand
    {
        public override bool Enabled
        {
            get { return Map != null && !Map.IsBusy; }
            set { }
        }

        protected override void OnExecute()
        {
            Control mapControl = Map as Control;
            Form form = mapControl != null ? mapControl.FindForm() : null;
            if (form != null) form.Close();
        }
    }
}
