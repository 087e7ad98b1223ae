/*
 * Writes NDATables as NDA text in the layout NDAReader parses. Each table becomes a layer block
 * with its id, quoted name, version and ATTRIB field definitions, followed by a DATA section
 * holding a $RECORD line and one value line per record. WriteTables opens and disposes the
 * StreamWriter, writing either one merged file or one file per table. WriteTable writes a single
 * table block through that writer and raises OnCurrentProcessStatus after each record. WriteRecord
 * formats one record's two lines.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;

using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Symbology;
using DotSpatial.Topology;

using LANTEREL.InterConversion.NGIClass;

namespace LANTEREL.InterConversion.IO
{
    /// <summary>
    /// NDA파일 출력 클래스입니다.
    /// </summary>
    public class NDAWriter
    {
        #region public Event Handler

        /// <summary>
        /// NGI파일에 Feature를 출력하는 동안 전체 피쳐와 현재 피쳐의 건수를 알려주는 이벤트
        /// </summary>
        /// <param name="name">테이블명</param>
        /// <param name="totalCount">피쳐 총 개수</param>
        /// <param name="count">현재까지 진행된 개수</param>
        public delegate void ProcessEventHandler(string name, int totalCount, int count);
        /// <summary>
        /// Raised after each record with a progress message, the table's record total and the
        /// 1-based count written so far, e.g. total 200 and count 1 after the first record.
        /// </summary>
        public event ProcessEventHandler OnCurrentProcessStatus;

        #endregion

        #region Methods

        public void WriteTables(NDATables ndaTables, string ngiSavePath, Boolean isMerge)
        {
            StreamWriter sw = null;
            // In merge mode every table goes into one file named after ngiSavePath with an .nda
            // extension, e.g. C:\out\map.ngi gives C:\out\map.nda. Otherwise ngiSavePath is used
            // as a folder holding one Name.nda file per table.
            if(isMerge)
            {
                string ngiDirPath = Path.GetDirectoryName(ngiSavePath);
                string ngiName = Path.GetFileNameWithoutExtension(ngiSavePath);
                string savePath = Path.Combine(ngiDirPath, ngiName) + ".nda";
                // The false argument overwrites any existing file; the using statement closes it
                // only after all tables are written.
                using (sw = new StreamWriter(savePath, false, Encoding.Default))
                    foreach (NDATable ndaTable in ndaTables.Tables.Values)
                    {
                        WriteTable(sw, ndaTable);
                    }
            }
            else
            {
                foreach (NDATable ndaTable in ndaTables.Tables.Values)
                {
                    string savePath = Path.Combine(ngiSavePath, ndaTable.Name) + ".nda";
                    // Each file is opened, written and closed before the next table, so an
                    // exception stops the remaining tables but leaves the earlier files complete.
                    using (sw = new StreamWriter(savePath, false, Encoding.Default))
                        WriteTable(sw, ndaTable);
                }
            }
        }

        /// <summary>
        /// NDATable을 NDA 파일로 출력합니다.
        /// </summary>
        /// <param name="streamWriter"></param>
        /// <param name="ndaTable"></param>
        public void WriteTable(StreamWriter streamWriter, NDATable ndaTable)
        {
            // Exceptions are printed to debug output and thrown on, so the caller learns that the
            // table was left partly written.
            try
            {

                // The order matches what NDAReader expects: a value line right after $LAYER_ID,
                // $LAYER_NAME and $VERSION, each followed by an $END line that the reader skips.
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.LAYER_START);
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.LAYER_ID);
                streamWriter.WriteLine(ndaTable.Id.ToString());
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.END);
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.LAYER_NAME);
                // The name is quoted here, and the reader strips the quotes again.
                streamWriter.WriteLine("\"" + ndaTable.Name + "\"");
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.END);
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.HEADER);
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.VERSION);
                streamWriter.WriteLine(ndaTable.Version.ToString());
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.END);
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.ASPATIAL_FIELD_DEF);
                for (int i = 0; i < ndaTable.Fields.Count; i++)
                {
                    NDAField ndaField = ndaTable.Fields[i];
                    // The fifth ATTRIB argument is TRUE or FALSE, and the reader compares it,
                    // trimmed, against "TRUE". Example line: ATTRIB("NAME",STRING,10,0,TRUE).
                    if (ndaField.IsUnique == true)
                    {
                        streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.ATTRIB + "(\"" + ndaField.Name + "\"," + ndaField.Type + "," + ndaField.Size + "," + ndaField.Dec + ",TRUE)");
                    }
                    else
                    {
                        streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.ATTRIB + "(\"" + ndaField.Name + "\"," + ndaField.Type + "," + ndaField.Size + "," + ndaField.Dec + ",FALSE)");
                    }
                }
                // This $END stops the reader's ATTRIB loop, and the SECTION_END line after it
                // closes the header.
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.END);
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.SECTION_END);
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.DATA);
                for (int i = 0; i < ndaTable.Records.Count; i++)
                {
                    WriteRecord(streamWriter, ndaTable.Records[i]);
                    if (OnCurrentProcessStatus != null)
                    {
                        // The count passed is i + 1, so the last call reports count equal to
                        // total.
                        OnCurrentProcessStatus(String.Format("{0} 을(를) {1}", ndaTable.Name, "NDA로 쓰고 있습니다"), ndaTable.Records.Count, i + 1);
                    }
                }
                // The reader adds the table to its collection only when it reaches LAYER_END, so
                // this line completes the block.
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.SECTION_END);
                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.LAYER_END);
            }
            catch (IOException ioEx)
            {
                Debug.Print(ioEx.Message);
                // A bare throw rethrows the original exception with its stack trace after printing
                // it.
                throw;
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Writes "$RECORD id" and then one line joining the values with ", " in field order; a
        /// STRING "A" followed by a NUMERIC 3.5 gives "A", 3.5 with the A in quotes.
        /// </summary>
        public void WriteRecord(StreamWriter streamWriter, NDARecord ndaRecord)
        {
            try
            {
                string line = null;

                streamWriter.WriteLine(LANTEREL.InterConversion.Const.NGIKeywords.RECORD + " " + ndaRecord.Id.ToString());
                // The loop runs over the field count and indexes Values with the same index, so
                // Values needs an entry for each field.
                for (int i = 0; i < ndaRecord.FieldCount; i++)
                {
                    string type = ndaRecord.Fields[i].Type;
                    object value = ndaRecord.Values[i];
                    // The type is compared exactly, so the case must match the NDAFieldType
                    // constants.
                    switch (type)
                    {
                        case LANTEREL.InterConversion.Const.NDAFieldType.STRING:
                            if (line == null)
                                line = "\"" + Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) + "\"";
                            else
                                line = line + ", \"" + Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) + "\"";
                            break;
                        case LANTEREL.InterConversion.Const.NDAFieldType.NUMERIC:
                            if (line == null)
                                line = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                            else
                                line = line + ", " + Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        // DATE values are written unquoted as yyyyMMdd (empty when null), which
                        // NDAReader reads like a number. Unknown types add nothing, as NDAReader
                        // reads nothing for them.
                        case LANTEREL.InterConversion.Const.NDAFieldType.DATE:
                            if (line == null)
                                line = String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:yyyyMMdd}", value);
                            else
                                line = line + ", " + String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:yyyyMMdd}", value);
                            break;
                        default:
                            break;
                    }
                }
                // If no field produced text, line is null and WriteLine writes an empty line,
                // which still fills the value line the reader expects after $RECORD.
                streamWriter.WriteLine(line);
            }
            catch (IOException ioEx)
            {
                Debug.Print(ioEx.Message);
                throw;
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
                throw;
            }
        }
        #endregion
    }
}
