namespace ZALRATIA.Core.XBar.Control
{
    /// <summary>
    /// 菜单对象id号管理
    /// </summary>
    public abstract class XControlID
    {
        /// <summary>
        /// 增幅常量
        /// </summary>
        public const int CONST_BUTTONID_INCREASE = 10000;
    }
}
