using System;
using DotSpatial.Controls;
using ZALRATIA.Core.XBar.Command;

namespace LANTEREL.UIComponent.UserCommands
{
    /// <summary>
    /// 지도(IMap)에 대해 한 번 실행되는 메뉴·툴바 명령의 공통 부분. OnCreate 로 받은 지도를 들고,
    /// Enabled 는 그리기마다 불리므로 가볍게 계산한다. 실행 중 예외는 기록만 한다.
    /// </summary>
    public abstract class UserMapCommand : ICommand
    {
        protected static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private IMap m_Map;

        /// <summary>
        /// 기본값: 레이어가 있고 지도가 작업 중이 아닐 때.
        /// </summary>
        public virtual bool Enabled
        {
            get { return Map != null && Map.Layers.Count > 0 && !Map.IsBusy; }
            set { }
        }

        public void OnCreate(object parameter)
        {
            if (parameter is IMap)
                this.Map = parameter as IMap;
        }

        public IMap Map
        {
            get { return m_Map; }
            set { m_Map = value; }
        }

        public void Execute()
        {
            if (this.Map == null) return;
            try
            {
                OnExecute();
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        protected abstract void OnExecute();
    }
}
