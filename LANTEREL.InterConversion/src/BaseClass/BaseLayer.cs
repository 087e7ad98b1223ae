/*
 * Takes a DotSpatial map layer and keeps its data set name, its legend text as alias and a
 * BaseFields schema built from the attribute columns. The constructor casts the layer's data set
 * to Shapefile, so a layer backed by any other data set type throws InvalidCastException before
 * the schema is built.
 */
using System.Collections.Generic;

using DotSpatial.Data;

namespace LANTEREL.InterConversion.BaseClass
{
    public class BaseLayer
    {
        #region private variable declaration

        private string _LayerName = null;
        private string _LayerAlias = null;

        private BaseFields _Fields = null;
        #endregion

        #region public constructor

        /// <summary>
        /// BaseLayer 클래스의 인스턴스를 초기화 합니다.
        /// </summary>
        public BaseLayer(DotSpatial.Controls.IMapLayer featureClass)
        {
            _LayerName = featureClass.DataSet.Name;
            _LayerAlias = featureClass.LegendText;

            ////field정보
            Shapefile shapefile = (Shapefile)featureClass.DataSet;

            List<Field> fields = shapefile.Attributes.Columns;

            _Fields = new BaseFields(fields);

        }

        #endregion

        #region public properties

        /// <summary>특성정보 문서의 레이어명을 가져옵니다.</summary>
        public string LayerName { get { return _LayerName; } }

        /// <summary>특성정보 문서의 레이어별칭을 가져옵니다.</summary>
        public string LayerAlias { get { return _LayerAlias; } }

        /// <summary>특성정보 문서의 속성 스키마를 가져옵니다..</summary>
        public BaseFields Fields { get { return _Fields; } }

        #endregion
    }
}
