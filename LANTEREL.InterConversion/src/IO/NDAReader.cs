/*
 * Parses an NDA text file into NDATables, with one NDATable per LAYER_START/LAYER_END block. Read
 * switches on each whole line. $LAYER_ID, $LAYER_NAME and $VERSION take their value from the next
 * line. $ASPATIAL_FIELD_DEF reads ATTRIB lines up to $END. Each $RECORD line is followed by one
 * line of values, which is cut up according to the table's field list. The table being built lives
 * in a local variable between the block markers, so any keyword that needs a table outside a block
 * throws, and the method then returns null.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;

using LANTEREL.InterConversion.NGIClass;

namespace LANTEREL.InterConversion.IO
{
    /// <summary>
    /// NDA파일 입력 클래스입니다.
    /// </summary>
    public class NDAReader
    {
        /// <summary>
        /// NDATable정보를 읽어서 NDATables로 출력합니다.
        /// </summary>
        /// <param name="filename">경로+파일명 예)C:\\a_nda.nda</param>
        /// <returns></returns>
        public NDATables Read(string filename)
        {
            // Returns null if the file cannot be opened or any line fails to parse, so a partly
            // read file is never returned as complete tables.
            NDATables ndaTables = null;
            try
            {
                // Uses Encoding.Default, the same encoding NDAWriter writes with, so both ends
                // agree on the same system.
                using (StreamReader sr = new StreamReader(filename, Encoding.Default))
                {
                    ndaTables = new NDATables(filename);
                    NDATable ndaTable = null;
                    NDARecord ndaRecord = null;
                    string tmpline = null;
                    // Lines are compared as they stand, without trimming; a keyword with stray
                    // spaces falls to the default branch, which ignores it unless it starts with
                    // $RECORD.
                    while ((tmpline = sr.ReadLine()) != null)
                    {
                        NDAField ndaField;
                        switch (tmpline)
                        {
                            case LANTEREL.InterConversion.Const.NGIKeywords.LAYER_START:
                                ndaTable = new NDATable();
                                break;
                            case LANTEREL.InterConversion.Const.NGIKeywords.LAYER_END:
                                // The table is registered under the name read from $LAYER_NAME, so
                                // that keyword must come before LAYER_END in the block.
                                ndaTables.Tables.Add(ndaTable.Name, ndaTable);
                                ndaTable = null;
                                break;
                            case LANTEREL.InterConversion.Const.NGIKeywords.LAYER_ID:
                                // The value sits on the line after the keyword; the $END line that
                                // follows it then reaches the empty END case.
                                tmpline = sr.ReadLine();
                                ndaTable.Id = int.Parse(tmpline);
                                break;
                            case LANTEREL.InterConversion.Const.NGIKeywords.LAYER_NAME:
                                tmpline = sr.ReadLine();
                                // Quotes are removed, so the line "ROAD" in quotes gives the name
                                // ROAD.
                                ndaTable.Name = tmpline.Replace("\"", string.Empty);
                                break;
                            case LANTEREL.InterConversion.Const.NGIKeywords.HEADER:
                                break;
                            case LANTEREL.InterConversion.Const.NGIKeywords.DATA:
                                ndaRecord = null;
                                break;
                            case LANTEREL.InterConversion.Const.NGIKeywords.VERSION:
                                tmpline = sr.ReadLine();
                                ndaTable.Version = int.Parse(tmpline);
                                break;
                            case LANTEREL.InterConversion.Const.NGIKeywords.ASPATIAL_FIELD_DEF:
                                // Reads definition lines until a line exactly equal to $END. If
                                // the file ends first, ReadLine returns null, the Equals call
                                // throws, and the catch below makes the method return null.
                                while ((tmpline = sr.ReadLine()).Equals(LANTEREL.InterConversion.Const.NGIKeywords.END) == false)
                                {
                                    ndaField = new NDAField();
                                    // Removing ATTRIB and the parentheses turns
                                    // ATTRIB("NAME",STRING,10,0,TRUE) into
                                    // "NAME",STRING,10,0,TRUE, which the split below cuts into
                                    // five parts.
                                    tmpline = tmpline.Replace(LANTEREL.InterConversion.Const.NGIKeywords.ATTRIB, string.Empty);
                                    tmpline = tmpline.Replace("(", string.Empty);
                                    tmpline = tmpline.Replace(")", string.Empty);
                                    string[] pStr = tmpline.Split(',');
                                    for (int j = 0; j < pStr.Length; j++)
                                    {
                                        string p = pStr[j];
                                        switch (j)
                                        {
                                            case 0:
                                                // Only the quotes are removed here, not the spaces;
                                                // the type is trimmed, and int.Parse accepts
                                                // surrounding spaces on its own.
                                                ndaField.Name = p.Replace("\"", string.Empty);
                                                break;
                                            case 1:
                                                ndaField.Type = p.Trim();
                                                break;
                                            case 2:
                                                ndaField.Size = int.Parse(p);
                                                break;
                                            case 3:
                                                ndaField.Dec = int.Parse(p);
                                                break;
                                            case 4:
                                                // Only the text "TRUE", spaces around it aside,
                                                // sets IsUnique; any other text, or a missing fifth
                                                // part, leaves it false.
                                                if (p.Trim().Equals("TRUE"))
                                                {
                                                    ndaField.IsUnique = true;
                                                }
                                                else
                                                {
                                                    ndaField.IsUnique = false;
                                                }
                                                break;
                                        }
                                    }
                                    // Fields are kept in definition order, which is the order the
                                    // value line is cut in below.
                                    ndaTable.Fields.Add(ndaField);
                                }
                                break;
                            case LANTEREL.InterConversion.Const.NGIKeywords.END:
                                break;
                            case LANTEREL.InterConversion.Const.NGIKeywords.SECTION_END:
                                break;
                            default:
                                // A line such as "$RECORD 5" gives record id 5; any other
                                // unmatched line is ignored.
                                if (tmpline.StartsWith(LANTEREL.InterConversion.Const.NGIKeywords.RECORD))
                                {
                                    tmpline = tmpline.Replace(LANTEREL.InterConversion.Const.NGIKeywords.RECORD, string.Empty);
                                    int id = int.Parse(tmpline.Trim());
                                    ndaRecord = null;
                                    // The record shares the table's field list, and values are
                                    // added to it in the same order.
                                    ndaRecord = new NDARecord(id, ndaTable.Fields);
                                    ndaTable.Records.Add(ndaRecord);
                                    // The values of the record are on the single line right after
                                    // $RECORD.
                                    tmpline = sr.ReadLine();
                                    int index = 0;
                                    int prevIndex = 0;
                                    // prevIndex works as a cursor that each field moves past its
                                    // own value and separator.
                                    foreach (NDAField f in ndaTable.Fields)
                                    {
                                        string value = null;
                                        // Upper-casing lets a lowercase type such as numeric still
                                        // match.
                                        switch (f.Type.ToUpper())
                                        {
                                            case LANTEREL.InterConversion.Const.NDAFieldType.DATE:
                                            case LANTEREL.InterConversion.Const.NDAFieldType.NUMERIC:
                                                // DATE and NUMERIC values end at the next comma, and
                                                // the last one takes the rest of the line. For "12,
                                                // 3.5", the first value is "12" (comma at 2, so the
                                                // cursor moves to 3), and the next value is " 3.5",
                                                // trimmed to "3.5".
                                                index = tmpline.IndexOf(',', prevIndex);
                                                if (index == -1)
                                                {
                                                    value = tmpline.Substring(prevIndex).Trim();
                                                }
                                                else
                                                {
                                                    value = tmpline.Substring(prevIndex, index - prevIndex).Trim();
                                                }
                                                // Values are stored as trimmed strings; nothing is
                                                // converted to a number or date here.
                                                ndaRecord.Values.Add(value);
                                                prevIndex = index + 1;
                                                break;
                                            case LANTEREL.InterConversion.Const.NDAFieldType.STRING:
                                                // A STRING value ends at a quote followed by a
                                                // comma, so commas inside the quotes stay in the
                                                // value. For "A,B" in quotes then ", 7", the pair is
                                                // found at 4, so the text up to and including the
                                                // closing quote is taken, giving A,B once the quotes
                                                // are removed.
                                                index = tmpline.IndexOf("\",", prevIndex);
                                                if (index == -1)
                                                {
                                                    value = tmpline.Substring(prevIndex).Trim();
                                                }
                                                else
                                                {
                                                    value = tmpline.Substring(prevIndex, index - prevIndex + 1).Trim();
                                                }
                                                // Every quote in the value is removed, not only the
                                                // outer pair.
                                                ndaRecord.Values.Add(value.Replace("\"", string.Empty));
                                                // Skips the quote and the comma; the space after
                                                // them is removed by the next field's Trim.
                                                prevIndex = index + 2;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (IOException ioEx)
            {
                Debug.Print(ioEx.Message);
            }
            catch (Exception ex)
            {
                Debug.Print(ex.Message);
                // Parse failures such as a non-numeric id or size, or a keyword outside a layer
                // block, end here, and the caller gets null instead of tables.
                ndaTables = null;
            }
            return ndaTables;
        }
    }
}
