/*
 * Turns a DotSpatial polygon, line or point symbolizer into an editable legend entry. The
 * constructor stores a clone of the symbolizer, and InitialSymbol copies its colors, outline
 * width, point shape and legend size into a GeometrySymbolDefinition and renders a WPF Path into
 * the bitmap held in SymbolImage. Callers then edit the public GeometrySymbolDefinition and set
 * IsChanged to true. ChangeSelectedSymbol then redraws SymbolImage from the definition, writes the
 * same values into the stored clone and raises PropertyChanged for SymbolImage. A symbolizer of
 * any other kind leaves ObjectSymbolizer, GeometrySymbolDefinition and SymbolImage null.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using DotSpatial.Symbology;
using ZALRATIA.Core.GeoCommon.Constants;
using Color = System.Windows.Media.Color;
using RotateTransform = System.Windows.Media.RotateTransform;
using Size = System.Drawing.Size;

namespace ZALRATIA.Core.LegendSchema.IUSchema
{
    /// <summary>
    /// Implements INotifyPropertyChanged so bound views can refresh after a redraw; the only
    /// property name raised in this class is "SymbolImage", from the IsChanged setter.
    /// </summary>
    public class SelectedSymbolItem : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Backing value for IsChanged; the setter stores it before deciding whether to redraw.
        /// </summary>
        private bool _ischanged;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Ctor

        /// <summary>
        /// use for drawing the symbol picture
        /// </summary>
        public SelectedSymbolItem(IFeatureSymbolizer featSym,int width,int height)
        {
            //for setting the same type of the Symbolizer,
            //use the ICloneable interface

            if (featSym is IPolygonSymbolizer)
            {
                var actSym = (IPolygonSymbolizer) featSym;
                // The type tests run in polygon, line, point order, so an object implementing more
                // than one of these interfaces is handled by the first match.
                this.ObjectSymbolizer = actSym.Clone();
                
            }
            else if (featSym is ILineSymbolizer)
            {
                var actSym = (ILineSymbolizer)featSym;
                this.ObjectSymbolizer = actSym.Clone();
            }
            else if (featSym is IPointSymbolizer)
            {
                var actSym = (IPointSymbolizer)featSym;
                this.ObjectSymbolizer = actSym.Clone();
            }


            // Reached with ObjectSymbolizer still null when featSym is none of the three kinds;
            // InitialSymbol then matches no branch and sets nothing.
            this.Width = width;
            this.Height = height;
            // Width and Height must be assigned first, because InitialSymbol builds the
            // GeometrySymbolDefinition from them.
            this.InitialSymbol();
        }

        #endregion

        #region Properties

        /// <summary>
        /// IFeatureSymbolizer, for each type of symbol we will use the clone of original symbol
        /// </summary>
        public Object ObjectSymbolizer { get; private set; }

        /// <summary>
        /// Replaced with a new BitmapFrame by InitialSymbol and again on each ChangeSelectedSymbol
        /// run; stays null when no branch matched.
        /// </summary>
        public ImageSource SymbolImage { get; set; }

        /// <summary>
        /// ChangeSelectedSymbol draws and writes back only what this object holds, so callers
        /// change its values before setting IsChanged.
        /// </summary>
        public GeometrySymbolDefinition GeometrySymbolDefinition { get; set; }

        public int Width
        {
            get;
            set;
        }

        public int Height
        {
            get;
            set;
        }

        /// <summary>
        /// Setting false only stores the flag. Setting true redraws and writes back every time,
        /// even when the flag was already true, and then raises PropertyChanged for SymbolImage
        /// rather than for IsChanged.
        /// </summary>
        public bool IsChanged {
            get
            {
                return _ischanged;
            }
            set
            {
                _ischanged = value;

                //use this property to trigger symbol changed

                if (_ischanged == false)
                {
                    return;
                }

                // The redraw runs before the notification so that listeners reading SymbolImage
                // get the new bitmap.
                this.ChangeSelectedSymbol();
                this.OnPropertyChanged("SymbolImage");
            }  
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fills GeometrySymbolDefinition from the cloned symbolizer and renders the first
        /// SymbolImage; the bitmap size comes from the symbolizer's legend size, not from Width and
        /// Height.
        /// </summary>
        private void InitialSymbol()
        {
            if (this.ObjectSymbolizer is IPolygonSymbolizer)
            {
                var pgSymbol = (IPolygonSymbolizer)this.ObjectSymbolizer;
                
                this.GeometrySymbolDefinition = new GeometrySymbolDefinition(this.Width, this.Height);
                var fcolor = pgSymbol.GetFillColor();
                
                this.GeometrySymbolDefinition.FillColor = fcolor;
                // A fill color with zero opacity counts as no fill: the definition keeps the color
                // but marks it unused.
                this.GeometrySymbolDefinition.UseFillColor = (fcolor.GetOpacity() != 0);
                var patterns = pgSymbol.Patterns;
                // Only the first pattern's UseOutline is read; with no patterns the outline is
                // treated as on.
                if (patterns.Count > 0)
                {
                    var pt = patterns[0];
                    this.GeometrySymbolDefinition.UseOutline = pt.UseOutline;
                }
                else
                {
                    this.GeometrySymbolDefinition.UseOutline = true;
                }


                var outlineSymbol =  pgSymbol.OutlineSymbolizer;
                // The outline color is the outline symbolizer's fill color, which is its line
                // color.
                var ocolor = outlineSymbol.GetFillColor();
                this.GeometrySymbolDefinition.OutlineColor = ocolor;

                // Transparency is applied to the local copies after the definition has stored the
                // original colors, so the definition keeps the real colors while the image hides
                // the unused parts.
                if (!this.GeometrySymbolDefinition.UseFillColor)
                {
                    fcolor = fcolor.ToTransparent(0);
                }
                if (!this.GeometrySymbolDefinition.UseOutline)
                {
                    ocolor = ocolor.ToTransparent(0);
                }
                
                var actSize = pgSymbol.GetLegendSymbolSize();

                var eWidth = outlineSymbol.GetWidth();
                this.GeometrySymbolDefinition.OutlineWidth = eWidth;
                
                int width = actSize.Width;
                int height = actSize.Height;

               

                // Rectangle at the origin filling the legend size; for example, a legend size of
                // 20 by 10 gives a 20 by 10 rectangle.
                var path = new Path
                {
                    Data = new RectangleGeometry(new Rect(new System.Windows.Size(width, height))),

                    Fill = new SolidColorBrush(Color.FromArgb(fcolor.A, fcolor.R, fcolor.G, fcolor.B)),
                    Stroke = new SolidColorBrush(Color.FromArgb(ocolor.A, ocolor.R, ocolor.G, ocolor.B)),
                    StrokeThickness = eWidth,
                };


                // we have to call Measure and Arrange because the visual has 
                // not been added to the visual tree
                var outputRect = path.Data.GetRenderBounds(null);
                // Bounds are taken with a null pen, so they cover the rectangle itself rather than
                // the stroke; for 20 by 10 they are (0,0,20,10). At 96 dpi one unit is one pixel,
                // so the bitmap is 20 by 10 pixels, and the int casts drop any fraction.
                path.Measure(outputRect.Size);
                path.Arrange(outputRect);

                // create a new rendertarget and draw the visual on it
                var renderTargetBitmap = new RenderTargetBitmap((int)outputRect.Width, (int)outputRect.Height, 96d, 96d, PixelFormats.Pbgra32);
                renderTargetBitmap.Render(path);

                // BitmapFrame wraps the rendered pixels as the ImageSource that views display.
                this.SymbolImage = BitmapFrame.Create(renderTargetBitmap);

            }
            else if (this.ObjectSymbolizer is ILineSymbolizer)
            {
                var lineSymbol = (ILineSymbolizer)this.ObjectSymbolizer;
                this.GeometrySymbolDefinition = new GeometrySymbolDefinition(this.Width, this.Height);

                // A line's only color is its fill color, stored here as the outline color; the
                // definition's fill fields stay as its constructor set them.
                var ocolor = lineSymbol.GetFillColor();
                this.GeometrySymbolDefinition.OutlineColor = ocolor;
                
                var actSize = lineSymbol.GetLegendSymbolSize();

                var eWidth = lineSymbol.GetWidth();
                this.GeometrySymbolDefinition.OutlineWidth = eWidth;

                // The outline counts as shown only when that color has nonzero opacity; unlike the
                // polygon branch, the local color is not made transparent before drawing.
                this.GeometrySymbolDefinition.UseOutline = (ocolor.GetOpacity() != 0);


                int width = actSize.Width;
                int height = actSize.Height;

                // Horizontal line across the middle; integer division puts it at y 2 when height
                // is 5.
                var path = new Path
                {
                    Data = new LineGeometry(new Point(0, height / 2), new Point(width, height / 2)),
                    Stroke = new SolidColorBrush(Color.FromArgb(ocolor.A, ocolor.R, ocolor.G, ocolor.B)),
                    StrokeThickness = eWidth,
                };


                // The full legend size is used instead of GetRenderBounds, because a horizontal
                // line's geometry bounds have zero height.
                var outputRect = new Rect(new System.Windows.Size(width,height));
                path.Measure(outputRect.Size);
                path.Arrange(outputRect);

                // create a new rendertarget and draw the visual on it
                var renderTargetBitmap = new RenderTargetBitmap((int)outputRect.Width, (int)outputRect.Height, 96d, 96d, PixelFormats.Pbgra32);
                renderTargetBitmap.Render(path);

                this.SymbolImage = BitmapFrame.Create(renderTargetBitmap);
            }

            else if (this.ObjectSymbolizer is IPointSymbolizer)
            {
                var pointSymbol = (IPointSymbolizer) this.ObjectSymbolizer;
                this.GeometrySymbolDefinition = new GeometrySymbolDefinition(this.Width, this.Height);

                // Only the first symbol is read; it must exist and be an ISimpleSymbol, or the
                // indexer or the cast throws.
                var simpleSymbol = (ISimpleSymbol) pointSymbol.Symbols[0];


                //set initial type for SelectedSymbolItem

                var fcolor = simpleSymbol.GetColor();
                this.GeometrySymbolDefinition.FillColor = fcolor;

                this.GeometrySymbolDefinition.UseFillColor = (fcolor.GetOpacity() != 0);

                var ocolor = simpleSymbol.OutlineColor;
                this.GeometrySymbolDefinition.OutlineColor = ocolor;

                // Unlike the polygon branch, UseOutline comes straight from the symbol and does
                // not depend on the outline color's opacity.
                this.GeometrySymbolDefinition.UseOutline = simpleSymbol.UseOutline;


                var eWidth = simpleSymbol.OutlineWidth;
                this.GeometrySymbolDefinition.OutlineWidth = eWidth;

                if (!this.GeometrySymbolDefinition.UseFillColor)
                {
                    fcolor = fcolor.ToTransparent(0);
                }
                if (!this.GeometrySymbolDefinition.UseOutline)
                {
                    ocolor = ocolor.ToTransparent(0);
                }

                
                // Triangle becomes LeftTriangle, Undefined becomes Cross, Star becomes Pentagram,
                // and any unlisted shape falls to Square.
                switch (simpleSymbol.PointShape)
                {
                    case PointShape.Rectangle:
                        this.GeometrySymbolDefinition.SimplePointSymbolType =SimplePointSymbolType.Square;
                        break;
                    case PointShape.Triangle:
                        this.GeometrySymbolDefinition.SimplePointSymbolType =SimplePointSymbolType.LeftTriangle;
                        break;
                    case PointShape.Undefined:
                        this.GeometrySymbolDefinition.SimplePointSymbolType =SimplePointSymbolType.Cross;
                        break;
                    case PointShape.Star:
                        this.GeometrySymbolDefinition.SimplePointSymbolType =SimplePointSymbolType.Pentagram;
                        break;
                    case PointShape.Ellipse:
                        this.GeometrySymbolDefinition.SimplePointSymbolType = SimplePointSymbolType.Circle;
                        break;
                    default:
                        this.GeometrySymbolDefinition.SimplePointSymbolType = SimplePointSymbolType.Square;
                        break;
                }

                var actSize = pointSymbol.GetLegendSymbolSize();
                // Only the width is kept as PointSize; ChangeSelectedSymbol later draws a
                // PointSize by PointSize area, so a legend size of 12 by 8 is redrawn as 12 by 12.
                this.GeometrySymbolDefinition.PointSize = actSize.Width;
                
                int width = actSize.Width;
                int height = actSize.Height;

                var path = new Path();

                switch (GeometrySymbolDefinition.SimplePointSymbolType)
                {
                    case SimplePointSymbolType.Square:
                        path.Data = new RectangleGeometry(new Rect(new System.Windows.Size(width, height)));
                        break;
                    case SimplePointSymbolType.LeftTriangle:
                        var lTgeometry = new StreamGeometry {FillRule = FillRule.EvenOdd};

                        using (var ctx = lTgeometry.Open())
                        {
                            // Apex at the middle of the right edge, base along the left edge; for
                            // 10 by 10 the points are (10,5), (0,0) and (0,10).
                            ctx.BeginFigure(new Point(width, height / 2), true, true);
                            ctx.LineTo(new Point(0, 0), true, false);
                            ctx.LineTo(new Point(0, height), true, false);
                        }

                        // Freezing makes the finished geometry read-only before the Path takes it.
                        lTgeometry.Freeze();
                        path.Data = lTgeometry;
                        break;
                    case SimplePointSymbolType.Cross:
                        var crosstgeometry = new StreamGeometry { FillRule = FillRule.EvenOdd };

                        using (var ctx = crosstgeometry.Open())
                        {
                            // Closed four-point figure through the top, left, bottom and right
                            // midpoints; 10 by 10 gives (5,0), (0,5), (5,10) and (10,5).
                            ctx.BeginFigure(new Point(width/2, 0), true, true);
                            ctx.LineTo(new Point(0, height/2), true, false);
                            ctx.LineTo(new Point(width/2, height), true, false);
                            ctx.LineTo(new Point(width, height/2), true, false);
                        }

                        crosstgeometry.Freeze();
                        path.Data = crosstgeometry;
                        break;
                    case SimplePointSymbolType.Pentagram:
                        var pgeometry = new StreamGeometry { FillRule = FillRule.Nonzero };

                        var points = new Point[5];
                        // Integer division: a width of 15 gives a center X of 7.
                        var center = new Point(width / 2, height / 2);



                        // Vertex k sits at angle 72k degrees, clockwise from straight up on
                        // screen. Index i takes k = 2i mod 5, giving k 0, 2, 4, 1, 3, so each edge
                        // skips a vertex and the edges cross into a star. For 20 by 20, k 0 is
                        // (10,0) and k 2 is about (15.88,18.09).
                        for (var i = 0; i < 5; i++)
                        {
                            points[i].X = center.X + (Math.Sin(Math.PI * 2 / 5 * ((i * 2) % 5))) * width / 2d;
                            points[i].Y = center.Y - (Math.Cos(Math.PI * 2 / 5 * ((i * 2) % 5))) * height / 2d;
                        }


                        using (var ctx = pgeometry.Open())
                        {
                            ctx.BeginFigure(points[0], true, true);


                            ctx.LineTo(points[1], true, false);
                            ctx.LineTo(points[2], true, false);
                            ctx.LineTo(points[3], true, false);
                            ctx.LineTo(points[4], true, false);
                        }

                        // The -90 degree rotation about the center turns the first point from the
                        // top to the left; it must be set before Freeze, after which the geometry
                        // cannot be changed.
                        pgeometry.Transform = new RotateTransform(-90, center.X,center.Y);
                        pgeometry.Freeze();

                        // Union of the path with itself turns the self-crossing figure into one
                        // outline, so the stroke runs around the star's outer edge instead of
                        // along the crossing lines.
                        path.Data = Geometry.Combine(pgeometry, pgeometry, GeometryCombineMode.Union, null);
                        break;
                    case SimplePointSymbolType.Circle:
                        path.Data = new EllipseGeometry(new Rect(new System.Windows.Size(width, height)));
                        break;
                }


                // Data stays null only when SimplePointSymbolType matches none of the five cases.
                if (path.Data != null)
                {
                    path.Fill = new SolidColorBrush(Color.FromArgb(fcolor.A, fcolor.R, fcolor.G, fcolor.B));
                    path.Stroke = new SolidColorBrush(Color.FromArgb(ocolor.A, ocolor.R, ocolor.G, ocolor.B));

                    path.StrokeThickness = eWidth;

                    // we have to call Measure and Arrange because the visual has 
                    // not been added to the visual tree
                    var outputRect = path.Data.GetRenderBounds(null);
                    path.Measure(outputRect.Size);
                    path.Arrange(outputRect);

                    // create a new rendertarget and draw the visual on it
                    var renderTargetBitmap = new RenderTargetBitmap((int) outputRect.Width, (int) outputRect.Height, 96d, 96d, PixelFormats.Pbgra32);
                    renderTargetBitmap.Render(path);
                    this.SymbolImage = BitmapFrame.Create(renderTargetBitmap);
                }
                else
                {
                    // Fallback is an empty 16 by 16 bitmap, so nothing visible is drawn.
                    var renderTargetBitmap = new RenderTargetBitmap(16, 16, 96d, 96d, PixelFormats.Pbgra32);
                    this.SymbolImage = BitmapFrame.Create(renderTargetBitmap);

                }
                
            }

        }


        /// <summary>
        /// handle the selected symbol changed from original value
        /// </summary>
        private void ChangeSelectedSymbol()
        {
            #region Polygon Type

            // Each branch reads only GeometrySymbolDefinition, redraws SymbolImage, then writes
            // the values into the clone; the colors written are the local copies already made
            // transparent when their Use flag is off.
            if (this.ObjectSymbolizer is IPolygonSymbolizer)
            {
                var fcolor = this.GeometrySymbolDefinition.FillColor;
                var ocolor = this.GeometrySymbolDefinition.OutlineColor;

                var eWidth = this.GeometrySymbolDefinition.OutlineWidth;

                // Size comes from the definition's Size, not the legend size InitialSymbol used,
                // so the redrawn image can differ in size from the first one.
                int width = this.GeometrySymbolDefinition.Size.Width;
                int height = this.GeometrySymbolDefinition.Size.Height;

                if (!this.GeometrySymbolDefinition.UseFillColor)
                {
                    fcolor = fcolor.ToTransparent(0);
                }
                if (!this.GeometrySymbolDefinition.UseOutline)
                {
                    ocolor = ocolor.ToTransparent(0);
                }

                // create visual
                var path = new Path
                {
                    Data = new RectangleGeometry(new Rect(new System.Windows.Size(width, height))),

                    Fill = new SolidColorBrush(Color.FromArgb(fcolor.A, fcolor.R, fcolor.G, fcolor.B)),
                    Stroke = new SolidColorBrush(Color.FromArgb(ocolor.A, ocolor.R, ocolor.G, ocolor.B)),
                    StrokeThickness = eWidth,
                };

                // we have to call Measure and Arrange because the visual has 
                // not been added to the visual tree
                var outputRect = path.Data.GetRenderBounds(null);
                path.Measure(outputRect.Size);
                path.Arrange(outputRect);

                // create a new rendertarget and draw the visual on it
                var renderTargetBitmap = new RenderTargetBitmap((int)outputRect.Width, (int)outputRect.Height, 96d, 96d, PixelFormats.Pbgra32);
                renderTargetBitmap.Render(path);

                this.SymbolImage = BitmapFrame.Create(renderTargetBitmap);

                var pgSymbol = (IPolygonSymbolizer)this.ObjectSymbolizer;
                // A fill marked unused is stored as a fully transparent color, not left as the
                // original.
                pgSymbol.SetFillColor(fcolor);

                pgSymbol.OutlineSymbolizer.SetFillColor(ocolor);
                pgSymbol.OutlineSymbolizer.SetWidth(eWidth);
                // The outline flag is written back only when a first pattern exists.
                if (pgSymbol.Patterns.Count > 0)
                {
                    pgSymbol.Patterns[0].UseOutline = this.GeometrySymbolDefinition.UseOutline;

                }

            }
            #endregion
            #region Line Type

            else if (this.ObjectSymbolizer is ILineSymbolizer)
            {
                var ocolor = this.GeometrySymbolDefinition.OutlineColor;

                var eWidth = this.GeometrySymbolDefinition.OutlineWidth;

                // As in the polygon branch, the size comes from the definition's Size.
                int width = this.GeometrySymbolDefinition.Size.Width;
                int height = this.GeometrySymbolDefinition.Size.Height;

                if (!this.GeometrySymbolDefinition.UseOutline)
                {
                    ocolor = ocolor.ToTransparent(0);
                }

                var path = new Path
                {
                    Data = new LineGeometry(new Point(0, height / 2), new Point(width, height / 2)),
                    Stroke = new SolidColorBrush(Color.FromArgb(ocolor.A, ocolor.R, ocolor.G, ocolor.B)),
                    StrokeThickness = eWidth,
                };

                // Explicit bounds again, because the line geometry's own bounds have zero height.
                var outputRect = new Rect(new System.Windows.Size(width, height));
                path.Measure(outputRect.Size);
                path.Arrange(outputRect);

                // create a new rendertarget and draw the visual on it
                var renderTargetBitmap = new RenderTargetBitmap((int)outputRect.Width, (int)outputRect.Height, 96d, 96d, PixelFormats.Pbgra32);
                renderTargetBitmap.Render(path);

                this.SymbolImage = BitmapFrame.Create(renderTargetBitmap);
                var lineSymbol = (ILineSymbolizer)this.ObjectSymbolizer;
                // The line's color and width are written back through the fill color and width
                // setters, matching where InitialSymbol read them.
                lineSymbol.SetFillColor(ocolor);
                lineSymbol.SetWidth(eWidth);
            }

            #endregion
            #region Point Type

            else if (ObjectSymbolizer is IPointSymbolizer)
            {
                var fcolor = this.GeometrySymbolDefinition.FillColor;
                var ocolor = this.GeometrySymbolDefinition.OutlineColor;

                var eWidth = this.GeometrySymbolDefinition.OutlineWidth;

                // Both sides use PointSize, so a point is always redrawn in a square area.
                int width = this.GeometrySymbolDefinition.PointSize;
                int height = this.GeometrySymbolDefinition.PointSize;

                if (!this.GeometrySymbolDefinition.UseFillColor)
                {
                    fcolor = fcolor.ToTransparent(0);
                }
                if (!this.GeometrySymbolDefinition.UseOutline)
                {
                    ocolor = ocolor.ToTransparent(0);
                }


                var path = new Path();
                // Builds the same shapes as InitialSymbol's point branch, now at PointSize.
                switch (GeometrySymbolDefinition.SimplePointSymbolType)
                {
                    case SimplePointSymbolType.Square:
                        path.Data = new RectangleGeometry(new Rect(new System.Windows.Size(width, height)));
                        break;
                    case SimplePointSymbolType.LeftTriangle:
                        var lTgeometry = new StreamGeometry { FillRule = FillRule.EvenOdd };

                        using (var ctx = lTgeometry.Open())
                        {
                            ctx.BeginFigure(new Point(width, height / 2), true, true);
                            ctx.LineTo(new Point(0, 0), true, false);
                            ctx.LineTo(new Point(0, height), true, false);
                        }

                        lTgeometry.Freeze();
                        path.Data = lTgeometry;
                        break;
                    case SimplePointSymbolType.Cross:
                        var crosstgeometry = new StreamGeometry { FillRule = FillRule.EvenOdd };

                        using (var ctx = crosstgeometry.Open())
                        {
                            ctx.BeginFigure(new Point(width / 2, 0), true, true);
                            ctx.LineTo(new Point(0, height / 2), true, false);
                            ctx.LineTo(new Point(width / 2, height), true, false);
                            ctx.LineTo(new Point(width, height / 2), true, false);
                        }

                        crosstgeometry.Freeze();
                        path.Data = crosstgeometry;
                        break;
                    case SimplePointSymbolType.Pentagram:
                        var pgeometry = new StreamGeometry { FillRule = FillRule.Nonzero };

                        var points = new Point[5];
                        var center = new Point(width / 2, height / 2);



                        for (var i = 0; i < 5; i++)
                        {
                            points[i].X = center.X + (Math.Sin(Math.PI * 2 / 5 * ((i * 2) % 5))) * width / 2d;
                            points[i].Y = center.Y - (Math.Cos(Math.PI * 2 / 5 * ((i * 2) % 5))) * height / 2d;
                        }


                        using (var ctx = pgeometry.Open())
                        {
                            ctx.BeginFigure(points[0], true, true);


                            ctx.LineTo(points[1], true, false);
                            ctx.LineTo(points[2], true, false);
                            ctx.LineTo(points[3], true, false);
                            ctx.LineTo(points[4], true, false);
                        }

                        pgeometry.Transform = new RotateTransform(-90, center.X, center.Y);
                        pgeometry.Freeze();

                        path.Data = Geometry.Combine(pgeometry, pgeometry, GeometryCombineMode.Union, null);
                        break;
                    case SimplePointSymbolType.Circle:
                        path.Data = new EllipseGeometry(new Rect(new System.Windows.Size(width, height)));
                        break;
                }

                // Data stays null only when SimplePointSymbolType matches none of the five cases;
                // that case again yields an empty 16 by 16 image.
                if (path.Data != null)
                {
                    path.Fill = new SolidColorBrush(Color.FromArgb(fcolor.A, fcolor.R, fcolor.G, fcolor.B));
                    path.Stroke = new SolidColorBrush(Color.FromArgb(ocolor.A, ocolor.R, ocolor.G, ocolor.B));

                    path.StrokeThickness = eWidth;

                    // we have to call Measure and Arrange because the visual has 
                    // not been added to the visual tree
                    var outputRect = path.Data.GetRenderBounds(null);
                    path.Measure(outputRect.Size);
                    path.Arrange(outputRect);

                    // create a new rendertarget and draw the visual on it
                    var renderTargetBitmap = new RenderTargetBitmap((int)outputRect.Width, (int)outputRect.Height, 96d, 96d, PixelFormats.Pbgra32);
                    renderTargetBitmap.Render(path);

                    SymbolImage = BitmapFrame.Create(renderTargetBitmap);
                }
                else
                {
                    var renderTargetBitmap = new RenderTargetBitmap(16, 16, 96d, 96d, PixelFormats.Pbgra32);
                    SymbolImage = BitmapFrame.Create(renderTargetBitmap);
                }

                // Requires the clone to be the concrete PointSymbolizer class; any other
                // IPointSymbolizer implementation throws InvalidCastException here.
                var pointSymbol = (PointSymbolizer) ObjectSymbolizer;

                var simpleSymbol = (ISimpleSymbol) pointSymbol.Symbols[0];

                // Size becomes PointSize by PointSize; for example, PointSize 12 gives 12 by 12.
                simpleSymbol.Size = new Size2D(width, height);
                simpleSymbol.SetColor(fcolor);
                simpleSymbol.UseOutline = GeometrySymbolDefinition.UseOutline;
                simpleSymbol.OutlineColor = ocolor;
                simpleSymbol.OutlineWidth = eWidth;
                // Reverse of InitialSymbol's mapping, with Diamond for any type outside the five
                // cases. A Diamond read at the start therefore comes back as Rectangle, because
                // InitialSymbol turned it into Square.
                switch (GeometrySymbolDefinition.SimplePointSymbolType)
                {
                    case SimplePointSymbolType.Square:
                        simpleSymbol.PointShape = PointShape.Rectangle;
                        break;
                    case SimplePointSymbolType.LeftTriangle:
                        simpleSymbol.PointShape = PointShape.Triangle;
                        break;
                    case SimplePointSymbolType.Cross:
                        simpleSymbol.PointShape = PointShape.Undefined;
                        break;
                    case SimplePointSymbolType.Pentagram:
                        simpleSymbol.PointShape = PointShape.Star;
                        break;
                    case SimplePointSymbolType.Circle:
                        simpleSymbol.PointShape = PointShape.Ellipse;
                        break;
                    default:
                        simpleSymbol.PointShape = PointShape.Diamond;
                        break;
                }


            }

            #endregion

        }

        #endregion

        #region INotifyPropertyChanged

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps it from becoming null between the check and
            // the call if the last handler unsubscribes in between.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        #endregion
    }
}
