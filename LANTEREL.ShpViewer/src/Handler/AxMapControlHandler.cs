/*
 * Connects a DotSpatial map to a Windows Forms status strip so the strip shows loading state,
 * cursor coordinates and an activity icon. The constructor stores the map and strip, then builds
 * four strip items in a fixed order (icon, progress label, cursor label, product name), subscribes
 * map events and starts a polling timer. Later code addresses items 1 and 2 by index, so that
 * order must hold. Progress text that DotSpatial writes into the label is rewritten into Korean
 * loading messages, mouse moves reproject the cursor to WGS84 latitude and longitude, and a 500 ms
 * timer swaps the icon while the map is busy. Writes to the strip go through helpers that marshal
 * onto the map control's thread when needed.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Threading;

using DotSpatial.Controls;
using DotSpatial.Data;
using DotSpatial.Projections;
using DotSpatial.Symbology;

using ZALRATIA.Core.GeoCommon;
using ZALRATIA.Core.XBar.Command;

using log4net;

namespace LANTEREL.ShpViewer.Handler
{
    /// <summary>
    /// AxMapControl 이벤트 처리 Handler 
    /// </summary>
    internal class AxMapControlHandler
    {
        /// <summary>
        /// One logger for the class, named after the declaring type; every catch block below logs
        /// the failing method's name together with the exception.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region ## Members

        private StatusStrip m_statusBar = null; //상태바
        private ICommandController m_commandController;
      
        /// <summary>
        /// 대상 Map 객체
        /// </summary>
        protected readonly DotSpatial.Controls.Map m_uxMapControl;

        /// <summary>
        /// Handed to the map's progress handler in InitStatusBar; the timer checks it is not
        /// disposed before touching the strip.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar _toolStripProgressBar;
        /// <summary>
        /// Activity icon at item index 0; its Tag holds "STOP" or "ROT", so the timer can tell
        /// which image is showing without comparing images.
        /// </summary>
        private System.Windows.Forms.ToolStripButton _toolStripImage;

        #endregion

        #region ## Constructors

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="uxMapControl">Map</param>
        /// <param name="statusStrip">statusStrip</param>
        /// <param name="commandController">commandController</param>
        public AxMapControlHandler(DotSpatial.Controls.Map uxMapControl, StatusStrip statusStrip, ICommandController commandController)
        {
            this.m_uxMapControl = uxMapControl;
            this.m_statusBar = statusStrip;
            m_commandController = commandController;
            // InitStatusBar must run first: the timer and the mouse handler read the fields and
            // item indexes it creates, and the timer starts firing as soon as InitTimer returns.
            InitStatusBar();
            AddEventHandlers();
            this.InitTimer();
        }

        #endregion

        #region ## Properties
        /// <summary>
        /// 설정된 MapControl을 가져옴
        /// </summary>		
        [ReadOnly(true)]
        public DotSpatial.Controls.Map MapControl
        {
            get { return this.m_uxMapControl; }
        }

        #endregion

        /// <summary>
        /// AxMapControl 이벤트함수 연결
        /// </summary>
        protected virtual void AddEventHandlers()
        {
            if (this.MapControl != null)
            {
                // Mouse moves drive the cursor-coordinate text in item 2.
                this.MapControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MapControl_MouseMove);
                this.MapControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.MapControl_DragDrop);                
            }
        }

        /// <summary>
        /// 맵의 Extent가 변경될 때 이벤트 처리를 한다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MapControl_ViewExtentsChanged(object sender, ExtentArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
        }

        #region ## StatusBar

        /// <summary>
        /// 상태바 기본설정
        /// </summary>
        private void InitStatusBar()
        {
            //상태바 초기화(MapControl을 초기화하면 아이템은 하나만 남는다)
            m_statusBar.Items.Clear();
            m_statusBar.Height = 22;


            //상태바의 아이템의 자식으로 ProgressBar를 추가하고
            //onGdalReadProgress 이벤트발생시 상태바에 진행 % 값을 표시
            DotSpatial.Controls.SpatialStatusStrip map_control_status_strip = new DotSpatial.Controls.SpatialStatusStrip();
            // The SpatialStatusStrip built above is never added to the form; it only serves as the
            // map's progress handler, carrying this bar and the label below. The bar starts
            // hidden.
            _toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            _toolStripProgressBar.Name = "toolStripProgressBar";
            _toolStripProgressBar.Visible = false;

            // ProgressLabel 생성
            ToolStripStatusLabel progressLabel = new ToolStripStatusLabel();
            progressLabel.Name = "toolStripStatusLabel";
            progressLabel.TextAlign = ContentAlignment.MiddleLeft;
            // Hooked before the label is given to the progress handler, so every progress message
            // DotSpatial writes into the label passes through toolStripStatusLabel_TextChanged.
            progressLabel.TextChanged += new EventHandler(toolStripStatusLabel_TextChanged);

            map_control_status_strip.ProgressBar = _toolStripProgressBar;
            map_control_status_strip.ProgressLabel = progressLabel;
            // From here on the map reports loading progress through these two controls.
            MapControl.ProgressHandler = map_control_status_strip;

            // 지구 회전
            _toolStripImage = new System.Windows.Forms.ToolStripButton();
            _toolStripImage.Name = "toolStripImage";
            _toolStripImage.Image = global::LANTEREL.ShpViewer.Properties.Resources.IMG_STOP_EARTH;
            // Initial Tag matches the stopped image; timer_Elapsed compares against this exact
            // string to decide when to swap.
            _toolStripImage.Tag = "STOP";
            _toolStripImage.AutoSize = false;
            _toolStripImage.DoubleClick += new EventHandler(toolStripImage_DoubleClick);
            // Items are added in index order: icon 0, progress label 1, cursor label 2, product
            // name 3. Callers of SetStatusBarText depend on these indexes.
            m_statusBar.Items.Add(_toolStripImage);

            m_statusBar.Items.Add(progressLabel);

            ToolStripStatusLabel toolStripStatusLabelMousePosition = new ToolStripStatusLabel();
            toolStripStatusLabelMousePosition.TextAlign = ContentAlignment.MiddleLeft;
            m_statusBar.Items.Add(toolStripStatusLabelMousePosition);

            //타이틀 바를 추가
            ToolStripStatusLabel toolStripProductName = new ToolStripStatusLabel();
            // Spring makes this label take the remaining width, so its right-aligned text sits at
            // the far end of the strip.
            toolStripProductName.Spring = true;
            toolStripProductName.TextAlign = ContentAlignment.MiddleRight;
            toolStripProductName.Text = "지도정보센터";
            m_statusBar.Items.Add(toolStripProductName);
        }

        private void toolStripImage_DoubleClick(object sender, EventArgs e)
        {
        }

        // 지구 Rotation Image
        private void SetToolStripButtonImage(string text, Image image)
        {
            // Checks the strip but invokes on the map control; Invoke blocks the calling thread
            // while the delegate re-enters this method on the UI thread, where the else branch
            // sets image and Tag together.
            if (m_statusBar.InvokeRequired)
            {
                SetToolStripButtonImageCallback d = new SetToolStripButtonImageCallback(SetToolStripButtonImage);
                m_uxMapControl.Invoke(d, new object[] { text, image });
            }
            else
            {
                _toolStripImage.Image = image;
                _toolStripImage.Tag = text;
            }
        }

        // 사용자 지정 상태바 표시
        private void SetStatusBarText(int index, string text)
        {
            // 사용자 지정한 상태바에 좌표 표시
            if (m_statusBar.InvokeRequired)
            {
                // Same marshalling as SetToolStripButtonImage: the call repeats on the UI thread
                // with the same index and text.
                SetStatusBarTextCallback d = new SetStatusBarTextCallback(SetStatusBarText);
                m_uxMapControl.Invoke(d, new object[] { index, text });
            }
            else
            {
                // Only an empty strip is skipped; the shown callers pass index 1 or 2, both
                // created by InitStatusBar.
                if (m_statusBar.Items.Count > 0)
                {
                    m_statusBar.Items[index].Text = text;
                }
            }
        }


        //맵이 로딩 중일 때 로딩 메시지 출력
        void toolStripStatusLabel_TextChanged(object sender, EventArgs e)
        {
            try
            {
                ToolStripStatusLabel toolStripStatusLabelProgress = sender as ToolStripStatusLabel;
                // Writing item 1 changes this same label's text and raises this handler again;
                // none of the replacement texts starts with the four prefixes, so the nested call
                // lands in the empty else and stops.
                if (toolStripStatusLabelProgress.Text.ToUpper().StartsWith("READING"))
                {
                    //Reading Info Data -, 599 rows ...

                    string[] items = toolStripStatusLabelProgress.Text.Replace(",", "").Split(' ');
                    // Commas are removed, then the text is split on spaces: "Reading Info Data -,
                    // 599 rows ..." becomes Reading, Info, Data, -, 599, rows, ..., so items[3] is
                    // "-" and items[2] is "Data". Text with fewer than four words throws here and
                    // is only logged.
                    SetStatusBarText(1, string.Format("{0} 로딩중 {1} ...", items[3], items[2]));
                }
                // 속성조회를 하기 위해 인덱스 활용 테이블을 만드는 작업
                else if (toolStripStatusLabelProgress.Text.ToUpper().StartsWith("BUILD"))
                {
                    SetStatusBarText(1, "로딩중 ...");
                }
                else if (toolStripStatusLabelProgress.Text.ToUpper().StartsWith("TABLE"))
                {
                    SetStatusBarText(1, "속성로딩중 ...");
                }
                // 맵이 그리기 중
                else if (toolStripStatusLabelProgress.Text.ToUpper().StartsWith("READY"))
                {
                    // A READY message while the map is still busy keeps the loading text;
                    // timer_Elapsed clears it once IsBusy drops.
                    if (this.MapControl.IsBusy)
                        SetStatusBarText(1, "로딩중 ...");
                    else
                        SetStatusBarText(1, "");
                }
                else
                {
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
            finally
            {
                // Pumps pending messages so the changed label repaints during long loads.
                Application.DoEvents();
            }
        }

        //마우스 움직일 때마다 마우스 좌표를 상태바에 표시
        private void MapControl_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_statusBar != null && m_statusBar.Items.Count > 0)
                {
                    // Coordinates need an idle map with a projection and at least one layer;
                    // otherwise item 2 is cleared.
                    if (!MapControl.IsBusy && MapControl.Projection != null && MapControl.Layers.Count > 0)
                    {
                        DotSpatial.Topology.Coordinate coord;
                        // Converts the cursor pixel to map coordinates in the map's own
                        // projection.
                        coord = MapControl.PixelToProj(e.Location);

                        double valX = coord.X;
                        double valY = coord.Y;

                        //상태바에 출력
                        ProjectionInfo from = MapControl.Projection;
                        ProjectionInfo to = KnownCoordinateSystems.Geographic.World.WGS1984;
                        double[] XY = { coord.X, coord.Y }; //x , y
                        double[] Z = { coord.Z, coord.Z }; //z

                        // Reprojects one point, starting at index 0, in place, so afterwards XY
                        // holds WGS84 longitude then latitude.
                        Reproject.ReprojectPoints(XY, Z, from, to, 0, 1);

                        // The names swap here: valY takes longitude and valX takes latitude, which
                        // is why the latitude DMS below is built from valX.
                        valY = XY[0];
                        valX = XY[1];

                        GeoDMS dms_lat = GeoDMS.FromDouble((valX));
                        GeoDMS dms_long = GeoDMS.FromDouble((valY));

                        // Shows the projected coordinates with digit grouping and three decimals
                        // (1234567.8912 becomes 1,234,567.891), the projection's unit name, then
                        // latitude and longitude in DMS.
                        SetStatusBarText(2, String.Format("( {0}, {1} {2} ) [ {3}, {4} ]", 
                                                                coord.X.ToString("##,###,###0.000"), 
                                                                coord.Y.ToString("##,###,###0.000"), 
                                                                MapControl.Projection.Unit.Name,
                                                                dms_lat.ToString(enumDmsType.LAT),
                                                                dms_long.ToString(enumDmsType.LONG)
                                                                )
                                                                ); 
                    }
                    else
                    {
                        SetStatusBarText(2, "");
                    }
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
            finally
            {
            }
        }

        private void InitTimer()
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so every UI change it
            // makes goes through the Invoke helpers. The timer is released with the map.
            System.Timers.Timer tmrLoading = new System.Timers.Timer();
            // Polls IsBusy twice a second, so icon and label changes lag the map by up to 500 ms.
            tmrLoading.Interval = 500;
            tmrLoading.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            m_uxMapControl.Disposed += delegate { tmrLoading.Dispose(); };
            tmrLoading.Start();
        }

        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Skips the tick once either strip control has been disposed.
                if (_toolStripProgressBar != null && _toolStripProgressBar.IsDisposed == false
                    && _toolStripImage != null && _toolStripImage.IsDisposed == false)
                {
                    // The Tag check means the image changes only on a busy/idle transition, not on
                    // every tick.
                    if (this.MapControl.IsBusy && _toolStripImage.Tag.Equals("STOP"))
                    {
                        SetToolStripButtonImage("ROT", global::LANTEREL.ShpViewer.Properties.Resources.IMG_ROT_EARTH);
                    }
                    else if (!this.MapControl.IsBusy && !_toolStripImage.Tag.Equals("STOP"))
                    {
                        SetToolStripButtonImage("STOP", global::LANTEREL.ShpViewer.Properties.Resources.IMG_STOP_EARTH);
                    }

                    // Clears only the exact "로딩중 ..." text set by the BUILD and busy READY
                    // branches; item 1 is found by the name given in InitStatusBar. Other loading
                    // texts stay until the next progress message.
                    if (!this.MapControl.IsBusy && m_statusBar.Items.Count > 0 && m_statusBar.Items["toolStripStatusLabel"].Text.Equals("로딩중 ..."))
                    {
                        SetStatusBarText(1, "");
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.TargetSite.Name, ex);
            }
            finally
            {
                Application.DoEvents();
            }
        }

        #region ## Delegates

        /// <summary>
        /// Signatures match SetStatusBarText and SetToolStripButtonImage, so each method can pass
        /// itself to Invoke.
        /// </summary>
        private delegate void SetStatusBarTextCallback(int index, string text);
        private delegate void SetToolStripButtonImageCallback(string text, Image image);
        #endregion

        #endregion

        private void MapControl_DragDrop(object sender, DragEventArgs e)
        {

        }
    }
}
