using System;
using System.Collections.Generic;

namespace LANTEREL.InterConversion.NGIClass
{
    /// <summary>
    /// NGI 파일의 레이어 하나 (헤더 정보와 기하 레코드)
    /// </summary>
    public class NGILayer
    {
        private int _id = 0;
        private String _name = null;
        private String _dataSource = null;
        private int _version = 0;
        private String[] _mask = new String[0];
        private int _dimension = 0;
        /// <summary>
        /// Extent and Bound are created here because callers set their values in place.
        /// </summary>
        private NGIBound _extent = new NGIBound();
        private NGIBound _bound = new NGIBound();
        private IList<NGIRecord> _records = new List<NGIRecord>();

        #region Constructors
        public NGILayer()
        { }
        #endregion

        #region Properties
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public String DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }
        public int Version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// 레이어에 있는 공간 타입 목록 (MASK)
        /// </summary>
        public String[] Mask
        {
            get { return _mask; }
            set { _mask = value; }
        }
        public int Dimension
        {
            get { return _dimension; }
            set { _dimension = value; }
        }
        /// <summary>
        /// 레코드 정점의 범위
        /// </summary>
        public NGIBound Extent
        {
            get { return _extent; }
        }
        /// <summary>
        /// 헤더의 BOUND
        /// </summary>
        public NGIBound Bound
        {
            get { return _bound; }
        }
        public IList<NGIRecord> Records
        {
            get { return _records; }
        }
        #endregion
    }
}
