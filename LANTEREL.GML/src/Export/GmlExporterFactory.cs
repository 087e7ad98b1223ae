/*
 * Maps a GmlVersion to a new exporter for that version. VerUndefined and any other value throw
 * ArgumentOutOfRangeException carrying the rejected value, so null is never returned.
 */
using LANTEREL.GML.Common;
using System;

namespace LANTEREL.GML.Export
{
    public static class GmlExporterFactory
    {
        /// <summary>
        /// 버전에 맞는 Exporter 를 만든다. GML212 는 GmlExporter212, GML311 은 GmlExporter311.
        /// </summary>
        public static GmlExporter CreateExporter(GmlVersion eGmlVersion)
        {
            switch (eGmlVersion)
            {
                case GmlVersion.GML212:
                    return new GmlExporter212();
                case GmlVersion.GML311:
                    return new GmlExporter311();
                default:
                    throw new ArgumentOutOfRangeException("eGmlVersion", eGmlVersion, "지원하지 않는 GML 버전입니다");
            }
        }
    }
}
