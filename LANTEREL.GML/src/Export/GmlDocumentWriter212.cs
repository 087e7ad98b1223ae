/*
 * Writes a GML 2.1.2 feature collection to a file. WriteDocument opens the root with its namespace
 * and schemaLocation attributes, writes one box over all layers, then walks each layer's Shapefile
 * rows by index and emits one featureMember per row. Each feature's geometry descends through
 * WriteGeometryElement, WritePartElement, WriteRingElement and WriteCoordinatesElement, and its
 * attributes follow. Every helper closes exactly the elements it opens, so nesting on the shared
 * XmlTextWriter stays balanced. Progress goes to whatever handlers were added through the
 * overridden event.
 */
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Topology;
using LANTEREL.GML.Common;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace LANTEREL.GML.Export
{
    /// <summary>
    /// GML 2.1.2 문서를 쓴다. GmlDocumentWriter311 의 짝으로, 좌표는 gml:coordinates 의 "x,y x,y",
    /// 범위는 gml:Box, 객체 식별자는 fid 이다. 뿌리는 GmlSchemaWriter212 가 선언하는 lanterel:FeatureCollection.
    /// </summary>
    public class GmlDocumentWriter212 : GmlDocumentWriter
    {
        /// <summary>
        /// Backing delegate for the overridden event; it stays null until a handler is added, so
        /// each raise checks it first.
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
        /// 모든 레이어의 범위를 "minx,miny maxx,maxy" 로 쓴다.
        /// </summary>
        void WriteBoundElement(XmlTextWriter AXmlTextWriter, IList<IMapLayer> pLayerList)
        {
            var env = GmlCommon.GetFullExtent(pLayerList);
            AXmlTextWriter.WriteStartElement("gml:boundedBy");
            AXmlTextWriter.WriteStartElement("gml:Box");
            // The two corners go through the same coordinate writer as the geometry, so the box
            // uses the same "x,y" pairs separated by a space.
            WriteCoordinatesElement(AXmlTextWriter, new List<Coordinate> { env.Minimum, env.Maximum });
            AXmlTextWriter.WriteEndElement();
            AXmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// 레이어의 데이터셋은 Shapefile 이어야 한다. 진행은 객체마다 (이름, 전체 행 수, 1부터의 순번).
        /// </summary>
        void WriteFeatureElement(XmlTextWriter AXmlTextWriter, IMapLayer Layer)
        {
            string FeatureName = GmlCommon.GetFeatureName(Layer);
            // The cast throws for any other data set type; since this runs inside WriteDocument's
            // try, that ends the write with false.
            Shapefile pFeatureSet = (Shapefile)Layer.DataSet;

            // Rows are fetched by index, and progress is raised before each row is written: 3 rows
            // report (text,3,1), (text,3,2), (text,3,3).
            for (int i = 0; i < pFeatureSet.NumRows(); i++)
            {
                var pFeature = pFeatureSet.GetFeature(i);

                if (m_ProcessEvent != null)
                    m_ProcessEvent(String.Format("{0} 을(를) {1}", FeatureName, "쓰고 있습니다"), pFeatureSet.NumRows(), i + 1);

                WriteFeatureElement(AXmlTextWriter, FeatureName, pFeature);
            }
        }

        /// <summary>
        /// fid 는 요소 이름과 레코드 번호를 잇는다(예: "roads_7"). 도형 다음에 속성 요소가 온다.
        /// </summary>
        void WriteFeatureElement(XmlTextWriter AXmlTextWriter, string FeatureElementName, IFeature feature)
        {
            AXmlTextWriter.WriteStartElement("gml:featureMember");
            AXmlTextWriter.WriteStartElement("lanterel:" + FeatureElementName);
            AXmlTextWriter.WriteAttributeString("fid", FeatureElementName + "_" + feature.RecordNumber.ToString());

            IBasicGeometry geometry = feature.BasicGeometry;
            // MultiPoint shares the "Point" name, and WriteGeometryElement chooses the single or
            // Multi form by part count, so a one-part multipoint comes out as a plain Point. Any
            // other feature type hits default and gets attributes only.
            switch (feature.FeatureType)
            {
                case FeatureType.Point:
                case FeatureType.MultiPoint:
                    WriteGeometryElement(AXmlTextWriter, geometry, "Point");
                    break;
                case FeatureType.Line:
                    WriteGeometryElement(AXmlTextWriter, geometry, "LineString");
                    break;
                case FeatureType.Polygon:
                    WriteGeometryElement(AXmlTextWriter, geometry, "Polygon");
                    break;
                default:
                    break;
            }
            // Attributes follow the geometry, the same order the schema's sequence declares.
            WriteAttributeElement(AXmlTextWriter, feature);
            AXmlTextWriter.WriteEndElement();
            AXmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// 부분이 하나이면 gml:pointProperty/Point 처럼 단일 도형으로, 여럿이면
        /// gml:multiPointProperty/MultiPoint/pointMember 처럼 Multi* 도형으로 쓴다.
        /// 요소 이름은 모두 PartName(Point, LineString, Polygon)에서 나온다.
        /// </summary>
        void WriteGeometryElement(XmlTextWriter AXmlTextWriter, IBasicGeometry geometry, string PartName)
        {
            // Only the first letter is lowered: "LineString" gives "lineString", so the single
            // form is gml:lineStringProperty and members are gml:lineStringMember.
            string name = Char.ToLower(PartName[0]) + PartName.Substring(1);
            // A geometry with zero parts skips this branch and yields an empty Multi* wrapper,
            // because the loop below then runs no times.
            if (geometry.NumGeometries == 1)
            {
                AXmlTextWriter.WriteStartElement("gml:" + name + "Property");
                WritePartElement(AXmlTextWriter, PartName, geometry.GetBasicGeometryN(0));
                AXmlTextWriter.WriteEndElement();
                return;
            }

            // For "Polygon" this opens gml:multiPolygonProperty, then gml:MultiPolygon, with one
            // gml:polygonMember per part.
            AXmlTextWriter.WriteStartElement("gml:multi" + PartName + "Property");
            AXmlTextWriter.WriteStartElement("gml:Multi" + PartName);
            for (int i = 0; i < geometry.NumGeometries; i++)
            {
                AXmlTextWriter.WriteStartElement("gml:" + name + "Member");
                WritePartElement(AXmlTextWriter, PartName, geometry.GetBasicGeometryN(i));
                AXmlTextWriter.WriteEndElement();
            }
            AXmlTextWriter.WriteEndElement();
            AXmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Point 와 LineString 은 좌표만, Polygon 은 outerBoundaryIs 와 구멍마다 innerBoundaryIs 를 쓴다.
        /// </summary>
        void WritePartElement(XmlTextWriter AXmlTextWriter, string PartName, IBasicGeometry part)
        {
            AXmlTextWriter.WriteStartElement("gml:" + PartName);
            if (PartName == "Polygon")
            {
                // Polygon parts are cast to IBasicPolygon; the shell is written first, then the
                // holes in their stored order.
                IBasicPolygon pPolygon = (IBasicPolygon)part;
                WriteRingElement(AXmlTextWriter, "gml:outerBoundaryIs", pPolygon.Shell);
                foreach (IBasicLineString pHole in pPolygon.Holes)
                    WriteRingElement(AXmlTextWriter, "gml:innerBoundaryIs", pHole);
            }
            else
            {
                WriteCoordinatesElement(AXmlTextWriter, part.Coordinates);
            }
            AXmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Wraps one ring as BoundaryName, then gml:LinearRing, then gml:coordinates; used for both
        /// the shell and each hole.
        /// </summary>
        void WriteRingElement(XmlTextWriter AXmlTextWriter, string BoundaryName, IBasicLineString Ring)
        {
            AXmlTextWriter.WriteStartElement(BoundaryName);
            AXmlTextWriter.WriteStartElement("gml:LinearRing");
            WriteCoordinatesElement(AXmlTextWriter, Ring.Coordinates);
            AXmlTextWriter.WriteEndElement();
            AXmlTextWriter.WriteEndElement();
        }

        void WriteCoordinatesElement(XmlTextWriter AXmlTextWriter, IList<Coordinate> Coords)
        {
            AXmlTextWriter.WriteStartElement("gml:coordinates");
            // "," separates x from y and " " separates points.
            GmlCommon.ConcatenateCoordsWithDelimeter(AXmlTextWriter, Coords, ",", " ");
            AXmlTextWriter.WriteEndElement();
        }

        #region GmlDocumentWriter Member

        /// <summary>
        /// 문서를 다 썼을 때만 true. 예외는 false 로 바뀌고, 쓰다 만 파일이 남을 수 있다.
        /// </summary>
        public override bool WriteDocument(IList<IMapLayer> LayerList, string GmlFileName, string RefXsdFileName)
        {
            bool returnVal = false;
            // Created before the try so the finally block can close it on both paths.
            XmlTextWriter AXmlTextWriter = new XmlTextWriter(GmlFileName, Encoding.UTF8);
            AXmlTextWriter.Formatting = Formatting.Indented;
            try
            {
                AXmlTextWriter.WriteStartDocument();

                AXmlTextWriter.WriteStartElement("lanterel:FeatureCollection");
                AXmlTextWriter.WriteAttributeString("xmlns:lanterel", GmlCommon.NAMESPACE_LANTEREL);
                AXmlTextWriter.WriteAttributeString("xmlns:gml", GmlCommon.NAMESPACE_GML);
                AXmlTextWriter.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                // "네임스페이스 경로" 쌍: GmlCommon.GetXsdFileName 이 공백 뒤를 XSD 상대경로로 읽는다.
                AXmlTextWriter.WriteAttributeString("xsi:schemaLocation", GmlCommon.NAMESPACE_LANTEREL + " " + RefXsdFileName);

                WriteBoundElement(AXmlTextWriter, LayerList);

                for (int i = 0; i < LayerList.Count; i++)
                    WriteFeatureElement(AXmlTextWriter, LayerList[i]);

                // Closes the root element; WriteEndDocument then closes anything still open.
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndDocument();
                // Set last inside the try, so an exception at any earlier step leaves the result
                // false.
                returnVal = true;
            }
            catch (Exception e)
            {
                // Only the message reaches debug output; the caller sees nothing but false.
                System.Diagnostics.Debug.Print(e.Message);
            }
            finally
            {
                AXmlTextWriter.Close();
            }
            return returnVal;
        }
        #endregion
    }
}
