/*
 * Builds the attribute descriptions for one layer from its DotSpatial columns, dropping identifier
 * and geometry columns, and lets callers find a field by name, alias or position. The list keeps
 * the source column order, and ToNGIConverter relies on that order to line NDA field definitions
 * up with record values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LANTEREL.InterConversion.BaseClass
{
    /// <summary>
    /// NGI 기본 속성 목록 클래스
    /// </summary>
    public class BaseFields
    {
        private IList<BaseField> _BaseFieldList = new List<BaseField>();

        public BaseFields(List<DotSpatial.Data.Field> fields)
        {
            for (int i = 0; i < fields.Count; i++)
            {
                DotSpatial.Data.Field field = fields[i];
                string originalFieldName = field.ColumnName;
                // The test is case-insensitive through ToUpper: OBJECTID, FID and SHAPE are
                // dropped, as are names such as "Shape_Length" or "SHAPE.AREA".
                if (originalFieldName.ToUpper() != "OBJECTID" &&
                    originalFieldName.ToUpper() != "FID" &&
                    originalFieldName.ToUpper() != "SHAPE" &&
                    !originalFieldName.ToUpper().StartsWith("SHAPE.") &&
                    !originalFieldName.ToUpper().StartsWith("SHAPE_"))
                {
                    // Every kept field starts out marked valid.
                    bool validInNGI = true;
                    _BaseFieldList.Add(new BaseField(field, validInNGI));
                }
            }
        }

        /// <summary>
        /// Returns the first field whose column name or alias equals the argument exactly, case
        /// included, or null when none does.
        /// </summary>
        public BaseField GetField(string fieldNameOrAlias)
        {
            for (int i = 0; i < _BaseFieldList.Count; i++)
            {
                BaseField field = _BaseFieldList[i];
                if (field.FieldName == fieldNameOrAlias || field.FieldAlias == fieldNameOrAlias)
                {
                    return field;
                }
            }
            return null;
        }

        public BaseField GetField(int fieldIndex)
        {
            // An index outside 0..FieldCount-1 returns null instead of throwing.
            if (fieldIndex >= 0 && fieldIndex < _BaseFieldList.Count)
                return _BaseFieldList[fieldIndex];
            else return null;
        }

        /// <summary>
        /// 속성 개수
        /// </summary>
        public int FieldCount
        {
            get { return _BaseFieldList.Count; }
        }
    }
}
