/*
 * Converts DotSpatial map layers into NGI geometry and NDA attribute output in stages: each layer
 * is read into an AOLayer, the read layers become NGILayer and NDATable objects keyed by layer
 * name, and two writers then save them to the given path. Field layouts come from BaseFields when
 * a matching BaseLayer exists and from the read AOFields otherwise. Layers sharing a name merge
 * into one NGI layer and one NDA table, and layer and record ids count across the whole run.
 * Progress from reading, converting and writing is funnelled through ShowProcessingStep into the
 * single OnCurrentProcessStatus event.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LANTEREL.InterConversion.BaseClass;
using LANTEREL.InterConversion.AOClass;
using LANTEREL.InterConversion.NGIClass;
using LANTEREL.InterConversion.IO;
using System.IO;

namespace LANTEREL.InterConversion
{
    public class ToNGIConverter
    {
        /// <summary>
        /// Progress callback carrying a caption, the total for the current step and the position
        /// reached in it.
        /// </summary>
        public delegate void ProcessEventHandler(string name, int totalCount, int count);

        /// <summary>
        /// Rebuilt on every conversion from the same layer list that is read, so the name lookups
        /// in ConvertLayers find the matching field descriptions.
        /// </summary>
        BaseLayers _baseLayers = null;

        public event ProcessEventHandler OnCurrentProcessStatus;

        public ToNGIConverter()
        { }

        /// <summary>
        /// The steps must run in this order: reading fills aoLayers, conversion fills ngiLayers and
        /// ndaTables, and only then can the writers run. NGI is written before NDA, and both get
        /// the full save path and the merge flag.
        /// </summary>
        public void ConvertAOLayersToNGI(IList<DotSpatial.Controls.IMapLayer> featureClassList, string ngiSavePath, bool isMerge)
        {
            _baseLayers = new BaseLayers(featureClassList);
            string ngiSaveDir = Path.GetDirectoryName(ngiSavePath);
            string ngiSaveLayerName = Path.GetFileNameWithoutExtension(ngiSavePath);

            AOLayers aoLayers = new AOLayers();
            ReadLayers(featureClassList, aoLayers);

            NGILayers ngiLayers = new NGILayers();
            NDATables ndaTables = new NDATables();
            ConvertLayers(aoLayers, _baseLayers, ngiLayers, ndaTables);

            NGIWriter ngiWriter = new NGIWriter();
            // Each writer's progress is relayed only for the length of its write call; removing
            // with a new delegate works because delegates with the same target and method compare
            // equal.
            ngiWriter.OnCurrentProcessStatus += new NGIWriter.ProcessEventHandler(pNGIWriter_OnCurrentProcessStatus);
            ngiWriter.WriteLayers(ngiLayers, ngiSavePath, isMerge);
            ngiWriter.OnCurrentProcessStatus -= new NGIWriter.ProcessEventHandler(pNGIWriter_OnCurrentProcessStatus);

            NDAWriter ndaWriter = new NDAWriter();
            ndaWriter.OnCurrentProcessStatus += new NDAWriter.ProcessEventHandler(pNDAWriter_OnCurrentProcessStatus);
            ndaWriter.WriteTables(ndaTables, ngiSavePath, isMerge);
            ndaWriter.OnCurrentProcessStatus -= new NDAWriter.ProcessEventHandler(pNDAWriter_OnCurrentProcessStatus);
        }

        private void pNDAWriter_OnCurrentProcessStatus(string name, int totalCount, int count)
        {
            ShowProcessingStep(name, totalCount, count);
        }

        private void pNGIWriter_OnCurrentProcessStatus(string name, int totalCount, int count)
        {
            ShowProcessingStep(name, totalCount, count);
        }

        /// <summary>
        /// Layers are read in list order, and each AOLayer is subscribed only while MakeAOLayer
        /// runs, so its progress is forwarded as a per-layer reading message.
        /// </summary>
        private void ReadLayers(IList<DotSpatial.Controls.IMapLayer> featureClassList, AOLayers aoLayers)
        {
            for (int layerIndex = 0; layerIndex < featureClassList.Count; layerIndex++)
            {
                DotSpatial.Controls.IMapLayer layer = featureClassList[layerIndex];
                AOLayer aoLayer = new AOLayer();
                aoLayer.OnCurrentProcessStatus += new AOLayer.ProcessEventHandler(pAOLayer_OnCurrentProcessStatus);
                aoLayer.MakeAOLayer(layer);
                aoLayers.Layers.Add(aoLayer);
                aoLayer.OnCurrentProcessStatus -= new AOLayer.ProcessEventHandler(pAOLayer_OnCurrentProcessStatus);
            }
        }

        private void pAOLayer_OnCurrentProcessStatus(string name, int totalCount, int count)
        {
            // Wraps the layer name into a Korean "reading" message before forwarding.
            ShowProcessingStep(string.Format("{0} 을(를) {1}", name, "읽고 있습니다"), totalCount, count);
        }

        private void ShowProcessingStep(string caption, int totalCount, int count)
        {
            // With no subscribers the progress report is simply dropped.
            if (OnCurrentProcessStatus != null) 
            {
                OnCurrentProcessStatus(caption, totalCount, count);
            }        
        }

        /// <summary>
        /// Ids start at 1 and are passed by reference so they keep counting across layers: with two
        /// layers of 3 and 2 features, the first gets layer id 1 and records 1-3, the second layer
        /// id 2 and records 4-5.
        /// </summary>
        private void ConvertLayers(AOLayers aoLayers, BaseLayers baseLayers, NGILayers ngiLayers, NDATables ndaTables)
        {
            int layerId = 1;
            int recordId = 1;

            for (int i = 0; i < aoLayers.Layers.Count; i++)
            {
                AOLayer aoLayer = aoLayers.Layers[i];
                
                // Layers with no features are skipped entirely and do not use up a layer id.
                if (aoLayer.Features.Count > 0)
                {
                    // The read layer's name is matched against BaseLayer name or alias; a null
                    // result makes fields and values come from the read AOFields instead.
                    BaseLayer baseLayer = (baseLayers != null) ? baseLayers.GetLayer(aoLayer.Name) : null;
                    ConvertLayer(aoLayer, baseLayer, ref layerId, ref recordId, ngiLayers, ndaTables);
                }
            }
        }

        private void ConvertLayer(AOLayer aoLayer, BaseLayer baseLayer, ref int layerId, ref int recordId, NGILayers ngiLayers, NDATables ndaTables)
        {
            BaseFields baseFields = (baseLayer != null) ? baseLayer.Fields : null;
            string name = aoLayer.Name;

            NGILayer ngiLayer = null;
            NDATable ndaTable = null;

            // A layer already converted under the same name is reused, so repeated names merge
            // into one output layer and one table.
            ngiLayers.Layers.TryGetValue(name, out ngiLayer);
            ndaTables.Tables.TryGetValue(name, out ndaTable);

            if (ngiLayer != null)
            {
                // Merging only widens the extent and geometry mask; the NDA table keeps the field
                // list built for the first layer with that name.
                ModifyNGILayer(ngiLayer, aoLayer);
            }
            else
            {
                ngiLayer = CreateNGILayer(aoLayer, layerId);
                ngiLayers.Layers.Add(ngiLayer.Name, ngiLayer);

                ndaTable = CreateNDATable(aoLayer, baseLayer, layerId);
                ndaTables.Tables.Add(ndaTable.Name, ndaTable);

                // The id advances only when a new layer and table are created, so the pair shares
                // one id.
                layerId += 1;
            }

            // Records are appended to the found or new layer and table; values are looked up with
            // this layer's base fields but laid out against the table's field list.
            ConvertRecords(aoLayer.Name, aoLayer.Features, baseFields, ngiLayer.Records, ndaTable.Records, ndaTable.Fields, ref recordId);
        }

        private NGILayer CreateNGILayer(AOLayer aoLayer, int layerId)
        {
            NGILayer ngiLayer = null;
            string name = aoLayer.Name;

            ngiLayer = new NGILayer();
            ngiLayer.Id = layerId;
            ngiLayer.Name = name;
            ngiLayer.DataSource = "";
            ngiLayer.Extent.MinX = aoLayer.Extent.Minimum.X;
            ngiLayer.Extent.MinY = aoLayer.Extent.Minimum.Y;
            ngiLayer.Extent.MaxX = aoLayer.Extent.Maximum.X;
            ngiLayer.Extent.MaxY = aoLayer.Extent.Maximum.Y;
            ngiLayer.Version = 2;
            // The mask lists the spatial types the layer may hold; lines and polygons allow both
            // single and multi types because a record takes the multi type whenever its geometry
            // has more than one part.
            switch (aoLayer.GeometryType)
            {
                case DotSpatial.Topology.FeatureType.Point:
                    ngiLayer.Mask = new string[] { "POINT" };
                    break;
                case DotSpatial.Topology.FeatureType.MultiPoint:
                    // Multi-part points are written as MULTIPOINT records, single ones as POINT.
                    ngiLayer.Mask = new string[] { "MULTIPOINT", "POINT" };
                    break;
                case DotSpatial.Topology.FeatureType.Line:
                    ngiLayer.Mask = new string[] { "MULTILINESTRING", "LINESTRING" };
                    break;
                case DotSpatial.Topology.FeatureType.Polygon:
                    ngiLayer.Mask = new string[] { "MULTIPOLYGON", "POLYGON" };
                    break;
            }
            ngiLayer.Dimension = Const.NGISpatialDimension.DIM2;
            // Bound starts equal to Extent, and ModifyNGILayer keeps the two equal after each
            // merge.
            ngiLayer.Bound.MinX = aoLayer.Extent.Minimum.X;
            ngiLayer.Bound.MinY = aoLayer.Extent.Minimum.Y;
            ngiLayer.Bound.MaxX = aoLayer.Extent.Maximum.X;
            ngiLayer.Bound.MaxY = aoLayer.Extent.Maximum.Y;

            return ngiLayer;
        }

        /// <summary>
        /// Grows the extent to cover both inputs, e.g. an existing MinX of 10 and an incoming 5
        /// gives 5, then appends to the mask any spatial type the incoming geometry type needs that
        /// is not listed yet.
        /// </summary>
        private void ModifyNGILayer(NGILayer ngiLayer, AOLayer aoLayer)
        {
            ngiLayer.Extent.MinX = Math.Min(aoLayer.Extent.Minimum.X, ngiLayer.Extent.MinX);
            ngiLayer.Extent.MinY = Math.Min(aoLayer.Extent.Minimum.Y, ngiLayer.Extent.MinY);
            ngiLayer.Extent.MaxX = Math.Max(aoLayer.Extent.Maximum.X, ngiLayer.Extent.MaxX);
            ngiLayer.Extent.MaxY = Math.Max(aoLayer.Extent.Maximum.Y, ngiLayer.Extent.MaxY);
            switch (aoLayer.GeometryType)
            {
                case DotSpatial.Topology.FeatureType.Point:
                case DotSpatial.Topology.FeatureType.MultiPoint:
                    // Point and MultiPoint share POINT, and MULTIPOINT is appended only for
                    // MultiPoint input, so {"MULTIPOLYGON", "POLYGON"} merged with a MultiPoint
                    // layer becomes {"MULTIPOLYGON", "POLYGON", "POINT", "MULTIPOINT"}.
                    if (!ngiLayer.Mask.Contains("POINT"))
                    {
                        string[] target = new string[ngiLayer.Mask.Length + 1];
                        ngiLayer.Mask.CopyTo(target, 0);
                        target.SetValue("POINT", ngiLayer.Mask.Length);
                        ngiLayer.Mask = target;
                    }
                    if (aoLayer.GeometryType == DotSpatial.Topology.FeatureType.MultiPoint && !ngiLayer.Mask.Contains("MULTIPOINT"))
                        ngiLayer.Mask = ngiLayer.Mask.Concat(new string[] { "MULTIPOINT" }).ToArray();
                    break;
                case DotSpatial.Topology.FeatureType.Line:
                    // The test is on LINESTRING; when it is missing both MULTILINESTRING and
                    // LINESTRING are appended, e.g. {"POINT"} becomes {"POINT", "MULTILINESTRING",
                    // "LINESTRING"}.
                    if (!ngiLayer.Mask.Contains("LINESTRING"))
                    {
                        string[] target = new string[ngiLayer.Mask.Length + 2];
                        ngiLayer.Mask.CopyTo(target, 0);
                        target.SetValue("MULTILINESTRING", ngiLayer.Mask.Length);
                        target.SetValue("LINESTRING", ngiLayer.Mask.Length + 1);
                        ngiLayer.Mask = target;
                    }
                    break;
                case DotSpatial.Topology.FeatureType.Polygon:
                    // Polygons follow the same rule keyed on POLYGON.
                    if (!ngiLayer.Mask.Contains("POLYGON"))
                    {
                        string[] target = new string[ngiLayer.Mask.Length + 2];
                        ngiLayer.Mask.CopyTo(target, 0);
                        target.SetValue("MULTIPOLYGON", ngiLayer.Mask.Length);
                        target.SetValue("POLYGON", ngiLayer.Mask.Length + 1);
                        ngiLayer.Mask = target;
                    }
                    break;
            }

            ngiLayer.Bound.MinX = ngiLayer.Extent.MinX;
            ngiLayer.Bound.MinY = ngiLayer.Extent.MinY;
            ngiLayer.Bound.MaxX = ngiLayer.Extent.MaxX;
            ngiLayer.Bound.MaxY = ngiLayer.Extent.MaxY;
        }

        /// <summary>
        /// The table takes the layer's id and name so NGI and NDA output can be paired; its fields
        /// are set only here, from the base fields or, without a base layer, from the read fields.
        /// </summary>
        private NDATable CreateNDATable(AOLayer aoLayer, BaseLayer baseLayer, int layerId)
        {
            NDATable ndaTable = null;
            string name = aoLayer.Name;

            ndaTable = new NDATable();
            ndaTable.Id = layerId;
            ndaTable.Name = name;
            ndaTable.Version = 2;

            BaseFields baseFields = (baseLayer != null) ? baseLayer.Fields : null;
            ConvertFields(aoLayer.Fields, baseFields, ndaTable.Fields);

            return ndaTable;
        }

        /// <summary>
        /// With base fields, one NDA field is made per field marked valid, in list order and named
        /// by alias; without them every read field is copied by name. CreateNDARecord walks the
        /// same source in the same order, which keeps each record's values aligned with these
        /// fields.
        /// </summary>
        private void ConvertFields(IList<AOField> aoFields, BaseFields baseFields, IList<NDAField> ndaFields)
        {
            if (baseFields != null)
            {
                for (int i = 0; i < baseFields.FieldCount; i++)
                {
                    BaseField baseField = baseFields.GetField(i);

                    if (baseField.IsValidInNGI)
                    {
                        NDAField ndaField = new NDAField();
                        if (baseField != null)
                        {
                            ndaField.Name = baseField.FieldAlias;
                            // The three known type strings pass through unchanged; any other type
                            // leaves Type unassigned here.
                            switch (baseField.Type)
                            {
                                case "STRING":
                                    ndaField.Type = "STRING";
                                    break;
                                case "NUMERIC":
                                    ndaField.Type = "NUMERIC";
                                    break;
                                case "DATE":
                                    ndaField.Type = "DATE";
                                    break;
                            }

                            // A field with a code list is sized for its longest name in bytes,
                            // because CreateNDARecord stores names in place of codes.
                            if (baseField.Domain != null)
                                ndaField.Size = baseField.Domain.MaxNameLength;
                            else ndaField.Size = baseField.Size;

                            ndaField.Dec = baseField.Dec;
                            ndaField.IsUnique = false;
                        }
                        ndaFields.Add(ndaField);
                    }
                }
            }
            else
            {
                for (int i = 0; i < aoFields.Count; i++)
                {
                    AOField aoField = aoFields[i];
                    NDAField ndaField = new NDAField();
                    ndaField.Name = aoField.Name;
                    switch (aoField.Type)
                    {
                        case "STRING":
                            ndaField.Type = "STRING";
                            break;
                        case "NUMERIC":
                            ndaField.Type = "NUMERIC";
                            break;
                        case "DATE":
                            ndaField.Type = "DATE";
                            break;
                    }
                    ndaField.Size = aoField.Size;
                    ndaField.Dec = aoField.Dec;
                    ndaField.IsUnique = false;
                    ndaFields.Add(ndaField);
                }
            }
        }

        /// <summary>
        /// Each feature yields one geometry record and one attribute record with the same id,
        /// appended in feature order, so NGI and NDA rows correspond one to one; progress is
        /// reported per feature as a 1-based count.
        /// </summary>
        private void ConvertRecords(string layerName, IList<AOFeature> aoFeatures, BaseFields baseFields, IList<NGIRecord> ngiRecords, IList<NDARecord> ndaRecords, IList<NDAField> ndaFields, ref int recordId)
        {
            for (int i = 0; i < aoFeatures.Count; i++)
            {
                AOFeature aoFeature = aoFeatures[i];
                ShowProcessingStep(string.Format("{0} 을(를) {1}", layerName, "(NGI/NDA)로 변환하고 있습니다"), aoFeatures.Count, i + 1);

                NGIRecord ngiRecord = CreateNGIRecordFromGeometry(aoFeature.Shape, recordId);
                NDARecord ndaRecord = CreateNDARecord(aoFeature, baseFields, ndaFields, recordId);

                ngiRecords.Add(ngiRecord);
                ndaRecords.Add(ndaRecord);

                recordId += 1;
            }
        }

        /// <summary>
        /// The helpers each build a fresh record, so the one made here is returned only for other
        /// geometry types, carrying just its id.
        /// </summary>
        private NGIRecord CreateNGIRecordFromGeometry(DotSpatial.Topology.IBasicGeometry geometry, int recordId)
        {
            NGIRecord ngiRecord = new NGIRecord();
            ngiRecord.Id = recordId;
            switch (geometry.FeatureType)
            {
                case DotSpatial.Topology.FeatureType.Point:
                case DotSpatial.Topology.FeatureType.MultiPoint:
                    ngiRecord = CreateNGIRecordFromPoint(geometry, recordId);
                    break;
                case DotSpatial.Topology.FeatureType.Line:
                    ngiRecord = CreateNGIRecordFromPolyline(geometry, recordId);
                    break;
                case DotSpatial.Topology.FeatureType.Polygon:
                    ngiRecord = CreateNGIRecordFromPolygon(geometry, recordId);
                    break;
            }
            return ngiRecord;
        }

        private NGIRecord CreateNGIRecordFromPoint(DotSpatial.Topology.IBasicGeometry geometry, int recordId)
        {
            // Any exception while reading the parts is swallowed, so the returned record holds
            // whatever was filled in before it; the line and polygon helpers behave the same way.
            NGIRecord ngiRecord = null;
            try
            {
                ngiRecord = new NGIRecord();
                ngiRecord.Id = recordId;
                // A single part gives the plain type. Multiple parts give the multi type with the
                // part count in PrimitiveCount; each part gets a vertex count of 1 for the writer.
                if (geometry.NumGeometries == 1)
                {
                    ngiRecord.SpatialType = "POINT";
                }
                else
                {
                    ngiRecord.SpatialType = "MULTIPOINT";
                    ngiRecord.PrimitiveCount = geometry.NumGeometries;
                }
                for (int i = 0; i < geometry.NumGeometries; i++)
                {
                    DotSpatial.Topology.IBasicGeometry pointPart = geometry.GetBasicGeometryN(i);
                    DotSpatial.Topology.IPoint point = pointPart as DotSpatial.Topology.IPoint;
                    ngiRecord.VertexCounts.Add(1);
                    ngiRecord.Vertices.Add(CreateNGIPoint(point));
                }
            }
            catch
            { }
            return ngiRecord;
        }

        private NGIRecord CreateNGIRecordFromPolyline(DotSpatial.Topology.IBasicGeometry geometry, int recordId)
        {
            NGIRecord ngiRecord = null;
            try
            {
                ngiRecord = new NGIRecord();
                ngiRecord.Id = recordId;
                // One part gives LINESTRING, several give MULTILINESTRING with the part count;
                // parts of 3 and 4 coordinates give PrimitiveCount 2, VertexCounts [3, 4] and 7
                // vertices in order.
                if (geometry.NumGeometries == 1)
                {
                    ngiRecord.SpatialType = "LINESTRING";
                }
                else
                {
                    ngiRecord.SpatialType = "MULTILINESTRING";
                    ngiRecord.PrimitiveCount = geometry.NumGeometries;
                }
                for (int i = 0; i < geometry.NumGeometries; i++)
                {
                    DotSpatial.Topology.IBasicGeometry linePart = geometry.GetBasicGeometryN(i);
                    IList<DotSpatial.Topology.Coordinate> coordinates = linePart.Coordinates;
                    ngiRecord.VertexCounts.Add(coordinates.Count);
                    for (int j = 0; j < coordinates.Count; j++)
                    {
                        // Each coordinate is wrapped in a Point only to reuse CreateNGIPoint,
                        // which keeps X and Y.
                        DotSpatial.Topology.IPoint point = new DotSpatial.Topology.Point(coordinates[j]);
                        ngiRecord.Vertices.Add(CreateNGIPoint(point));
                    }
                }
            }
            catch
            { }
            return ngiRecord;
        }

        private NGIRecord CreateNGIRecordFromPolygon(DotSpatial.Topology.IBasicGeometry geometry, int recordId)
        {
            NGIRecord ngiRecord = null;
            try
            {
                ngiRecord = new NGIRecord();
                ngiRecord.Id = recordId;
                if (geometry.NumGeometries == 1)
                {
                    ngiRecord.SpatialType = "POLYGON";
                }
                else
                {
                    ngiRecord.SpatialType = "MULTIPOLYGON";
                    ngiRecord.PrimitiveCount = geometry.NumGeometries;
                }
                for (int i = 0; i < geometry.NumGeometries; i++)
                {
                    DotSpatial.Topology.IBasicPolygon polygonPart = (DotSpatial.Topology.IBasicPolygon)geometry.GetBasicGeometryN(i);
                    DotSpatial.Topology.IBasicLineString shell = polygonPart.Shell;
                    IList<DotSpatial.Topology.Coordinate> coordinates = shell.Coordinates;
                    // NumParts gets one ring count per polygon (shell plus holes) and VertexCounts
                    // one entry per ring, shell first then each hole: two polygons where the first
                    // has one hole give NumParts [2, 1] and VertexCounts [shell1, hole1, shell2].
                    ngiRecord.NumParts.Add(polygonPart.NumHoles + 1);
                    ngiRecord.VertexCounts.Add(coordinates.Count);
                    for (int j = 0; j < coordinates.Count; j++)
                    {
                        DotSpatial.Topology.IPoint point = new DotSpatial.Topology.Point(coordinates[j]);
                        ngiRecord.Vertices.Add(CreateNGIPoint(point));
                    }
                    IList<DotSpatial.Topology.IBasicLineString> holes = polygonPart.Holes.ToList();
                    for (int j = 0; j < holes.Count; j++)
                    {
                        DotSpatial.Topology.IBasicLineString hole = holes[j];
                        IList<DotSpatial.Topology.Coordinate> holeCoordinates = hole.Coordinates;
                        ngiRecord.VertexCounts.Add(holeCoordinates.Count);
                        for (int k = 0; k < holeCoordinates.Count; k++)
                        {
                            DotSpatial.Topology.IPoint point = new DotSpatial.Topology.Point(holeCoordinates[k]);
                            ngiRecord.Vertices.Add(CreateNGIPoint(point));
                        }
                    }
                }
            }
            catch
            { }
            return ngiRecord;
        }

        private NGIPoint CreateNGIPoint(DotSpatial.Topology.IPoint point)
        {
            return new NGIPoint(point.X, point.Y);
        }

        /// <summary>
        /// Values are added in the same order and with the same IsValidInNGI filter that
        /// ConvertFields used, so value i belongs to field i.
        /// </summary>
        private NDARecord CreateNDARecord(AOFeature aoFeature, BaseFields baseFields, IList<NDAField> ndaFields, int recordId)
        {
            NDARecord ndaRecord = new NDARecord(ndaFields);
            ndaRecord.Id = recordId;

            if (baseFields != null)
            {
                for (int i = 0; i < baseFields.FieldCount; i++)
                {
                    BaseField baseField = baseFields.GetField(i);

                    if (baseField.IsValidInNGI)
                    {
                        // 기본속성에서 속성이름에 해당하는 기하 특성의 속성값 찾기
                        int idx = -1;
                        // The value is found by column name, not alias, and the first read field
                        // with that name is used.
                        string fieldName = baseField.FieldName;

                        int j = 0;
                        while (idx == -1 && j < aoFeature.Fields.Count)
                        {
                            if (aoFeature.Fields[j].Name == fieldName)
                                idx = j;
                            j++;
                        }

                        object value = "";
                        if (idx != -1)
                        {
                            value = aoFeature.Values[idx];
                        }
                        else
                        {
                            // A missing column gets a typed default: empty text, 0 when there are
                            // no decimals and 0.0 otherwise; DATE and other types keep the empty
                            // string.
                            switch (baseField.Type)
                            {
                                case BaseField.TYPE_STRING: value = ""; break;
                                case BaseField.TYPE_NUMERIC: value = (baseField.Dec == 0) ? (object)0 : (object)0.0; break;
                            }
                        }

                        // 코드를 이름으로 변환
                        BaseDomain domain = baseField.Domain;
                        // With a code list the value is taken as a code and replaced by its name,
                        // which is an empty string when the code is not listed.
                        if (domain != null)
                            ndaRecord.Values.Add(domain.GetName(value as string));
                        else ndaRecord.Values.Add(value);
                    }
                }
            }
            else
            {
                // Without base fields every read value is copied in order, matching the field list
                // copied from the read fields.
                for (int i = 0; i < aoFeature.Values.Count; i++)
                {
                    object value = aoFeature.Values[i];
                    ndaRecord.Values.Add(value);
                }
            }
            return ndaRecord;
        }
    }
}
