using System;
using DotSpatial.Controls;
using ZALRATIA.Core.XBar.Command;

#if DEBUG
 using System.Diagnostics;
#endif

namespace LANTEREL.UIComponent.UserCommands
{
    public class FullExtentCommand : ICommand
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private IMap m_Map;

        public FullExtentCommand()
        {
        }

        public bool Enabled
        {
            get
            {
                return Map.Layers.Count > 0 && !Map.IsBusy;
            }

            set
            {
            }
        }

        public void OnCreate(object parameter)
        {
            if (parameter is IMap)
                this.Map = parameter as IMap;
        }

        public IMap Map
        {
            get
            {
                return m_Map;
            }

            set
            {
                m_Map = value;
            }
        }

        public void Execute()
        {
            if (this.Map == null) return;

            bool hasFeature = false;
            try
            {
                Map.IsBusy = true;
                Map.MapFrame.SuspendEvents();

                foreach (var mapLayer in Map.Layers)
                {
                    // Layers whose data set is not a feature set (raster, image) are passed over.
                    var fs = mapLayer.DataSet as DotSpatial.Data.IFeatureSet;
                    if (fs != null && fs.NumRows() > 0)
                    {
                        hasFeature = true;
                        break;
                    }
                }

                if (hasFeature)
                {
                    this.Map.IsZoomedToMaxExtent = false;
                    Map.MapFrame.ViewExtents = this.Map.GetMaxExtent(false);
                }
            }
            catch (Exception ex)
            {
#if DEBUG
                Debug.Print(ex.StackTrace);
#endif
                log.Error(ex.TargetSite.Name, ex);
            }
            finally
            {
                this.Map.MapFrame.ResumeEvents();
                if (hasFeature) this.Map.Invalidate();
                Map.IsBusy = false;
            }

        }
    }
}
