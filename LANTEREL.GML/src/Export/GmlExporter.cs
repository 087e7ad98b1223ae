using DotSpatial.Controls;
using LANTEREL.GML.Common;
using System;
using System.Collections.Generic;

namespace LANTEREL.GML.Export
{
    /// <summary>
    /// Base for version-specific exporters. A subclass constructor must set both writer fields,
    /// since Export dereferences them without a null check.
    /// </summary>
    public abstract class GmlExporter
    {
        protected GmlVersion m_eGmlVersion = GmlVersion.VerUndefined;
        protected GmlSchemaWriter m_pGmlSchemaWriter = null;
        protected GmlDocumentWriter m_pGmlDocumentWriter = null;

        public delegate void ProcessEventHandler(string name, long totalCount, long count);
        ProcessEventHandler m_ProcessEvent;
        public event ProcessEventHandler OnCurrentProcessStatus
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
        /// Writes the schema beside the document under the document's name with ".xsd", and passes
        /// that file name as the third argument, which the document writer uses in the
        /// schemaLocation text. For "C:\out\roads.gml" that is "roads.xsd" in "C:\out". True only
        /// when both files were written.
        /// </summary>
        public bool Export(IList<IMapLayer> LayerList, string GmlFileName)
        {
            string xsdFileName = System.IO.Path.GetFileNameWithoutExtension(GmlFileName) + ".xsd";

            // The relay handlers are attached for this call and detached at the end, also when a
            // writer throws.
            m_pGmlDocumentWriter.OnCurrentProcessStatus += new GmlDocumentWriter.ProcessEventHandler(m_pGmlDocumentWriter_OnCurrentProcessStatus);

            m_pGmlSchemaWriter.OnCurrentProcessStatus += new GmlSchemaWriter.ProcessEventHandler(m_pGmlSchemaWriter_OnCurrentProcessStatus);

            try
            {
                bool bSchema = m_pGmlSchemaWriter.WriteSchema(LayerList, System.IO.Path.Combine(System.IO.Path.GetDirectoryName(GmlFileName), xsdFileName));
                bool bDocument = m_pGmlDocumentWriter.WriteDocument(LayerList, GmlFileName, xsdFileName);
                return bSchema && bDocument;
            }
            finally
            {
                m_pGmlDocumentWriter.OnCurrentProcessStatus -= new GmlDocumentWriter.ProcessEventHandler(m_pGmlDocumentWriter_OnCurrentProcessStatus);

                m_pGmlSchemaWriter.OnCurrentProcessStatus -= new GmlSchemaWriter.ProcessEventHandler(m_pGmlSchemaWriter_OnCurrentProcessStatus);
            }
        }


        /// <summary>
        /// Forwards writer progress to this exporter's own subscribers, so callers never subscribe
        /// to the writers directly.
        /// </summary>
        void m_pGmlSchemaWriter_OnCurrentProcessStatus(string name, long totalCount, long count)
        {
            if (m_ProcessEvent != null)
                m_ProcessEvent(name, totalCount, count);
        }
        void m_pGmlDocumentWriter_OnCurrentProcessStatus(string name, long totalCount, long count)
        {
            if (m_ProcessEvent != null)
                m_ProcessEvent(name, totalCount, count);
        }


        public bool Export(IMapLayer Layer, string GmlFileName)
        {
            List<IMapLayer> LayerList = new List<IMapLayer>();
            LayerList.Add(Layer);
            return Export(LayerList, GmlFileName);
        }
    

        /// <summary>
        /// Writes one file per layer, named after the layer's data set, inside FolderPath. A name
        /// already written in this call gets "_2", "_3", ... so no layer's file overwrites
        /// another's. True only when every layer was written.
        /// </summary>
        public bool MultiExport(IList<IMapLayer> LayerList, string FolderPath)
        {
            bool bSuccess = true;
            HashSet<string> usedFileNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0 ; i < LayerList.Count ; i++)
            {
                var Layer = LayerList[i];
                var FeatureName = GmlCommon.GetFeatureName(Layer);
                var GmlFileName = System.IO.Path.Combine(FolderPath, String.Format("{0}.gml", FeatureName));
                for (int n = 2; !usedFileNames.Add(GmlFileName); n++)
                    GmlFileName = System.IO.Path.Combine(FolderPath, String.Format("{0}_{1}.gml", FeatureName, n));
                bSuccess = Export(Layer, GmlFileName) && bSuccess;
            }
            return bSuccess;
        }
    }
}
