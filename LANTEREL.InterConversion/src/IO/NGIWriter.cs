/*
 * Writes an NGILayers set in the NGI text layout that NGIReader parses, with the same tags, $END
 * terminators and count-then-vertices order. WriteLayers picks the target, either one merged file
 * or one file per layer checked by EnsureInsideDirectory, and passes each StreamWriter to
 * WriteLayer. WriteLayer writes the header, then hands each record to WriteRecord, which picks a
 * per-type writer by SpatialType. Those writers walk the record's flat Vertices list, using
 * VertexCounts and NumParts as running offsets. Errors are printed to debug output and rethrown,
 * and OnCurrentProcessStatus is raised after each record written.
 */
using System;

using System.IO;
using System.Text;
using System.Linq;

using LANTEREL.InterConversion.NGIClass;

namespace LANTEREL.InterConversion.IO
{
    public class NGIWriter
    {
        /// <summary>
        /// Receives a message naming the layer, the layer's total record count, and the 1-based
        /// number of records written so far.
        /// </summary>
        public delegate void ProcessEventHandler(string name, int totalCount, int count);
        /// <summary>
        /// Raised synchronously from WriteLayer after each record, so a slow handler slows the
        /// write; a layer with 10 records gives counts 1 through 10 with a total of 10.
        /// </summary>
        public event ProcessEventHandler OnCurrentProcessStatus;
        #region Constructors
        public NGIWriter()
        { }
        #endregion       

        #region Methods
        /// <summary>
        /// With isMerge, ngiSavePath is a file path whose extension is replaced by .ngi; otherwise
        /// it is a folder that receives one NAME.ngi file per layer. Layers are written in the
        /// order Layers.Values yields them.
        /// </summary>
        public void WriteLayers(NGILayers ngiLayers, string ngiSavePath, bool isMerge)
        {
            StreamWriter ngiStreamWriter = null;
            if (isMerge == true)
            {
                string ngiDirectory = Path.GetDirectoryName(ngiSavePath);
                string ngiName = Path.GetFileNameWithoutExtension(ngiSavePath);
                // C:\out\map.shp becomes C:\out\map.ngi; a bare name such as map has an empty
                // directory, so the file is created in the current directory as map.ngi.
                string ngiPath = Path.Combine(ngiDirectory, ngiName) + ".ngi";
                // The file is opened with append set to false, so an existing file of that name is
                // overwritten.
                // A failed layer throws out of WriteLayer, which stops the rest; the file is
                // closed either way.
                using (ngiStreamWriter = new StreamWriter(ngiPath, false, Encoding.Default))
                    foreach (NGILayer ngiLayer in ngiLayers.Layers.Values)
                    {
                        this.WriteLayer(ngiStreamWriter, ngiLayer);
                    }
            }
            else
            {
                foreach (NGILayer ngiLayer in ngiLayers.Layers.Values)
                {
                    // With ngiSavePath set to out and a layer named ROAD, this gives out\ROAD.ngi
                    // on Windows.
                    string ngiPath = Path.Combine(ngiSavePath, ngiLayer.Name) + ".ngi";
                    // Checked before the file is created, so a name such as ..\x throws before
                    // anything is written for that layer. The exception leaves WriteLayers, which
                    // keeps the files already written for earlier layers and skips the remaining
                    // ones.
                    EnsureInsideDirectory(ngiSavePath, ngiPath, ngiLayer.Name);
                    using (ngiStreamWriter = new StreamWriter(ngiPath, false, Encoding.Default))
                        this.WriteLayer(ngiStreamWriter, ngiLayer);
                }
            }
        }

        /// <summary>
        /// Resolves both paths to full form and requires the file path to start with the folder
        /// path. An empty folder means the current directory, which matches where Path.Combine with
        /// an empty folder places the file.
        /// </summary>
        private static void EnsureInsideDirectory(string baseDirectory, string filePath, string layerName)
        {
            string basePath = string.IsNullOrEmpty(baseDirectory) ? Directory.GetCurrentDirectory() : Path.GetFullPath(baseDirectory);
            // The trailing separator stops a sibling folder with the same prefix from passing:
            // base C:\out becomes C:\out\, so C:\output\x.ngi fails the check.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath = basePath + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(filePath);
            // Compared ignoring case, so C:\OUT\x.ngi counts as inside C:\out\.
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Layer name does not resolve to a file in the output folder: " + layerName);
        }

        /// <summary>
        /// Any exception is printed to debug output and thrown on, so a half-written layer reaches
        /// the caller as an error.
        /// </summary>
        private void WriteLayer(StreamWriter streamWriter, NGILayer ngiLayer)
        {
            // The sequence mirrors what NGIReader matches: each value tag is followed by its value
            // and an $END line, and HEADER and DATA are each closed by <END>.
            try
            {
                // <LAYER_START> 표시
                streamWriter.WriteLine("<LAYER_START>");
                // 레이어 ID 쓰기
                streamWriter.WriteLine("$LAYER_ID");
                streamWriter.WriteLine(ngiLayer.Id.ToString());
                streamWriter.WriteLine("$END");
                // 레이어 이름 쓰기
                streamWriter.WriteLine("$LAYER_NAME");
                // The name is wrapped in double quotes, which NGIReader strips again.
                streamWriter.WriteLine("\"" + ngiLayer.Name + "\"");
                streamWriter.WriteLine("$END");
                // 레이어 헤더 쓰기
                streamWriter.WriteLine("<HEADER>");
                // 레이어 버전 쓰기
                streamWriter.WriteLine("$VERSION");
                streamWriter.WriteLine(ngiLayer.Version.ToString());
                streamWriter.WriteLine("$END");
                // 기하학적 정보 쓰기
                streamWriter.WriteLine("$GEOMETRIC_METADATA");
                // Joins Mask with commas, so [A, B] gives A,B; an empty array leaves strMask null,
                // which concatenates as nothing and writes MASK().
                string strMask = null;
                for (int i = 0; i < ngiLayer.Mask.Length; i++)
                {
                    if (i == 0)
                        strMask = ngiLayer.Mask[i];
                    else
                        strMask = strMask + "," + ngiLayer.Mask[i];
                }
                streamWriter.WriteLine("MASK(" + strMask + ")");
                // NGIReader recovers the value by removing DIM and the parentheses and parsing
                // what remains as an integer.
                streamWriter.WriteLine("DIM(" + ngiLayer.Dimension.ToString() + ")");
                // NGIReader restores Bound only when this text splits on commas into exactly four
                // numbers.
                streamWriter.WriteLine("BOUND(" + ngiLayer.Bound.ToString() + ")");
                streamWriter.WriteLine("$END");
                // 헤더 종료 표시
                streamWriter.WriteLine("<END>");
                // 레코드 쓰기
                streamWriter.WriteLine("<DATA>");
                for (int i = 0; i < ngiLayer.Records.Count; i++)
                {
                    // Records are written in list order, so reading the file back yields them in
                    // the same order.
                    this.WriteRecord(streamWriter, ngiLayer.Records[i]);

                    if (OnCurrentProcessStatus != null)
                    {
                        // i + 1 is the number of records written, including the one just finished.
                        OnCurrentProcessStatus(string.Format("{0} 을(를) {1}", ngiLayer.Name, "NGI로 쓰고 있습니다"), ngiLayer.Records.Count, i + 1);
                    }
                }
                // 데이터 종료 표시
                streamWriter.WriteLine("<END>");
                // </LAYER_END> 표시
                streamWriter.WriteLine("<LAYER_END>");
            }
            catch (IOException ioex)
            {
                System.Diagnostics.Debug.Print(ioex.Message);
                throw;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                throw;
            }


        }

        private void WriteRecord(StreamWriter streamWriter, NGIRecord ngiRecord)
        {
            // Records of any other type, including the TEXT records NGIReader produces and records
            // with a null SpatialType, are skipped with no output. The layer file can therefore
            // hold fewer records than Records.Count.
            switch (ngiRecord.SpatialType)
            {
                case "POINT":
                    this.WriteNGIPointRecord(streamWriter, ngiRecord);
                    break;
                case "MULTIPOINT":
                    this.WriteNGIMultiPointRecord(streamWriter, ngiRecord);
                    break;
                case "LINESTRING":
                    this.WriteNGILineStringRecord(streamWriter, ngiRecord);
                    break;
                case "MULTILINESTRING":
                    this.WriteNGIMultiLineStringRecord(streamWriter, ngiRecord);
                    break;
                case "POLYGON":
                    this.WriteNGIPolygonRecord(streamWriter, ngiRecord);
                    break;
                case "MULTIPOLYGON":
                    this.WriteNGIMultiPolygonRecord(streamWriter, ngiRecord);
                    break;
                default:
                    break;
            }
        }

        private void WriteNGIPointRecord(StreamWriter streamWriter, NGIRecord ngiRecord)
        {
            // Only the first vertex is written, and a record with no vertices throws, which is
            // rethrown. Coordinates are rounded to three decimals with a period, so 12.34567 and 8
            // become "12.346 8.000".
            try
            {
                // 레코드 ID 쓰기
                streamWriter.WriteLine("$RECORD " + ngiRecord.Id.ToString());
                // 공간 타입 쓰기
                streamWriter.WriteLine(ngiRecord.SpatialType);
                // 정점 쓰기
                NGIPoint ngiPoint = ngiRecord.Vertices[0];
                streamWriter.WriteLine(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000} {1:0.000}", ngiPoint.X, ngiPoint.Y));
            }
            catch (IOException ioex)
            {
                System.Diagnostics.Debug.Print(ioex.Message);
                throw;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// MULTIPOINT has the MULTILINESTRING layout: the type and part count, then for each part
        /// its vertex count (1) and its vertex.
        /// </summary>
        private void WriteNGIMultiPointRecord(StreamWriter streamWriter, NGIRecord ngiRecord)
        {
            this.WriteNGIMultiLineStringRecord(streamWriter, ngiRecord);
        }

        private void WriteNGILineStringRecord(StreamWriter streamWriter, NGIRecord ngiRecord)
        {
            try
            {
                // 레코드 ID 쓰기
                streamWriter.WriteLine("$RECORD " + ngiRecord.Id.ToString());
                // 공간 타입 쓰기
                streamWriter.WriteLine(ngiRecord.SpatialType);

                // Writes VertexCounts[0] vertices from the start of Vertices, the single-part
                // layout that NGIReader's fallback branch reads back.
                int vertexCount = ngiRecord.VertexCounts[0];
                //정점의 수 작성
                streamWriter.WriteLine(vertexCount.ToString());
                //정점 쓰기
                for (int i = 0; i < vertexCount; i++)
                {
                    NGIPoint ngiVertex = ngiRecord.Vertices[i];
                    streamWriter.WriteLine(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000} {1:0.000}", ngiVertex.X, ngiVertex.Y));
                }
            }
            catch (IOException ioex)
            {
                System.Diagnostics.Debug.Print(ioex.Message);
                throw;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                throw;
            }
        }

        private void WriteNGIMultiLineStringRecord(StreamWriter streamWriter, NGIRecord ngiRecord)
        {
            // Type and count share one line, separated by a single space, which is the split
            // NGIReader expects.
            try
            {
                // 레코드 ID 쓰기
                streamWriter.WriteLine("$RECORD " + ngiRecord.Id.ToString());
                //  공간타입 작성 MULTILINESTRING nums
                streamWriter.WriteLine(ngiRecord.SpatialType + " " + ngiRecord.PrimitiveCount.ToString());
                
                
                //파트 수
                int pCount = ngiRecord.PrimitiveCount;
                
                //각 파트별로 정점의 수를 쓰고 정점 쓰기
                int vertexIndex = 0;
                // vertexIndex runs across all parts of the flat Vertices list: PrimitiveCount 2
                // with VertexCounts [3, 2] writes 3 and vertices 0 to 2, then 2 and vertices 3 and
                // 4.
                for (int i = 0; i < pCount; i++)
                {
                    //각 파트에 있는 정점의 수
                    int vCount = ngiRecord.VertexCounts[i];
                    //정점의 수 쓰기
                    streamWriter.WriteLine(vCount.ToString());
                    //정접(X Y) 쓰기
                    for (int j = 0; j < vCount; j++)
                    {
                        NGIPoint vertex = ngiRecord.Vertices[vertexIndex];
                        streamWriter.WriteLine(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000} {1:0.000}", vertex.X, vertex.Y));
                        vertexIndex++;
                    }
                }
                
            }
            catch (IOException ioex)
            {
                System.Diagnostics.Debug.Print(ioex.Message);
                throw;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                throw;
            }
        }
        
        private void WriteNGIPolygonRecord(StreamWriter streamWriter, NGIRecord ngiRecord)
        {
            try
            {
                // 레코드 ID 쓰기
                streamWriter.WriteLine("$RECORD " + ngiRecord.Id.ToString());
                // 공간 타입 쓰기
                streamWriter.WriteLine(ngiRecord.SpatialType);

                // 내부 ring의 수
                int numParts = ngiRecord.NumParts[0];

                // A POLYGON keeps its ring count in NumParts[0] and writes it on its own NUMPARTS
                // line, unlike the multi types, whose count is on the type line. vertexCountIndex
                // advances once per ring, so NUMPARTS 2 with VertexCounts [4, 3] writes 4 and
                // vertices 0 to 3, then 3 and vertices 4 to 6.
                int vertexCountIndex = 0;
                int vertexIndex = 0;

                // 내부 ring의 수 작성
                streamWriter.WriteLine("NUMPARTS " + numParts.ToString());

                // 각 ring의 정점 수를 쓰고 정점을 쓴다
                for (int i = 0; i < numParts; i++)
                {
					// 정점의 수
                    int vCount = ngiRecord.VertexCounts[vertexCountIndex];
                    // 정점의 수 쓰기
                    streamWriter.WriteLine(vCount.ToString());

                    vertexCountIndex++;

                    // 정점(X Y) 쓰기
                    for (int j = 0; j < vCount; j++)
                    {
                        NGIPoint vertex = ngiRecord.Vertices[vertexIndex];
                        streamWriter.WriteLine(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000} {1:0.000}", vertex.X, vertex.Y));

                        vertexIndex++;
                    }
                }
            }
            catch (IOException ioex)
            {
                System.Diagnostics.Debug.Print(ioex.Message);
                throw;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Layout is "MULTIPOLYGON" with PrimitiveCount on one line, then for each sub-polygon a
        /// NUMPARTS line with its ring count from NumParts, followed by those rings.
        /// </summary>
        private void WriteNGIMultiPolygonRecord(StreamWriter streamWriter, NGIRecord ngiRecord)
        {
             try
             {
                // 레코드 ID 쓰기
                streamWriter.WriteLine("$RECORD " + ngiRecord.Id.ToString());
                streamWriter.WriteLine(ngiRecord.SpatialType + " " + ngiRecord.PrimitiveCount.ToString());

                // 폴리곤 파트의 수
                int numParts = ngiRecord.PrimitiveCount;

                //정접의 순서
                int vertexCountIndex = 0;
                // Both indexes run across all sub-polygons rather than restarting for each.
                // NumParts [1, 2] with VertexCounts [4, 5, 3] writes ring count 4 for the first
                // polygon, then 5 and 3 for the second, taking vertices 0 to 3, 4 to 8 and 9 to
                // 11.
                int vertexIndex = 0;

                // 각 파트별 정검을 쓰기
                for (int i = 0; i < numParts; i++)
                {
                    //각 part에 있는 내부ring수
                    int subPCount = ngiRecord.NumParts[i];
                    // 내부 ring의 수 작성
                    streamWriter.WriteLine("NUMPARTS " + subPCount.ToString());

                    for (int j = 0; j < subPCount; j++)
                    {
                        //정점의 수
                        int vCount = ngiRecord.VertexCounts[vertexCountIndex];

                        // 정점의 수 쓰기
                        streamWriter.WriteLine(vCount.ToString());
                        vertexCountIndex++;

                        // 정접(X Y) 쓰기
                        for (int k = 0; k < vCount; k++)
                        {
                            NGIPoint vertex = ngiRecord.Vertices[vertexIndex];
                            streamWriter.WriteLine(String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000} {1:0.000}", vertex.X, vertex.Y));

                            vertexIndex++;
                        }
                    }
                }
            }
            catch (IOException ioex)
            {
                System.Diagnostics.Debug.Print(ioex.Message);
                throw;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message);
                throw;
            }
        }



        #endregion
    }
}
