/*
 * Writes the XSD application schema that validates a GML document. WriteSchema writes the
 * xs:schema root in the lanterel target namespace and imports GML from the location the subclass
 * supplies. It then gives the subclass a chance to declare a collection root. Next, for each
 * layer, it declares an element and a complex type whose sequence is the subclass's geometry
 * choice followed by one element per attribute column. The 212 and 311 subclasses supply only the
 * import location, the geometry property references and, for 212, the FeatureCollection
 * declaration.
 */
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Topology;
using LANTEREL.GML.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Xml;

namespace LANTEREL.GML.Export
{
    /// <summary>
    /// GML 문서와 짝이 되는 응용스키마(XSD)를 쓴다. 레이어마다 객체형 하나(GmlCommon.GetFeatureName)를
    /// gml:AbstractFeatureType 의 확장으로 선언하고, 문서 작성기가 쓰는 도형 속성과 속성 컬럼을 담는다.
    /// 버전별로 다른 것은 GML 스키마 위치와 도형 속성 요소뿐이다.
    /// </summary>
    public abstract class GmlSchemaWriter
    {
        /// <summary>
        /// The first argument is the formatted status text, not the bare feature name.
        /// </summary>
        public delegate void ProcessEventHandler(string name, long totalCount, long count);
        public event ProcessEventHandler OnCurrentProcessStatus;

        /// <summary>import 하는 GML 스키마의 위치</summary>
        protected abstract string GmlSchemaLocation { get; }

        /// <summary>문서 작성기가 이 객체형의 객체에 쓰는 도형 속성 요소를 선언한다.</summary>
        protected abstract void WriteGeometryPropertyElement(XmlTextWriter AXmlTextWriter, FeatureType featureType);

        /// <summary>
        /// GML 자체에 구체적인 FeatureCollection 이 없는 버전만 재정의한다(3.1.1 은 gml:FeatureCollection 을 쓴다).
        /// </summary>
        protected virtual void WriteFeatureCollectionElement(XmlTextWriter AXmlTextWriter)
        {
        }

        /// <summary>
        /// 스키마 파일을 쓰고, 다 썼을 때만 true 를 돌려준다. 진행은 레이어마다 (이름, 레이어 수, 1부터의 순번)으로 알린다.
        /// </summary>
        public bool WriteSchema(IList<IMapLayer> LayerList, string XsdFileName)
        {
            bool returnVal = false;
            // Kept null outside the try so the finally block closes it only if opening the file
            // succeeded; a failure to open still ends as false.
            XmlTextWriter AXmlTextWriter = null;
            try
            {
                AXmlTextWriter = new XmlTextWriter(XsdFileName, Encoding.UTF8);
                AXmlTextWriter.Formatting = Formatting.Indented;
                AXmlTextWriter.WriteStartDocument();
                AXmlTextWriter.WriteStartElement("xs:schema");
                AXmlTextWriter.WriteAttributeString("xmlns:xs", GmlCommon.NAMESPACE_XS);
                AXmlTextWriter.WriteAttributeString("xmlns:gml", GmlCommon.NAMESPACE_GML);
                AXmlTextWriter.WriteAttributeString("xmlns:" + GmlCommon.NAMESPACE_PREFIX_LANTEREL, GmlCommon.NAMESPACE_LANTEREL);
                AXmlTextWriter.WriteAttributeString("targetNamespace", GmlCommon.NAMESPACE_LANTEREL);
                // "qualified" puts locally declared elements, such as the column elements, in the
                // target namespace, so documents must prefix them too.
                AXmlTextWriter.WriteAttributeString("elementFormDefault", "qualified");
                AXmlTextWriter.WriteAttributeString("version", "1.0");

                // Importing the GML namespace lets gml:_Feature, gml:AbstractFeatureType and the
                // geometry property refs resolve.
                AXmlTextWriter.WriteStartElement("xs:import");
                AXmlTextWriter.WriteAttributeString("namespace", GmlCommon.NAMESPACE_GML);
                AXmlTextWriter.WriteAttributeString("schemaLocation", GmlSchemaLocation);
                AXmlTextWriter.WriteEndElement();

                // Runs before the layer loop, so in 2.1.2 the FeatureCollection declaration
                // precedes every feature type; the base implementation writes nothing.
                WriteFeatureCollectionElement(AXmlTextWriter);

                for (int i = 0; i < LayerList.Count; i++)
                {
                    string FeatureName = GmlCommon.GetFeatureName(LayerList[i]);
                    // The cast throws for a data set that is not an IFeatureSet, and the catch
                    // then turns the whole write into false.
                    IFeatureSet pFeatureSet = (IFeatureSet)LayerList[i].DataSet;

                    if (OnCurrentProcessStatus != null)
                        OnCurrentProcessStatus(String.Format("{0} 을(를) {1}", FeatureName, "스키마로 쓰고 있습니다"), LayerList.Count, i + 1);

                    // For feature "roads" this declares element roads of type prefix:roadsType in
                    // gml:_Feature's substitution group, which lets it appear under
                    // gml:featureMember.
                    WriteElement(AXmlTextWriter, FeatureName, GmlCommon.NAMESPACE_PREFIX_LANTEREL + ":" + FeatureName + "Type", "gml:_Feature");

                    AXmlTextWriter.WriteStartElement("xs:complexType");
                    // The name has no prefix because the type is defined in the target namespace;
                    // it must match the type attribute written above.
                    AXmlTextWriter.WriteAttributeString("name", FeatureName + "Type");
                    AXmlTextWriter.WriteStartElement("xs:complexContent");
                    AXmlTextWriter.WriteStartElement("xs:extension");
                    AXmlTextWriter.WriteAttributeString("base", "gml:AbstractFeatureType");
                    AXmlTextWriter.WriteStartElement("xs:sequence");

                    // 문서와 같은 순서: 도형 속성 다음에 모든 속성 컬럼
                    WriteGeometryPropertyElement(AXmlTextWriter, pFeatureSet.FeatureType);
                    // The DataTable's column order fixes the element order, and xs:sequence makes
                    // that order binding on documents.
                    foreach (DataColumn column in pFeatureSet.DataTable.Columns)
                        WriteElement(AXmlTextWriter, column.ColumnName, GetXsTypeName(column.DataType), null);

                    // Closes sequence, extension, complexContent and complexType, in reverse order
                    // of opening.
                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                }

                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndDocument();
                returnVal = true;
            }
            catch (Exception e)
            {
                Debug.Print(e.Message);
            }
            finally
            {
                if (AXmlTextWriter != null)
                    AXmlTextWriter.Close();
            }
            return returnVal;
        }

        /// <summary>
        /// Writes an empty xs:element; a null SubstitutionGroup omits that attribute, as it does
        /// for attribute columns.
        /// </summary>
        protected static void WriteElement(XmlTextWriter AXmlTextWriter, string Name, string TypeName, string SubstitutionGroup)
        {
            AXmlTextWriter.WriteStartElement("xs:element");
            AXmlTextWriter.WriteAttributeString("name", Name);
            AXmlTextWriter.WriteAttributeString("type", TypeName);
            if (SubstitutionGroup != null)
                AXmlTextWriter.WriteAttributeString("substitutionGroup", SubstitutionGroup);
            AXmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// 참조할 GML 도형 속성 요소들 중 하나를 고르는 xs:choice. 예: gml:curveProperty 또는 gml:multiCurveProperty.
        /// </summary>
        protected static void WriteGeometryChoice(XmlTextWriter AXmlTextWriter, string MaxOccurs, params string[] RefNames)
        {
            AXmlTextWriter.WriteStartElement("xs:choice");
            // "1" allows one geometry per feature; "unbounded" lets a choice repeat, which 3.1.1
            // points use.
            AXmlTextWriter.WriteAttributeString("maxOccurs", MaxOccurs);
            foreach (string RefName in RefNames)
            {
                AXmlTextWriter.WriteStartElement("xs:element");
                AXmlTextWriter.WriteAttributeString("ref", RefName);
                AXmlTextWriter.WriteEndElement();
            }
            AXmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// 컬럼 형식의 xs 형식. 날짜와 논리값은 문서에 ToString() 그대로 쓰이므로 xs:string 이다.
        /// </summary>
        static string GetXsTypeName(Type DataType)
        {
            // Byte, Int16 and Int32 all fit xs:int, and Single widens to xs:double. SByte, the
            // unsigned types, Char, String and a null type also fall to xs:string.
            switch (Type.GetTypeCode(DataType))
            {
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                    return "xs:int";
                case TypeCode.Int64:
                    return "xs:long";
                case TypeCode.Single:
                case TypeCode.Double:
                    return "xs:double";
                case TypeCode.Decimal:
                    return "xs:decimal";
                default:
                    return "xs:string";
            }
        }
    }

    /// <summary>
    /// GML 2.1.2: 도형 속성은 gml:point/lineString/polygonProperty 또는 그 Multi* 속성이고,
    /// 문서의 뿌리인 lanterel:FeatureCollection 도 여기서 선언한다(2.1.2 의 gml:_FeatureCollection 은 추상).
    /// </summary>
    public class GmlSchemaWriter212 : GmlSchemaWriter
    {
        protected override string GmlSchemaLocation
        {
            get { return GmlCommon.SCHEMALOCATION_GML212; }
        }

        protected override void WriteFeatureCollectionElement(XmlTextWriter AXmlTextWriter)
        {
            // The substitution group lets this element stand as the document root in place of the
            // abstract gml:_FeatureCollection.
            WriteElement(AXmlTextWriter, "FeatureCollection", GmlCommon.NAMESPACE_PREFIX_LANTEREL + ":FeatureCollectionType", "gml:_FeatureCollection");
            AXmlTextWriter.WriteStartElement("xs:complexType");
            AXmlTextWriter.WriteAttributeString("name", "FeatureCollectionType");
            AXmlTextWriter.WriteStartElement("xs:complexContent");
            AXmlTextWriter.WriteStartElement("xs:extension");
            // Extends gml:AbstractFeatureCollectionType with nothing added; the three ends close
            // extension, complexContent and complexType.
            AXmlTextWriter.WriteAttributeString("base", "gml:AbstractFeatureCollectionType");
            AXmlTextWriter.WriteEndElement();
            AXmlTextWriter.WriteEndElement();
            AXmlTextWriter.WriteEndElement();
        }

        protected override void WriteGeometryPropertyElement(XmlTextWriter AXmlTextWriter, FeatureType featureType)
        {
            // Point, MultiPoint and any other feature type fall to default and get the point
            // choice.
            switch (featureType)
            {
                case FeatureType.Line:
                    WriteGeometryChoice(AXmlTextWriter, "1", "gml:lineStringProperty", "gml:multiLineStringProperty");
                    break;
                case FeatureType.Polygon:
                    WriteGeometryChoice(AXmlTextWriter, "1", "gml:polygonProperty", "gml:multiPolygonProperty");
                    break;
                default:
                    WriteGeometryChoice(AXmlTextWriter, "1", "gml:pointProperty", "gml:multiPointProperty");
                    break;
            }
        }
    }

    /// <summary>
    /// GML 3.1.1: 도형 속성은 gml:curve/surfaceProperty 또는 gml:multiCurve/multiSurfaceProperty 이고,
    /// 점은 부분마다 gml:pointProperty 하나씩이다(GmlDocumentWriter311).
    /// </summary>
    public class GmlSchemaWriter311 : GmlSchemaWriter
    {
        protected override string GmlSchemaLocation
        {
            get { return GmlCommon.SCHEMALOCATION_GML311; }
        }

        protected override void WriteGeometryPropertyElement(XmlTextWriter AXmlTextWriter, FeatureType featureType)
        {
            switch (featureType)
            {
                case FeatureType.Line:
                    WriteGeometryChoice(AXmlTextWriter, "1", "gml:curveProperty", "gml:multiCurveProperty");
                    break;
                case FeatureType.Polygon:
                    WriteGeometryChoice(AXmlTextWriter, "1", "gml:surfaceProperty", "gml:multiSurfaceProperty");
                    break;
                default:
                    // A single reference repeated without limit: the 3.1.1 document writes one
                    // gml:pointProperty per part, and no multipoint alternative is declared.
                    WriteGeometryChoice(AXmlTextWriter, "unbounded", "gml:pointProperty");
                    break;
            }
        }
    }
}
