/*
 * Holds one map layer's settings from a legend schema: its names, geometry kind, default drawing
 * order, visibility flags, and optional label style and legend items.
 */
using System;

namespace ZALRATIA.Core.LegendSchema.IUSchema
{
    public class NGILayerCode
    {
        public NGILayerCode()
        {
            IsVisible = true;
            IsVisibleLabel = false;
        }

        /// <summary>
        /// Values arrive as strings; for example, "point" and "3" become NgiLayerType "POINT" and
        /// order 3, while null ngiLayerType or non-numeric order throws.
        /// </summary>
        public NGILayerCode(string cdName, string ngiName, string alias, string geometryType, string ngiLayerType, string order)
        {
            this.CdName = cdName;
            this.NgiName = ngiName;
            this.Alias = alias;
            this.GeometryType = geometryType;
            this.NgiLayerType = ngiLayerType.ToUpper();
            this.LayerDefalutOrder = int.Parse(order);
            // Both constructors start every layer shown but with labels hidden.
            IsVisible = true;
            IsVisibleLabel = false;
        }

        public string CdName { get; set; }
        public string NgiName { get; set; }
        public string Alias { get; set; }
        public string GeometryType { get; set; }
        public string NgiLayerType { get; set; }  // POINT , POLYGON , POLYLINE
        public int LayerDefalutOrder { get; set; } // Layer Default Display Order
        public bool IsVisible { get; set; }
        public bool IsVisibleLabel { get; set; }
        public LabelDef LabelDef { get; set; }   // Layer 초기 Label 정보 , LabelClass 정보는 별도의 Class 로 처리하는 것을 반영
        public LgndItemDefs LgndItemDefs { get; set; }       // Layer 초기 Legend Class 정보 
    
    
    }

    /// <summary>
    /// Label style carries colour and font as plain strings, with no parsing or checking here.
    /// </summary>
    public class LabelDef
    {
        public LabelDef()
        {
        }

        public string LabelField { get; set; }
        public string FontColor { get; set; }
        public string FontName { get; set; }
        public bool IsBold { get; set; }
        public float TextSize { get; set; }
    }
}
