/*
 * Wraps each map layer in a BaseLayer, keeping the input order, and finds them again by name,
 * alias or index; ToNGIConverter uses the name lookup to pair each read layer with its field
 * descriptions.
 */
using System.Collections.Generic;

namespace LANTEREL.InterConversion.BaseClass
{
    /// <summary>
    /// 레이어 목록 클래스
    /// </summary>
    public class BaseLayers
    {
        private IList<BaseLayer> _layerList = new List<BaseLayer>();

        public BaseLayers(IList<DotSpatial.Controls.IMapLayer> featureClassList)
        {
            for (int i = 0; i < featureClassList.Count; i++)
            {
                _layerList.Add(new BaseLayer(featureClassList[i]));
            }
        }

        /// <summary>
        /// 레이어의 이름 또는 별칭
        /// </summary>
        /// <param name="layerName"></param>
        /// <returns></returns>
        public BaseLayer GetLayer(string layerName)
        {
            // The first layer whose name or alias matches wins, so duplicate names resolve to the
            // earliest one; null when nothing matches.
            for (int i = 0; i < _layerList.Count; i++)
            {
                BaseLayer baseLayer = _layerList[i];
                string fcName = baseLayer.LayerName;
                string fcAlias = baseLayer.LayerAlias;
                if (layerName == fcName || layerName == fcAlias) return baseLayer;
            }
            return null;
        }

        public BaseLayer GetLayer(int layerIndex)
        {
            BaseLayer layer = null;
            // An index outside the list makes the List indexer throw ArgumentOutOfRangeException,
            // which is swallowed so the method returns null.
            try
            {
                layer = _layerList[layerIndex];
            }
            catch { }
            return layer;
        }

        /// <summary>
        /// 레이어 개수
        /// </summary>
        public int LayerCount { get { return _layerList.Count; } }
    }
}
