using System;
using System.Collections.Generic;
namespace LANTEREL.InterConversion.NGIClass
{
	/// <summary>
	/// NDA数据库表集合
	/// </summary>
    public class NDATables
    {
        #region 变量
        /// <summary>
        /// 数据库文件路径
        /// </summary>
        private String _path;
        /// <summary>
        /// 表集合
        /// </summary>
        private IDictionary<string, NDATable> _tables = new Dictionary<string, NDATable>();
        #endregion
        #region 方法
        /// <summary>
        /// 构造函数
        /// </summary>
		public NDATables()
		{
			
		}
        /// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="path">数据库文件路径</param>
        public NDATables(string path)
		{
			_path = path;
		}
        #endregion
        #region 属性
        /// <summary>
        /// 获得或设置数据库文件路径
        /// </summary>
        public System.String Path
        {
            get { return _path; }
            set { _path = value; }
        }
        /// <summary>
        /// 获得或设置表集合
        /// </summary>
        public IDictionary<string, NDATable> Tables
        {
            // There is no setter, so this dictionary stays the same instance for the object's
            // lifetime. Tables are added or removed through it, names match case-sensitively, and
            // Add with an existing name throws.
            get { return _tables; }
        }
        #endregion
    }
}
