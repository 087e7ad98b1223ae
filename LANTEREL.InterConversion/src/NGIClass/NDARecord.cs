using System.Collections.Generic;

namespace LANTEREL.InterConversion.NGIClass
{
    /// <summary>
    /// NDA파일의 레코드에 대한 정보를 처리하는 클래스입니다.
    /// <para>이 클래스는 레코드의 인덱스, 필드, 값 정보를 가집니다.</para>
    /// </summary>
    public class NDARecord
    {
        #region private variable declaration

        /// <summary>
        /// Id, fields and values default to 0 and null until a constructor or property sets them.
        /// </summary>
        private int _id;
        private IList<NDAField> _fields;
        private IList<object> _values;

        #endregion

        #region public constructer

        /// <summary>
        /// NDARecord 클래스의 인스턴스를 초기화 합니다.
        /// </summary>
        public NDARecord() { }

        /// <summary>
        /// NDARecord 클래스의 인스턴스를 특정 값으로 초기화 합니다.
        /// </summary>
        public NDARecord(int id)
        {
            _id = id;
        }

        /// <summary>
        /// NDARecord 클래스의 인스턴스를 특정 값으로 초기화 합니다.
        /// </summary>
        public NDARecord(IList<NDAField> fields)
        {
            // With a null field list, Values stays null and FieldCount throws when read.
            _fields = fields;
            if (fields != null)
                _values = new List<object>(this.FieldCount);
        }

        /// <summary>
        /// NDARecord 클래스의 인스턴스를 특정 값으로 초기화 합니다.
        /// </summary>
        public NDARecord(int id, IList<NDAField> fields) 
		{ 
			_id = id;
			_fields = fields;
            if (fields != null)
                _values = new List<object>(this.FieldCount);
		}

        #endregion

        #region public properties

        /// <summary>
        /// 레코드의 인덱스를 가져오거나 설정합니다.
        /// </summary>
        public int Id { get { return _id; } set { _id = value; } }

        /// <summary>
        /// 레코드의 필드 정보를 가져오거나 설정합니다.
        /// </summary>
        public IList<NDAField> Fields
        {
            get { return _fields; }
            set 
            { 
                _fields = value;
                // Assigning a non-null field list always replaces Values with a new empty list,
                // dropping any values already added.
                if (_fields != null)
                    _values = new List<object>(this.FieldCount);
            }
        }

        /// <summary>
        /// 레코드의 필드 수를 가져옵니다.
        /// </summary>
        public int FieldCount
        {
            // Throws NullReferenceException when no field list has been set.
            get { return _fields.Count; }
        }

        /// <summary>
        /// 레코드의 값정보를 가져옵니다.
        /// </summary>
        public IList<object> Values
        {
            get { return _values; }
        }

        #endregion
    }
}
