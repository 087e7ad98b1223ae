/*
 * Holds one attribute table. Id, Name and Version are plain settable values, while Fields and
 * Records are lists created with the table and exposed without setters. Callers therefore fill
 * these lists in place, and the same list instances live as long as the table.
 */
using System;
using System.Collections.Generic;

namespace LANTEREL.InterConversion.NGIClass
{
    /// <summary>
    /// NDA 파일의 속성 테이블 하나. 짝이 되는 NGI 레이어와 같은 Id와 Name을 가집니다.
    /// </summary>
    public class NDATable
    {
        private int _id = 0;
        private String _name = null;
        private int _version = 0;
        private IList<NDAField> _fields = new List<NDAField>();
        private IList<NDARecord> _records = new List<NDARecord>();

        #region Constructors
        public NDATable()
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
        public int Version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// 속성 정의 목록 (ATTRIB)
        /// </summary>
        public IList<NDAField> Fields
        {
            get { return _fields; }
        }
        public IList<NDARecord> Records
        {
            get { return _records; }
        }
        #endregion
    }
}
