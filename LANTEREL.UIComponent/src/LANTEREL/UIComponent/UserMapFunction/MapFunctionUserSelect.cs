using System.Linq;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Symbology;
using DotSpatial.Topology;

namespace LANTEREL.UIComponent.UserMapFunction
{
    /// <summary>
    /// 객체선택 도구의 지도 기능. 클릭한 점 둘레나 그린 사각형에 걸친 객체를 선택한다.
    /// 대상은 레이어 선택 목록에서 고른 레이어(IsSelected)이고, 고른 레이어가 없으면 모든 피처 레이어이다.
    /// Shift 나 Ctrl 을 누르지 않았으면 먼저 기존 선택을 모두 지운다.
    /// </summary>
    public class MapFunctionUserSelect : MapFunctionUserBox
    {
        public MapFunctionUserSelect(IMap map)
            : base(map)
        {
        }

        protected override void OnBox(IEnvelope box, GeoMouseArgs e, bool isClick)
        {
            IFeatureLayer[] layers = Map.GetFeatureLayers();
            IFeatureLayer[] targets = layers.Where(x => x.IsSelected).ToArray();
            if (targets.Length == 0) targets = layers;

            if ((Control.ModifierKeys & (Keys.Shift | Keys.Control)) == Keys.None) Map.ClearSelection();

            IEnvelope affectedArea;
            foreach (IFeatureLayer layer in targets)
            {
                layer.Select(box, out affectedArea);
            }
            Map.Invalidate();
        }
    }
}
