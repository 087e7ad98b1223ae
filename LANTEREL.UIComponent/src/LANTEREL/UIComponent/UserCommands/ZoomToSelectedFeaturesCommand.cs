using System;
using DotSpatial.Data;
using DotSpatial.Symbology;
using DotSpatial.Topology;

namespace LANTEREL.UIComponent.UserCommands
{
    /// <summary>
    /// 선택객체로 확대: 모든 피처 레이어에서 선택된 객체를 함께 감싸는 범위로 확대한다.
    /// 둘레에 범위 크기의 5%를 띄우고, 점 하나처럼 크기가 없으면 현재 화면 폭의 5%를 띄운다.
    /// 선택이 없으면 화면을 바꾸지 않는다.
    /// </summary>
    public class ZoomToSelectedFeaturesCommand : UserMapCommand
    {
        protected override void OnExecute()
        {
            IEnvelope envelope = null;
            foreach (IFeatureLayer layer in Map.GetFeatureLayers())
            {
                if (layer.Selection.Count == 0) continue;
                if (envelope == null) envelope = layer.Selection.Envelope.Copy();
                else envelope.Union(layer.Selection.Envelope);
            }
            if (envelope == null) return;

            Extent selected = new Extent(envelope);
            double margin = Math.Max(selected.Width, selected.Height) * 0.05;
            if (margin == 0) margin = Map.ViewExtents.Width * 0.05;
            Map.ViewExtents = new Extent(selected.MinX - margin, selected.MinY - margin, selected.MaxX + margin, selected.MaxY + margin);
        }
    }
}
