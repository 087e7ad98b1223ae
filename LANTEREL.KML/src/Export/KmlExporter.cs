using System.Collections.Generic;

using LANTEREL.KML.Common;

namespace LANTEREL.KML.Export
{
    /// <summary>
    /// Base for version-specific exporters; a subclass constructor must assign the document writer,
    /// or Export fails on a null reference.
    /// </summary>
    public abstract class KmlExporter
    {
        protected KmlVersion m_eKmlVersion = KmlVersion.VerUndefined;
        protected KmlSchemaWriter m_pKmlSchemaWriter = null;
        protected KmlDocumentWriter m_pKmlDocumentWriter = null;

        public delegate void ProcessEventHandler(string name, long totalCount, long count);
        private event ProcessEventHandler _process;

        public event ProcessEventHandler OnCurrentProcessStatus
        {
            add { _process += value; }
            remove { _process -= value; }
        }
        protected KmlExporter()
        {
           
        }

        /// <summary>
        /// nameField names the attribute column whose value becomes each placemark's name
        /// (compared case-insensitively); empty leaves the names empty. True only when the writer
        /// wrote the whole document.
        /// </summary>
        public bool Export(IList<ZALRATIA.Core.LegendSchema.IUSchema.MapLayer> LayerList, string KmlFileName, string nameField = "")
        {
            string sDocumentID = System.IO.Path.GetFileNameWithoutExtension(KmlFileName);
            string sDocumentDesc = "";

            // Relays the writer's progress to this exporter's subscribers only for the duration of
            // one write; the removal below detaches the same method, also when the writer throws,
            // so repeated exports never stack handlers.
            m_pKmlDocumentWriter.OnCurrentProcessStatus += new KmlDocumentWriter.ProcessEventHandler(m_pKmlDocumentWriter_OnCurrentProcessStatus);
            try
            {
                return m_pKmlDocumentWriter.WriteDocument(LayerList, KmlFileName, sDocumentID, nameField, sDocumentDesc);
            }
            finally
            {
                m_pKmlDocumentWriter.OnCurrentProcessStatus -= new KmlDocumentWriter.ProcessEventHandler(m_pKmlDocumentWriter_OnCurrentProcessStatus);
            }
        }
        void m_pKmlDocumentWriter_OnCurrentProcessStatus(string name, long totalCount, long count)
        {
            if (_process != null)
            {
                _process(name, totalCount,count);
            }
        }

        public bool Export(ZALRATIA.Core.LegendSchema.IUSchema.MapLayer Layer, string KmlFileName, string nameField = "")
        {
            List<ZALRATIA.Core.LegendSchema.IUSchema.MapLayer> pLayerList = new List<ZALRATIA.Core.LegendSchema.IUSchema.MapLayer>();
            pLayerList.Add(Layer);

            return Export(pLayerList, KmlFileName, nameField); 
        }

        /// <summary>
        /// Writes one file per layer named after its feature; a feature name already written in
        /// this call gets "_2", "_3", ... so no layer's file overwrites another's. True only when
        /// every file was written.
        /// </summary>
        public bool MultiExport(IList<ZALRATIA.Core.LegendSchema.IUSchema.MapLayer> LayerList, string FolderPath, string nameField = "")
        {
            bool bSuccess = true;
            HashSet<string> usedFileNames = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < LayerList.Count; i++)
            {
                ZALRATIA.Core.LegendSchema.IUSchema.MapLayer pMapLayer = LayerList[i];
                string strFeatureName = KmlCommon.GetFeatureName(pMapLayer.Layer);

                string sKmlFileName = null;
                sKmlFileName = System.IO.Path.Combine(FolderPath, string.Format("{0}.kml", strFeatureName));
                for (int n = 2; !usedFileNames.Add(sKmlFileName); n++)
                    sKmlFileName = System.IO.Path.Combine(FolderPath, string.Format("{0}_{1}.kml", strFeatureName, n));
                bSuccess = Export(pMapLayer, sKmlFileName, nameField) && bSuccess;
            }
            return bSuccess;
        }
    }
}
