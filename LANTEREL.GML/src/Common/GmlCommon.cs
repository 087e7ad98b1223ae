/*
 * Static helpers for the GML import and export code, holding no state beyond constants. They turn
 * delimited coordinate text into DotSpatial points and write coordinate lists into an
 * XmlTextWriter as one text node. They also union layer extents, strip namespace prefixes, look up
 * child nodes and split paths. GetXsdFileName uses SplitFileName to resolve the schema named in a
 * GML root element against the GML file's folder. GmlDocumentWriter311 calls GetFullExtent,
 * GetFeatureName and ConcatenateCoordsWithDelimeter while it builds its output.
 */
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Projections;
using DotSpatial.Symbology;
using DotSpatial.Topology;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace LANTEREL.GML.Common
{
    public class GmlCommon
    {
        /// <summary>
        /// NAMESPACE_LANTEREL and NAMESPACE_PREFIX_LANTEREL hold the same URI and prefix that
        /// GmlDocumentWriter311 declares on its root element.
        /// </summary>
        public const string NAMESPACE_XS     = "http://www.w3.org/2001/XMLSchema";
        public const string NAMESPACE_GML    = "http://www.opengis.net/gml";
        public const string NAMESPACE_LANTEREL   = "http://www.lanterel.example";
        public const string NAMESPACE_PREFIX_LANTEREL = "lanterel";

        public const string SCHEMALOCATION_GML212 = "http://schemas.opengeospatial.net/gml/2.1.2/feature.xsd";
        public const string SCHEMALOCATION_GML311 = "http://schemas.opengis.net/gml/3.1.1/base/gml.xsd";

        /// <summary>
        /// The name is upper-cased before the comparison, so "Shape_Area" matches "SHAPE_AREA" and
        /// returns true. Otherwise the match is exact, so "SHAPE_AREA2" returns false. A null name
        /// throws from ToUpper.
        /// </summary>
        public static bool IsExcptionFieldName(string FieldName)
        {
            string[] tmpAry = { "OBJECTID", "SHAPE.AREA", "SHAPE.LEN", "SHAPE.LENGTH", "SHAPE_AREA", "SHAPE_LEN", "SHAPE_LENGTH" };
            for(int i=0;i<tmpAry.Length;i++)
            {
                if (tmpAry[i] == FieldName.ToUpper())
                    return true;
            }
            return false;
        }

        public delegate bool DisplayImportProgress(int TotalCount, int CompleteCount);

        /// <summary>
        /// An empty list returns null. The first layer's envelope is the starting value, and each
        /// later layer's envelope is passed to Union on it in list order.
        /// </summary>
        public static IEnvelope GetFullExtent(IList<IMapLayer> LayerList)
        {
            IEnvelope FullExtent = null;
            IEnvelope currEnvelop = null;
            IMapLayer Layer = null;
            for (int i = 0; i < LayerList.Count; i++)
            {
                Layer = LayerList[i];
                currEnvelop = Layer.Extent.ToEnvelope();
                if (i == 0)
                    FullExtent = currEnvelop;
                else
                    FullExtent.Union(currEnvelop);
            }
            return FullExtent;
        }

        #region Split & Create PointCollection from delimeter string
        public static string[] SplitStrintByDelimeter(string SrcStr, string Delimeter)
        {
            return SrcStr.Split(new string[] { Delimeter }, StringSplitOptions.RemoveEmptyEntries);
        }
        /// <summary>
        /// Tokens are paired in order as x then y, and at least four tokens (two points) are
        /// needed, otherwise the result is null. An odd last token is ignored because the loop runs
        /// Length / 2 times, so "1,2,3,4,5" gives (1,2) and (3,4). A token that Double.Parse
        /// rejects under the current culture also gives null, because the list is assigned only
        /// after the loop.
        /// </summary>
        public static List<IPoint> CreatePointCollection(string sPointListStr, string Delimeter)
        {
            List<IPoint> aPointCollection = null;
            try
            {
                var aStrs = sPointListStr.Split(new string[] { Delimeter }, StringSplitOptions.RemoveEmptyEntries);
                if (aStrs.Length >= 4)
                {
                    var aPoints = new List<IPoint>();
                    for (int i = 0; i < aStrs.Length / 2; i++)
                    {
                        var pPoint = new Point(Double.Parse(aStrs[i * 2]), Double.Parse(aStrs[i * 2 + 1]));
                        aPoints.Add(pPoint);
                    }
                    aPointCollection = aPoints;
                }
            }
            catch
            {
            }
            return aPointCollection;
        }
        /// <summary>
        /// At least two point pieces are needed, otherwise the result is null. A piece that does
        /// not split into exactly two values is skipped, so "1 2,3 4,5" with " " and "," gives
        /// (1,2) and (3,4), and the result can hold fewer than two points. A value that
        /// Double.Parse rejects makes the whole result null.
        /// </summary>
        public static List<IPoint> CreatePointCollection(string sPointListStr, string DelimeterBetweenXY, string DelimeterBetweenPts)
        {
            List<IPoint> aPointCollection = null;
            try
            {
                var aXYStrs = sPointListStr.Split(new string[] { DelimeterBetweenPts }, StringSplitOptions.RemoveEmptyEntries);
                if (aXYStrs.Length >= 2)
                {
                    var aPoints = new List<IPoint>();
                    for (int i = 0; i < aXYStrs.Length; i++)
                    {
                        var tmpStr = aXYStrs[i];
                        var tmpAry = tmpStr.Split(new string[] { DelimeterBetweenXY }, StringSplitOptions.RemoveEmptyEntries);
                        if (tmpAry.Length == 2)
                        {
                            IPoint pPoint = new Point(Double.Parse(tmpAry[0]), Double.Parse(tmpAry[1]));
                            aPoints.Add(pPoint);
                        }
                    }
                    aPointCollection = aPoints;
                }
            }
            catch
            {
            }
            return aPointCollection;
        }



        #endregion Split & Create PointCollection from delimeter string

        #region Concatenate XY strings with delimeter
        public static void ConcatenateCoordsWithDelimeter(XmlTextWriter AXmlTextWriter, string DelimeterBetweenXY, string DelimeterBetweenPts)
        {
        }
        /// <summary>
        /// Writes "x&lt;XY&gt;y" pairs joined by the point delimiter as a single text node, for
        /// example "1 2 3 4" with both delimiters " ". Numbers are written with a point as the
        /// decimal separator. Errors are only printed, which can leave partial text already written.
        /// </summary>
        public static void ConcatenateCoordsWithDelimeter(XmlTextWriter AXmlTextWriter, IList<Coordinate> PointCollection, string DelimeterBetweenXY, string DelimeterBetweenPts)
        {
            IPoint pPoint = null;
            List<string> aPointDataStrs = null;
            try
            {
                aPointDataStrs = new List<string>();
                for (int i = 0; i < PointCollection.Count; i++)
                {
                    pPoint = new Point(PointCollection[i]);
                    aPointDataStrs.Add(String.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", pPoint.X, DelimeterBetweenXY, pPoint.Y));
                }
                for (int i = 0; i < aPointDataStrs.Count; i++)
                {
                    // The point delimiter is put only before the strings after the first, so it
                    // appears between points and never at the start or end.
                    if (i == 0)
                        AXmlTextWriter.WriteString(aPointDataStrs[i]);
                    else
                        AXmlTextWriter.WriteString(DelimeterBetweenPts + aPointDataStrs[i]);
                }
            }
            catch (Exception e)
            {
                Debug.Print(e.Message);
            }
        }

        #endregion Concatenate XY strings with delimeter

        #region 명칭
        /// <summary>
        /// Everything up to and including the first colon is removed from the caller's variable, so
        /// "gml:Point" becomes "Point". A name with no colon is left as it is.
        /// </summary>
        public static void RemoveNameSpacePrefix(ref string Str)
        {
            if (Str.IndexOf(":") != -1)
                Str = Str.Substring(Str.IndexOf(":") + 1);
        }
        #endregion
        #region 파일 경로 및 이름 구하기
        /// <summary>
        /// FileInfo resolves a relative name against the current directory. For "C:\out\roads.gml",
        /// FolderPath is "C:\out" and FileName keeps its extension as "roads.gml".
        /// </summary>
        public static void SplitFileName(string FullFileName, out string FolderPath, out string FileName)
        {
            System.IO.FileInfo pFileInfo = new System.IO.FileInfo(FullFileName);
            FolderPath = pFileInfo.DirectoryName;
            FileName = pFileInfo.Name;
        }
        #endregion 파일 경로 및 이름 구하기
        #region Xml Node 다루기

        /// <summary>
        /// The result is the layer's data set name. MultiExport uses it for the file name, and the
        /// writer uses it for the feature element and the gml:id stem. The cast throws when the
        /// layer is not an IFeatureLayer.
        /// </summary>
        public static string GetFeatureName(IMapLayer Layer)
        {
            string name = "";
            IFeatureLayer pFeatureLayer = (IFeatureLayer)Layer;

            name = Layer.LegendText;
            name = Layer.DataSet.Name;

            return name;
        }

        /// <summary>
        /// Reads the schemaLocation attribute from the root element and takes the location of its
        /// first "namespace location" pair. It is resolved against the GML file's folder. Returns
        /// null if there is no such attribute or no space in it.
        /// </summary>
        public static string GetXsdFileName(string GmlFullFileName)
        {
            string XsdFileName = null;
            string FolderPath = null;
            string FileName = null;
            string XsdRelativeFileName = null;

            SplitFileName(GmlFullFileName, out FolderPath, out FileName);
            string SchameLocation = null;
            using (var sr = new StreamReader(GmlFullFileName))
            using (var reader = XmlReader.Create(sr))
            {
                if (reader.Read())
                {
                    // MoveToContent skips the declaration to the root element, so only the root's
                    // attributes are read. If several attributes have the local name
                    // schemaLocation, the last one wins.
                    reader.MoveToContent();
                    while (reader.MoveToNextAttribute())
                    {
                        if (reader.LocalName == "schemaLocation")
                        {
                            SchameLocation = reader.Value;
                        }
                    }

                }
            }

            if (SchameLocation != null)
            {
                if (SchameLocation.IndexOf(" ") != -1)
                {
                    XsdRelativeFileName = SchameLocation.Substring(SchameLocation.IndexOf(" ") + 1).Split(' ')[0];
                    XsdFileName = FolderPath + "\\" + XsdRelativeFileName;
                }
            }
            return XsdFileName;
        }

        /// <summary>
        /// Only direct children are searched, and the prefix is ignored by using LocalName. The
        /// loop keeps going after a match, so the last child with that name is returned, or null if
        /// none has it.
        /// </summary>
        public static XmlNode FindChildNode(XmlNode Node, string ChildNodeName)
        {
            XmlNode pChildNode = null;
            var childNodes = Node.ChildNodes;
            for (int i = 0; i < childNodes.Count; i++)
            {
                XmlNode node = childNodes[i];
                if (node.LocalName == ChildNodeName)
                    pChildNode = node;
            }
            return pChildNode;
        }
        #endregion Xml Node 다루기


        public delegate bool DisplayExportProgress(List<ILayer> LayerList,
                                            int LayerCount,
                                            int CurrentLayerIndex,
                                            bool Started,
                                            bool Finished,
                                            int FeatureCount);
    }
}
