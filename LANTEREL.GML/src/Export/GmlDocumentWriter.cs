/*
 * Writes map layers as a GML feature collection in one XmlTextWriter pass. The abstract base fixes
 * the WriteDocument contract and progress event, and shares the attribute writer;
 * GmlDocumentWriter311 implements them. WriteDocument writes the root with its namespace and
 * schemaLocation attributes, then a boundedBy from the union of all layer extents. It then writes
 * one featureMember per feature of each layer in order, with geometry chosen by feature type and
 * followed by attributes. Each helper opens and closes its own nested elements, so the calls can
 * follow one another without leaving anything open, and progress is reported once per feature.
 */
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Projections;
using DotSpatial.Symbology;
using DotSpatial.Topology;
using LANTEREL.GML.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace LANTEREL.GML.Export
{
    public abstract class GmlDocumentWriter
    {
        public abstract bool WriteDocument(IList<IMapLayer> LayerList, string GmlFileName, string RefXsdFileName);

        /// <summary>
        /// In GmlDocumentWriter311 the count is 1-based, so the last feature of a layer reports a
        /// count equal to totalCount.
        /// </summary>
        public delegate void ProcessEventHandler(string name, long totalCount, long count);
        public abstract event ProcessEventHandler OnCurrentProcessStatus;

        /// <summary>
        /// Writes every column, excluding none, as a "lanterel:"-prefixed element. A null value
        /// becomes an empty element. Column names must already be valid XML names.
        /// </summary>
        protected void WriteAttributeElement(XmlTextWriter AXmlTextWriter, IFeature Feature)
        {
            var columns = Feature.DataRow.Table.Columns;
            // The index i picks both the value and the element name, so element order follows the
            // table's column order.
            for (int i = 0; i < columns.Count; i++)
            {
                string value = "";
                if (!Feature.DataRow.IsNull(i))
                    value = Feature.DataRow[i].ToString();
                if (columns[i].ColumnName.Equals("SEC_CON"))
                {
                    String strTem = columns[i].DataType.ToString();
                    String strOrTem = ((Field)columns[i]).DataType.ToString();
                    int intTem = ((Field)columns[i]).Length;
                    Field tem = (Field)columns[i];
                }

                // The prefix is written as part of the name. Its xmlns:lanterel declaration is the
                // one WriteDocument puts on the root element.
                AXmlTextWriter.WriteStartElement("lanterel:" + columns[i].ColumnName);
                AXmlTextWriter.WriteString(value);
                AXmlTextWriter.WriteEndElement();
            }
        }
    }

    public class GmlDocumentWriter311 : GmlDocumentWriter
    {

        /// <summary>
        /// Backing delegate for the explicit accessors. It is null until a handler is added, so it
        /// is checked before each call.
        /// </summary>
        ProcessEventHandler m_ProcessEvent;
        public override event ProcessEventHandler OnCurrentProcessStatus
        {
            add
            {
                m_ProcessEvent += value;
            }
            remove
            {
                m_ProcessEvent -= value;
            }
        }

        /// <summary>
        /// Writes the corners as "x y" with a point as the decimal separator, minimum first and
        /// maximum second.
        /// </summary>
        void WriteBoundElement(XmlTextWriter AXmlTextWriter, IEnvelope Envelope)
        {
            // For an envelope from (1, 2) to (3.5, 4), this writes lowerCorner "1 2" and
            // upperCorner "3.5 4". The four end calls close the elements in reverse opening order.
            AXmlTextWriter.WriteStartElement("gml:boundedBy");
            AXmlTextWriter.WriteStartElement("gml:Envelope");
            AXmlTextWriter.WriteStartElement("gml:lowerCorner");
            AXmlTextWriter.WriteString(Envelope.Minimum.X.ToString(CultureInfo.InvariantCulture) + " " + Envelope.Minimum.Y.ToString(CultureInfo.InvariantCulture));
            AXmlTextWriter.WriteEndElement();
            AXmlTextWriter.WriteStartElement("gml:upperCorner");
            AXmlTextWriter.WriteString(Envelope.Maximum.X.ToString(CultureInfo.InvariantCulture) + " " + Envelope.Maximum.Y.ToString(CultureInfo.InvariantCulture));
            AXmlTextWriter.WriteEndElement();
            AXmlTextWriter.WriteEndElement();
            AXmlTextWriter.WriteEndElement();
        }

        void WriteBoundElement(XmlTextWriter AXmlTextWriter, IList<IMapLayer> pLayerList)
        {
            // With an empty layer list GetFullExtent returns null, so reading Envelope.Minimum
            // throws; WriteDocument catches this and returns false.
            var env = GmlCommon.GetFullExtent(pLayerList);
            WriteBoundElement(AXmlTextWriter, env);
        }

        void WriteBoundElement(XmlTextWriter AXmlTextWriter, IPolygon Polygon)
        {
            var env = Polygon.Envelope;
            WriteBoundElement(AXmlTextWriter, env);
        }


        /// <summary>
        /// Rows are read by index from 0 to NumRows() - 1, and the data set must be a Shapefile or
        /// the cast throws. The event fires before each feature is written, so the third of ten
        /// features reports total 10 and count 3.
        /// </summary>
        void WriteFeatureElement(XmlTextWriter AXmlTextWriter, IMapLayer Layer)
        {
            string FeatureName = GmlCommon.GetFeatureName(Layer);
            Shapefile pFeatureSet = (Shapefile)Layer.DataSet;

            for (int i = 0; i < pFeatureSet.NumRows(); i++)
            {
                var pFeature = pFeatureSet.GetFeature(i);

                if (m_ProcessEvent != null)
                    m_ProcessEvent(String.Format("{0} 을(를) {1}", FeatureName, "쓰고 있습니다"), pFeatureSet.NumRows(), i + 1);

                WriteFeatureElement(AXmlTextWriter, FeatureName, pFeature);
            }
        }

      

        /// <summary>
        /// When IsConvert is true, the features are copied into a new set, which first gets the
        /// source projection so Reproject knows where it starts, and is then reprojected to Web
        /// Mercator. The source set is not changed. When IsConvert is false, the source's own
        /// feature list is returned.
        /// </summary>
        IFeatureList ConvertProjection(bool IsConvert, IFeatureSet sFeatureSet)
        {
            FeatureSet pFeatureSet = new FeatureSet();
            if (IsConvert)
            {
                DotSpatial.Projections.ProjectionInfo tProjectionInfo = DotSpatial.Projections.KnownCoordinateSystems.Projected.World.WebMercator;
                pFeatureSet.CopyFeatures(sFeatureSet, true);
                pFeatureSet.Projection = sFeatureSet.Projection;
                pFeatureSet.Reproject(tProjectionInfo);

                return pFeatureSet.Features;
            }
            else
                return sFeatureSet.Features;

        }

        /// <summary>
        /// The gml:id joins the element name and the record number, for example "roads_7". The
        /// attribute elements follow the geometry inside the feature element. A multipoint is
        /// written like a point, one pointProperty per part.
        /// </summary>
        void WriteFeatureElement(XmlTextWriter AXmlTextWriter, string FeatureElementName, IFeature feature)
        {
            AXmlTextWriter.WriteStartElement("gml:featureMember");
            AXmlTextWriter.WriteStartElement("lanterel:" + FeatureElementName);
            AXmlTextWriter.WriteAttributeString("gml:id", FeatureElementName + "_" + feature.RecordNumber.ToString());

            IBasicGeometry geometry = feature.BasicGeometry;
            // Point and MultiPoint share one branch. Any other feature type gets no geometry
            // element, but its attributes are still written.
            switch (feature.FeatureType)
            {
                case FeatureType.Point:
                case FeatureType.MultiPoint:
                    WritePointGeometryElement(AXmlTextWriter, geometry);
                    break;
                case FeatureType.Line:
                    WriteLineGeometryElement(AXmlTextWriter, geometry);
                    break;
                case FeatureType.Polygon:
                    WritePolygonGeometryElement(AXmlTextWriter, geometry);
                    break;
                default:
                    break;
            }
            WriteAttributeElement(AXmlTextWriter, feature);
            AXmlTextWriter.WriteEndElement();
            AXmlTextWriter.WriteEndElement();
        }

        void WritePointGeometryElement(XmlTextWriter AXmlTextWriter, IBasicGeometry geometry)
        {
            // Each part gets its own pointProperty with a two-value gml:pos such as "10.5 20";
            // only X and Y are written.
            for (int i = 0; i < geometry.NumGeometries ; i++)
            {
                var partGeo = geometry.GetBasicGeometryN(i);
                var pPoint = partGeo as IPoint;

                AXmlTextWriter.WriteStartElement("gml:pointProperty");
                AXmlTextWriter.WriteStartElement("gml:Point");

                AXmlTextWriter.WriteAttributeString("srsDimension", "2");
                AXmlTextWriter.WriteStartElement("gml:pos");
                AXmlTextWriter.WriteString(pPoint.X.ToString(CultureInfo.InvariantCulture) + " " + pPoint.Y.ToString(CultureInfo.InvariantCulture));
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();
            }
        }

        void WriteLineGeometryElement(XmlTextWriter AXmlTextWriter, IBasicGeometry geometry)
        {
            IBasicGeometry partGeo;
            IList<Coordinate> partVertex;

            // Exactly one part is written as a plain curveProperty. Any other count, zero
            // included, takes the MultiCurve branch, and zero parts give an empty MultiCurve.
            if (geometry.NumGeometries == 1)
            {
                partGeo = geometry.GetBasicGeometryN(0);
                partVertex = partGeo.Coordinates;

                AXmlTextWriter.WriteStartElement("gml:curveProperty");
                AXmlTextWriter.WriteStartElement("gml:LineString");

                AXmlTextWriter.WriteStartElement("gml:posList");
                // Both delimiters are a space, so a part with vertices (0,0) and (1,2) becomes the
                // posList "0 0 1 2".
                GmlCommon.ConcatenateCoordsWithDelimeter(AXmlTextWriter, partVertex, " ", " ");
                AXmlTextWriter.WriteEndElement();

                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();                
            }
            else
            {
                AXmlTextWriter.WriteStartElement("gml:multiCurveProperty");
                AXmlTextWriter.WriteStartElement("gml:MultiCurve");

                for (int j = 0; j < geometry.NumGeometries; j++)
                {
                    partGeo = geometry.GetBasicGeometryN(j);
                    partVertex = partGeo.Coordinates;

                    AXmlTextWriter.WriteStartElement("gml:curveMember");
                    AXmlTextWriter.WriteStartElement("gml:LineString");
                    
                    AXmlTextWriter.WriteStartElement("gml:posList");
                    GmlCommon.ConcatenateCoordsWithDelimeter(AXmlTextWriter, partVertex, " ", " ");
                    AXmlTextWriter.WriteEndElement();

                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                }
                
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();
            }
        }
        
        void WritePolygonGeometryElement(XmlTextWriter AXmlTextWriter, IBasicGeometry geometry)
        {
            IBasicPolygon pPolygon = null;
            IList<Coordinate> pVertex = null;
            IList<IBasicLineString> pHoleList = null;
            IBasicLineString pHole = null;
            IList<Coordinate> pHoleVertex = null;

            // One part becomes surfaceProperty/Surface/patches/PolygonPatch; any other count wraps
            // each part the same way in a surfaceMember of a MultiSurface. Each patch holds one
            // exterior ring, then one interior ring per hole, in the order of the hole list.
            if(geometry.NumGeometries == 1)
            {
                AXmlTextWriter.WriteStartElement("gml:surfaceProperty");
                AXmlTextWriter.WriteStartElement("gml:Surface");
                AXmlTextWriter.WriteStartElement("gml:patches");
                AXmlTextWriter.WriteStartElement("gml:PolygonPatch");

                // The part is cast to IBasicPolygon, so a part of another type throws and
                // WriteDocument returns false.
                pPolygon = (IBasicPolygon)geometry.GetBasicGeometryN(0);
            
                //exterior
                var pShell = pPolygon.Shell;

                pVertex = pShell.Coordinates;

                AXmlTextWriter.WriteStartElement("gml:exterior");
                AXmlTextWriter.WriteStartElement("gml:LinearRing");
                AXmlTextWriter.WriteStartElement("gml:posList");
                GmlCommon.ConcatenateCoordsWithDelimeter(AXmlTextWriter, pVertex, " ", " ");
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();

                pHoleList = pPolygon.Holes.ToList();                

                for (int i = 0; i < pHoleList.Count ; i++)
                {
                    pHole = pHoleList[i];
                    pHoleVertex = pHole.Coordinates;

                    //interior
                    AXmlTextWriter.WriteStartElement("gml:interior");
                    AXmlTextWriter.WriteStartElement("gml:LinearRing");
                    AXmlTextWriter.WriteStartElement("gml:posList");
                    GmlCommon.ConcatenateCoordsWithDelimeter(AXmlTextWriter, pHoleVertex, " ", " ");

                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                }


                // These four calls close PolygonPatch, patches, Surface and surfaceProperty,
                // matching the four opened above. Changing the nesting means changing both groups.
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();
            }
            else
            {
                AXmlTextWriter.WriteStartElement("gml:multiSurfaceProperty");
                AXmlTextWriter.WriteStartElement("gml:MultiSurface");

                for (int i = 0; i < geometry.NumGeometries; i++)
                {
                    AXmlTextWriter.WriteStartElement("gml:surfaceMember");
                    AXmlTextWriter.WriteStartElement("gml:Surface");
                    AXmlTextWriter.WriteStartElement("gml:patches");
                    AXmlTextWriter.WriteStartElement("gml:PolygonPatch");

                    pPolygon = (IBasicPolygon)geometry.GetBasicGeometryN(i);

                    //exterior
                    var pShell = pPolygon.Shell;

                    pVertex = pShell.Coordinates;

                    AXmlTextWriter.WriteStartElement("gml:exterior");
                    AXmlTextWriter.WriteStartElement("gml:LinearRing");
                    AXmlTextWriter.WriteStartElement("gml:posList");
                    GmlCommon.ConcatenateCoordsWithDelimeter(AXmlTextWriter, pVertex, " ", " ");
                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();

                    pHoleList = pPolygon.Holes.ToList();

                    for (int j = 0; j < pHoleList.Count; j++)
                    {
                        pHole = pHoleList[j];
                        pHoleVertex = pHole.Coordinates;

                        //interior
                        AXmlTextWriter.WriteStartElement("gml:interior");
                        AXmlTextWriter.WriteStartElement("gml:LinearRing");
                        AXmlTextWriter.WriteStartElement("gml:posList");
                        GmlCommon.ConcatenateCoordsWithDelimeter(AXmlTextWriter, pHoleVertex, " ", " ");
                        AXmlTextWriter.WriteEndElement();
                        AXmlTextWriter.WriteEndElement();
                        AXmlTextWriter.WriteEndElement();
                    }

                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                }

                // Closes MultiSurface and multiSurfaceProperty after all surfaceMember elements.
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();
            }



        }

        #region GmlDocumentWriter Member

        public override bool WriteDocument(IList<IMapLayer> LayerList, string GmlFileName, string RefXsdFileName)
        {
            bool returnVal = false;
            // The constructor creates or overwrites GmlFileName and writes UTF-8.
            XmlTextWriter AXmlTextWriter = new XmlTextWriter(GmlFileName, Encoding.UTF8);
            AXmlTextWriter.Formatting = Formatting.Indented;
            try
            {
                AXmlTextWriter.WriteStartDocument();

                // Prefixes are written literally and declared with explicit xmlns attributes, so
                // the prefixes the helpers use must match these declarations.
                AXmlTextWriter.WriteStartElement("gml:FeatureCollection");

                //네임스페이스별 XSD등록 : 레이어별 XSD 상대경로 등록
                AXmlTextWriter.WriteAttributeString("xmlns:lanterel", "http://www.lanterel.example");
                AXmlTextWriter.WriteAttributeString("xmlns:gml", "http://www.opengis.net/gml");
                AXmlTextWriter.WriteAttributeString("xmlns:xs", "http://www.w3.org/2001/XMLSchema-instance");
                // The schemaLocation pairs the lanterel namespace with RefXsdFileName. GmlExporter
                // passes only the schema's file name, which then resolves relative to the
                // document's folder.
                AXmlTextWriter.WriteAttributeString("xs:schemaLocation", "http://www.lanterel.example " + RefXsdFileName);

                // boundedBy is the first child of the root and comes before any featureMember.
                WriteBoundElement(AXmlTextWriter, LayerList);

                

                // Layers are written in list order, and their features follow one another under
                // the single root.
                for (int i = 0; i < LayerList.Count; i++)
                {
                    IMapLayer Layer = LayerList[i];
                    WriteFeatureElement(AXmlTextWriter, Layer);
                }

                AXmlTextWriter.WriteEndElement();

                AXmlTextWriter.Close();
                returnVal = true;
            }
            catch
            {
            }
            finally
            {
                AXmlTextWriter.Close();
            }
            // True only when every step up to closing the root succeeded. Any exception leaves it
            // false, and whatever was already written stays in the file.
            return returnVal;
        }
        #endregion
    }
}
