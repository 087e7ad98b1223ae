using System;
namespace LANTEREL.InterConversion.NGIClass
{
	/// <summary>
	/// NDA数据库属性类
	/// </summary>
    public class NDAField
    {
        #region 变量
        /// <summary>
        /// 属性名
        /// </summary>
        private String _name;
        /// <summary>
        /// 属性值类型
        /// </summary>
        private String _type;
        /// <summary>
        /// 属性值大小
        /// </summary>
        private int _size;
        /// <summary>
        /// 属性值小数点位数
        /// </summary>
        private int _dec;
        /// <summary>
        /// 是否为唯一属性
        /// </summary>
        private bool _isUnique;
        #endregion
        #region 方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public NDAField() { }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">属性名</param>
        public NDAField(string name)
        {
            // Only the name is set here; Type stays null, Size and Dec stay 0, and IsUnique stays
            // false until they are assigned through the properties.
            _name = name;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">属性名</param>
        /// <param name="type">属性值类型</param>
        /// <param name="size">属性值大小</param>
        /// <param name="dec">属性值小数点位数</param>
        /// <param name="isUnique">是否唯一属性</param>
        public NDAField(string name, String type, int size,int dec,bool isUnique)
        {
            // Values are stored as given with no checks, so a negative Size or a Dec larger than
            // Size is kept unchanged.
            _name = name;
            _type = type;
            _size = size;
            _dec = dec;
            _isUnique = isUnique;
        }
        #endregion
        #region 属性
        /// <summary>
        /// 获得或设置属性名
        /// </summary>
        public System.String Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// 获得或设置属性值类型
        /// </summary>
        public System.String Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// 获得或设置属性值大小
        /// </summary>
        public int Size
        {
            get { return _size; }
            // Any value is accepted and nothing ties Size to Dec, so a caller that changes one has
            // to keep the other consistent.
            set { _size = value; }
        }
        /// <summary>
        /// 获得或设置属性值小数点位数
        /// </summary>
        public int Dec
        {
            get { return _dec; }
            set { _dec = value; }
        }
        /// <summary>
        /// 获得或设置是否为唯一属性
        /// </summary>
        public bool IsUnique
        {
            get { return _isUnique; }
            set { _isUnique = value; }
        }
        #endregion
    }
}
