/*
 * Parses an NGI text file line by line into an NGILayers set, building one NGILayer per
 * LAYER_START/LAYER_END block and one NGIRecord per $RECORD line. Read runs a single loop that
 * switches on each whole line. When a tag carries a value, the loop pulls the following lines
 * itself, so fixed line order is the only structure the parser relies on. Three pieces of state
 * carry across iterations: the layer under construction, the current record, and a flag saying
 * whether that layer's extent has been seeded. Vertex lines go through ParseVertex, and each
 * accepted vertex widens the current layer's Extent.
 */
using System;

using System.IO;
using System.Text;

using LANTEREL.InterConversion.NGIClass;

namespace LANTEREL.InterConversion.IO
{
    public class NGIReader
    {
        #region Methods
        /// <summary>
        /// Returns null if the file cannot be opened or any line fails to parse, so a partly read
        /// file is never returned as a complete layer set; a layer without LAYER_END is dropped.
        /// </summary>
        public NGILayers Read(string filename)
        {
            // Stays null when the StreamReader constructor throws, because the set is created only
            // after the file opens; that null is what a missing file returns through the
            // IOException handler.
            NGILayers ngiLayers = null;

            try
            {

                // Encoding.Default is also the encoding NGIWriter writes with, so a file written
                // and read on the same platform is decoded the same way.
                using (StreamReader streamReader = new StreamReader(filename, Encoding.Default))
                {
                    // Created only after the open succeeds; each layer's DataSource is copied from
                    // this object's Path.
                    ngiLayers = new NGILayers(filename);

                    // The layer being filled; it is null before the first LAYER_START and after
                    // each LAYER_END, so a layer tag or record outside a block dereferences null,
                    // and the general handler turns that into a null result.
                    NGILayer ngiLayer = null;
                    // The record most recently started by a $RECORD line; its geometry lists are
                    // filled in the same default-case pass that creates it.
                    NGIRecord ngiRecord = null;

                    // False until the current layer's first vertex arrives; that vertex seeds all
                    // four Extent values and every later one only widens them. It is reset at each
                    // LAYER_START, so one layer's extent never includes another layer's vertices.
                    Boolean firstFeature = false;
                    String ngiLine = null;
                    // ReadLine returns null at end of file, which ends the loop. Lines consumed
                    // inside a case never reach the switch, so a value line such as a layer name
                    // cannot be mistaken for a tag.
                    while ((ngiLine = streamReader.ReadLine()) != null)
                    {
                        // Tags are compared with the whole line by ordinal equality, so a tag with
                        // leading or trailing spaces is not recognized; it falls to the default
                        // case and is ignored unless it starts with $RECORD.
                        switch (ngiLine)
                        {
                            case "<LAYER_START>":
                                // A fresh layer replaces any unfinished one, so a block that never
                                // reaches LAYER_END is dropped here without being added to the
                                // set.
                                ngiLayer = new NGILayer();
                                ngiLayer.DataSource = ngiLayers.Path;
                                firstFeature = false;
                                break;
                            case "<LAYER_END>":
                                // The layer joins the set only now, keyed by its Name, so
                                // $LAYER_NAME has to appear inside the block before LAYER_END.
                                ngiLayers.Layers.Add(ngiLayer.Name, ngiLayer);
                                // Clearing the reference makes any stray layer content before the
                                // next LAYER_START fail, instead of altering a layer already in
                                // the set.
                                ngiLayer = null;
                                break;
                            case "$LAYER_ID":
                                // The value sits on the line after the tag, and the $END line
                                // after it is matched by the $END case and skipped. Int32.Parse
                                // allows surrounding whitespace but throws on anything else, which
                                // fails the whole read.
                                ngiLine = streamReader.ReadLine();
                                ngiLayer.Id = Int32.Parse(ngiLine);
                                break;
                            case "$LAYER_NAME":
                                ngiLine = streamReader.ReadLine();
                                // Every double quote is removed, so the line "ROAD" with its
                                // quotes becomes ROAD, which NGIWriter wraps in quotes again on
                                // output.
                                ngiLayer.Name = ngiLine.Replace("\"", string.Empty);
                                break;
                            // HEADER only opens the header section; the values inside it are
                            // handled by their own tags, so nothing is stored here.
                            case "<HEADER>":
                                break;
                            case "<DATA>":
                                // Entering the data section clears the current record; records
                                // themselves are started by $RECORD lines in the default case.
                                ngiRecord = null;
                                break;
                            case "$VERSION":
                                // Same layout as $LAYER_ID: one integer on the next line, then an
                                // $END line that is skipped.
                                ngiLine = streamReader.ReadLine();
                                ngiLayer.Version = Int32.Parse(ngiLine);
                                break;
                            // Exactly three lines must follow, in the order MASK, DIM, BOUND. Each
                            // is read unconditionally and interpreted by its position, not checked
                            // against its keyword.
                            case "$GEOMETRIC_METADATA":
                                ngiLine = streamReader.ReadLine();
                                // Each Replace removes every occurrence, not only the leading
                                // keyword, and spaces go too: MASK(A, B) becomes A,B and then the
                                // array [A, B].
                                ngiLine = ngiLine.Replace("MASK", string.Empty);
                                ngiLine = ngiLine.Replace("(", string.Empty);
                                ngiLine = ngiLine.Replace(")", string.Empty);
                                ngiLine = ngiLine.Replace(" ", string.Empty);
                                ngiLayer.Mask = ngiLine.Split(new char[] { ',' });

                                ngiLine = streamReader.ReadLine();
                                // Spaces are left in place, which Int32.Parse tolerates at either
                                // end, so DIM(2) and DIM( 2 ) both give 2.
                                ngiLine = ngiLine.Replace("DIM", string.Empty);
                                ngiLine = ngiLine.Replace("(", string.Empty);
                                ngiLine = ngiLine.Replace(")", string.Empty);
                                ngiLayer.Dimension = Int32.Parse(ngiLine);

                                ngiLine = streamReader.ReadLine();
                                // BOUND(0, 0, 100, 50) becomes "0, 0, 100, 50" and splits into
                                // four parts read as MinX, MinY, MaxX, MaxY. Double.Parse accepts
                                // the leading spaces, and the invariant culture requires a period
                                // as the decimal separator whatever the system locale.
                                ngiLine = ngiLine.Replace("BOUND", string.Empty);
                                ngiLine = ngiLine.Replace("(", string.Empty);
                                ngiLine = ngiLine.Replace(")", string.Empty);
                                String[] strBoundTemp = ngiLine.Split(new char[] { ',' });
                                // Any part count other than four leaves Bound unchanged, without
                                // an error.
                                if (strBoundTemp.Length == 4)
                                {
                                    ngiLayer.Bound.MinX = Double.Parse(strBoundTemp[0], System.Globalization.CultureInfo.InvariantCulture);
                                    ngiLayer.Bound.MinY = Double.Parse(strBoundTemp[1], System.Globalization.CultureInfo.InvariantCulture);
                                    ngiLayer.Bound.MaxX = Double.Parse(strBoundTemp[2], System.Globalization.CultureInfo.InvariantCulture);
                                    ngiLayer.Bound.MaxY = Double.Parse(strBoundTemp[3], System.Globalization.CultureInfo.InvariantCulture);
                                }
                                break;
                            // $END closes a value tag whose value was already read, and <END>
                            // closes the header or data section, so neither needs any action.
                            case "$END":
                                break;
                            case "<END>":
                                break;
                            default:
                                // Any other line that does not start a record is ignored. That
                                // includes blank lines and the count and vertex lines of a record
                                // whose type line could not be split.
                                if (ngiLine.StartsWith("$RECORD"))
                                {
                                    // $RECORD 17 becomes " 17" after the Replace and 17 after
                                    // Trim; a non-integer id throws and fails the whole read.
                                    ngiLine = ngiLine.Replace("$RECORD", string.Empty);
                                    int featureID = Int32.Parse(ngiLine.Trim());

                                    ngiRecord = null;
                                    // The record is added to the layer before its geometry is
                                    // read, so the lists filled below belong to the instance the
                                    // layer already holds.
                                    ngiRecord = new NGIRecord(featureID);
                                    ngiLayer.Records.Add(ngiRecord);

                                    // The geometry type line directly follows the $RECORD line and
                                    // decides how many further lines this record consumes.
                                    ngiLine = streamReader.ReadLine();

                                    // Multi types are matched by prefix because the part count
                                    // shares their line, for example MULTILINESTRING 3.
                                    if (ngiLine.StartsWith("MULTIPOINT") ||
                                        ngiLine.StartsWith("MULTILINESTRING") ||
                                        ngiLine.StartsWith("MULTIPOLYGON"))
                                    {
                                        // The split is on single spaces, so MULTILINESTRING 3
                                        // gives two parts. With any other part count, such as two
                                        // spaces in between, SpatialType stays null and
                                        // PrimitiveCount stays 0. The switch below then reads no
                                        // lines, and the record's remaining lines are ignored by
                                        // the default case.
                                        String[] strMultiPart = ngiLine.Split(new char[] { ' ' });
                                        if (strMultiPart.Length == 2)
                                        {
                                            // 타입
                                            ngiRecord.SpatialType = strMultiPart[0];
                                            // 파트 수
                                            ngiRecord.PrimitiveCount = Int32.Parse(strMultiPart[1]);
                                        }

                                        //서브 파트 정점 첨가
                                        switch (ngiRecord.SpatialType)
                                        {
                                            //서브파트가있다
                                            case "MULTIPOLYGON":
                                                // Each of PrimitiveCount polygons has a NUMPARTS
                                                // line with its ring count, then for each ring a
                                                // vertex count line and that many vertex lines. For
                                                // example, MULTIPOLYGON 2, then NUMPARTS 1 with a
                                                // ring of 4, then NUMPARTS 2 with rings of 5 and 3,
                                                // gives NumParts [1, 2], VertexCounts [4, 5, 3] and
                                                // 12 vertices in one flat list.
                                                for (int i = 0; i < ngiRecord.PrimitiveCount; i++)
                                                {
                                                    //서브 파트의 수
                                                    ngiLine = streamReader.ReadLine();
                                                    ngiLine = ngiLine.Replace("NUMPARTS", string.Empty);
                                                    // NumParts gets exactly one entry per polygon, so
                                                    // NumParts[i] in the loop below is the entry just
                                                    // added.
                                                    ngiRecord.NumParts.Add(Int32.Parse(ngiLine.Trim()));

                                                    //서브 파트
                                                    for (int j = 0; j < ngiRecord.NumParts[i]; j++)
                                                    {
                                                        ngiLine = streamReader.ReadLine();
                                                        ngiRecord.VertexCounts.Add(Int32.Parse(ngiLine));
                                                        // The count is taken from the last entry rather than
                                                        // indexed by j, because VertexCounts keeps growing
                                                        // across polygons. In the example, the second
                                                        // polygon's rings are entries 1 and 2 while j runs 0
                                                        // and 1.
                                                        for (int k = 0; k < ngiRecord.VertexCounts[ngiRecord.VertexCounts.Count - 1]; k++)
                                                        {
                                                            ngiLine = streamReader.ReadLine();
                                                            // A line that is not exactly two space-separated
                                                            // tokens gives null. That line still counts toward
                                                            // the ring's vertex count but adds no vertex, so
                                                            // Vertices can end up shorter than the sum of
                                                            // VertexCounts.
                                                            NGIPoint vertex = ParseVertex(ngiLine);
                                                            if (vertex != null)
                                                            {
                                                                ngiRecord.Vertices.Add(vertex);

                                                                // Seeding from the first vertex instead of fixed
                                                                // extremes keeps the extent tight. After (3, 5) the
                                                                // extent is 3..3 by 5..5, and a following (1, 8)
                                                                // moves only MinX to 1 and MaxY to 8.
                                                                if (!firstFeature)
                                                                {
                                                                    ngiLayer.Extent.MinX = vertex.X;
                                                                    ngiLayer.Extent.MaxX = vertex.X;
                                                                    ngiLayer.Extent.MinY = vertex.Y;
                                                                    ngiLayer.Extent.MaxY = vertex.Y;

                                                                    firstFeature = true;
                                                                }
                                                                else
                                                                {
                                                                    // Each bound is tested on its own, since one vertex
                                                                    // can extend X on one side and Y on another.
                                                                    if (vertex.X < ngiLayer.Extent.MinX)
                                                                    {
                                                                        ngiLayer.Extent.MinX = vertex.X;
                                                                    }
                                                                    if (vertex.X > ngiLayer.Extent.MaxX)
                                                                    {
                                                                        ngiLayer.Extent.MaxX = vertex.X;
                                                                    }
                                                                    if (vertex.Y < ngiLayer.Extent.MinY)
                                                                    {
                                                                        ngiLayer.Extent.MinY = vertex.Y;
                                                                    }
                                                                    if (vertex.Y > ngiLayer.Extent.MaxY)
                                                                    {
                                                                        ngiLayer.Extent.MaxY = vertex.Y;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                break;

                                            //서브파트가없다
                                            default:
                                                // Covers MULTIPOINT and MULTILINESTRING, and also a
                                                // null type left by an unsplittable type line, where
                                                // PrimitiveCount is 0 and no lines are read. Each
                                                // part is a count line followed by that many vertex
                                                // lines, so MULTILINESTRING 2 with parts of 3 and 2
                                                // gives VertexCounts [3, 2] and 5 vertices.
                                                for (int i = 0; i < ngiRecord.PrimitiveCount; i++)
                                                {
                                                    ngiLine = streamReader.ReadLine();
                                                    ngiRecord.VertexCounts.Add(Int32.Parse(ngiLine));
                                                    // VertexCounts[i] is the entry appended just above,
                                                    // since a new record starts with an empty list and
                                                    // gains one entry per part.
                                                    for (int j = 0; j < ngiRecord.VertexCounts[i]; j++)
                                                    {
                                                        ngiLine = streamReader.ReadLine();
                                                        NGIPoint vertex = ParseVertex(ngiLine);
                                                        if (vertex != null)
                                                        {
                                                            ngiRecord.Vertices.Add(vertex);

                                                            if (!firstFeature)
                                                            {
                                                                ngiLayer.Extent.MinX = vertex.X;
                                                                ngiLayer.Extent.MaxX = vertex.X;
                                                                ngiLayer.Extent.MinY = vertex.Y;
                                                                ngiLayer.Extent.MaxY = vertex.Y;

                                                                firstFeature = true;
                                                            }
                                                            else
                                                            {
                                                                if (vertex.X < ngiLayer.Extent.MinX)
                                                                {
                                                                    ngiLayer.Extent.MinX = vertex.X;
                                                                }
                                                                if (vertex.X > ngiLayer.Extent.MaxX)
                                                                {
                                                                    ngiLayer.Extent.MaxX = vertex.X;
                                                                }
                                                                if (vertex.Y < ngiLayer.Extent.MinY)
                                                                {
                                                                    ngiLayer.Extent.MinY = vertex.Y;
                                                                }
                                                                if (vertex.Y > ngiLayer.Extent.MaxY)
                                                                {
                                                                    ngiLayer.Extent.MaxY = vertex.Y;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                    else if (ngiLine.StartsWith("TEXT"))
                                    {
                                        // The label shares the type line, as TEXT("label");
                                        // removing TEXT, the opening (" and the closing ") leaves
                                        // label.
                                        ngiRecord.SpatialType = "TEXT";
                                        ngiLine = ngiLine.Replace("TEXT", string.Empty);
                                        ngiLine = ngiLine.Replace("(\"", string.Empty);
                                        ngiLine = ngiLine.Replace("\")", string.Empty);
                                        ngiRecord.Text = ngiLine;

                                        // The single vertex line after the label gives the text's
                                        // position and widens the extent like any geometry vertex.
                                        ngiLine = streamReader.ReadLine();
                                        NGIPoint vertex = ParseVertex(ngiLine);
                                        if (vertex != null)
                                        {
                                            ngiRecord.Vertices.Add(vertex);

                                            if (!firstFeature)
                                            {
                                                ngiLayer.Extent.MinX = vertex.X;
                                                ngiLayer.Extent.MaxX = vertex.X;
                                                ngiLayer.Extent.MinY = vertex.Y;
                                                ngiLayer.Extent.MaxY = vertex.Y;

                                                firstFeature = true;
                                            }
                                            else
                                            {
                                                if (vertex.X < ngiLayer.Extent.MinX)
                                                {
                                                    ngiLayer.Extent.MinX = vertex.X;
                                                }
                                                if (vertex.X > ngiLayer.Extent.MaxX)
                                                {
                                                    ngiLayer.Extent.MaxX = vertex.X;
                                                }
                                                if (vertex.Y < ngiLayer.Extent.MinY)
                                                {
                                                    ngiLayer.Extent.MinY = vertex.Y;
                                                }
                                                if (vertex.Y > ngiLayer.Extent.MaxY)
                                                {
                                                    ngiLayer.Extent.MaxY = vertex.Y;
                                                }
                                            }
                                        }
                                    }
                                    else if (ngiLine.Equals("POINT"))
                                    {
                                        // POINT must be the whole line, whereas TEXT carries data
                                        // on its line; one vertex line follows.
                                        ngiRecord.SpatialType = ngiLine;

                                        ngiLine = streamReader.ReadLine();
                                        NGIPoint vertex = ParseVertex(ngiLine);
                                        if (vertex != null)
                                        {
                                            ngiRecord.Vertices.Add(vertex);

                                            if (!firstFeature)
                                            {
                                                ngiLayer.Extent.MinX = vertex.X;
                                                ngiLayer.Extent.MaxX = vertex.X;
                                                ngiLayer.Extent.MinY = vertex.Y;
                                                ngiLayer.Extent.MaxY = vertex.Y;

                                                firstFeature = true;
                                            }
                                            else
                                            {
                                                if (vertex.X < ngiLayer.Extent.MinX)
                                                {
                                                    ngiLayer.Extent.MinX = vertex.X;
                                                }
                                                if (vertex.X > ngiLayer.Extent.MaxX)
                                                {
                                                    ngiLayer.Extent.MaxX = vertex.X;
                                                }
                                                if (vertex.Y < ngiLayer.Extent.MinY)
                                                {
                                                    ngiLayer.Extent.MinY = vertex.Y;
                                                }
                                                if (vertex.Y > ngiLayer.Extent.MaxY)
                                                {
                                                    ngiLayer.Extent.MaxY = vertex.Y;
                                                }
                                            }
                                        }
                                    }
                                    else if (ngiLine.Equals("POLYGON"))
                                    {
                                        // POLYGON has no count on its type line. The next line,
                                        // NUMPARTS n, gives the ring count, then each ring is a
                                        // count line and its vertices. NUMPARTS 2 with rings of 4
                                        // and 3 gives NumParts [2], VertexCounts [4, 3] and 7
                                        // vertices.
                                        ngiRecord.SpatialType = ngiLine;

                                        // 내부 ring의 수
                                        ngiLine = streamReader.ReadLine();
                                        ngiLine = ngiLine.Replace("NUMPARTS", string.Empty);
                                        ngiRecord.NumParts.Add(Int32.Parse(ngiLine.Trim()));

                                        // A POLYGON record holds this single NumParts entry, which
                                        // is why it is read at index 0.
                                        for (int i = 0; i < ngiRecord.NumParts[0]; i++)
                                        {
                                            ngiLine = streamReader.ReadLine();
                                            ngiRecord.VertexCounts.Add(Int32.Parse(ngiLine));
                                            // VertexCounts[i] is the ring count added in this same
                                            // iteration.
                                            for (int j = 0; j < ngiRecord.VertexCounts[i]; j++)
                                            {
                                                ngiLine = streamReader.ReadLine();
                                                NGIPoint vertex = ParseVertex(ngiLine);
                                                if (vertex != null)
                                                {
                                                    ngiRecord.Vertices.Add(vertex);

                                                    if (!firstFeature)
                                                    {
                                                        ngiLayer.Extent.MinX = vertex.X;
                                                        ngiLayer.Extent.MaxX = vertex.X;
                                                        ngiLayer.Extent.MinY = vertex.Y;
                                                        ngiLayer.Extent.MaxY = vertex.Y;

                                                        firstFeature = true;
                                                    }
                                                    else
                                                    {
                                                        if (vertex.X < ngiLayer.Extent.MinX)
                                                        {
                                                            ngiLayer.Extent.MinX = vertex.X;
                                                        }
                                                        if (vertex.X > ngiLayer.Extent.MaxX)
                                                        {
                                                            ngiLayer.Extent.MaxX = vertex.X;
                                                        }
                                                        if (vertex.Y < ngiLayer.Extent.MinY)
                                                        {
                                                            ngiLayer.Extent.MinY = vertex.Y;
                                                        }
                                                        if (vertex.Y > ngiLayer.Extent.MaxY)
                                                        {
                                                            ngiLayer.Extent.MaxY = vertex.Y;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Any other type, such as LINESTRING or an unrecognized
                                        // name, is stored verbatim and read as one part: a vertex
                                        // count line, then that many vertex lines.
                                        ngiRecord.SpatialType = ngiLine;

                                        ngiLine = streamReader.ReadLine();
                                        ngiRecord.VertexCounts.Add(Int32.Parse(ngiLine));
                                        for (int i = 0; i < ngiRecord.VertexCounts[0]; i++)
                                        {
                                            ngiLine = streamReader.ReadLine();
                                            NGIPoint vertex = ParseVertex(ngiLine);
                                            if (vertex != null)
                                            {
                                                ngiRecord.Vertices.Add(vertex);

                                                if (!firstFeature)
                                                {
                                                    ngiLayer.Extent.MinX = vertex.X;
                                                    ngiLayer.Extent.MaxX = vertex.X;
                                                    ngiLayer.Extent.MinY = vertex.Y;
                                                    ngiLayer.Extent.MaxY = vertex.Y;

                                                    firstFeature = true;
                                                }
                                                else
                                                {
                                                    if (vertex.X < ngiLayer.Extent.MinX)
                                                    {
                                                        ngiLayer.Extent.MinX = vertex.X;
                                                    }
                                                    if (vertex.X > ngiLayer.Extent.MaxX)
                                                    {
                                                        ngiLayer.Extent.MaxX = vertex.X;
                                                    }
                                                    if (vertex.Y < ngiLayer.Extent.MinY)
                                                    {
                                                        ngiLayer.Extent.MinY = vertex.Y;
                                                    }
                                                    if (vertex.Y > ngiLayer.Extent.MaxY)
                                                    {
                                                        ngiLayer.Extent.MaxY = vertex.Y;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (IOException ioex)
            {
                // A missing file raises FileNotFoundException, an IOException, from the
                // StreamReader constructor, so the initial null is returned; ngiLayers is not
                // reset in this handler.
                System.Diagnostics.Debug.Print(ioex.Message);
            }
            catch (Exception ex)
            {
                // Parse errors from Int32.Parse or Double.Parse land here, as do null dereferences
                // from a tag outside a layer block or from a file that ends inside a record.
                // Clearing the result keeps a partly read set from reaching the caller.
                System.Diagnostics.Debug.Print(ex.Message);
                ngiLayers = null;
            }

            return ngiLayers;
        }

        /// <summary>
        /// Splits on single spaces and needs exactly two tokens: "12.5 30" gives (12.5, 30), while
        /// "12.5", "12.5  30" with two spaces, or "1 2 3" give null. Two tokens that are not
        /// numbers throw FormatException, which fails the whole read; the invariant culture expects
        /// a period as the decimal separator.
        /// </summary>
        private NGIPoint ParseVertex(string line)
        {
            NGIPoint vertex = null;
            String[] strXY = line.Split(new char[] { ' ' });
            if (strXY.Length == 2)
            {
                vertex = new NGIPoint(Double.Parse(strXY[0], System.Globalization.CultureInfo.InvariantCulture), Double.Parse(strXY[1], System.Globalization.CultureInfo.InvariantCulture));
            }
            return vertex;
        }
        #endregion
    }
}
