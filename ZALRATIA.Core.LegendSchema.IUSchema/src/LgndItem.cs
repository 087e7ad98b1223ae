/*
 * Turns a DotSpatial polygon, line or point category into a legend entry. The constructor keeps a
 * clone of the category. InitialLegend reads the clone's symbolizer into a
 * GeometrySymbolDefinition and renders a small WPF shape into a frozen bitmap for LegendImage.
 * Edits are made on that definition: setting IsChanged to true runs ChangeLegend, which redraws
 * the image from the definition, writes colours, widths, size and point shape back into the cloned
 * category's symbolizer, and raises PropertyChanged for LegendImage. All drawing goes through the
 * GetBitmapFrameFromPath overloads, which fall back to a blank 16 by 16 bitmap when rendering
 * fails, and errors in either legend method are logged and swallowed.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Drawing;
using ZALRATIA.Core.GeoCommon.Constants;
using System.Windows.Media;
using DotSpatial.Data;
using DotSpatial.Symbology;
using log4net;
using System.Collections.Generic;
using Color = System.Drawing.Color;
using Size = System.Drawing.Size;

namespace ZALRATIA.Core.LegendSchema.IUSchema
{
    /// <summary>
    /// Bindable legend entry whose ObjectCategory, GeometrySymbolDefinition and LegendImage must
    /// stay in step; only the IsChanged setter raises a change notification, so other property
    /// assignments are not seen by bound views.
    /// </summary>
    public class LgndItem : INotifyPropertyChanged
    {
        /// <summary>
        /// One logger shared by all instances, named through reflection after the declaring type of
        /// the running initializer, which is this class.
        /// </summary>
        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot turn it into a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) // have listeners
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// ocat is cloned only when it is a polygon, line or point category, tested in that order.
        /// Any other object leaves ObjectCategory null, so InitialLegend draws nothing and
        /// LegendImage and GeometrySymbolDefinition stay null.
        /// </summary>
        public LgndItem(int id, object ocat, int width, int height)
        {
            if (ocat is IPolygonCategory)
            {
                IPolygonCategory polygonCategory = (IPolygonCategory)ocat;
                // The result of Clone is stored rather than ocat, so every later write in
                // ChangeLegend goes to this returned object.
                ObjectCategory = polygonCategory.Clone();
            }
            else if (ocat is ILineCategory)
            {
                ILineCategory lineCategory = (ILineCategory)ocat;
                ObjectCategory = lineCategory.Clone();
            }
            else if (ocat is IPointCategory)
            {
                IPointCategory pointCategory = (IPointCategory)ocat;
                ObjectCategory = pointCategory.Clone();
            }

            // Assigned before InitialLegend runs because it passes Width and Height into each new
            // GeometrySymbolDefinition.
            this.Id = id;
            this.Width = width;
            this.Height = height;

            this.InitialLegend();
        }

        /// <summary>
        /// Held as object; every method re-tests its type with the same polygon, line, point order
        /// as the constructor.
        /// </summary>
        public object ObjectCategory { get; private set; }
        public int Id { get; set; }
        public string LegendText { get; set; }
        private ImageSource _legendimage;
        /// <summary>
        /// Every assigned image is frozen, which makes it read-only and usable from threads other
        /// than the one that created it. The value must not be null because Freeze is called on it.
        /// Assigning this property raises no PropertyChanged by itself.
        /// </summary>
        public ImageSource LegendImage
        {
            get
            {
                return _legendimage;
            }
            set
            {
                _legendimage = value;
                _legendimage.Freeze();

            }

        }

        public int FeatueCount { get; set; }

        /// <summary>
        /// Editable description of the symbol: filled from the category by InitialLegend and read
        /// back by ChangeLegend. Each supported branch of InitialLegend creates a new one before
        /// reading anything else.
        /// </summary>
        public GeometrySymbolDefinition GeometrySymbolDefinition { get; set; }

        /// <summary>
        /// Passed to the GeometrySymbolDefinition constructor; the preview bitmaps here are sized
        /// from the symbolizer's legend size, the definition's Size or PointSize, not directly from
        /// these values.
        /// </summary>
        public int Width { get; set; }
        public int Height { get; set; }

        private bool _ischanged;
        /// <summary>
        /// Works as a command more than a flag: every assignment of true reapplies the definition
        /// and notifies, even if it was already true, while false is only stored.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return _ischanged;
            }
            set
            {
                _ischanged = value;
                if (_ischanged)
                {
                    this.ChangeLegend();

                    // Raised after ChangeLegend even when ChangeLegend logged an error, because
                    // that method swallows its exceptions, so bound views re-read LegendImage
                    // either way.
                    this.OnPropertyChanged("LegendImage");
                }
            }
        }

        /// <summary>
        /// Renders a shape at the size of its own geometry. The bounds come from GetRenderBounds
        /// with a null pen, so the stroke thickness is not added to the bitmap size. A 16 by 16
        /// RectangleGeometry gives a 16 by 16 pixel bitmap, because at 96 DPI one
        /// device-independent unit is one pixel.
        /// </summary>
        private BitmapFrame GetBitmapFrameFromPath(System.Windows.Shapes.Path path)
        {
            try
            {
                System.Windows.Rect bounds = path.Data.GetRenderBounds(null);
                // Measure and Arrange lay the detached shape out at those bounds before it is
                // rendered.
                path.Measure(bounds.Size);
                path.Arrange(bounds);

                // Bounds are truncated to whole pixels, so 16.7 becomes 16. A zero width or height
                // makes this constructor throw, which leads into the fallback below.
                System.Windows.Media.Imaging.RenderTargetBitmap rtb = new RenderTargetBitmap((int)bounds.Width, (int)bounds.Height, 96, 96, PixelFormats.Pbgra32);
                rtb.Render(path);

                return BitmapFrame.Create(rtb);
            }
            catch (Exception exception)
            {
                // The failing method's name is logged as the message. A blank 16 by 16 bitmap is
                // returned instead, fully transparent because a new RenderTargetBitmap starts with
                // all pixels zero.
                log.Error(exception.TargetSite.Name, exception);
                try
                {
                    RenderTargetBitmap rtb = new RenderTargetBitmap(16, 16, 96, 96, PixelFormats.Pbgra32);
                    return BitmapFrame.Create(rtb);
                }
                catch (Exception fallbackException)
                {
                    log.Error(fallbackException.TargetSite.Name, fallbackException);                    
                }
            }
            // Reached only when both the render and the 16 by 16 fallback failed.
            return null;
        }

        /// <summary>
        /// Renders into a fixed width by height box instead of the geometry bounds. The line
        /// branches use this overload because a horizontal LineGeometry has bounds of zero height,
        /// which the bounds-based overload would turn into a zero-height bitmap. A 16 by 16 legend
        /// size here gives a 16 by 16 image with the line across its middle.
        /// </summary>
        private BitmapFrame GetBitmapFrameFromPath(System.Windows.Shapes.Path path, int width, int height)
        {
            try
            {
                // Forces a full collection, waits for pending finalizers, then collects again so
                // objects released by those finalizers are reclaimed before the new bitmap is
                // allocated. This blocks the calling thread on every call.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();

                // The box starts at the origin, so parts of the geometry outside 0..width and
                // 0..height are cut off.
                System.Windows.Rect bounds = new System.Windows.Rect(new System.Windows.Size(width, height));
                path.Measure(bounds.Size);
                path.Arrange(bounds);

                System.Windows.Media.Imaging.RenderTargetBitmap rtb = new RenderTargetBitmap((int)bounds.Width, (int)bounds.Height, 96, 96, PixelFormats.Pbgra32);
                rtb.Render(path);

                return BitmapFrame.Create(rtb);

            }
            catch (Exception exception)
            {
                // Same logging and blank 16 by 16 fallback as the bounds-based overload.
                log.Error(exception.TargetSite.Name, exception);
                try
                {
                    RenderTargetBitmap rtb = new RenderTargetBitmap(16, 16, 96, 96, PixelFormats.Pbgra32);

                    return BitmapFrame.Create(rtb);
                }
                catch (Exception fallbackException)
                {
                    log.Error(fallbackException.TargetSite.Name, fallbackException);
                }
            }
            return null;
        }

        //设置图例
        private void InitialLegend()
        {
            // A failure anywhere is logged and the rest of that branch is skipped, so fields
            // assigned earlier in the branch, such as GeometrySymbolDefinition and LegendText,
            // keep the values already set.
            try
            {
                if (ObjectCategory is IPolygonCategory)
                {
                    IPolygonCategory polygonCategory = (IPolygonCategory)ObjectCategory;
                    GeometrySymbolDefinition = new GeometrySymbolDefinition(this.Width, this.Height);

                    // LegendText is only read from the category; ChangeLegend never writes it
                    // back.
                    LegendText = polygonCategory.LegendText;

                    IPolygonSymbolizer polygonSymbolizer = polygonCategory.Symbolizer;

                    //填充颜色
                    Color fillColor = polygonSymbolizer.GetFillColor();
                    GeometrySymbolDefinition.FillColor = fillColor;

                    // GetOpacity scales alpha to 0..1, so only a fully transparent fill, alpha 0,
                    // turns UseFillColor off; an alpha of 1 still counts as filled.
                    GeometrySymbolDefinition.UseFillColor = fillColor.GetOpacity() != 0;

                    // Only the first pattern's UseOutline is read. With no patterns the outline is
                    // taken as on, and ChangeLegend then keeps the on/off state in the outline
                    // colour's alpha instead.
                    IList<IPattern> patterns = polygonSymbolizer.Patterns;
                    if (patterns.Count > 0)
                    {
                        IPattern pattern = patterns[0];
                        GeometrySymbolDefinition.UseOutline = pattern.UseOutline;
                    }
                    else
                    {
                        GeometrySymbolDefinition.UseOutline = true;
                    }

                    ILineSymbolizer lineSymbolizer = polygonSymbolizer.OutlineSymbolizer;

                    //轮廓线颜色
                    Color outlineColor = lineSymbolizer.GetFillColor();
                    GeometrySymbolDefinition.OutlineColor = outlineColor;

                    // Only the local drawing colours are made transparent. The definition keeps
                    // the original colours, so turning fill or outline back on later restores
                    // them.
                    if (!GeometrySymbolDefinition.UseFillColor)
                    {
                        //透明
                        fillColor = fillColor.ToTransparent(0);
                    }
                    if (!GeometrySymbolDefinition.UseOutline)
                    {
                        //透明
                        outlineColor = outlineColor.ToTransparent(0);
                    }

                    // This first preview uses the symbolizer's legend size, while ChangeLegend
                    // redraws at GeometrySymbolDefinition.Size, so the two images can differ in
                    // size.
                    Size size = polygonSymbolizer.GetLegendSymbolSize();

                    //轮廓线宽度
                    double width = lineSymbolizer.GetWidth();
                    GeometrySymbolDefinition.OutlineWidth = width;

                    int nx = size.Width;
                    int ny = size.Height;
                    // Each System.Drawing colour is copied channel by channel into a WPF colour
                    // through FromArgb. The rectangle spans from 0,0 to nx,ny.
                    System.Windows.Shapes.Path path = new System.Windows.Shapes.Path
                    {
                        Data = new System.Windows.Media.RectangleGeometry(new System.Windows.Rect(new System.Windows.Size(nx, ny))),
                        Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(fillColor.A, fillColor.R, fillColor.G, fillColor.B)),
                        Stroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb(outlineColor.A, outlineColor.R, outlineColor.G, outlineColor.B)),
                        StrokeThickness = width
                    };

                    LegendImage = this.GetBitmapFrameFromPath(path);
                }
                else if (ObjectCategory is ILineCategory)
                {
                    ILineCategory lineCategory = (ILineCategory)ObjectCategory;
                    GeometrySymbolDefinition = new GeometrySymbolDefinition(this.Width, this.Height);

                    LegendText = lineCategory.LegendText;

                    ILineSymbolizer lineSymbolizer = lineCategory.Symbolizer;

                    //轮廓线颜色
                    Color outlineColor = lineSymbolizer.GetFillColor();
                    GeometrySymbolDefinition.OutlineColor = outlineColor;

                    // A line's colour is the line symbolizer's fill colour and is kept as
                    // OutlineColor. Lines have no fill, so FillColor and UseFillColor are left as
                    // the definition's constructor set them.
                    Size size = lineSymbolizer.GetLegendSymbolSize();

                    //轮廓线宽度
                    double width = lineSymbolizer.GetWidth();
                    GeometrySymbolDefinition.OutlineWidth = width;

                    // Line visibility is carried only by the colour's alpha: alpha 0 means no
                    // outline. No transparency step follows, because such a colour is already
                    // transparent.
                    GeometrySymbolDefinition.UseOutline = outlineColor.GetOpacity() != 0;

                    int nx = size.Width;
                    int ny = size.Height;
                    // The line runs across the vertical middle of the box. ny / 2 is integer
                    // division, so ny 15 puts the line at y 7.
                    System.Windows.Shapes.Path path = new System.Windows.Shapes.Path
                    {
                        Data = new System.Windows.Media.LineGeometry(new System.Windows.Point(0, ny / 2), new System.Windows.Point(nx, ny / 2)),
                        Stroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb(outlineColor.A, outlineColor.R, outlineColor.G, outlineColor.B)),
                        StrokeThickness = width
                    };

                    LegendImage = this.GetBitmapFrameFromPath(path, nx, ny);
                }
                else if (ObjectCategory is IPointCategory)
                {
                    IPointCategory pointCategory = (IPointCategory)ObjectCategory;
                    GeometrySymbolDefinition = new GeometrySymbolDefinition(this.Width, this.Height);

                    LegendText = pointCategory.LegendText;

                    // The casts assume a PointSymbolizer whose first symbol is an ISimpleSymbol.
                    // An empty symbol list or another kind of symbol throws here; the outer catch
                    // logs it, and the item keeps the new definition but gets no image.
                    PointSymbolizer pointSymbolizer = (PointSymbolizer)pointCategory.Symbolizer;

                    ISimpleSymbol symbol = (ISimpleSymbol)pointSymbolizer.Symbols[0];

                    Color pointColor = symbol.GetColor();
                    GeometrySymbolDefinition.FillColor = pointColor;

                    GeometrySymbolDefinition.UseFillColor = pointColor.GetOpacity() != 0;

                    //轮廓线颜色
                    Color outlineColor = symbol.OutlineColor;
                    GeometrySymbolDefinition.OutlineColor = outlineColor;

                    // Unlike fill, the outline's on/off state comes from the symbol's own
                    // UseOutline flag, not from the outline colour's alpha.
                    GeometrySymbolDefinition.UseOutline = symbol.UseOutline;

                    //轮廓线宽度
                    double width = symbol.OutlineWidth;
                    GeometrySymbolDefinition.OutlineWidth = width;                    

                    if (!GeometrySymbolDefinition.UseFillColor)
                    {
                        //透明
                        pointColor = pointColor.ToTransparent(0);
                    }
                    if (!GeometrySymbolDefinition.UseOutline)
                    {
                        //透明
                        outlineColor = outlineColor.ToTransparent(0);
                    }

                    // Maps DotSpatial shapes to the definition's types. Any shape not listed here,
                    // such as Diamond, falls to Rectangle, so saving back through ChangeLegend
                    // stores it as a rectangle.
                    switch (symbol.PointShape)
                    {
                        case PointShape.Rectangle:
                            GeometrySymbolDefinition.SimplePointSymbolType = SimplePointSymbolType.Rectangle;
                            break;
                        case PointShape.Triangle:
                            GeometrySymbolDefinition.SimplePointSymbolType = SimplePointSymbolType.Arrow;
                            break;
                        case PointShape.Undefined:
                            GeometrySymbolDefinition.SimplePointSymbolType = SimplePointSymbolType.Cross_North;
                            break;
                        case PointShape.Star:
                            GeometrySymbolDefinition.SimplePointSymbolType = SimplePointSymbolType.Star_4;
                            break;
                        case PointShape.Ellipse:
                            GeometrySymbolDefinition.SimplePointSymbolType = SimplePointSymbolType.Circle;
                            break;
                        default:
                            GeometrySymbolDefinition.SimplePointSymbolType = SimplePointSymbolType.Rectangle;
                            break;
                    }

                    Size size = pointSymbolizer.GetLegendSymbolSize();
                    // Only the width is kept as the point size. ChangeLegend draws and stores the
                    // symbol as PointSize by PointSize, so a 20 by 12 legend size becomes 20 by 20
                    // after a change.
                    GeometrySymbolDefinition.PointSize = size.Width;

                    int nx = size.Width;
                    int ny = size.Height;
                    System.Windows.Shapes.Path path = new System.Windows.Shapes.Path();

                    // Builds each shape inside an nx by ny box: Rectangle and Circle fill the box,
                    // Arrow and Cross_North are closed filled figures, and Star_4 is a
                    // five-pointed star.
                    switch (GeometrySymbolDefinition.SimplePointSymbolType)
                    {
                        case SimplePointSymbolType.Rectangle:
                            path.Data = new System.Windows.Media.RectangleGeometry(new System.Windows.Rect(new System.Windows.Size(nx, ny)));
                            break;
                        case SimplePointSymbolType.Arrow:
                            System.Windows.Media.StreamGeometry sgnarrow = new System.Windows.Media.StreamGeometry();
                            sgnarrow.FillRule = System.Windows.Media.FillRule.EvenOdd;

                            using (System.Windows.Media.StreamGeometryContext ctx = sgnarrow.Open())
                            {
                                // Triangle pointing right, with its tip at the middle of the right
                                // edge and its base along the left edge; for 16 by 16 the corners
                                // are (16,8), (0,0) and (0,16).
                                ctx.BeginFigure(new System.Windows.Point(nx, ny / 2), true, true);
                                ctx.LineTo(new System.Windows.Point(0, 0), true, false);
                                ctx.LineTo(new System.Windows.Point(0, ny), true, false);
                            }
                            sgnarrow.Freeze();

                            path.Data = sgnarrow;
                            break;
                        case SimplePointSymbolType.Cross_North:
                            System.Windows.Media.StreamGeometry sgncross = new System.Windows.Media.StreamGeometry();
                            sgncross.FillRule = System.Windows.Media.FillRule.EvenOdd;

                            using (System.Windows.Media.StreamGeometryContext ctx = sgncross.Open())
                            {
                                // Four-cornered figure through the midpoints of the box edges; for
                                // 16 by 16 the points are (8,0), (0,8), (8,16) and (16,8).
                                ctx.BeginFigure(new System.Windows.Point(nx / 2, 0), true, true);
                                ctx.LineTo(new System.Windows.Point(0, ny / 2), true, false);
                                ctx.LineTo(new System.Windows.Point(nx / 2, ny), true, false);
                                ctx.LineTo(new System.Windows.Point(nx, ny / 2), true, false);
                            }
                            sgncross.Freeze();

                            path.Data = sgncross;
                            break;
                        case SimplePointSymbolType.Star_4:
                            System.Windows.Media.StreamGeometry sgn = new System.Windows.Media.StreamGeometry();
                            // Nonzero also fills the inner pentagon, where the self-crossing
                            // outline winds twice; EvenOdd would leave that pentagon empty.
                            sgn.FillRule = System.Windows.Media.FillRule.Nonzero;

                            System.Windows.Point[] points = new System.Windows.Point[5];
                            System.Windows.Point centerPoint = new System.Windows.Point(nx / 2, ny / 2);
                            // Places five vertices on an ellipse with radii nx/2 and ny/2 around
                            // the centre, with angle 0 at the top. The index i*2%5 gives 0, 2, 4,
                            // 1, 3 for i = 0..4, which is 0, 144, 288, 72 and 216 degrees. Joining
                            // them in that order skips every other vertex and draws a star.
                            for (int i = 0; i < 5; i++)
                            {
                                points[i].X = centerPoint.X + Math.Sin(72 * Math.PI / 180 * (i * 2 % 5)) * nx / 2.0f;
                                points[i].Y = centerPoint.Y - Math.Cos(72 * Math.PI / 180 * (i * 2 % 5)) * ny / 2.0f;
                            }
                            using (System.Windows.Media.StreamGeometryContext ctx = sgn.Open())
                            {
                                ctx.BeginFigure(points[0], true, true);
                                ctx.LineTo(points[1], true, false);
                                ctx.LineTo(points[2], true, false);
                                ctx.LineTo(points[3], true, false);
                                ctx.LineTo(points[4], true, false);
                            }
                            // Rotating by -90 degrees about the centre moves the first tip from
                            // the top to the left; for 16 by 16, (8,0) goes to (0,8).
                            sgn.Transform = new System.Windows.Media.RotateTransform(-90, centerPoint.X, centerPoint.Y);
                            sgn.Freeze();

                            // Combining the star with itself by union turns the self-crossing
                            // figure into its outer boundary. The stroke then follows only the
                            // star's edge and not the lines that cross inside it.
                            path.Data = System.Windows.Media.Geometry.Combine(sgn, sgn, System.Windows.Media.GeometryCombineMode.Union, null);

                            break;
                        case SimplePointSymbolType.Circle:
                            path.Data = new System.Windows.Media.EllipseGeometry(new System.Windows.Rect(new System.Windows.Size(nx, ny)));
                            break;
                    }

                    // Data stays null only for a SimplePointSymbolType outside the five cases
                    // above; that case gets a blank 16 by 16 image.
                    if (path.Data != null)
                    {
                        path.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(pointColor.A, pointColor.R, pointColor.G, pointColor.B));
                        path.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb(outlineColor.A, outlineColor.R, outlineColor.G, outlineColor.B));
                        path.StrokeThickness = width;

                        LegendImage = this.GetBitmapFrameFromPath(path);
                    }
                    else
                    {
                        RenderTargetBitmap rtb = new RenderTargetBitmap(16, 16, 96, 96, PixelFormats.Pbgra32);

                        LegendImage = BitmapFrame.Create(rtb);
                    }

                }
            }
            catch (Exception exception)
            {
                // The exception is logged and does not reach the constructor's caller.
                log.Error(exception.TargetSite.Name, exception);
            }
        }

        //根据定义的符号改变IFeatureCategory以及相关符号的属性
        private void ChangeLegend()
        {
            // Requires a GeometrySymbolDefinition matching this category type, as InitialLegend
            // assigns it. Each branch first draws the new image and only then writes to the
            // symbolizer, so an exception while drawing leaves the category unchanged.
            try
            {
                if (ObjectCategory is IPolygonCategory)
                {
                    Color fillColor = GeometrySymbolDefinition.FillColor;
                    Color outlineColor = GeometrySymbolDefinition.OutlineColor;
                    double width = GeometrySymbolDefinition.OutlineWidth;

                    // The polygon is redrawn at GeometrySymbolDefinition.Size here, not at the
                    // symbolizer's legend size used by InitialLegend; the bounds-based overload
                    // sizes the bitmap to this rectangle.
                    int nx = GeometrySymbolDefinition.Size.Width;
                    int ny = GeometrySymbolDefinition.Size.Height;

                    if (!GeometrySymbolDefinition.UseFillColor)
                    {
                        //透明
                        fillColor = fillColor.ToTransparent(0);
                    }
                    if (!GeometrySymbolDefinition.UseOutline)
                    {
                        //透明
                        outlineColor = outlineColor.ToTransparent(0);
                    }

                    System.Windows.Shapes.Path path = new System.Windows.Shapes.Path
                    {
                        Data = new System.Windows.Media.RectangleGeometry(new System.Windows.Rect(new System.Windows.Size(nx, ny))),
                        Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(fillColor.A, fillColor.R, fillColor.G, fillColor.B)),
                        Stroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb(outlineColor.A, outlineColor.R, outlineColor.G, outlineColor.B)),
                        StrokeThickness = width
                    };

                    LegendImage = this.GetBitmapFrameFromPath(path);

                    IPolygonCategory polygonCategory = (IPolygonCategory)ObjectCategory;
                    // The fill colour written back is the one already made transparent. Unticking
                    // fill therefore stores zero alpha, and the next InitialLegend reads that as
                    // UseFillColor false. That alpha is the only place the flag survives.
                    polygonCategory.Symbolizer.SetFillColor(fillColor);

                    // With a pattern, UseOutline is stored in it below and the outline keeps its
                    // chosen colour; with no patterns, the outline alpha is the only place the
                    // flag survives.
                    polygonCategory.Symbolizer.OutlineSymbolizer.SetFillColor(polygonCategory.Symbolizer.Patterns.Count > 0 ? GeometrySymbolDefinition.OutlineColor : outlineColor);
                    // Stored as given; InitialLegend reads it back through GetWidth.
                    polygonCategory.Symbolizer.OutlineSymbolizer.SetWidth(width);

                    if (polygonCategory.Symbolizer.Patterns.Count > 0)
                    {
                        polygonCategory.Symbolizer.Patterns[0].UseOutline = GeometrySymbolDefinition.UseOutline;
                    }

                }
                else if (ObjectCategory is ILineCategory)
                {
                    Color outlineColor = GeometrySymbolDefinition.OutlineColor;
                    double width = GeometrySymbolDefinition.OutlineWidth;

                    int nx = GeometrySymbolDefinition.Size.Width;
                    int ny = GeometrySymbolDefinition.Size.Height;

                    if (!GeometrySymbolDefinition.UseOutline)
                    {
                        //透明
                        outlineColor = outlineColor.ToTransparent(0);
                    }

                    System.Windows.Shapes.Path path = new System.Windows.Shapes.Path
                    {
                        Data = new System.Windows.Media.LineGeometry(new System.Windows.Point(0, ny / 2), new System.Windows.Point(nx, ny / 2)),
                        Stroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb(outlineColor.A, outlineColor.R, outlineColor.G, outlineColor.B)),
                        StrokeThickness = width
                    };

                    // The sized overload is used for the same reason as in InitialLegend: a
                    // horizontal line's own bounds have no height.
                    LegendImage = this.GetBitmapFrameFromPath(path, nx, ny);

                    ILineCategory lineCategory = (ILineCategory)ObjectCategory;
                    // As with polygons that have no pattern, a line turned off is stored as its
                    // colour with zero alpha, which InitialLegend reads back as UseOutline false.
                    lineCategory.Symbolizer.SetFillColor(outlineColor);

                    lineCategory.Symbolizer.SetWidth(width);

                }
                else if (ObjectCategory is IPointCategory)
                {
                    Color fillColor = GeometrySymbolDefinition.FillColor;
                    Color outlineColor = GeometrySymbolDefinition.OutlineColor;
                    double width = GeometrySymbolDefinition.OutlineWidth;

                    // Both dimensions come from PointSize, so the redrawn image and the stored
                    // Size2D are square.
                    int nx = GeometrySymbolDefinition.PointSize;
                    int ny = GeometrySymbolDefinition.PointSize;

                    if (!GeometrySymbolDefinition.UseFillColor)
                    {
                        //透明
                        fillColor = fillColor.ToTransparent(0);
                    }
                    if (!GeometrySymbolDefinition.UseOutline)
                    {
                        //透明
                        outlineColor = outlineColor.ToTransparent(0);
                    }

                    System.Windows.Shapes.Path path = new System.Windows.Shapes.Path();

                    // Builds the same five shapes as InitialLegend, with the same point layouts,
                    // but inside a PointSize by PointSize square.
                    switch (GeometrySymbolDefinition.SimplePointSymbolType)
                    {
                        case SimplePointSymbolType.Rectangle:
                            path.Data = new System.Windows.Media.RectangleGeometry(new System.Windows.Rect(new System.Windows.Size(nx, ny)));
                            break;
                        case SimplePointSymbolType.Arrow:
                            System.Windows.Media.StreamGeometry sgnarrow = new System.Windows.Media.StreamGeometry();
                            sgnarrow.FillRule = System.Windows.Media.FillRule.EvenOdd;

                            using (System.Windows.Media.StreamGeometryContext ctx = sgnarrow.Open())
                            {
                                ctx.BeginFigure(new System.Windows.Point(nx, ny / 2), true, true);
                                ctx.LineTo(new System.Windows.Point(0, 0), true, false);
                                ctx.LineTo(new System.Windows.Point(0, ny), true, false);
                            }
                            sgnarrow.Freeze();

                            path.Data = sgnarrow;
                            break;
                        case SimplePointSymbolType.Cross_North:
                            System.Windows.Media.StreamGeometry sgncross = new System.Windows.Media.StreamGeometry();
                            sgncross.FillRule = System.Windows.Media.FillRule.EvenOdd;

                            using (System.Windows.Media.StreamGeometryContext ctx = sgncross.Open())
                            {
                                ctx.BeginFigure(new System.Windows.Point(nx / 2, 0), true, true);
                                ctx.LineTo(new System.Windows.Point(0, ny / 2), true, false);
                                ctx.LineTo(new System.Windows.Point(nx / 2, ny), true, false);
                                ctx.LineTo(new System.Windows.Point(nx, ny / 2), true, false);
                            }
                            sgncross.Freeze();

                            path.Data = sgncross;
                            break;
                        case SimplePointSymbolType.Star_4:
                            System.Windows.Media.StreamGeometry sgn = new System.Windows.Media.StreamGeometry();
                            sgn.FillRule = System.Windows.Media.FillRule.Nonzero;

                            System.Windows.Point[] points = new System.Windows.Point[5];
                            System.Windows.Point centerPoint = new System.Windows.Point(nx / 2, ny / 2);
                            for (int i = 0; i < 5; i++)
                            {
                                points[i].X = centerPoint.X + Math.Sin(72 * Math.PI / 180 * (i * 2 % 5)) * nx / 2.0;
                                points[i].Y = centerPoint.Y - Math.Cos(72 * Math.PI / 180 * (i * 2 % 5)) * ny / 2.0;
                            }
                            using (System.Windows.Media.StreamGeometryContext ctx = sgn.Open())
                            {
                                ctx.BeginFigure(points[0], true, true);
                                ctx.LineTo(points[1], true, false);
                                ctx.LineTo(points[2], true, false);
                                ctx.LineTo(points[3], true, false);
                                ctx.LineTo(points[4], true, false);
                            }
                            sgn.Transform = new System.Windows.Media.RotateTransform(-90, centerPoint.X, centerPoint.Y);
                            sgn.Freeze();

                            path.Data = System.Windows.Media.Geometry.Combine(sgn, sgn, System.Windows.Media.GeometryCombineMode.Union, null);

                            break;
                        case SimplePointSymbolType.Circle:
                            path.Data = new System.Windows.Media.EllipseGeometry(new System.Windows.Rect(new System.Windows.Size(nx, ny)));
                            break;
                    }

                    // As in InitialLegend, only a type outside the five cases leaves Data null and
                    // gets the blank 16 by 16 image.
                    if (path.Data != null)
                    {
                        path.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(fillColor.A, fillColor.R, fillColor.G, fillColor.B));
                        path.Stroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb(outlineColor.A, outlineColor.R, outlineColor.G, outlineColor.B));
                        path.StrokeThickness = width;

                        LegendImage = this.GetBitmapFrameFromPath(path);
                    }
                    else
                    {
                        RenderTargetBitmap rtb = new RenderTargetBitmap(16, 16, 96, 96, PixelFormats.Pbgra32);

                        LegendImage = BitmapFrame.Create(rtb);
                    }

                    IPointCategory pointCategory = (IPointCategory)ObjectCategory;
                    PointSymbolizer pointSymbolizer = (PointSymbolizer)pointCategory.Symbolizer;

                    ISimpleSymbol symbol = (ISimpleSymbol)pointSymbolizer.Symbols[0];

                    // Uses the same square size that was just drawn, so the map symbol and the
                    // legend image match.
                    symbol.Size = new Size2D(nx, ny);

                    // The possibly transparent fill is stored, so unticked fill becomes zero alpha
                    // and the next InitialLegend reads UseFillColor as false.
                    symbol.SetColor(fillColor);

                    // UseOutline is stored alongside the outline colour as it was chosen, so an
                    // outline turned off and later on again keeps its colour.
                    symbol.UseOutline = GeometrySymbolDefinition.UseOutline;
                    symbol.OutlineColor = GeometrySymbolDefinition.OutlineColor;

                    symbol.OutlineWidth = width;

                    // Inverse of the mapping in InitialLegend. Because InitialLegend only produces
                    // these five types, the Diamond default is reached only for a
                    // SimplePointSymbolType set to some other value.
                    switch (GeometrySymbolDefinition.SimplePointSymbolType)
                    {
                        case SimplePointSymbolType.Rectangle:
                            symbol.PointShape = PointShape.Rectangle;
                            break;
                        case SimplePointSymbolType.Arrow:
                            symbol.PointShape = PointShape.Triangle;
                            break;
                        case SimplePointSymbolType.Cross_North:
                            symbol.PointShape = PointShape.Undefined;
                            break;
                        case SimplePointSymbolType.Star_4:
                            symbol.PointShape = PointShape.Star;
                            break;
                        case SimplePointSymbolType.Circle:
                            symbol.PointShape = PointShape.Ellipse;
                            break;
                        default:
                            symbol.PointShape = PointShape.Diamond;
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are logged and swallowed; the IsChanged setter still raises its
                // LegendImage notification afterwards.
                log.Error(exception.TargetSite.Name, exception);
            }
        }


    }
}
