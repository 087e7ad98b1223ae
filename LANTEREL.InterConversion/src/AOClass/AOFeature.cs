/*
 * Copies one DotSpatial feature's geometry and attribute values into a holder of a shape, a field
 * list and a value list. The two data constructors walk the given fields in order, read each value
 * from the feature's attribute row by field name and put a typed default in place of a null or
 * empty value. The third constructor copies only the field definitions. Fields and Values are
 * index-aligned, so value i belongs to field i.
 */
using System;
using System.Collections.Generic;

using DotSpatial.Data;
using DotSpatial.Topology;

namespace LANTEREL.InterConversion.AOClass
{
    public class AOFeature
    {
        #region private variable declaration

        private IBasicGeometry _shape = null;
        private IList<AOField> _fields = new List<AOField>();
        private IList<object> _values = new List<object>();

        #endregion

        #region public constructor

        public AOFeature() { }

        public AOFeature(IFeature feature, IList<AOField> fields)
        {
            _shape = feature.BasicGeometry;

            for (int i = 0; i < fields.Count; i++)
            {
                AOField field = fields[i];
                string name = field.Name;
                // Looks the value up by column name, so each field's Name must be a column of the
                // feature's attribute table.
                object value = feature.DataRow[name];

                // A null value, or one whose text is empty such as DBNull, becomes "" for STRING
                // and zero for NUMERIC; any other type, DATE included, keeps the value as read.
                if (value == null || value.ToString() == "")
                {
                    if (field.Type == "STRING")
                    {
                        value = "";
                    }
                    else if(field.Type == "NUMERIC")
                    {
                        // Dec 0 gives a boxed int 0, otherwise a double 0.0; a NUMERIC field with
                        // Dec 2 gets 0.0.
                        if (field.Dec == 0)
                            value = 0;
                        else
                            value = 0.0;
                    }
                }

                _fields.Add(field);
                _values.Add(value);
            }
        }

        public AOFeature(IFeature feature, IGeometry geometry, IList<AOField> fields)
        {
            // The given geometry replaces the feature's own, while the attributes still come from
            // the feature's row.
            _shape = geometry;

            for (int i = 0; i < fields.Count; i++)
            {
                AOField field = fields[i];
                string name = field.Name;
                object value = feature.DataRow[name];
                if (value == null || value.ToString() == "")
                {
                    if (field.Type == "STRING")
                    {
                        value = "";
                    }
                    else if (field.Type == "NUMERIC")
                    {
                        if (field.Dec == 0)
                            value = 0;
                        else
                            value = 0.0;
                    }
                }

                _fields.Add(field);
                _values.Add(value);
            }
        }

        /// <summary>
        /// Values stays empty and Shape stays null here; the caller must fill Values in the same
        /// order as the fields.
        /// </summary>
        public AOFeature(IList<AOField> fields)
        {
            for (int i = 0; i < fields.Count; i++)
            {
                AOField field = fields[i];

                _fields.Add(field);
            }
        }

        #endregion

        #region public properties

        public IBasicGeometry Shape
        {
            get { return _shape; }
            set { _shape = value; }
        }

        public IList<AOField> Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }

        public IList<object> Values
        {
            get { return _values; }
            set { _values = value; }
        }
        #endregion
    }
}
