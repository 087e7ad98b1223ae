/*
 * Plain data holders describing a legend. LgndItemDefs carries the field used for unique-value
 * classification, a classification type as text, and the list of entry definitions. Each
 * LgndItemDef gives one entry's legend text, fill and outline colors as strings, outline width,
 * point size, point symbol type name, and two flags choosing whether fill and outline are used.
 * Nothing here validates, parses or converts any value.
 */
namespace ZALRATIA.Core.LegendSchema.IUSchema
{
    #region using

    using System.Collections.Generic;
    
    
    #endregion

    public class LgndItemDefs
    {
        private string _UniqueFieldName;
        private string _classificationType;

        /// <summary>
        /// The parameterless constructor leaves this list null, so callers must assign it or check
        /// for null before enumerating.
        /// </summary>
        private IList<LgndItemDef> _LgndItemDefList;

        public LgndItemDefs()
        { }

        public string UniqueFieldName
        {
            get { return _UniqueFieldName; }
            set { _UniqueFieldName = value; }
        }

        public string classificationType
        {
            get { return _classificationType; }
            set { _classificationType = value; }
        }

        public IList<LgndItemDef> LgndItemDefList
        {
            get { return _LgndItemDefList; }
            set { _LgndItemDefList = value; }
        }
    }

    /// <summary>
    /// One legend entry. Its colors and symbol type are stored as unparsed text, and its numeric
    /// fields default to zero until set.
    /// </summary>
    public class LgndItemDef
    {
        private string _legendtext;
        /// <summary>
        /// Any string is accepted. No color format is checked here, and the same holds for
        /// OutlineColor.
        /// </summary>
        private string _fillcolor;
        private string _outlinecolor;
        private double _outlinewidth;
        private int _pointsize;
        private string _simplepointsymboltype;
        private bool _usefillcolor;
        private bool _useoutline;

        public LgndItemDef()
        { }

        public string LegendText
        {
            get { return _legendtext; }
            set { _legendtext = value; }
        }

        public string FillColor
        {
            get { return _fillcolor; }
            set { _fillcolor = value; }
        }

        public string OutlineColor
        {
            get { return _outlinecolor; }
            set { _outlinecolor = value; }
        }

        public double OutlineWidth
        {
            get { return _outlinewidth; }
            set { _outlinewidth = value; }
        }

        public int PointSize
        {
            get { return _pointsize; }
            set { _pointsize = value; }
        }

        public string SimplePointSymbolType
        {
            get { return _simplepointsymboltype; }
            set { _simplepointsymboltype = value; }
        }

        public bool UseFillColor
        {
            get { return _usefillcolor; }
            set { _usefillcolor = value; }
        }

        public bool UseOutline
        {
            get { return _useoutline; }
            set { _useoutline = value; }
        }
    }
}
