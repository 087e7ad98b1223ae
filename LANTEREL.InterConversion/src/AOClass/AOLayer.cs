using System.Collections.Generic;

using DotSpatial.Data;
using DotSpatial.Topology;

namespace LANTEREL.InterConversion.AOClass
{
    /// <summary>
    /// 변환할 지도 레이어(Shapefile)의 이름, 범위, 기하 타입, 속성 목록과 피쳐를 담는 클래스입니다.
    /// </summary>
    public class AOLayer
    {
        /// <summary>
        /// 레이어를 읽는 동안 전체 피쳐와 현재 피쳐의 건수를 알려주는 이벤트
        /// </summary>
        /// <param name="name">레이어명</param>
        /// <param name="totalCount">피쳐 총 개수</param>
        /// <param name="count">현재까지 읽은 개수</param>
        public delegate void ProcessEventHandler(string name, int totalCount, int count);
        public event ProcessEventHandler OnCurrentProcessStatus;

        private string _name = null;
        private IEnvelope _extent = null;
        private FeatureType _geometryType;
        private IList<AOField> _fields = new List<AOField>();
        private IList<AOFeature> _features = new List<AOFeature>();

        #region Constructors
        public AOLayer()
        { }
        #endregion

        #region Methods
        /// <summary>
        /// The layer's data set must be a Shapefile, as in BaseLayer. The name is the data set name,
        /// so BaseLayers.GetLayer finds the same layer; progress is raised once per feature read.
        /// </summary>
        public void MakeAOLayer(DotSpatial.Controls.IMapLayer layer)
        {
            Shapefile shapefile = (Shapefile)layer.DataSet;
            _name = layer.DataSet.Name;
            _extent = shapefile.Extent.ToEnvelope();
            _geometryType = shapefile.FeatureType;

            List<Field> columns = shapefile.Attributes.Columns;
            for (int i = 0; i < columns.Count; i++)
            {
                _fields.Add(new AOField(columns[i]));
            }

            // Features are taken by index, as GmlDocumentWriter does, so this also works when the
            // program has put the feature set in index mode.
            int totalCount = shapefile.NumRows();
            for (int i = 0; i < totalCount; i++)
            {
                _features.Add(new AOFeature(shapefile.GetFeature(i), _fields));
                if (OnCurrentProcessStatus != null)
                {
                    OnCurrentProcessStatus(_name, totalCount, i + 1);
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>레이어명 (DataSet.Name)</summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>레이어 범위</summary>
        public IEnvelope Extent
        {
            get { return _extent; }
        }

        /// <summary>레이어의 기하 타입</summary>
        public FeatureType GeometryType
        {
            get { return _geometryType; }
        }

        /// <summary>속성 목록 (Shapefile의 컬럼 순서)</summary>
        public IList<AOField> Fields
        {
            get { return _fields; }
        }

        /// <summary>피쳐 목록 (Shapefile의 피쳐 순서)</summary>
        public IList<AOFeature> Features
        {
            get { return _features; }
        }
        #endregion
    }
}
