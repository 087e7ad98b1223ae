using System.Collections.Generic;
using System.Xml;
using DotSpatial.Controls;
using DotSpatial.Projections;
using DotSpatial.Topology;

namespace LANTEREL.KML.Common
{
    /// <summary>
    /// Numeric values are fixed; undefined is -1 so zero and up are real versions.
    /// </summary>
    public enum KmlVersion {VerUndefined= -1, Ver212=0, Ver220=1 };
    public enum KmlGeometryType {Undefined = -1, Point=0, Multipoint=1,  Polyline=2, Polygon=3 };

    public class KmlCommon
    {
        /// <summary>
        /// GmlCommon.GetFeatureName 과 같이 레이어 데이터셋의 이름.
        /// </summary>
        public static string GetFeatureName(IMapLayer Layer)
        {
            return Layer.DataSet.Name;
        }

        /// <summary>
        /// 한 점을 원 좌표계에서 WGS84 경위도로 바꾼다. 좌표계가 없는 레이어는 이미 경위도로 본다.
        /// </summary>
        public static void Convert2LatLon(ProjectionInfo SrcProjectionInfo, IPoint Point, out double lon, out double lat)
        {
            double[] XY = { Point.X, Point.Y };
            double[] Z = { 0.0 };
            if (SrcProjectionInfo != null)
                Reproject.ReprojectPoints(XY, Z, SrcProjectionInfo, KnownCoordinateSystems.Geographic.World.WGS1984, 0, 1);
            lon = XY[0];
            lat = XY[1];
        }

        /// <summary>
        /// GmlCommon.ConcatenateCoordsWithDelimeter 의 KML 판: 좌표를 한 번에 WGS84 로 바꾸어
        /// "경도,위도,높이" 를 점 구분자로 이어 한 텍스트로 쓴다. 높이가 없으면(NaN) 0.
        /// </summary>
        public static void ConcatenateCoordsWithDelimeter(XmlTextWriter AXmlTextWriter, ProjectionInfo SrcProjectionInfo, IList<Coordinate> PointCollection, string DelimeterBetweenXY, string DelimeterBetweenPts)
        {
            int count = PointCollection.Count;
            double[] XY = new double[count * 2];
            for (int i = 0; i < count; i++)
            {
                XY[i * 2] = PointCollection[i].X;
                XY[i * 2 + 1] = PointCollection[i].Y;
            }
            if (SrcProjectionInfo != null && count > 0)
                Reproject.ReprojectPoints(XY, new double[count], SrcProjectionInfo, KnownCoordinateSystems.Geographic.World.WGS1984, 0, count);

            for (int i = 0; i < count; i++)
            {
                double z = double.IsNaN(PointCollection[i].Z) ? 0.0 : PointCollection[i].Z;
                if (i > 0)
                    AXmlTextWriter.WriteString(DelimeterBetweenPts);
                AXmlTextWriter.WriteString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{3}{1}{3}{2}", XY[i * 2], XY[i * 2 + 1], z, DelimeterBetweenXY));
            }
        }
    }
}
