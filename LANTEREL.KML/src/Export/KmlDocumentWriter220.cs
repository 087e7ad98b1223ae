/*
 * Exports a list of map layers to a KML 2.2 file. WriteDocument opens an indented UTF-8 writer and
 * writes a Style for each legend category of point, line and polygon layers, a Schema for each
 * layer, and then a Folder per layer holding a Placemark for each feature. Style ids and schema
 * ids are built from the layer name in one method and rebuilt as styleUrl and schemaUrl references
 * in another, so each pair of formats must change together. Point layers also get their legend
 * images saved as PNG icons beside the KML file. Each Placemark carries the feature's attributes
 * twice, as typed SchemaData and as plain Data, before its geometry, whose coordinates are
 * converted with the projection that WriteDocument stores per layer in SrcProjectionInfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using Constants = ZALRATIA.Core.GeoCommon.Constants;
using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Projections;
using DotSpatial.Symbology;
using DotSpatial.Topology;
using LANTEREL.KML.Common;
using Wpfpixelformats = System.Windows.Media.PixelFormats;

namespace LANTEREL.KML.Export
{
    /// <summary>
    /// A KML 2.2 writer that keeps one piece of state between calls: the projection of the layer
    /// being written, which the geometry writers read.
    /// </summary>
    public class KmlDocumentWriter220 : KmlDocumentWriter
    {
        #region Events

        /// <summary>
        /// Raised after each feature is written, with the layer's feature name, the layer's feature
        /// count and the 1-based count of features written so far.
        /// </summary>
        public override event KmlDocumentWriter.ProcessEventHandler OnCurrentProcessStatus;

        #endregion

        #region Property

        /// <summary>
        /// Holds the projection of the layer currently being written. WriteDocument sets it at the
        /// top of each layer's loop, and every geometry writer passes it to KmlCommon to convert
        /// coordinates. Any geometry writer called outside that loop would use whichever layer was
        /// set last.
        /// </summary>
        private ProjectionInfo SrcProjectionInfo { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes styles, then schemas, then one Folder per layer, all inside a single Document
        /// element. The writer is always closed in finally, so a failure part way through still
        /// releases the output file, though the file may be left incomplete. True only when the
        /// whole document was written.
        /// </summary>
        public override bool WriteDocument(IList<ZALRATIA.Core.LegendSchema.IUSchema.MapLayer> LayerList, 
                                            string KmlFileName, string RefXsdFileName, string nameField, string DescField)
        {
            bool bSuccess = false;
            // The writer is created, and the XML declaration written, before the try block. An
            // exception from either of them therefore reaches the caller instead of producing a
            // false result.
            XmlTextWriter AXmlTextWriter = new XmlTextWriter(KmlFileName, System.Text.Encoding.UTF8);
            AXmlTextWriter.Formatting = Formatting.Indented;
            AXmlTextWriter.WriteStartDocument();
            try
            {
                AXmlTextWriter.WriteStartElement("kml");
                // The default namespace is KML 2.2. The second attribute declares the lanterel
                // prefix, but none of the elements written here use it.
                AXmlTextWriter.WriteAttributeString("xmlns", "http://www.opengis.net/kml/2.2");
                AXmlTextWriter.WriteAttributeString("xmlns:lanterel", "http://www.mapagency.example");
                AXmlTextWriter.WriteStartElement("Document");
                // Styles and schemas come before any Folder, so that every styleUrl and schemaUrl
                // written later refers to an element that is already in the document.
                WriteStyleElement(AXmlTextWriter, LayerList);
                WriteSchema(AXmlTextWriter, LayerList);

                //레이어별
                foreach (ZALRATIA.Core.LegendSchema.IUSchema.MapLayer maplayer in LayerList)
                {
                    // srcProjectionInfo 
                    SrcProjectionInfo = ((IReproject)maplayer.Layer).Projection;

                    // Each layer becomes one Folder. Its name is written first, then its
                    // Placemarks.
                    AXmlTextWriter.WriteStartElement("Folder");// Layer start
                    WriteNameAndDescriptionElement(AXmlTextWriter, maplayer);
                    WriteFeatureElement(AXmlTextWriter, maplayer, nameField, DescField);
                    AXmlTextWriter.WriteEndElement();// Layer end
                }
                // Closes Document, and the next line closes kml. These two calls must match the
                // two start elements opened before the loop.
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();
                bSuccess = true;
            }
            catch (Exception ex)
            {
                // A failure is only reported to the debug output. The caller learns of it through
                // the false return value, and no exception propagates.
                System.Diagnostics.Debug.Print(ex.TargetSite.ToString());
            }
            finally
            {
                AXmlTextWriter.Close();
            }
            return bSuccess;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Encodes the legend item's image as a single-frame PNG at the given path, replacing any
        /// existing file. The image must be a WPF BitmapSource, or the cast throws and the method
        /// returns false.
        /// </summary>
        private bool SavePngFile(ZALRATIA.Core.LegendSchema.IUSchema.LgndItem item, string filename)
        {
            bool bSuccess = false;

            try
            {
                using (FileStream fs = new FileStream(filename, FileMode.Create))
                {
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    // The cast requires LegendImage to be a BitmapSource. Any other type throws an
                    // InvalidCastException, which the catch below turns into a false return.
                    BitmapSource _source = (BitmapSource)item.LegendImage;

                    BitmapFrame _frame = BitmapFrame.Create(_source);
                    encoder.Frames.Add(_frame);
                    encoder.Save(fs);
                }

                bSuccess = true;

            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.TargetSite.ToString());
            }

            return bSuccess;
        }

        /// <summary>
        /// Converts a WPF BitmapSource into a GDI+ Bitmap by copying its pixels into unmanaged
        /// memory and wrapping that memory in a Bitmap.
        /// </summary>
        private System.Drawing.Bitmap BitmapSourceToBitmap2(BitmapSource srs)
        {
            // GDI+ reads the pixels below as 32 bpp premultiplied ARGB, the byte order of WPF's
            // Pbgra32, so any other format is converted to that first.
            if (srs.Format != Wpfpixelformats.Pbgra32)
                srs = new FormatConvertedBitmap(srs, Wpfpixelformats.Pbgra32, null, 0);
            int width = srs.PixelWidth;
            int height = srs.PixelHeight;
            // The row stride is width times the bytes per pixel, rounded up. For example, a
            // 10-pixel-wide image at 32 bpp gives (32+7)/8 = 4 bytes per pixel, so the stride is
            // 40, always a multiple of four as GDI+ wants.
            int stride = width * ((srs.Format.BitsPerPixel + 7) / 8);
            
            IntPtr ptr = IntPtr.Zero;

            try
            {
                // The buffer is height times stride bytes. For example, a 10 by 5 image at a
                // stride of 40 needs 200 bytes, which is exactly what CopyPixels is told it may
                // fill.
                ptr = Marshal.AllocHGlobal(height * stride);
                srs.CopyPixels(new System.Windows.Int32Rect(0, 0, width, height), ptr, height * stride, stride);
                // A Bitmap built over a scan0 pointer uses that memory directly and does not own
                // it. The copy returned inside the using block owns its own pixels, so the
                // unmanaged buffer can be freed in the finally block without breaking the result.
                using (var btm = new System.Drawing.Bitmap(width, height, stride, PixelFormat.Format32bppPArgb, ptr))
                {
                    // from MSDN
                    //     System.InvalidOperationException:
                    //     In GDI+, a Bitmap object must have a non-zero width and a non-zero height.
                    return new System.Drawing.Bitmap(btm);
                }
            }
            finally
            {
                // The buffer is freed even when the allocation, the copy or the Bitmap constructor
                // throws. The guard skips the free when the allocation itself failed.
                if (ptr != IntPtr.Zero)
                    Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Produces eight hex digits in A, B, G, R order, as KML's aabbggrr wants. For example,
        /// Color.FromArgb(255, 16, 32, 48) gives "FF302010". With isUsed_Alpha set to false the
        /// alpha pair would be dropped, leaving six digits.
        /// </summary>
        private string ConvertDrawingColor2Hexadecimal(System.Drawing.Color colorValue)
        {
            // Fixed at true, so the result always has eight digits with alpha first.
            bool isUsed_Alpha = true;
            return string.Format("{0}{1}{2}{3}", isUsed_Alpha ? colorValue.A.ToString("X2") : string.Empty,
                                                    colorValue.B.ToString("X2"),
                                                    colorValue.G.ToString("X2"),
                                                    colorValue.R.ToString("X2"));
        }

        /// <summary>
        /// Returns a frame backed by a new 96 dpi Pbgra32 RenderTargetBitmap of the given pixel
        /// size. Nothing is rendered into it, so all of its pixels start fully transparent.
        /// </summary>
        private BitmapFrame CreateEmtpyBitmapFrame(int width, int height, System.Windows.Media.PixelFormat pixelFormat)
        {
            //https://social.msdn.microsoft.com/Forums/es-ES/1c9f2c9c-5782-4ffd-b158-935b8656e4cc/creating-an-empty-bitmap-in-wpf?forum=wpf

            return BitmapFrame.Create(new RenderTargetBitmap(width, //pixelwidth 
                                                            height, //pixelheight (at 96 dpi) 
                                                            96, 
                                                            96, 
                                                            Wpfpixelformats.Pbgra32));
        }

        /// <summary>
        /// Writes one Style per legend category, for each layer. The id format "{layer}_{legend
        /// text or Default}Style{idx}", idx being the category's 1-based position (LgndItem.Id + 1),
        /// must stay identical to the styleUrl built in WriteFeatureElement, or placemarks will
        /// point at nothing. Geometry types other than the three handled produce no style.
        /// </summary>
        private void WriteStyleElement(System.Xml.XmlTextWriter AXmlTextWriter,
                                                IList<ZALRATIA.Core.LegendSchema.IUSchema.MapLayer> LayerList)
        {
            // The value is replaced for every legend item before it is used, so the starting value
            // of 1 is never written.
            int idx = 1;

            string styleUrl_NameAttribute = "";
            string colorLiteral = "";

            foreach (ZALRATIA.Core.LegendSchema.IUSchema.MapLayer maplayer in LayerList)
            {
                switch (maplayer.GeometryType)
                {
                    case Constants.GeometryType.Point:
                        foreach (ZALRATIA.Core.LegendSchema.IUSchema.LgndItem item in maplayer.FeatureLgndCategoryLegendItemList)
                        {
                            // LgndItem.Id is 0-based, and the Style id and the icon name both use
                            // it plus one. An item with Id 0 therefore gets "Style1" and
                            // "symbol1.png", matching what GetCategoryIndex returns for the first
                            // category.
                            idx = item.Id + 1;
                            AXmlTextWriter.WriteStartElement("Style");// Style start
                            // An empty or null legend text becomes "Default". For example, layer
                            // "Roads" with empty text and Id 2 gives the id "Roads_DefaultStyle3".
                            styleUrl_NameAttribute = string.Format("{0}_{1}Style{2}", maplayer.LayerName, string.IsNullOrEmpty(item.LegendText) ? "Default" : item.LegendText, idx); // like this "대분류_특정도로Style1"
                            AXmlTextWriter.WriteAttributeString("id", styleUrl_NameAttribute);
                            
                            AXmlTextWriter.WriteStartElement("IconStyle");//  <IconStyle> start
                            AXmlTextWriter.WriteStartElement("Icon");
                            AXmlTextWriter.WriteStartElement("href");
                                // The icon file name mirrors the Style id, with "symbol" in place
                                // of "Style" and a .png extension. The href is relative, so the
                                // icon must sit in the same directory as the KML file.
                                string iconfilename = string.Format("{0}_{1}symbol{2}.png", maplayer.LayerName, string.IsNullOrEmpty(item.LegendText) ? "Default" : item.LegendText, idx); // like this "대분류_특정도로symbol1.png"
                                AXmlTextWriter.WriteString(iconfilename);
                            AXmlTextWriter.WriteEndElement();
                            // The icon's folder is taken from the path of the FileStream under the
                            // writer. This cast works because WriteDocument opens the writer on a
                            // file name; a writer over any other kind of stream would throw here.
                            // The result of SavePngFile is not checked, so the href is written
                            // even when saving the image fails.
                            SavePngFile(item, Path.Combine(Path.GetDirectoryName(((System.IO.FileStream)AXmlTextWriter.BaseStream).Name), iconfilename));
                            // Closes Icon, and the next line closes IconStyle. The end call after
                            // the blank line closes the Style element itself.
                            AXmlTextWriter.WriteEndElement();
                            AXmlTextWriter.WriteEndElement();
                            
                            AXmlTextWriter.WriteEndElement();// </IconStyle> end
                        }
                        break;
                    case Constants.GeometryType.Line:
                        foreach (ZALRATIA.Core.LegendSchema.IUSchema.LgndItem item in maplayer.FeatureLgndCategoryLegendItemList)
                        {
                            idx = item.Id + 1;
                            AXmlTextWriter.WriteStartElement("Style");// Style start
                            styleUrl_NameAttribute = string.Format("{0}_{1}Style{2}", maplayer.LayerName, string.IsNullOrEmpty(item.LegendText) ? "Default" : item.LegendText, idx); // like this "대분류_특정도로Style1"
                            AXmlTextWriter.WriteAttributeString("id", styleUrl_NameAttribute);

                            AXmlTextWriter.WriteStartElement("LineStyle");//LineStyle start
                            AXmlTextWriter.WriteStartElement("color");
                                // KML expects aabbggrr order, so the outline color is reordered by
                                // ConvertDrawingColor2Hexadecimal instead of being written as
                                // ARGB.
                                colorLiteral = ConvertDrawingColor2Hexadecimal(item.GeometrySymbolDefinition.OutlineColor); // to string "FF000000"
                                AXmlTextWriter.WriteString(string.Format("{0}", colorLiteral));
                            AXmlTextWriter.WriteEndElement();
                            AXmlTextWriter.WriteStartElement("width");
                            // The invariant culture keeps a fractional width such as 1.5 from
                            // being written with a comma in cultures that use one as the decimal
                            // separator.
                            AXmlTextWriter.WriteString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", item.GeometrySymbolDefinition.OutlineWidth));
                            AXmlTextWriter.WriteEndElement();
                            AXmlTextWriter.WriteEndElement();//LineStyle end

                            AXmlTextWriter.WriteEndElement();// Style end
                        }
                        break;
                    case Constants.GeometryType.Polygon:
                        foreach (ZALRATIA.Core.LegendSchema.IUSchema.LgndItem item in maplayer.FeatureLgndCategoryLegendItemList)
                        {
                            idx = item.Id + 1;
                            AXmlTextWriter.WriteStartElement("Style");// Style start
                            styleUrl_NameAttribute = string.Format("{0}_{1}Style{2}", maplayer.LayerName, string.IsNullOrEmpty(item.LegendText) ? "Default" : item.LegendText, idx); // like this "대분류_특정도로Style1"
                            AXmlTextWriter.WriteAttributeString("id", styleUrl_NameAttribute);

                            // Polygon styles repeat the line style for the outline and add a
                            // PolyStyle for the fill.
                            AXmlTextWriter.WriteStartElement("LineStyle");//LineStyle start
                            AXmlTextWriter.WriteStartElement("color");
                                colorLiteral = ConvertDrawingColor2Hexadecimal(item.GeometrySymbolDefinition.OutlineColor);
                                AXmlTextWriter.WriteString(string.Format("{0}", colorLiteral));
                            AXmlTextWriter.WriteEndElement();
                            AXmlTextWriter.WriteStartElement("width");
                            AXmlTextWriter.WriteString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", item.GeometrySymbolDefinition.OutlineWidth));
                            AXmlTextWriter.WriteEndElement();
                            AXmlTextWriter.WriteEndElement();//LineStyle end

                            AXmlTextWriter.WriteStartElement("PolyStyle");//PolyStyle start
                            AXmlTextWriter.WriteStartElement("color");
                                colorLiteral = ConvertDrawingColor2Hexadecimal(item.GeometrySymbolDefinition.FillColor);
                                AXmlTextWriter.WriteString(string.Format("{0}", colorLiteral));
                            AXmlTextWriter.WriteEndElement();
                            AXmlTextWriter.WriteStartElement("fill");
                            // KML's fill and outline flags are written as 1 or 0, taken from the
                            // symbol definition's two booleans.
                            AXmlTextWriter.WriteString(string.Format("{0}", item.GeometrySymbolDefinition.UseFillColor ? 1 : 0));
                            AXmlTextWriter.WriteEndElement();
                            AXmlTextWriter.WriteStartElement("outline");
                            AXmlTextWriter.WriteString(string.Format("{0}", item.GeometrySymbolDefinition.UseOutline ? 1 : 0));
                            AXmlTextWriter.WriteEndElement();
                            AXmlTextWriter.WriteEndElement();//PolyStyle end

                            AXmlTextWriter.WriteEndElement();// Style end
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes one Schema per layer, whether or not that layer has a point, line or polygon
        /// geometry type.
        /// </summary>
        private bool WriteSchema(System.Xml.XmlTextWriter AXmlTextWriter,
                                IList<ZALRATIA.Core.LegendSchema.IUSchema.MapLayer> LayerList)
        {
            bool bSuccess = false;
            string schemaNameAttribute = "";
            string schemaId = "";
            foreach (ZALRATIA.Core.LegendSchema.IUSchema.MapLayer maplayer in LayerList)
            {
                AXmlTextWriter.WriteStartElement("Schema");
                schemaNameAttribute = string.Format("{0}Type", maplayer.LayerName); // like this "대분류Type"
                AXmlTextWriter.WriteAttributeString("name", schemaNameAttribute);
                // The id "{layer}TypeId" must stay identical to the schemaUrl "#{layer}TypeId"
                // written in WriteExtendedSchemaDataElement. For example, layer "Rivers" gives the
                // id "RiversTypeId" and the reference "#RiversTypeId".
                schemaId = string.Format("{0}TypeId", maplayer.LayerName);
                AXmlTextWriter.WriteAttributeString("id", schemaId);

                WriteFieldInfoSchema(AXmlTextWriter, maplayer);

                AXmlTextWriter.WriteEndElement();
            }            
            return bSuccess;
        }

        private void WriteFieldInfoSchema(System.Xml.XmlTextWriter AXmlTextWriter, ZALRATIA.Core.LegendSchema.IUSchema.MapLayer maplayer)
        {
            /*
            <Schema name="하천Type" id="하천TypeId">
			    <SimpleField type="string" name="nm">
				    <displayName><![CDATA[<b>하천명</b>]]></displayName>
			    </SimpleField>
			    <SimpleField type="string" name="type">
				    <displayName><![CDATA[<b>란</b>]]></displayName>
			    </SimpleField>
			    <SimpleField type="double" name="area">
				    <displayName><![CDATA[<i>면적</i>]]></displayName>
			    </SimpleField>
		    </Schema>
             */
            Shapefile shp = (Shapefile)maplayer.GetFeatureLayer.DataSet;

            // The layer's dataset is cast to Shapefile, so a feature layer backed by any other
            // dataset type throws an InvalidCastException here.
            List<Field> listField = shp.Attributes.Columns;

            for(int j = 0; j < listField.Count; ++j)
            {
                Field field = listField[j];
                System.TypeCode typeecode = System.Type.GetTypeCode(field.DataType);
                // A Byte column is remapped by its shapefile type character: 'N' makes it an int
                // and 'C' makes it a string. A Byte column with any other character stays Byte and
                // matches no case of the switch below.
                if ((typeecode == TypeCode.Byte) && (field.TypeCharacter.Equals('N')))
                    typeecode = TypeCode.Int16;
                else if ((typeecode == TypeCode.Byte) && (field.TypeCharacter.Equals('C')))
                    typeecode = TypeCode.String;

                AXmlTextWriter.WriteStartElement("SimpleField");
                // Only string, floating and integer type codes write attributes. Any other code,
                // such as Boolean or DateTime, falls through and leaves a SimpleField with no
                // type, name or displayName.
                switch(typeecode)
                {
                    case TypeCode.String:
                        AXmlTextWriter.WriteAttributeString("type", "string");
                        AXmlTextWriter.WriteAttributeString("name", field.ColumnName);
                        AXmlTextWriter.WriteStartElement("displayName");
                        // The caption is placed in CDATA so that the markup around it reaches the
                        // viewer as text. String fields are shown in bold and numeric fields in
                        // italics.
                        AXmlTextWriter.WriteCData(string.Format("<b>{0}</b>", field.Caption));
                        AXmlTextWriter.WriteEndElement();
                        break;
                    case TypeCode.Single:
                    case TypeCode.Double:
                        AXmlTextWriter.WriteAttributeString("type", "double");
                        AXmlTextWriter.WriteAttributeString("name", field.ColumnName);
                        AXmlTextWriter.WriteStartElement("displayName");
                        AXmlTextWriter.WriteCData(string.Format("<i>{0}</i>", field.Caption));
                        AXmlTextWriter.WriteEndElement();
                        break;

                    case TypeCode.Int16:
                    case TypeCode.Int32:
                    case TypeCode.Int64:
                        AXmlTextWriter.WriteAttributeString("type", "int");
                        AXmlTextWriter.WriteAttributeString("name", field.ColumnName);
                        AXmlTextWriter.WriteStartElement("displayName");
                        AXmlTextWriter.WriteCData(string.Format("<i>{0}</i>", field.Caption));
                        AXmlTextWriter.WriteEndElement();
                        break;
                }
                AXmlTextWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Gives the Folder a name element holding the layer name. Layers of any other geometry
        /// type get a Folder with no name.
        /// </summary>
        private void WriteNameAndDescriptionElement(System.Xml.XmlTextWriter AXmlTextWriter, 
                                                    ZALRATIA.Core.LegendSchema.IUSchema.MapLayer maplayer)
        {
            switch (maplayer.GeometryType)
            {
                case Constants.GeometryType.Point:                    
                    AXmlTextWriter.WriteStartElement("name");
                    AXmlTextWriter.WriteString(string.Format("{0}", maplayer.LayerName));
                    AXmlTextWriter.WriteEndElement();                        
                    break;
                case Constants.GeometryType.Line:                    
                    AXmlTextWriter.WriteStartElement("name");
                    AXmlTextWriter.WriteString(string.Format("{0}", maplayer.LayerName));
                    AXmlTextWriter.WriteEndElement();                        
                    break;
                case Constants.GeometryType.Polygon:                    
                    AXmlTextWriter.WriteStartElement("name");
                    AXmlTextWriter.WriteString(string.Format("{0}", maplayer.LayerName));
                    AXmlTextWriter.WriteEndElement();                        
                    break;
            }
        }

        private void WriteEachFeatureNameAndDescriptionElement(System.Xml.XmlTextWriter AXmlTextWriter, 
                                                                ZALRATIA.Core.LegendSchema.IUSchema.MapLayer maplayer, 
                                                                IFeature Feature, string nameField, string DescField)
        {
            Shapefile shp = (Shapefile)maplayer.GetFeatureLayer.DataSet;

            List<Field> listField = shp.Attributes.Columns;
            
            string VALUE = "";
            // Searches all columns for nameField, ignoring case. If several columns match, the
            // last one with a non-null value wins. If none matches, or the value is null, the
            // Placemark gets an empty name.
            for (int j = 0; j < listField.Count; ++j)
            {
                Field field = listField[j];
                if (field.ColumnName.Equals(nameField, System.StringComparison.OrdinalIgnoreCase))
                {
                    // The value is read by position j, which assumes the feature's DataRow columns
                    // are in the same order as the Shapefile's attribute columns.
                    if (!Feature.DataRow.IsNull(j))
                    {
                        VALUE = Feature.DataRow[j].ToString();
                    }
                }
            }

            AXmlTextWriter.WriteStartElement("name");
            AXmlTextWriter.WriteString(string.Format("{0}", VALUE));
            AXmlTextWriter.WriteEndElement();

        }

        private void WriteExtendedSchemaDataElement(System.Xml.XmlTextWriter AXmlTextWriter,
                                                    ZALRATIA.Core.LegendSchema.IUSchema.MapLayer maplayer, IFeature Feature)
        {
            Shapefile shp = (Shapefile)maplayer.GetFeatureLayer.DataSet;

            List<Field> listField = shp.Attributes.Columns;

            string VALUE = "";

            AXmlTextWriter.WriteStartElement("ExtendedData");

            AXmlTextWriter.WriteStartElement("SchemaData");
            // Must match the Schema id written in WriteSchema, with a leading "#" to make it a
            // reference within the document.
            string schemaUrl = string.Format("#{0}TypeId", maplayer.LayerName);
            AXmlTextWriter.WriteAttributeString("schemaUrl", schemaUrl);
            // Writes every column, including ones that are null, so each SimpleData lines up with
            // a SimpleField of the same name. The only exception is a column whose type left its
            // SimpleField without a name.
            for (int j = 0; j < listField.Count; ++j)
            {
                Field field = listField[j];

                AXmlTextWriter.WriteStartElement("SimpleData");
                AXmlTextWriter.WriteAttributeString("name", field.ColumnName);
                VALUE = "";
                // Null database values are written as empty text instead of being left out.
                if (!Feature.DataRow.IsNull(j))
                {
                    VALUE = Feature.DataRow[j].ToString();
                }
                AXmlTextWriter.WriteString(VALUE);
                AXmlTextWriter.WriteEndElement();
            }
            AXmlTextWriter.WriteEndElement();
            AXmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes the same values as WriteExtendedSchemaDataElement, but in KML's untyped Data and
        /// value form, which does not depend on any Schema.
        /// </summary>
        private void WriteExtendedDataElement(System.Xml.XmlTextWriter AXmlTextWriter, 
                                            ZALRATIA.Core.LegendSchema.IUSchema.MapLayer maplayer, IFeature Feature)
        {
            Shapefile shp = (Shapefile)maplayer.GetFeatureLayer.DataSet;

            List<Field> listField = shp.Attributes.Columns;

            string VALUE = "";

            AXmlTextWriter.WriteStartElement("ExtendedData");
            
            for (int j = 0; j < listField.Count; ++j)
            {
                Field field = listField[j];

                // Each column becomes a Data element named after the column, with its text value
                // inside a value child.
                AXmlTextWriter.WriteStartElement("Data");
                AXmlTextWriter.WriteAttributeString("name", field.ColumnName);
                
                VALUE = "";
                if(!Feature.DataRow.IsNull(j))
                {
                    VALUE = Feature.DataRow[j].ToString();
                }

                AXmlTextWriter.WriteStartElement("value");
                AXmlTextWriter.WriteString(VALUE);
                AXmlTextWriter.WriteEndElement();

                AXmlTextWriter.WriteEndElement();
            }
            AXmlTextWriter.WriteEndElement();
        }

        private void WriteFeatureElement(System.Xml.XmlTextWriter AXmlTextWriter, 
                                        ZALRATIA.Core.LegendSchema.IUSchema.MapLayer maplayer, string nameField, string DescField)
        {
            // The layer is cast to IFeatureLayer, and its categories decide which Style each
            // Placemark references.
            IFeatureLayer pLayer = (IFeatureLayer)maplayer.Layer;
            string featurename = KmlCommon.GetFeatureName(maplayer.Layer);
            
            IFeatureList features = pLayer.DataSet.Features;  
            int nStep = 0;
            // Features are written in dataset order. The step counter is raised before the event
            // fires, so three features report the steps 1, 2 and 3 against a total of 3.
            foreach (IFeature pFeature in features)
            {
                // GetCategory picks the symbology category that applies to this feature. Its
                // position becomes the number in the styleUrl, and its legend text becomes the
                // text part.
                IFeatureCategory cat = pLayer.GetCategory(pFeature);
                WriteFeatureElement(AXmlTextWriter, maplayer, cat, pFeature, nameField, DescField);

                if (OnCurrentProcessStatus != null)
                {
                    OnCurrentProcessStatus(featurename, features.Count, ++nStep);
                }
            }
        }

        private void WriteFeatureElement(System.Xml.XmlTextWriter AXmlTextWriter, 
                                        ZALRATIA.Core.LegendSchema.IUSchema.MapLayer maplayer, 
                                        IFeatureCategory cat,
                                        IFeature pFeature, string nameField, string DescField)
        {
            // Placemark children are written in this order: name, ExtendedData (schema),
            // ExtendedData (plain), styleUrl, then geometry. A multipoint gets a MultiGeometry of
            // Points; feature types other than point, line and polygon get no style and no geometry.
            AXmlTextWriter.WriteStartElement("Placemark");// Placemark start

            WriteEachFeatureNameAndDescriptionElement(AXmlTextWriter, maplayer, pFeature, nameField, DescField);

            WriteExtendedSchemaDataElement(AXmlTextWriter, maplayer, pFeature);

            WriteExtendedDataElement(AXmlTextWriter, maplayer, pFeature);

            // The index is computed from the layer's category list, and the legend text comes from
            // the same category object. Both must match what WriteStyleElement built from the
            // legend item.
            int idx = GetCategoryIndex(maplayer, cat);
                        
            string styleUrl_NameAttribute = "";

            // Add style element
            IBasicGeometry geometry = pFeature.BasicGeometry;
            switch(pFeature.FeatureType)
            {
                case FeatureType.Point:
                case FeatureType.MultiPoint:
                    // styleUrl start
                    AXmlTextWriter.WriteStartElement("styleUrl");
                    // A local reference: "#" and the Style id built exactly as in WriteStyleElement,
                    // with the same "Default" fallback and idx.
                    styleUrl_NameAttribute = string.Format("#{0}_{1}Style{2}", maplayer.LayerName, string.IsNullOrEmpty(cat.LegendText) ? "Default" : cat.LegendText, idx); // like this "대분류_특정도로Style1"
                    AXmlTextWriter.WriteString(styleUrl_NameAttribute);
                    AXmlTextWriter.WriteEndElement();
                    // styleUrl end

                    if (pFeature.FeatureType == FeatureType.MultiPoint)
                        AXmlTextWriter.WriteStartElement("MultiGeometry");
                    WritePointGeometryElement(AXmlTextWriter, geometry);
                    if (pFeature.FeatureType == FeatureType.MultiPoint)
                        AXmlTextWriter.WriteEndElement();
                    break;

                case FeatureType.Line:                    
                    //styleUrl start
                    AXmlTextWriter.WriteStartElement("styleUrl");
                    // Built the same way as for points, so line and polygon Placemarks resolve to
                    // the Style that WriteStyleElement wrote for their category.
                    styleUrl_NameAttribute = string.Format("#{0}_{1}Style{2}", maplayer.LayerName, string.IsNullOrEmpty(cat.LegendText) ? "Default" : cat.LegendText, idx); // like this "대분류_특정도로Style1"
                    AXmlTextWriter.WriteString(styleUrl_NameAttribute);
                    AXmlTextWriter.WriteEndElement();
                    // styleUrl end
                    WriteLineGeometryElement(AXmlTextWriter, geometry);
                    break;

                case FeatureType.Polygon:
                    //styleUrl
                    AXmlTextWriter.WriteStartElement("styleUrl");
                    styleUrl_NameAttribute = string.Format("#{0}_{1}Style{2}", maplayer.LayerName, string.IsNullOrEmpty(cat.LegendText) ? "Default" : cat.LegendText, idx); // like this "대분류_특정도로Style1"
                    AXmlTextWriter.WriteString(styleUrl_NameAttribute);
                    AXmlTextWriter.WriteEndElement();
                    // styleUrl end
                    WritePolygonGeometryElement(AXmlTextWriter, geometry);
                    break;
            }

            // Close Placemark end tag
            AXmlTextWriter.WriteEndElement();// Placemark end
        }        

        /// <summary>
        /// The 1-based position of the category among the layer's categories; LgndItem.Id is the
        /// same position from 0, so the styleUrl meets the Style written for that legend item.
        /// </summary>
        private int GetCategoryIndex(ZALRATIA.Core.LegendSchema.IUSchema.MapLayer maplayer, IFeatureCategory cat)
        {
            // Stays null for layer types other than polygon, line and point map layers. In that
            // case the method falls back to 1.
            System.Collections.IEnumerable categories = null;
            if (maplayer.Layer is IMapPolygonLayer)
                categories = ((IMapPolygonLayer)maplayer.Layer).Symbology.Categories;
            else if (maplayer.Layer is IMapLineLayer)
                categories = ((IMapLineLayer)maplayer.Layer).Symbology.Categories;
            else if (maplayer.Layer is IMapPointLayer)
                categories = ((IMapPointLayer)maplayer.Layer).Symbology.Categories;

            int idx = 1;
            if (categories != null)
            {
                foreach (object category in categories)
                {
                    // Categories are compared by reference, not by content. For example, if cat is
                    // the third object in the list, the loop returns 3 on its third pass.
                    if (category == cat)
                        return idx;
                    idx++;
                }
            }
            // A category that is not found is treated as the first one, so the Placemark
            // references the layer's Style for idx 1.
            return 1;
        }

        private void WriteAltitudeModeElement(System.Xml.XmlTextWriter AXmlTextWriter)
        {
            // Every geometry written here is clamped to the ground, so the altitude in the
            // coordinates is ignored when the file is displayed.
            AXmlTextWriter.WriteStartElement("altitudeMode");
            AXmlTextWriter.WriteString(string.Format("{0}", "clampToGround"));
            AXmlTextWriter.WriteEndElement();
        }

        /// <summary>
        /// Writes one Point per part. A multipoint feature with three parts therefore produces
        /// three Point elements, which WriteFeatureElement wraps in a MultiGeometry.
        /// </summary>
        private void WritePointGeometryElement(System.Xml.XmlTextWriter AXmlTextWriter, IBasicGeometry geometry)
        {            
            for (int nCount = 0; nCount < geometry.NumGeometries; ++nCount)
            {
                IBasicGeometry basicGeom = geometry.GetBasicGeometryN(nCount);
                // The cast uses "as", so a part that is not an IPoint gives null, and reading
                // geom.Z on it throws.
                IPoint geom = basicGeom as IPoint;                

                AXmlTextWriter.WriteStartElement("Point");

                WriteAltitudeModeElement(AXmlTextWriter);

                AXmlTextWriter.WriteStartElement("coordinates");

                double zCoord = geom.Z;

                // A missing Z is written as 0. For example, a 2D point gives an altitude of 0 in
                // its coordinate tuple instead of NaN.
                if (double.IsNaN(geom.Z))
                {
                    zCoord = 0.0f;
                }                             

                double lon = geom.X;
                double lat = geom.Y;

                // lon and lat are first set to the raw X and Y, then overwritten by the conversion
                // from the layer's projection.
                KmlCommon.Convert2LatLon(SrcProjectionInfo, geom, out lon, out lat);


                // KML requires longitude first, then latitude, then altitude, comma-separated with
                // no spaces, and a point as the decimal separator whatever the culture.
                AXmlTextWriter.WriteString(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", lon, lat, zCoord));

                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();
            }
            
        }

        private void WriteLineGeometryElement(System.Xml.XmlTextWriter AXmlTextWriter, IBasicGeometry geometry)
        {
            // A line with one part is written as a bare LineString. Several parts are written as a
            // MultiGeometry with one LineString for each part.
            if (geometry.NumGeometries == 1)
            {
                IBasicGeometry basicGeometry = geometry.GetBasicGeometryN(0);
                IList<Coordinate> coords = basicGeometry.Coordinates;

                AXmlTextWriter.WriteStartElement("LineString");

                WriteAltitudeModeElement(AXmlTextWriter);

                AXmlTextWriter.WriteStartElement("coordinates");
                // Each coordinate is converted and written by KmlCommon, which is passed a comma
                // and the platform newline as its two delimiters.
                KmlCommon.ConcatenateCoordsWithDelimeter(AXmlTextWriter, SrcProjectionInfo, coords, ",", System.Environment.NewLine);
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();
               
            }
            else
            {
                AXmlTextWriter.WriteStartElement("MultiGeometry");
                
                for (int nCount = 0; nCount < geometry.NumGeometries; ++nCount)
                {
                    IBasicGeometry basicGeometry = geometry.GetBasicGeometryN(nCount);
                    IList<Coordinate> coords = basicGeometry.Coordinates;

                    AXmlTextWriter.WriteStartElement("LineString");

                    WriteAltitudeModeElement(AXmlTextWriter);

                    AXmlTextWriter.WriteStartElement("coordinates");
                    KmlCommon.ConcatenateCoordsWithDelimeter(AXmlTextWriter, SrcProjectionInfo, coords, ",", System.Environment.NewLine);
                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                }

                AXmlTextWriter.WriteEndElement();
            }
        }

        private void WritePolygonGeometryElement(System.Xml.XmlTextWriter AXmlTextWriter, IBasicGeometry geometry)
        {
            IBasicPolygon basicGeometry = null;
            IList<Coordinate> coords = null;
            IList<IBasicLineString> listHoles = null;
            IBasicLineString hole = null;
            IList<Coordinate> holeCoords = null;

            if (geometry.NumGeometries == 1)
            {
                AXmlTextWriter.WriteStartElement("Polygon");

                WriteAltitudeModeElement(AXmlTextWriter);


                // The cast assumes every part is an IBasicPolygon. The shell becomes the outer
                // boundary and each hole becomes an inner boundary.
                basicGeometry = (IBasicPolygon)geometry.GetBasicGeometryN(0);
                IBasicLineString geom = basicGeometry.Shell;
                coords = geom.Coordinates;
                AXmlTextWriter.WriteStartElement("outerBoundaryIs");
                AXmlTextWriter.WriteStartElement("LinearRing");
                AXmlTextWriter.WriteStartElement("coordinates");
                KmlCommon.ConcatenateCoordsWithDelimeter(AXmlTextWriter, SrcProjectionInfo, coords, ",", System.Environment.NewLine);
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();
                AXmlTextWriter.WriteEndElement();

                // The holes are copied to a list so they can be walked by index. A polygon without
                // holes writes no innerBoundaryIs element.
                listHoles = basicGeometry.Holes.ToList<IBasicLineString>();
                for (int i = 0; i < listHoles.Count; ++i)
                {
                    hole = listHoles[i];
                    holeCoords = hole.Coordinates;

                    AXmlTextWriter.WriteStartElement("innerBoundaryIs");
                    AXmlTextWriter.WriteStartElement("LinearRing");
                    AXmlTextWriter.WriteStartElement("coordinates");
                    KmlCommon.ConcatenateCoordsWithDelimeter(AXmlTextWriter, SrcProjectionInfo, holeCoords, ",", System.Environment.NewLine);
                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                }
                // Closes the Polygon only after all of its inner boundaries, because in KML they
                // are children of the same Polygon.
                AXmlTextWriter.WriteEndElement();
            }
            else
            {
                // For several parts, each part becomes its own Polygon, with its own altitude
                // mode, outer ring and holes, inside one MultiGeometry.
                AXmlTextWriter.WriteStartElement("MultiGeometry");

                for (int nCount = 0; nCount < geometry.NumGeometries; ++nCount)
                {
                    AXmlTextWriter.WriteStartElement("Polygon");

                    WriteAltitudeModeElement(AXmlTextWriter);

                    basicGeometry = (IBasicPolygon)geometry.GetBasicGeometryN(nCount);
                    IBasicLineString geom = basicGeometry.Shell;
                    coords = geom.Coordinates;
                    AXmlTextWriter.WriteStartElement("outerBoundaryIs");
                    AXmlTextWriter.WriteStartElement("LinearRing");
                    AXmlTextWriter.WriteStartElement("coordinates");
                    KmlCommon.ConcatenateCoordsWithDelimeter(AXmlTextWriter, SrcProjectionInfo, coords, ",", System.Environment.NewLine);
                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();
                    AXmlTextWriter.WriteEndElement();

                    listHoles = basicGeometry.Holes.ToList<IBasicLineString>();
                    for (int i = 0; i < listHoles.Count; ++i)
                    {
                        hole = listHoles[i];
                        holeCoords = hole.Coordinates;
                        
                        AXmlTextWriter.WriteStartElement("innerBoundaryIs");
                        AXmlTextWriter.WriteStartElement("LinearRing");
                        AXmlTextWriter.WriteStartElement("coordinates");
                        KmlCommon.ConcatenateCoordsWithDelimeter(AXmlTextWriter, SrcProjectionInfo, holeCoords, ",", System.Environment.NewLine);
                        AXmlTextWriter.WriteEndElement();
                        AXmlTextWriter.WriteEndElement();
                        AXmlTextWriter.WriteEndElement();
                    }
                    // Closes this part's Polygon. The end call after the loop closes the
                    // MultiGeometry.
                    AXmlTextWriter.WriteEndElement();
                }
                AXmlTextWriter.WriteEndElement();
            }
        }
        #endregion
       
    }
}
