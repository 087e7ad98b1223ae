/*
 * Pairs a map layer with an integer order position; the one-argument constructor sets Index to
 * -99999, while the two-argument one stores the index given.
 */
using DotSpatial.Controls;

namespace ZALRATIA.Core.LegendSchema.IUSchema
{
    public class OrderByLayer
    {
        #region Ctor

        public OrderByLayer(IMapLayer layer)
        {
            Layer = layer;
            Index = -99999;
        }
        
        public OrderByLayer(IMapLayer layer,int index)
        {
            this.Layer = layer;
            this.Index = index;
        }
        #endregion

        #region Properties

        public IMapLayer Layer { get; set; }
        public int Index { get; set; }

        #endregion
    }
}
