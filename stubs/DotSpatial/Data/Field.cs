// Stand-in for DotSpatial 1.x (DotSpatial.Data): only the members LANTEREL ShpViewer calls, reading through NetTopologySuite.
using System;
using System.Collections.Generic;
using System.Data;

namespace DotSpatial.Data
{
    /// <summary>A DBF field as a DataTable column.</summary>
    public class Field : DataColumn
    {
        /// <summary>A string field (DataTable.Clone makes columns through this ctor).</summary>
        public Field() : this(null, 'C', 254, 0) { }

        /// <summary>
        /// Type from the DBF type character: C→string, N with 0 decimals→int (length ≤ 9) or long,
        /// N/F with decimals→double, D→DateTime, L→bool.
        /// </summary>
        public Field(string columnName, char typeCode, int length, int decimalCount)
            : base(columnName, ClrType(typeCode, length, decimalCount))
        {
            TypeCharacter = typeCode;
            Length = length;
            DecimalCount = (byte)decimalCount;
        }

        public int Length { get; set; }
        public byte DecimalCount { get; set; }
        public char TypeCharacter { get; set; }

        private static Type ClrType(char typeCode, int length, int decimalCount)
        {
            switch (char.ToUpperInvariant(typeCode))
            {
                case 'F': return typeof(double);
                case 'N':
                    if (decimalCount > 0 || length > 18) return typeof(double);
                    return length <= 9 ? typeof(int) : typeof(long);
                case 'D': return typeof(DateTime);
                case 'L': return typeof(bool);
                default: return typeof(string);
            }
        }

        /// <summary>A copy in no table.</summary>
        public Field Copy()
        {
            return new Field(ColumnName, TypeCharacter, Length, DecimalCount);
        }
    }

    /// <summary>The DBF table description of a shapefile.</summary>
    public class AttributeTable
    {
        public AttributeTable()
        {
            Columns = new List<Field>();
        }

        /// <summary>The same Field objects as the feature set's DataTable columns, in the same order.</summary>
        public List<Field> Columns { get; private set; }
    }
}
