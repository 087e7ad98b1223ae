using System.ComponentModel;

namespace ZALRATIA.Core.LegendSchema.IUSchema
{
   /// <summary>
   /// Integer values are explicit, so stored or compared numbers stay stable if members are
   /// reordered. The letters A to H in the descriptions follow values 1 to 8. All and Unknown carry
   /// no letter.
   /// </summary>
   public enum NGILayerTypeConstants : int
    {
        /// <summary>
        /// 전체
        /// </summary>
        [Description("전체")]
        All = 0,
        /// <summary>
        /// 교통(A)
        /// </summary>

        [Description("교통(A)")]
        Traffic = 1,
        /// <summary>
        /// 건물(B)
        /// </summary>
        [Description("건물(B)")]
        Building = 2,
        /// <summary>
        /// 시설(C)
        /// </summary>
        [Description("시설(C)")]
        Facilities = 3,
        /// <summary>
        /// 식생(D)
        /// </summary>
        [Description("식생(D)")]
        Vegetation = 4,
        /// <summary>
        /// 수계(E)
        /// </summary>
        [Description("수계(E)")]
        Hydrosphere = 5,
        /// <summary>
        /// 지형(F)
        /// </summary>
        [Description("지형(F)")]
        Topography = 6,
        /// <summary>
        /// 경계(G)
        /// </summary>
        [Description("경계(G)")]
        Border = 7,
        /// <summary>
        /// 주기(H)
        /// </summary>
        [Description("주기(H)")]
        Annotation = 8,
        /// <summary>
        /// 알수없음
        /// </summary>
        [Description("알수없음")]
        Unknown = 9
    }

}
