/*
 * Holds an editable copy of a DotSpatial label symbolizer's font family, size, color and bold
 * flag. Changing these properties does not touch the symbolizer. Reading LabelSymbolizer writes
 * the four values into the wrapped symbolizer and returns that same object. Setting
 * LabelSymbolizer swaps the symbolizer and reloads the copies from it.
 */
namespace ZALRATIA.Core.LegendSchema.IUSchema
{
    #region using

    using System.Drawing;
    using DotSpatial.Symbology;
    using ZALRATIA.Core.Utility;

    #endregion

    public class LabelProperty
    {
        private string _fontname;
        private float _textsize;
        private Color _fontcolor;
        /// <summary>
        /// The symbolizer is held by reference, not copied, so writes made by the LabelSymbolizer
        /// getter reach whatever layer or category also uses this object.
        /// </summary>
        private LabelSymbolizer _labelsymbolizer;

        public LabelProperty(LabelSymbolizer las)
        {
            _labelsymbolizer = las;

            _fontname = las.FontFamily;

            _fontcolor = las.FontColor;

            _textsize = las.FontSize;

            // The test is exact equality, so a style such as Bold|Italic reads as not bold. The
            // next LabelSymbolizer read then writes Regular.
            IsBold = las.FontStyle == FontStyle.Bold;
        }

        public string FontName
        {
            get
            {
                return _fontname;
            }
            set
            {
                _fontname = value;
            }
        }

        public float TextSize
        {
            get
            {
                return _textsize;
            }
            set
            {
                _textsize = value;
            }
        }

        public Color FontColor
        {
            get
            {
                return _fontcolor;
            }
            set
            {
                _fontcolor = value;
            }
        }

        /// <summary>
        /// A read-only hex text form of the current font color, produced by the Tools utility.
        /// </summary>
        public string FontColor2Hexa
        {
            get
            {
                return Tools.ConvertDrawingColor2Hexadecimal(_fontcolor);
            }
        }

        public bool IsBold { get; set; }

        /// <summary>
        /// Every read has a side effect: it pushes the current field values into the shared
        /// symbolizer. Edits made through FontName, TextSize, FontColor or IsBold take effect only
        /// once this getter is read.
        /// </summary>
        public LabelSymbolizer LabelSymbolizer
        {
            get
            {
                _labelsymbolizer.FontFamily = _fontname;
                _labelsymbolizer.FontColor = _fontcolor;
                _labelsymbolizer.FontSize = _textsize;
                _labelsymbolizer.FontStyle = IsBold ? FontStyle.Bold : FontStyle.Regular;

                return _labelsymbolizer;
            }
            set
            {
                // The font fields are taken from the new symbolizer, so the next read does not
                // overwrite its font with the old one's.
                _labelsymbolizer = value;
                _fontname = value.FontFamily;
                _fontcolor = value.FontColor;
                _textsize = value.FontSize;
                IsBold = value.FontStyle == FontStyle.Bold;
            }
        }
    }
}
