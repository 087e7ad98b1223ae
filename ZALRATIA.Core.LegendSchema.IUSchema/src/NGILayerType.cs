/*
 * Maps a one-letter layer code to a category constant and a display label that ends with the
 * letter in parentheses. All the mapping happens in the constructor. Both properties are publicly
 * settable afterwards, so code that sets only one of them can leave the pair disagreeing.
 */
namespace ZALRATIA.Core.LegendSchema.IUSchema
{
    #region using

    using ZALRATIA.Core.GeoCommon.Constants;

    #endregion

    public class NGILayerType
    {
        private NGILayerTypeConstants _NGILayerTypeConstants;
        private string _NGITypeText;
        public NGILayerType(string pChar)
        {
            // Upper-casing makes "a" and "A" equivalent. A null code throws NullReferenceException
            // here. An empty string or a multi-letter code such as "AB" matches no case and falls
            // to the default.
            switch (pChar.ToUpper())
            {
                // For example, "b" becomes "B", which skips this case and selects Building with
                // the label ending "(B)".
                case "A":
                    NGILayerTypeConst = NGILayerTypeConstants.Traffic;
                    NGITypeText = "교통(A)";
                    break;
                case "B":
                    NGILayerTypeConst = NGILayerTypeConstants.Building;
                    NGITypeText = "건물(B)";
                    break;
                case "C":
                    NGILayerTypeConst = NGILayerTypeConstants.Facilities;
                    NGITypeText = "시설(C)";
                    break;
                case "D":
                    NGILayerTypeConst = NGILayerTypeConstants.Vegetation;
                    NGITypeText = "식생(D)";
                    break;
                case "E":
                    NGILayerTypeConst = NGILayerTypeConstants.Hydrosphere;
                    NGITypeText = "수계(E)";
                    break;
                case "F":
                    NGILayerTypeConst = NGILayerTypeConstants.Topography;
                    NGITypeText = "지형(F)";
                    break;
                case "G":
                    NGILayerTypeConst = NGILayerTypeConstants.Border;
                    NGITypeText = "경계(G)";
                    break;
                case "H":
                    NGILayerTypeConst = NGILayerTypeConstants.Annotation;
                    NGITypeText = "주기(H)";
                    break;
                // Any unrecognised code yields Unknown with a label that has no letter in
                // parentheses.
                default:
                    NGILayerTypeConst = NGILayerTypeConstants.Unknown;
                    NGITypeText = "알수없음";
                    break;
            }
        }

        public NGILayerTypeConstants NGILayerTypeConst
        {
            get { return _NGILayerTypeConstants; }
            set { _NGILayerTypeConstants = value; }
        }

        public string NGITypeText
        {
            get { return _NGITypeText; }
            set { _NGITypeText = value; }
        }
    }
}
