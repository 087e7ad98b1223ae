/*
 * Lets the user pick shapefiles, opens each through the default data manager, and adds them to the
 * map in one AddRange call, zooming to full extent only if the map was empty.
 */
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Data;

namespace LANTEREL.UIComponent.UserCommands
{
    /// <summary>
    /// 데이터 추가: Shape 파일을 골라 지도에 레이어로 올린다. 첫 레이어들이면 전체 범위로 본다.
    /// </summary>
    public class AddLayerCommand : UserMapCommand
    {
        public override bool Enabled
        {
            get { return Map != null && !Map.IsBusy; }
            set { }
        }

        protected override void OnExecute()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Shape 파일 (*.shp)|*.shp";
                dlg.Multiselect = true;
                if (dlg.ShowDialog() != DialogResult.OK) return;

                // Must be read before adding, because afterwards Count is never zero; e.g. an
                // empty map plus two files ends at the full extent of both.
                bool wasEmpty = Map.Layers.Count == 0;
                MapLayerCollection layers = new MapLayerCollection();
                foreach (string fileName in dlg.FileNames)
                {
                    layers.Add((IFeatureSet)DataManager.DefaultDataManager.OpenFile(fileName, false));
                }
                Map.Layers.AddRange(layers);
                if (wasEmpty) Map.ZoomToMaxExtent();
            }
        }
    }
}
