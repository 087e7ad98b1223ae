/*
 * Describes one attribute column as a name, one of three type categories, a size and a decimal
 * count. The Field constructor reduces a DotSpatial column's .NET data type to those categories.
 * The parameterless constructor and the setters let callers fill the values directly.
 */
using System;
using DotSpatial.Data;
using DotSpatial.Topology;

namespace LANTEREL.InterConversion.AOClass
{
    public class AOField
    {
        public const string TYPE_STRING = "STRING";
        public const string TYPE_NUMERIC = "NUMERIC";
        public const string TYPE_DATE = "DATE";

        private string _name = null;
        private string _type = null;
        private int _size = 0;
        private int _dec = 0;



        public AOField()
        {
        }

        /// <summary>
        /// Type codes not listed, such as Boolean or Decimal, fall through the switch, leaving Type
        /// null and Size and Dec at zero; Name is set in every case.
        /// </summary>
        public AOField(Field field)
        {
            _name = field.ColumnName;
            switch (System.Type.GetTypeCode(field.DataType))
            {
                case TypeCode.String:
                    _type = TYPE_STRING;
                    _size = field.Length;
                    _dec = 0;
                    break;
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    _type = TYPE_NUMERIC;
                    _size = field.Length;
                    _dec = 0;
                    break;
                // Only these floating-point types copy DecimalCount; integer and string columns
                // force Dec to 0.
                case TypeCode.Single:
                case TypeCode.Double:
                    _type = TYPE_NUMERIC;
                    _size = field.Length;
                    _dec = field.DecimalCount;
                    break;
                // Dates carry no width here, so Size stays 0.
                case TypeCode.DateTime:
                    _type = TYPE_DATE;
                    _size = 0;
                    _dec = 0;
                    break;
                // A byte-typed column is classified by its type character: 'N' becomes numeric,
                // 'C' becomes string, and any other character leaves Type null.
                case TypeCode.Byte:
                    if(field.TypeCharacter.Equals('N'))
                    {
                        _type = TYPE_NUMERIC;
                        _size = field.Length;
                        _dec = field.DecimalCount;
                    }
                    else if (field.TypeCharacter.Equals('C'))
                    {
                        _type = TYPE_STRING;
                        _size = field.Length;
                        _dec = 0;
                    }
                    break;
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        public int Dec
        {
            get { return _dec; }
            set { _dec = value; }
        }
    }
}
