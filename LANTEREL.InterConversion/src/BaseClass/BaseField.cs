/*
 * Wraps one DotSpatial column as an NGI attribute description: the constructor reads name,
 * caption, data type, length and decimal count once, and the properties expose the result. Type
 * ends up as one of the three TYPE_ constants, or null when the column type is not handled by the
 * switch. NameSize and Domain let callers size a column by the names of a code list when a domain
 * is attached instead of by the column length.
 */
using System;

namespace LANTEREL.InterConversion.BaseClass
{
    /// <summary>
    /// NGI 기본 속성 클래스
    /// (엔지아이 원본 데이터의 속성을 클래스화 한것)
    /// </summary>
    public class BaseField
    {
        /// <summary>
        /// Type names used in NDA field definitions; ToNGIConverter compares against these same
        /// strings when building fields and default values.
        /// </summary>
        public const string TYPE_STRING = "STRING";
        public const string TYPE_NUMERIC = "NUMERIC";
        public const string TYPE_DATE = "DATE";

        private bool _isValidInNGI = false;
        private string _fieldName = null;
        private string _fieldAlias = null;
        private string _Type = null;
        private int _size = 0;
        private int _dec = 0;
        private BaseDomain _Domain = null;

        public BaseField(DotSpatial.Data.Field field, bool validInNGI)
        {
            _fieldName = field.ColumnName;
            _fieldAlias = field.Caption;
            // An empty or missing caption falls back to the column name, and spaces are then
            // stripped, so a caption of "Road Name" gives the alias "RoadName".
            if (string.IsNullOrEmpty(_fieldAlias)) _fieldAlias = _fieldName;
            _fieldAlias = _fieldAlias.Replace(" ", "");
            // Types not listed here, and Byte columns whose type character is neither N nor C,
            // leave _Type null with size and decimals at 0.
            switch (System.Type.GetTypeCode(field.DataType))
            {
                case TypeCode.String:
                    _Type = TYPE_STRING;
                    _size = field.Length;
                    _dec = 0;
                    break;
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    _Type = TYPE_NUMERIC;
                    _size = field.Length;
                    _dec = 0;
                    break;
                case TypeCode.Single:
                case TypeCode.Double:
                    _Type = TYPE_NUMERIC;
                    _size = field.Length;
                    _dec = field.DecimalCount;

                    _dec = 3;

                    break;
                // Dates carry no length or decimals, so both stay 0.
                case TypeCode.DateTime:
                    _Type = TYPE_DATE;
                    _size = 0;
                    _dec = 0;
                    break;
                // Byte columns are decided by their type character: N becomes numeric with its own
                // decimal count, C becomes text with no decimals.
                case TypeCode.Byte:
                    if (field.TypeCharacter.Equals('N'))
                    {
                        _Type = TYPE_NUMERIC;
                        _size = field.Length;
                        _dec = field.DecimalCount;
                    }
                    else if (field.TypeCharacter.Equals('C'))
                    {
                        _Type = TYPE_STRING;
                        _size = field.Length;
                        _dec = 0;
                    }
                    break;
            }
            _isValidInNGI = validInNGI;
        }

        /// <summary>
        /// NGI에서 사용하는 도메인이면 true
        /// </summary>
        public bool IsValidInNGI 
        {
            get { return _isValidInNGI; }
            set { _isValidInNGI = value; }
        }

        /// <summary>
        /// 속성 이름
        /// </summary>
        public string FieldName
        {
            get { return _fieldName; }
        }

        /// <summary>
        /// 속성 별칭
        /// </summary>
        public string FieldAlias
        {
            get { return _fieldAlias; }
        }

        /// <summary>
        /// 속성 타입
        /// </summary>
        public string Type
        {
            get { return _Type; }
        }

        /// <summary>
        /// 길이
        /// </summary>
        public int Size
        {
            get { return _size; }
        }

        /// <summary>
        /// 도메인(코드목록) 항목 이름의 길이
        /// </summary>
        public int NameSize 
        {
            get
            {
                // With no domain the stored column length is returned; with one, the byte length
                // of its longest name, since records then hold names instead of codes.
                if (_Domain == null)
                    return _size;
                else return _Domain.MaxNameLength;
            }
        }

        /// <summary>
        /// 소수점 이하의 자리수
        /// </summary>
        public int Dec
        {
            get { return _dec; }
        }

        /// <summary>
        /// 도메인
        /// </summary>
        public BaseDomain Domain 
        {
            get { return _Domain; }
        }
    }
}
