// Stand-in for DotSpatial 1.x (DotSpatial.Symbology): only the members LANTEREL ShpViewer calls; drawing is a plain stand-in.
using System.Collections.Generic;
using System.Drawing;

namespace DotSpatial.Symbology
{
    public class LabelSymbolizer
    {
        public string FontFamily { get; set; } = "Arial";
        public Color FontColor { get; set; } = Color.Black;
        public float FontSize { get; set; } = 10;
        public FontStyle FontStyle { get; set; } = FontStyle.Regular;
        public ContentAlignment Orientation { get; set; } = ContentAlignment.MiddleCenter;
        public PartLabelingMethod PartsLabelingMethod { get; set; } = PartLabelingMethod.LabelLargestPart;
        public float OffsetX { get; set; }
        public bool PreventCollisions { get; set; } = true;
    }

    public interface ILabelCategory
    {
        string Name { get; set; }

        /// <summary>Label text with [FIELD] placeholders, e.g. "[NAME]".</summary>
        string Expression { get; set; }

        LabelSymbolizer Symbolizer { get; set; }
    }

    public class LabelCategory : ILabelCategory
    {
        public string Name { get; set; }
        public string Expression { get; set; }
        public LabelSymbolizer Symbolizer { get; set; } = new LabelSymbolizer();
    }

    public interface ILabelScheme
    {
        IList<ILabelCategory> Categories { get; }
    }

    public class LabelScheme : ILabelScheme
    {
        public IList<ILabelCategory> Categories { get; } = new List<ILabelCategory>();
    }

    public interface ILabelLayer
    {
        /// <summary>The feature layer whose features are labelled (set when the label layer is given to it).</summary>
        IFeatureLayer FeatureLayer { get; set; }

        ILabelScheme Symbology { get; set; }

        /// <summary>The first category's symbolizer, or null without categories.</summary>
        LabelSymbolizer Symbolizer { get; }

        /// <summary>Builds the label text of every feature from the categories' expressions.</summary>
        void CreateLabels();
    }
}
