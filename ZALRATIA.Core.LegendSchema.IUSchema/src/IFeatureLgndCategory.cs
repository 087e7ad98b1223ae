/*
 * Members the line and polygon legend categories share: legend items built from a layer's
 * symbology, the label field and its style, the selection symbol, classification settings, a
 * feature row count, and LegendRefresh, which rebuilds the items.
 */
using System.Collections.Generic;
using DotSpatial.Symbology;
using ZALRATIA.Core.GeoCommon.Constants;

namespace ZALRATIA.Core.LegendSchema.IUSchema
{
    public interface IFeatureLgndCategory
    {
        GeometryType GeometryType
        { get; set; }
        IList<LgndItem> LgndItemList
        { get; set; }
        
        string LabelField
        { get; set; }

        IList<string> LabelFieldNameList
        { get; }
        LabelProperty LabelProperty
        { get; set; }

        void LegendRefresh();

        SelectedSymbolItem SelectedSymbolItem
        {
            get; set;
        }

        string UniqueFieldName { get; set; }
        ClassificationType ClassificationType { get; set; }

        int Count { get; }
    }

}
