/*
 * Hosts the main window of a shapefile viewer built on a DotSpatial map. The constructor and
 * InitializeMain connect a command-bar handler, a status handler and a WPF legend list to the map.
 * Every menu or toolbar click arrives as an integer id in CommandController_OnCommandExecuteEvent,
 * which dispatches to the layer, settings, conversion, symbol and help routines. Layers reach the
 * map in two ways: AddUserLayers orders them by the code table that ReadNGILayerCode caches on
 * load, and LoadViewEnvironmentLayers rebuilds the map from an .nss XML file in the format
 * SaveViewEnvironmentLayers writes. Long operations mark the shared map and command controller
 * busy and suspend map-frame events, then undo both in finally blocks. The selected-feature symbol
 * is read from environmentSet.nse at start-up and written back when the user confirms closing.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;
using System.Xml.XPath;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Controls.Primitives;

using log4net;

using DotSpatial.Data;
using DotSpatial.Controls;
using DotSpatial.Topology;
using DotSpatial.Projections;
using DotSpatial.Symbology;

using ZALRATIA.Core.XBar.Command;
using ZALRATIA.Core.XBar.CommandBars;
using ZALRATIA.Core.DxControl.ControlExtenders;
using ZALRATIA.Core.CustomControls;
using ZALRATIA.Core.LegendSchema;
using ZALRATIA.Core.LegendSchema.IUSchema;
using ZALRATIA.Core.Utility;

using LANTEREL.Configuration;
using LANTEREL.ShpViewer.Help;
using LANTEREL.UIComponent;
using LANTEREL.ShpViewer.Handler;
using LANTEREL.ShpViewer.BizForms;
using LANTEREL.UIComponent.Controls;
using LANTEREL.UIComponent.UserMapFunction;

using Binding = System.Windows.Data.Binding;

namespace LANTEREL.ShpViewer
{

	/// <summary>
	/// Main form. It keeps at most one attribute-table window (m_aTableForm) and one cached list of
	/// layer codes (m_NGILayerCodes), and it routes legend, combo and command events between the
	/// map and those objects.
	/// </summary>
	public class mainForm : Form
	{
		#region 이벤트 핸들러 정의
		/// <summary>
		/// 메인 폼 로드 완료후 발생되는 이벤트
		/// </summary>
		public event EventHandler OnLoadComplete;
		#endregion

        /// <summary>
        /// Class-wide logger. Most handlers in this form catch their own exceptions and log them
        /// here under the failing method's name instead of rethrowing, so a failure ends that one
        /// action and the form keeps running.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Win32 API Call
		/// <summary>
		/// SetForegroundWindow 
		/// </summary>
		[DllImport("User32.dll")]
		private static extern bool SetForegroundWindow(IntPtr handle);

		/// <summary>
		/// 원도우 핸들 보이기
		/// </summary>
		[DllImport("User32.dll")]
		private static extern bool ShowWindow(IntPtr handle, int nCmdShow);
		/// <summary>
		/// 최소화 상태 확인
		/// </summary>
		[DllImport("User32.dll")]
		private static extern bool IsIconic(IntPtr handle);

		/// <summary>
		/// 만약 창이 최대화/최소화가 되어있을 경우 Normal 상태로 변경
		/// </summary>
		private const int SW_RESTORE = 9;
		#endregion Win32 API Call

		/// <summary>
		/// Builds the menu and toolbar and owns the CommandController, whose execute event drives
		/// CommandController_OnCommandExecuteEvent. It is also used to look up command-bar controls
		/// by command id, such as the layer combo and the attribute button.
		/// </summary>
		private AxCommandBarsHandler m_axCommandBarsHandler;
		/// <summary>
		/// Created in InitializeMain from the map, the status strip and the same command controller
		/// the command bars use, so both handlers share one controller.
		/// </summary>
		private AxMapControlHandler m_axMapControlHandler;
		/// <summary>
		/// Assigned in InitializeDockControl, which attaches the legend panel as a window that can
		/// float and dock again.
		/// </summary>
		private DockExtender m_DockController;

		private System.Windows.Forms.MenuStrip mnuStrip;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripMenuItem 파일ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 보기ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 포맷변환ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 도움말ToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel tsLabelCoord;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
		private System.Windows.Forms.Panel pnlLegend;
		private System.Windows.Forms.Button buttonLegendClose;
		private System.Windows.Forms.Label labelLegend;
		private System.Windows.Forms.Splitter legendSplitter;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.Panel pnlMap;
		private DotSpatial.Controls.Map uxMap;

		/// <summary>
		/// WPF legend control hosted in pnlLegend. It is created in InitializeControl and stays
		/// null if that setup throws, which is why the conversion commands and the close handler
		/// test it for null.
		/// </summary>
		LegendList m_legendList = null;
		/// <summary>
		/// Filled from Schema\NGILayersDef.nst when the form loads. A layer's legend text is
		/// matched against each code's CdName or Alias to set its visibility, label, legend classes
		/// and default drawing order.
		/// </summary>
		IList<NGILayerCode> m_NGILayerCodes = null;//캐쉬된 레이어코드
		/// <summary>
		/// The single attribute-table window. It is reused while open and not disposed, and set
		/// back to null when it is closed for a removed or cleared layer.
		/// </summary>
		private Form m_aTableForm = null;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Designer setup runs first. The values set after it override the designer's size and
		/// state, and the map's key navigation is replaced by wheel zoom before InitializeMain
		/// connects the handlers.
		/// </summary>
		public mainForm()
		{
			InitializeComponent();

            this.Icon = global::LANTEREL.ShpViewer.Properties.Resources.LANTEREL32I;


			// The 1200 by 700 size applies to the normal window state; the form itself opens
			// maximized.
			this.Width = 1200;
			this.Height = 700;

			this.StartPosition = FormStartPosition.CenterScreen;
			this.WindowState = FormWindowState.Maximized;

			//맵 및 상황바 설정
			pnlMap.Dock = DockStyle.Fill;
			pnlMap.BringToFront();

			uxMap.Dock			 = DockStyle.Fill;
			// A null projection lets the first loaded layer's .prj file, or the projection dialog,
			// decide the map projection.
			uxMap.Projection = null;
			uxMap.RedrawLayersWhileResizing = true;

			//사용자 휠 줌 기능 생성
			IMapFunction userZoomWheelFunction = new MapFunctionUserZoomWheel ( uxMap );

			//맵의 기본 키보드 이동 기능 제거
			for ( int i = 0; i < uxMap.MapFunctions.Count; i++ )
			{
				// Removes the first key-navigation function found and stops looking.
				if ( uxMap.MapFunctions[i] is MapFunctionKeyNavigation )
				{
					uxMap.MapFunctions.RemoveAt (i);
					break;
				}
			}
			// The custom wheel function is added and activated so it works alongside the map's
			// remaining functions.
			uxMap.MapFunctions.Add (userZoomWheelFunction);
			userZoomWheelFunction.Activate();
			// On every map paint the legend panel is enabled or disabled to match IsBusy.
			uxMap.Paint += new PaintEventHandler (uxMap_Paint);
			uxMap.BringToFront();

			// Runs last, so the handlers it creates work against a fully configured map and form.
			this.InitializeMain();
		}

		/// <summary>
		/// 초기화 함수 (메뉴바, 툴바, 이벤트 핸들러 등록)
		/// </summary>
		private void InitializeMain()
		{
			// The order matters here. AxMapControlHandler needs the CommandController built by
			// AxCommandBarsHandler, and InitializeControl creates m_legendList, which the Load
			// handler and the command handler depend on.
			try
			{
				//메뉴바  핸들 등록, 메뉴설정 완료
				m_axCommandBarsHandler = new AxCommandBarsHandler(uxMap, mnuStrip, toolStrip);
				//상황바 핸들 등록, 상황바 설정 완료
				m_axMapControlHandler = new AxMapControlHandler(uxMap, statusStrip, m_axCommandBarsHandler.CommandController);
				//메인폼 컨트롤 초기화 및 추가 수행
				this.InitializeControl();
				//로드 이벤트 등록
				this.Load += new EventHandler(mainForm_Load);
				//폼 닫기 이벤트 등록
				this.FormClosing += new FormClosingEventHandler(mainForm_FormClosing);
				//명령 이벤트 등록
				m_axCommandBarsHandler.CommandController.OnCommandExecuteEvent += new CommandClickEventHandler(CommandController_OnCommandExecuteEvent);
			}
			catch (System.Exception ex)
			{
				// A failure is only logged, so the form can still open with some handlers or the
				// legend left unregistered.
				log.Error(ex.TargetSite.Name, ex);
			}
		}// InitializeMain


		private void mainForm_Load(object sender, EventArgs e)
		{
			// The code cache is filled before OnLoadComplete is raised, so subscribers see a
			// populated m_NGILayerCodes.
			ReadNGILayerCode();

			// Raised only when something has subscribed.
			if ( this.OnLoadComplete != null )
			{
				this.OnLoadComplete ( this, EventArgs.Empty );
			}
		}

		#region 메인폼 컨트롤 초기화 수행
		/// <summary>
		/// 메인폼 컨트롤 초기화 함수
		/// </summary>
		private void InitializeControl()
		{
			try
			{
				#region 레전드창 초기화
				// ElementHost embeds the WPF LegendList inside the WinForms legend panel and fills
				// it.
				System.Windows.Forms.Integration.ElementHost ehost = new System.Windows.Forms.Integration.ElementHost();
				ehost.Name = "legendElementHost";
				ehost.Dock = DockStyle.Fill;

				m_legendList = new LegendList();
				// Gives the legend the map control it works against.
				m_legendList.SetMapControl = this.uxMap;
				ehost.Child = this.m_legendList;

				pnlLegend.Controls.Add ( ehost );
				// Docking follows reverse z-order. Bringing the Fill-docked host to the front
				// makes it dock after the Top-docked caption label, so it takes only the space
				// below the label.
				ehost.BringToFront ();

				//이벤트 등록
				m_legendList.OnOpenTable += new LegendList.LegendViewTableEventHandler ( LegendList_OnOpenTable );
				// Removing a layer may close the attribute table if that table shows the same
				// layer.
				m_legendList.OnRemoveTable += new LegendList.LegendViewTableEventHandler ( LegendList_OnRemoveTable );
				m_legendList.OnClearLayers += new LegendList.LegendViewTableEventHandler ( LegendList_OnClearLayers );
				// Fired when the legend's layers change; the layer combo on the command bar is
				// rebound from it.
				m_legendList.OnChangeLayerList += new LegendList.LayerListChangeEventHandler ( m_legendList_OnChangeLayerList );
				m_legendList.OnIsEnabledLegendView += new LegendList.LegendViewEnabledEventHandler ( m_legendList_OnIsEnabledLegendView );
				#endregion

				// Runs after m_legendList exists, because the symbol it loads is stored on the
				// legend.
				LoadSelectedSymbol ();
			}
			catch (System.Exception ex)
			{
				log.Error(ex.TargetSite.Name, ex);
			}
		}
		/// <summary>
		/// Lets the legend lock or unlock the panel that contains it.
		/// </summary>
		void m_legendList_OnIsEnabledLegendView ( bool isEnabled )
		{
			pnlLegend.Enabled = isEnabled;
		}

		/// <summary>
		/// Dispatches a command id from the menu or toolbar. Each menu id and its toolbar twin
		/// share one case, and unknown ids reach default and do nothing.
		/// </summary>
		void CommandController_OnCommandExecuteEvent(int id)
		{
			try
			{
				#region 사용자 정의 컨트롤 이벤트 수행부
				switch ( id )
				{
					// Toggles the legend panel's visibility. The map is marked busy and its frame
					// events are suspended so the layout change does not trigger a redraw midway.
					case ( int ) MainFormCommand.LEGEND_LIST_ON_OFF:
                    case (int)MainFormToolCommand.LEGEND_LIST_ON_OFF_TOOL:
                        //화면 랜더링 금지
                        uxMap.IsBusy = true;//화면 랜더링금지
                        uxMap.MapFrame.SuspendEvents ();//프레임 처리 이벤트 금지
                        // The finally block resumes frame events and clears IsBusy even if
                        // toggling throws, so the map is never left locked.
                        try
                        {
                            //레전드 창 표시형태 변경 수행
                            if ( pnlLegend.Visible )
                                pnlLegend.Visible = false;
                            else
                                pnlLegend.Visible = true;
                        }
                        catch ( System.Exception ex )
                        {
                            log.Error ( ex.TargetSite.Name, ex );
                        }
                        finally
                        {
                            uxMap.MapFrame.ResumeEvents ();
                            uxMap.IsBusy = false;//화면 랜더링 상태 해제
                        }
						break;

                    // Opens the attribute table for the layer currently chosen in the layer combo
                    // on the command bar.
                    case (int)MainFormCommand.ATTRIBUTE:
                    case (int)MainFormToolCommand.ATTRIBUTE_TOOL:

                        CommandBarControl aCommandBarCTL = m_axCommandBarsHandler.FindControl((int)MainFormCommand.SELECT_LAYER_COMBO);
						if ( aCommandBarCTL != null )
						{
							ToolStripComboBox aCB = aCommandBarCTL.GetToolStripComboBox();
							// The combo is bound to a list of MapLayer items in
							// m_legendList_OnChangeLayerList, so SelectedItem is cast back to
							// MapLayer and its Layer is passed on.
							MapLayer mapLayer = ( MapLayer ) aCB.ComboBox.SelectedItem;
							LegendList_OnOpenTable ( mapLayer.Layer );
						}
						break;

					#region 포멧변환
					case (int)MainFormCommand.SHP2NGI:
                    case (int)MainFormToolCommand.SHP2NGI_TOOL:
						// The pan tool is run before any conversion dialog opens, so the map is left
						// in pan mode, with no other map tool active behind the modal form.
						InitializeCurrentTool2SelectTool ( false );
						if ( m_legendList != null )
						{
							// The converters receive the legend's current MapLayer list.
							// ShowDialog is modal, so this case returns only after the form
							// closes.
							Shp2NGIForm shpToNgiForm = new LANTEREL.ShpViewer.BizForms.Shp2NGIForm ( m_legendList.GetMapLayers );
							shpToNgiForm.StartPosition = FormStartPosition.CenterParent;

							shpToNgiForm.ShowDialog ();
						}
						break;
					// Same pattern as SHP2NGI, opening the GML converter on the legend's layers.
					case (int)MainFormCommand.SHP2GML:
                    case (int)MainFormToolCommand.SHP2GML_TOOL:
						InitializeCurrentTool2SelectTool ( false );
						if ( m_legendList != null )
						{
							Shp2GMLForm shpToGmlForm = new LANTEREL.ShpViewer.BizForms.Shp2GMLForm ( m_legendList.GetMapLayers );
							shpToGmlForm.StartPosition = FormStartPosition.CenterParent;

							shpToGmlForm.ShowDialog ();
						}
						break;
					// Same pattern as SHP2NGI, opening the KML converter on the legend's layers.
					case (int)MainFormCommand.SHP2KML:
                    case (int)MainFormToolCommand.SHP2KML_TOOL:
						InitializeCurrentTool2SelectTool ( false );
						if ( m_legendList != null )
						{
							Shp2KMLForm shpToKmlForm = new LANTEREL.ShpViewer.BizForms.Shp2KMLForm ( m_legendList.GetMapLayers );
							shpToKmlForm.StartPosition = FormStartPosition.CenterParent;

							shpToKmlForm.ShowDialog ();
						}
						break;
					#endregion 포멧변환
					case ( int ) MainFormCommand.SET_SELECTED_FEATURE_SYMBOL:
                    case ( int ) MainFormToolCommand.SET_SELECTED_FEATURE_SYMBOL_TOOL:
						// The color picker is a WPF window. The legend's current selection symbol
						// is copied field by field into a SymbolProperty, edited in the dialog,
						// and copied back only when the dialog is accepted.
						SelectedColorPickerDialog ColorPickerDialog = new SelectedColorPickerDialog ();
						SymbolProperty symbolProperty = new SymbolProperty ( m_legendList.SelectedGeometrySymbolDefinition.Size );
						symbolProperty.FillColor = m_legendList.SelectedGeometrySymbolDefinition.FillColor;
						symbolProperty.UseFillColor = m_legendList.SelectedGeometrySymbolDefinition.UseFillColor;
						symbolProperty.OutlineColor = m_legendList.SelectedGeometrySymbolDefinition.OutlineColor;
						symbolProperty.UseOutline = m_legendList.SelectedGeometrySymbolDefinition.UseOutline;
						symbolProperty.OutlineWidth = m_legendList.SelectedGeometrySymbolDefinition.OutlineWidth;
						symbolProperty.SimplePointSymbolType = m_legendList.SelectedGeometrySymbolDefinition.SimplePointSymbolType;
						symbolProperty.PointSize = m_legendList.SelectedGeometrySymbolDefinition.PointSize;
						ColorPickerDialog.SymbolProperty = symbolProperty;

						// WindowInteropHelper makes this WinForms form the owner of the WPF
						// dialog, so the dialog stays above the main window while it is open.
						WindowInteropHelper helper = new WindowInteropHelper ( ColorPickerDialog );
						helper.Owner = this.Handle;

						bool? showDialog = ColorPickerDialog.ShowDialog ();
						// A WPF ShowDialog returns bool?. Both null and false count as cancel and
						// leave the legend symbol unchanged.
						if ( showDialog.HasValue && showDialog.Value )
						{
							symbolProperty = ColorPickerDialog.SymbolProperty;
							m_legendList.SelectedGeometrySymbolDefinition.FillColor = symbolProperty.FillColor;
							m_legendList.SelectedGeometrySymbolDefinition.UseFillColor = symbolProperty.UseFillColor;
							m_legendList.SelectedGeometrySymbolDefinition.OutlineColor = symbolProperty.OutlineColor;
							m_legendList.SelectedGeometrySymbolDefinition.UseOutline = symbolProperty.UseOutline;
							m_legendList.SelectedGeometrySymbolDefinition.OutlineWidth = symbolProperty.OutlineWidth;
							m_legendList.SelectedGeometrySymbolDefinition.SimplePointSymbolType = symbolProperty.SimplePointSymbolType;
							m_legendList.SelectedGeometrySymbolDefinition.PointSize = symbolProperty.PointSize;
							// Applies the edited symbol to how the legend renders selected
							// features.
							m_legendList.ApplySelectedSymbol ();
						}
						break;
					case ( int ) MainFormCommand.EXIT:
					case ( int ) MainFormToolCommand.EXIT_TOOL:
						this.Close ();
						break;
					case ( int ) MainFormCommand.NEW_JOB:
					case ( int ) MainFormToolCommand.NEW_JOB_TOOL:
						// On OK the tool is switched to pan, the layers are cleared and the
						// projection is reset to null. The next layer loaded then decides the
						// projection again, as it does at start-up.
						if ( MessageBox.Show ( "새로운 작업을 수행하시겠습니까?", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk ) == DialogResult.OK )
						{
							InitializeCurrentTool2SelectTool ( false );
							uxMap.Layers.Clear ();
							uxMap.Projection = null;
							uxMap.MapFrame.ExtentsInitialized = true;
							uxMap.ResetBuffer ();
						}
						break;
					case ( int ) MainFormCommand.SETTINGS_OPEN:
					case ( int ) MainFormToolCommand.SETTINGS_OPEN_TOOL:
						// The returned success flag is not used here; on failure the handler has
						// already logged the error.
						LoadViewEnvironmentLayers ();
						break;
					case ( int ) MainFormCommand.ADD_LAYER:
					case ( int ) MainFormToolCommand.ADD_LAYER_TOOL:
						AddUserLayers ();
						break;
					case ( int ) MainFormCommand.SETTINGS_SAVE:
					case ( int ) MainFormToolCommand.SETTINGS_SAVE_TOOL:
						SaveViewEnvironmentLayers ();
						break;

					case ( int ) MainFormCommand.REFRESH_LAYER:
					case ( int ) MainFormToolCommand.REFRESH_LAYER_TOOL:
						// Passing null takes the else branch of m_legendList_OnChangeLayerList.
						// That branch re-sends the combo's current item to the legend instead of
						// rebinding the list.
						m_legendList_OnChangeLayerList ( null );
						break;
					case ( int ) MainFormCommand.HELP_CONTENTS:
                    case ( int ) MainFormToolCommand.HELP_CONTENTS_TOOL:
						// The Help folder's PDF is opened through Process.Start, which hands the
						// file to the program the shell associates with it.
						string helpPath = Path.Combine ( System.AppDomain.CurrentDomain.BaseDirectory, "Help", "ngiihelp.pdf" );
						Process process = Process.Start ( helpPath );

						// If the started viewer's window is minimized it is restored, then it is
						// brought to the foreground.
						IntPtr iptr = process.MainWindowHandle;
						if ( IsIconic ( iptr ) )
						{
							ShowWindow ( iptr, SW_RESTORE );
						}
						SetForegroundWindow ( iptr );
						break;
					case ( int ) MainFormCommand.HELP_ABOUT:
					case ( int ) MainFormToolCommand.HELP_ABOUT_TOOL:
						appInfoForm aifForm = new appInfoForm ();
						// Shown modally with this form as owner.
						aifForm.ShowDialog ( this );
						break;
					default:
						break;
				}
				#endregion
			}
			catch (System.Exception ex)
			{
				log.Error(ex.TargetSite.Name, ex);
			}
		}
		#endregion

		#region 폼 이벤트 처리(닫기, 화면 가시화 제어, 부동 윈도우 도킹, Visible 갱신 등)
		/// <summary>
		/// 폼 종료시 종료에 대한 판단 처리후 폼 종료
		/// </summary>
		/// <param name="sender">이벤트 전송 객체</param>
		/// <param name="e">이벤트 객체</param>
		private void mainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				// A close request while the map is busy is cancelled without a prompt, so a load
				// or add in progress cannot be cut off.
				if ( uxMap.IsBusy )
				{
					e.Cancel = true;
					return;
				}
				//종료에 대한 판단 처리
				DialogResult messageResult = MessageBox.Show("프로그램을 종료하시겠습니까? ", this.Text,
								MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
				// Only on OK is the selection symbol written back to environmentSet.nse; Cancel
				// keeps the form open. The symbol is saved only when the legend exists.
				if (messageResult == DialogResult.OK)
				{
					if (this.m_legendList != null)
					{
						WriteSelectedEnvirenmentSet();
					}
				}
				else
				{
					e.Cancel = true;
				}
			}
			catch (System.Exception ex)
			{
				log.Error(ex.TargetSite.Name, ex);
			}
		}

		#region 부동 윈도우 도킹 가능하도록 컨트롤 초기화 부분 부분
		/// <summary>
		/// 부동 윈도우 도킹 가능하도록 컨트롤 초기화 함수
		/// </summary>
		private void InitializeDockControl()
		{
			try
			{
				// DockExtender attaches the legend panel so it can float. labelLegend serves as
				// its caption handle and legendSplitter as its resize bar.
				m_DockController = new DockExtender(this);

				//종속 파일창 추가(명칭, 컨트롤, 컨트롤 스플리트)
				IFloaty floaty = m_DockController.Attach(pnlLegend, labelLegend, this.legendSplitter);
				floaty.Text = "레이어 목록";
				// When the floating legend docks again, floaty_Docking restores the z-order of the
				// map and the status strip.
				floaty.Docking += new EventHandler(floaty_Docking);
			}
			catch (System.Exception ex)
			{
				log.Error(ex.TargetSite.Name, ex);
			}
		}
		#endregion 부동 윈도우 도킹 가능하도록 컨트롤 초기화 부분 부분

		#region 원도우 가시화 변경 이벤트 처리
		/// <summary>
		/// Also called directly with null arguments from the load and add routines after they set
		/// IsBusy, which disables the legend for the length of the operation. The arguments are
		/// never read.
		/// </summary>
		private void uxMap_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				//레전드 컨트롤 잠금 해제
				pnlLegend.Enabled = !uxMap.IsBusy;
			}
			catch (System.Exception ex)
			{
				log.Error(ex.TargetSite.Name, ex);
			}
		}

		private void floaty_Docking(object sender, EventArgs e)
		{
			// Map to the front and status strip to the back restore the docking order after the
			// legend re-docks, and then the form is raised.
			uxMap.BringToFront();
			statusStrip.SendToBack();
			this.BringToFront();
		}
		#endregion 원도우 가시화 변경 이벤트 처리

		#region 레전드 조정 컨트롤 닫기 버튼 클릭시 처리 로직
		/// <summary>
		/// 범례 컨트롤 닫기 버튼 클릭시 처리 부분
		/// </summary>
		/// <param name="sender">이벤트를 발생시킨 객체</param>
		/// <param name="e">이벤트 객체</param>
		private void buttonLegendClose_Click(object sender, EventArgs e)
		{
			//화면 랜더링 금지
			uxMap.IsBusy = true;
			// The same busy, suspend and resume bracket as the legend toggle command.
			uxMap.MapFrame.SuspendEvents ();//프레임 처리 이벤트 금지

			// Hide sets Visible to false, so the next LEGEND_LIST_ON_OFF command shows the panel
			// again.
			try
			{
				//레전드 창 닫기 수행(레이어 뷰 컨트롤 닫기) 
				pnlLegend.Hide();
			}
			catch (System.Exception ex)
			{
				log.Error(ex.TargetSite.Name, ex);
			}
			finally
			{
				uxMap.MapFrame.ResumeEvents ();
				uxMap.IsBusy = false;//화면 랜더링 상태 해제
			}
		}//buttonLegendClose_Click
		#endregion 레전드 조정 컨트롤 닫기 버튼 클릭시 처리 로직

		#region 범례 라벨 표시 여부 변경에 따른 처리 로직
		/// <summary>
		/// 범례 레이블 가시화 여부 변경에 따른 처리 로직
		/// </summary>
		/// <param name="sender">이벤트를 발생시킨 객체</param>
		/// <param name="e">이벤트 객체</param>
		private void labelLegend_VisibleChanged(object sender, EventArgs e)
		{
			//화면 랜더링 금지
			uxMap.IsBusy = true;
			// The close button follows the caption label's visibility, wrapped in the same busy
			// bracket.
			uxMap.MapFrame.SuspendEvents ();//프레임 처리 이벤트 금지

			try
			{
				//레전드 닫기 버튼 화면 표시/비표시 상태 변경
				buttonLegendClose.Visible = labelLegend.Visible;
			}
			catch (System.Exception ex)
			{
				log.Error(ex.TargetSite.Name, ex);
			}
			finally
			{
				uxMap.MapFrame.ResumeEvents ();
				uxMap.IsBusy = false;//화면 랜더링 상태 해제
			}
		}
		#endregion 범례 라벨 표시 여부 변경에 따른 처리 로직
		#endregion 폼 이벤트 처리(닫기, 화면 가시화 제어, 부동 윈도우 도킹, Visible 갱신 등)

		#region 속성창 처리 로직(속성 테이블)
		/// <summary>
		/// 레전드 목록에서 레이어를 모두 제거시 발생되는 이벤트 처리 부분
		/// </summary>
		/// <param name="pLayer">대상 레이어</param>
		private void LegendList_OnClearLayers(ILayer pLayer)
		{
			try
			{
				// When the legend is emptied, the table window is closed whichever layer it
				// showed, and the ATTRIBUTE command button is unchecked.
				if ( m_aTableForm != null && !m_aTableForm.IsDisposed )
				{
					m_aTableForm.Close ();
					m_aTableForm = null;
					CommandBarControl tableButton = m_axCommandBarsHandler.FindControl ( ( int ) MainFormCommand.ATTRIBUTE );
					if ( tableButton != null )
					{
						tableButton.IsChecked = false;
					}
				}
			}
			catch ( System.Exception ex )
			{
				log.Error ( ex.TargetSite.Name, ex );
			}
		}// LegendList_OnClearLayers
		/// <summary>
		/// 레전드 목록에서 레이어를 제거 시도시 발생되여지는 이벤트 처리 부분
		/// </summary>
		/// <param name="pLayer">제거되는 레이어</param>
		private void LegendList_OnRemoveTable(ILayer pLayer)
		{
			try
			{
				if ( m_aTableForm != null && !m_aTableForm.IsDisposed )
				{
					// The table window holds one control, the AttributeTablePane added in
					// MakeAttributeTable, so Controls[0] is that pane.
					System.Windows.Forms.Control ctl = m_aTableForm.Controls[0];
					if ( ctl is AttributeTablePane )
					{
						AttributeTablePane atp = ( AttributeTablePane ) ctl;
						// The table is closed only if it shows the layer being removed; removing
						// any other layer leaves it open.
						if ( atp.FeatureLayer != null && atp.FeatureLayer.Equals ( pLayer ) )
						{
							m_aTableForm.Close ();
							m_aTableForm = null;
							CommandBarControl tableButton = m_axCommandBarsHandler.FindControl ( ( int ) MainFormCommand.ATTRIBUTE );
							if ( tableButton != null )
							{
								tableButton.IsChecked = false;
							}
						}
					}
				}
			}
			catch ( System.Exception ex )
			{
				log.Error ( ex.TargetSite.Name, ex );
			}
		}

		/// <summary>
		/// 레전드 목록의 테이블 버튼 클릭시 발생되는 이벤트 처리 부분
		/// </summary>
		/// <param name="pLayer">선택된 레이어</param>
		private void LegendList_OnOpenTable(ILayer pLayer)
		{
			// A wait cursor is shown for the whole call, and the finally block restores the
			// default cursor whatever happens.
			this.Cursor = Cursors.WaitCursor;
			try
			{
				// DoEvents lets the cursor change paint before the table loads.
				Application.DoEvents ();
				AttributeTablePane aTablePane = null;
				System.Windows.Forms.Control control = null;
				// An existing, undisposed window is reused: it is retitled, shown again if hidden,
				// and its pane is reused. Otherwise a new window and pane are built.
				if ( m_aTableForm != null && !m_aTableForm.IsDisposed )
				{
					// A null layer gives the window the generic attribute-table title.
					m_aTableForm.Text = ( pLayer != null ) ? pLayer.LegendText : "속성 테이블";

					if ( !m_aTableForm.Visible )
					{
						m_aTableForm.Visible = true;
					}
					control = m_aTableForm.Controls[0];
					if ( control is AttributeTablePane )
					{
						aTablePane = ( AttributeTablePane ) control;
						//테이블폼이 표시되여 있거나 해제되지 않았으면 true
						aTablePane.HiddenOrClosed = ( m_aTableForm.Visible || !m_aTableForm.IsDisposed );
					}
				}
				else
				{
					aTablePane = MakeAttributeTable ( pLayer );
				}

				if ( aTablePane != null )
				{
					// A layer that is not an IFeatureLayer sets the pane's FeatureLayer to null,
					// so no table data is shown.
					aTablePane.FeatureLayer = ( pLayer is IFeatureLayer ) ? ( IFeatureLayer ) pLayer : null;
				}
				// The ATTRIBUTE button's checked state is set from the pane's HiddenOrClosed flag.
				CommandBarControl tableButton = m_axCommandBarsHandler.FindControl ( ( int ) MainFormCommand.ATTRIBUTE );
				if ( tableButton != null )
				{
					tableButton.IsChecked = aTablePane.HiddenOrClosed;
				}
				Application.DoEvents ();
			}
			catch ( System.Exception ex )
			{
				log.Error ( ex.TargetSite.Name, ex );
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}


		#endregion 속성창 조정 로직(속성 테이블)

		#region 레이어 목록 콤보 변경에 대한 초기화
		/// <summary>
		/// 레이어 목록의 네임콤보  항목 싱크 처리및 초기화
		/// </summary>
		/// <param name="mapLayers">레이어 목록</param>
		private void m_legendList_OnChangeLayerList ( IList<MapLayer> mapLayers )
		{
			try
			{
				CommandBarControl aCommandBarCTL = m_axCommandBarsHandler.FindControl ( ( int ) MainFormCommand.SELECT_LAYER_COMBO );
				if ( aCommandBarCTL != null )
				{
					ToolStripComboBox aCB = aCommandBarCTL.GetToolStripComboBox ();
					// The current selection is remembered before rebinding so it can be restored
					// afterwards.
					Object target = aCB.ComboBox.SelectedItem;
					if ( mapLayers != null )
					{
						// Removing the handler before adding it keeps exactly one subscription,
						// however often the list changes.
						aCB.ComboBox.SelectedValueChanged -= new EventHandler ( ComboBox_SelectedValueChanged );
						aCB.ComboBox.SelectedValueChanged += new EventHandler ( ComboBox_SelectedValueChanged );
						// Clearing DataSource first lets DisplayMember and ValueMember change
						// before the new list is bound.
						aCB.ComboBox.DataSource = null;
						aCB.ComboBox.DisplayMember = "LayerAliasName";
						aCB.ComboBox.ValueMember = "IsSelectedLayer";

						// Layers appear in the combo sorted by alias. For example, aliases C, A
						// and B are listed as A, B, C, whatever their legend order.
						List<MapLayer> mapLayerList = mapLayers.AsEnumerable<MapLayer> ().OrderBy ( x=>x.LayerAliasName ).ToList<MapLayer>();
						aCB.ComboBox.DataSource = mapLayerList;
						// The earlier selection is put back only when there was one and the new
						// list is not empty.
						if ( target != null && mapLayerList.Count > 0 ) aCB.ComboBox.SelectedItem = target;
					}
					else
					{
						// With null, as sent by the REFRESH_LAYER command, the list is not
						// rebound; the combo's current item is re-sent to the legend as the
						// selected layer.
						m_legendList.ChangeSeletedLayer ( ( MapLayer ) target );
					}
				}
			}
			catch ( System.Exception ex)
			{
				log.Error ( ex.TargetSite.Name,ex );
			}
		}

		/// <summary>
		/// Runs when the combo selection changes, including during a rebind, and makes the chosen
		/// MapLayer the legend's selected layer.
		/// </summary>
		private void ComboBox_SelectedValueChanged ( object sender, EventArgs e )
		{
			try
			{
				ComboBox comboBox = ( ComboBox ) sender;
				MapLayer layer = ( MapLayer ) comboBox.SelectedItem;
				m_legendList.ChangeSeletedLayer ( layer );
			}
			catch ( System.Exception ex )
			{
				log.Error ( ex.TargetSite.Name, ex );
			}
		}//ChangeLayerListEvent
		#endregion 레이어 목록 콤보 변경에 대한 초기화

		#region 개발 로직(속성 테이블 컨트롤 생성)
		/// <summary>
		/// 속성 테이블 함수 생성
		/// </summary>
		/// <returns>생성된 속성 테이블 함수</returns>
		private AttributeTablePane MakeAttributeTable(ILayer pLayer)
		{
			// Stays null if construction throws, and null is then returned to
			// LegendList_OnOpenTable.
			AttributeTablePane aTablePane = null;
			try
			{
				aTablePane = new AttributeTablePane();
				aTablePane.Dock = DockStyle.Fill;
				// The new window is stored in m_aTableForm at once, so later open, remove and
				// clear events find and reuse it.
				m_aTableForm = new Form();
				m_aTableForm.Controls.Add(aTablePane);
				m_aTableForm.WindowState = FormWindowState.Normal;
				m_aTableForm.StartPosition = FormStartPosition.CenterParent;
				// A 600 by 300 resizable tool window that is not shown in the taskbar, centred on
				// its parent.
				m_aTableForm.Size = new Size ( 600, 300 );
				m_aTableForm.Text = ( pLayer != null ) ? pLayer.LegendText : "속성 테이블";
				m_aTableForm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				m_aTableForm.ShowInTaskbar = false;
				// Owning the window keeps it above the main form and closes it along with the main
				// form.
				m_aTableForm.Owner = this;
				m_aTableForm.Show ();
			}
			catch (System.Exception ex)
			{
				log.Error(ex.TargetSite.Name, ex);
			}
			return aTablePane;
		}// MakeAttributeTable 
		#endregion 개발 로직(속성 테이블 컨트롤 생성)

		/// <summary>
		/// 설정파일(화면범위, 레이어 경로 및 속성)에 따른 불러오기
		/// </summary>
		private bool LoadViewEnvironmentLayers()
		{
			// Returns true only when the whole file was read and applied. Cancelling the dialog
			// returns false before anything on the map changes.
			bool bOk = false;
			Cursor lastCursor = uxMap.Cursor;
			Extent extent = null;
			MapLayerCollection mapLayerCollection = new MapLayerCollection();
			try
			{
				// Only a warning: the way to back out is to cancel the file dialog that follows.
				if (uxMap.Layers.Count > 0)
				{
					MessageBox.Show("파일을 불러올 경우 화면 내용은 모두사라집니다.", "열기", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				OpenFileDialog dialog = new OpenFileDialog();
				dialog.Multiselect = false;
				dialog.Title = "설정파일 열기";
				dialog.Filter = "NGI ShapeViewer Document Set(*.nss)|*.nss";
				if ( dialog.ShowDialog () != DialogResult.OK )
					return false;
				// From here on, the tool is switched to pan, the map is marked busy, frame events
				// are suspended and commands are blocked. The finally block undoes each of these
				// whether loading succeeds or throws.
				InitializeCurrentTool2SelectTool ( false );
				// Read again after the tool switch, so the finally block restores the cursor the
				// map has once pan is active.
				lastCursor = uxMap.Cursor;
				this.Cursor = uxMap.Cursor = Cursors.WaitCursor;
				uxMap.IsBusy = true;
				uxMap.IsZoomedToMaxExtent = false;
				uxMap.MapFrame.SuspendEvents ();
				m_axCommandBarsHandler.CommandController.IsCommandBusy = true;
				string filePath = dialog.FileName;

				//맵 초기화
				m_legendList.AddEventLengendView = false;
				m_legendList.ClearsLegendView ();
				uxMap.Layers.Clear ();
				uxMap.Projection = null;
				uxMap.MapFrame.ExtentsInitialized = true;
				uxMap.ResetBuffer();
				// Called directly to disable the legend panel now that IsBusy is set.
				uxMap_Paint ( null, null );

				//파일 불러오기
				ProjectionInfo projectionInfo = null;
				XmlDocument xmlDoc = new XmlDocument();
				// With a null XmlResolver, the loader does not fetch external DTDs or entities
				// referenced by the file.
				xmlDoc.XmlResolver = null;
                //설정파일 위치 (레이어 파일 경로가 바뀐 경우 사용)
                string forlder = Path.GetDirectoryName (dialog.FileName);

				xmlDoc.Load(filePath);
				// ViewExtent is optional. Without it, the map zooms to the full extent of the
				// loaded layers at the end.
				XmlNode viewExtentNode = xmlDoc.SelectSingleNode ( "/View/ViewExtent" );
				if ( viewExtentNode != null )
				{
					// The bounds are parsed with the current culture, the same culture the
					// ToString calls in SaveViewEnvironmentLayers use.
					double minX = double.Parse ( viewExtentNode.Attributes[ "MinX" ].Value );
					double minY = double.Parse ( viewExtentNode.Attributes[ "MinY" ].Value );
					double maxX = double.Parse ( viewExtentNode.Attributes[ "MaxX" ].Value );
					double maxY = double.Parse ( viewExtentNode.Attributes[ "MaxY" ].Value );
					extent = new Extent ( minX, minY, maxX, maxY );
				}
				// Layers are read in document order, which is the legend's top-to-bottom order as
				// it was saved.
				XmlNodeList layerList = xmlDoc.SelectNodes("/View/Layer");
				foreach (XmlNode layerxNode in layerList)
				{
					// A layer needs its .shp, .shx and .dbf files side by side. If one is missing
					// at the stored path, the file name is tried in the .nss file's folder, and
					// the layer is skipped if that fails too; for example, a stored
					// C:\old\roads.shp with the .nss in D:\set is retried as D:\set\roads.shp.
					string source = layerxNode["FilePath"].InnerText;
					if ( !File.Exists ( Path.ChangeExtension ( source, ".shp" ) ) ||
						!File.Exists ( Path.ChangeExtension ( source, ".shx" ) ) ||
						!File.Exists ( Path.ChangeExtension ( source, ".dbf" ) ) )
					{
#region 경로 변경에 따른 파일 체크용
						source = Path.Combine(forlder, Path.GetFileName(source));
						if (!File.Exists(Path.ChangeExtension(source, ".shp")) ||
							!File.Exists(Path.ChangeExtension(source, ".shx")) ||
							!File.Exists(Path.ChangeExtension(source, ".dbf")))
						{
#endregion
							continue;
						}
					}

					// The first layer that supplies a projection fixes it for all later layers. A
					// .prj file is opened only while projectionInfo is still null, and the dialog
					// appears only for the first layer that lacks both.
					string prURL = Path.ChangeExtension(source, ".prj");

					if (File.Exists(prURL))
					{
						if (projectionInfo == null)
						{
							projectionInfo = ProjectionInfo.Open(prURL);
						}
					}
					else
					{
						if (projectionInfo == null)
						{
							frmProjection frmProjection = new frmProjection(uxMap);
							frmProjection.OnApplySelectedProjection += new frmProjection.ProjectionEventHandler(frmProjection_OnApplySelectedProjection);
							// On OK the projection is read back from the map, where
							// frmProjection_OnApplySelectedProjection stored the user's choice.
							if (frmProjection.ShowDialog() == DialogResult.OK)
							{
								projectionInfo = uxMap.Projection;
							}
						}
					} // if - File.Exists( (Path.ChangeExtension(Source,".prj")) )

					// The map's progress handler is given to the default data manager the first
					// time one exists, and it is not replaced afterwards.
					if (DataManager.DefaultDataManager.ProgressHandler == null)
					{
						if (uxMap.ProgressHandler != null)
						{
							DataManager.DefaultDataManager.ProgressHandler = uxMap.ProgressHandler;
						}
					}

					// Each file is opened through the default DataManager and cast to IFeatureSet.
					IFeatureSet featureSet = ( IFeatureSet ) DataManager.DefaultDataManager.OpenFile ( source, false );
					// Shapefiles with no rows are reported and skipped, so they never reach the
					// legend or the map.
					if ( featureSet.NumRows() == 0 )
					{
						MessageBox.Show ( string.Format ( "{0} 파일의 데이터가 존재하지 않습니다.", featureSet.Filename ), "열기", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
						continue;
					}
					featureSet.UpdateExtent ();
					featureSet.IndexMode = true;

					if (projectionInfo != null)
					{
						// The shared projection is assigned to each set, so every loaded layer
						// carries the same one.
						featureSet.Projection = projectionInfo;
					}

					mapLayerCollection.Add ( featureSet );
					// MakeLayerProperty gets the layer just added, which is the last in the
					// collection, and applies the visibility, label and legend classes saved in
					// that layer's XML node.
					MakeLayerProperty ( layerxNode, mapLayerCollection[mapLayerCollection.Count - 1] );
				}

				// All loaded layers start unselected.
				mapLayerCollection.AsEnumerable<IMapLayer> ().ToList<IMapLayer>().ForEach ( x=>x.IsSelected = false ) ;
				// The map draws its layer list bottom-up, while the file lists layers top-down.
				// For example, a file listing roads then rivers gives map order rivers, roads, so
				// roads is drawn on top.
				mapLayerCollection.Reverse();//레이어 순서 문서순서 에서 화면의 순서로 변경

				m_legendList.RefreshLegendView (mapLayerCollection);

				uxMap.Layers.AddRange ( mapLayerCollection.AsEnumerable<IMapLayer>() );
				// The projection is set on the map after the layers are in place, and only when
				// one was found or chosen.
				if (projectionInfo != null) uxMap.Projection = projectionInfo;
				// A saved extent takes precedence. Otherwise the map zooms to its full extent, but
				// only if the legend reports any features.
				if ( extent != null )
				{
					uxMap.MapFrame.ViewExtents = extent;
					uxMap.Invalidate ();
				}
				else
				{
					if(m_legendList.ExistsLayerFearures()) uxMap.ZoomToMaxExtent();
				}
				bOk = true;
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Debug.Print(ex.StackTrace);
				log.Error(ex.TargetSite.Name, ex);
			}
			finally
			{
				// Runs on success, on an exception and on an early return after the dialog was
				// accepted, so the busy state never sticks.
				m_axCommandBarsHandler.CommandController.IsCommandBusy = false;
				m_legendList.AddEventLengendView = true;
				uxMap.MapFrame.ResumeEvents ();
				uxMap.IsBusy = false;
				this.Cursor = Cursors.Default;
				uxMap.Cursor = lastCursor;
			}// try - catch - finally
			return bOk;
		}// LoadViewEnvironmentLayers
		/// <summary>
		/// NGI Shape 코드표 읽기 (캐쉬 저장)
		/// </summary>
		private void ReadNGILayerCode()
		{
			try
			{
				// The cache is replaced on each call. If parsing fails partway, the codes read
				// before the error stay in the list and a message box reports that the file could
				// not be read.
				m_NGILayerCodes = new List<NGILayerCode> ();
				// Schema\NGILayersDef.nst in the program folder. A missing file, or a missing
				// CdName, NgiName, Alias, GeometryType, NGILayerType or order attribute, ends in
				// the catch block.
				string file = Path.Combine ( System.AppDomain.CurrentDomain.BaseDirectory, @"Schema\NGILayersDef.nst" );
				XmlDocument doc = new XmlDocument ();
				doc.Load ( file );
				XmlNodeList xList = doc.SelectNodes ( "/Layers/Layer" );
				//정의된 레이어 형식을 기반으로 값을 가져오기
				foreach ( XmlNode node in xList )
				{
					string cdName = node.Attributes[ "CdName" ].Value;
					string ngiName = node.Attributes[ "NgiName" ].Value;
					string aliasName = node.Attributes[ "Alias" ].Value;
					string gType = node.Attributes[ "GeometryType" ].Value;
					string ngiLType = node.Attributes[ "NGILayerType" ].Value;
					string order = node.Attributes[ "order" ].Value;
					NGILayerCode nLc = new NGILayerCode ( cdName, ngiName, aliasName, gType, ngiLType, order );
					// The IsVisible, IsVisibleLabel, Label and LgndItems child elements are
					// optional; an absent one leaves that part of the NGILayerCode as constructed.
					XmlNode xNode = node.SelectSingleNode ( "IsVisible" );
					if ( xNode != null )
						nLc.IsVisible = bool.Parse ( xNode.InnerText );

					xNode = node.SelectSingleNode ( "IsVisibleLabel" );
					if ( xNode != null )
						nLc.IsVisibleLabel = bool.Parse ( xNode.InnerText );

					xNode = node.SelectSingleNode ( "Label" );
					if ( xNode != null )
					{
						// Once a Label element exists, all five of its attributes are required.
						// IsBold and TextSize must parse as bool and float, or loading stops here.
						LabelDef lDef = new LabelDef ();
						lDef.LabelField = xNode.Attributes[ "LabelField" ].Value;
						lDef.FontColor = xNode.Attributes[ "FontColor" ].Value;
						lDef.FontName = xNode.Attributes[ "FontName" ].Value;
						lDef.IsBold = bool.Parse ( xNode.Attributes[ "IsBold" ].Value );
						lDef.TextSize = float.Parse ( xNode.Attributes[ "TextSize" ].Value );
						nLc.LabelDef = lDef;
					}

					xNode = node.SelectSingleNode ( "LgndItems" );
					if ( xNode != null )
					{
						LgndItemDefs lgndItemDefs = new LgndItemDefs ();
						lgndItemDefs.UniqueFieldName = xNode.Attributes[ "UniqueFieldName" ].Value;
						lgndItemDefs.classificationType = xNode.Attributes[ "classificationType" ].Value;
						// Each LgndItem element becomes one legend class definition, kept in
						// document order. Its numeric and boolean attributes are parsed strictly,
						// like the label's.
						XmlNodeList lgndItems = xNode.SelectNodes ( "LgndItem" );
						if ( lgndItems != null )
						{
							lgndItemDefs.LgndItemDefList = new List<LgndItemDef> ();
							foreach ( XmlNode lgndItem in lgndItems )
							{
								LgndItemDef itemDef = new LgndItemDef ();
								itemDef.LegendText = lgndItem.Attributes[ "LegendText" ].Value;
								itemDef.FillColor = lgndItem.Attributes[ "FillColor" ].Value;
								itemDef.OutlineColor = lgndItem.Attributes[ "OutlineColor" ].Value;
								itemDef.OutlineWidth = double.Parse ( lgndItem.Attributes[ "OutlineWidth" ].Value );
								itemDef.PointSize = int.Parse ( lgndItem.Attributes[ "PointSize" ].Value );
								itemDef.SimplePointSymbolType = lgndItem.Attributes[ "SimplePointSymbolType" ].Value;
								itemDef.UseFillColor = bool.Parse ( lgndItem.Attributes[ "UseFillColor" ].Value );
								itemDef.UseOutline = bool.Parse ( lgndItem.Attributes[ "UseOutline" ].Value );
								lgndItemDefs.LgndItemDefList.Add ( itemDef );
							}
						}
						nLc.LgndItemDefs = lgndItemDefs;
					}
					m_NGILayerCodes.Add ( nLc );
				}//foreach 종료

			}
			catch ( System.Exception ex )
			{
				log.Error ( ex.TargetSite.Name, ex );
				MessageBox.Show ( "NGILayersDef.nst 파일을 읽을 수 없습니다." );
			}
		}//ReadNGILayerCode
		/// <summary>
		/// 맵에 추가 되는 레이어를 캐쉬 리스트를 기반으로 가시성 부분 및 레전드 수정화 가능한 부분 초기화
		/// </summary>
		/// <param name="layer">맵에 추가되는 레이어</param>
		private void ChangeLayerPropertyAdded ( IMapLayer layer )
		{
			try
			{
				// A code matches when its CdName or Alias equals the layer's legend text, ignoring
				// case; only the first match is applied. For example, a layer titled ROADS takes a
				// code whose CdName is roads.
				foreach ( NGILayerCode nLc in m_NGILayerCodes )
				{
					if ( nLc.CdName.Equals ( layer.LegendText, StringComparison.CurrentCultureIgnoreCase ) ||
						nLc.Alias.Equals ( layer.LegendText, StringComparison.CurrentCultureIgnoreCase ) )
					{
						//가시성 속성 수정
						layer.IsVisible = nLc.IsVisible;
						//레이블 표시 설정
						MapTools.MakeLabelField ( layer, nLc.LabelDef );
						//분류 표시 처리
						MapTools.MakeLegendItems ( layer, nLc.LgndItemDefs );
						break;
					}
				}//foreach 종료
			}
			catch ( System.Exception ex )
			{
				System.Diagnostics.Debug.Print ( ex.StackTrace );
				log.Error ( ex.TargetSite.Name, ex );
			}
		}

		#region SHP 추가 (레이어 추가후 값 로드)
		/// <summary>
		/// 여러개의 SHP 파일을 한번에 로드해 주는 로직
		/// </summary>
		public void AddUserLayers()
		{
			// Unlike LoadViewEnvironmentLayers, this adds to the layers already on the map and
			// keeps the map's projection and, when features are shown, its view.
			Cursor lastCursor = uxMap.Cursor;
			Extent extent = null;
			IMapLayerCollection mapLayerCollection = new MapLayerCollection();
			try
			{
				#region 파일 오픈 다이얼로그 생성
				OpenFileDialog dialog = new OpenFileDialog();
				dialog.Multiselect = true;
				dialog.Title = "SHP 파일 추가";
				dialog.Filter = "(*.shp)|*.shp";
				if ( dialog.ShowDialog () != DialogResult.OK )
					return;
				#endregion

				// Passing true switches to pan only if a feature-selection tool is active.
				InitializeCurrentTool2SelectTool ( true );

				lastCursor = uxMap.Cursor;
				// Same busy bracket as the settings load: cursor, commands, legend events, IsBusy
				// and frame events are all restored in finally.
				this.Cursor = uxMap.Cursor = Cursors.WaitCursor;
				m_axCommandBarsHandler.CommandController.IsCommandBusy = true;
				m_legendList.AddEventLengendView = false;
				uxMap.IsBusy = true;
				uxMap.IsZoomedToMaxExtent = false;
				uxMap.MapFrame.SuspendEvents ();


				uxMap_Paint ( null, null );

				//맵 뷰 처리
				if (m_legendList.ExistsLayerFearures())
				{
					// With features already shown the current view is kept. Otherwise extent stays
					// null and the map zooms to the new layers at the end.
					extent = uxMap.MapFrame.ViewExtents;
				}

				ProjectionInfo projectionInfo = null;
				// Once the map has layers, its projection is used for every new file, so their
				// .prj files and the projection dialog are skipped.
				if (uxMap.Layers.Count > 0)
				{
					projectionInfo = uxMap.Projection;
				}

				MapLayerCollection openedLayers = new MapLayerCollection();

				#region 전체 SHP 파일 처리
				// Files are processed in the dialog's order. Any file missing its .shx or .dbf
				// companion is skipped without a message.
				foreach ( string source in dialog.FileNames )
				{
					if ((!File.Exists(Path.ChangeExtension(source, ".shp")))
						|| (!File.Exists(Path.ChangeExtension(source, ".shx")))
						|| (!File.Exists(Path.ChangeExtension(source, ".dbf"))))
					{
						continue;
					}
					//같은 파일을 두번 로드 하지 않도록 수정
					if ( ( openedLayers.AsEnumerable<IMapLayer> ().Where ( x => ( ( IFeatureSet ) x.DataSet ).Filename.Equals ( source, StringComparison.CurrentCultureIgnoreCase ) ).Count () > 0 ) ||
						( uxMap.Layers.AsEnumerable<IMapLayer> ().Where ( x => ( ( IFeatureSet ) x.DataSet ).Filename.Equals ( source, StringComparison.CurrentCultureIgnoreCase ) ).Count () > 0 ) )
					{
						MessageBox.Show ( string.Format ( "{0} 파일과 동일한 파일을 로드할 수 없습니다.", source ), "Shape파일 추가", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
						continue;
					}
					string prURL = Path.ChangeExtension(source, ".prj");//prj는 좌표계 정보가 포함되여 있음

					if ( File.Exists ( prURL ) )
					{
						if ( projectionInfo == null )
						{
							projectionInfo = ProjectionInfo.Open ( prURL );
						}
					}
					else
					{
						#region 좌표계 선택
						if ( projectionInfo == null )
						{
							frmProjection frmProjection = new frmProjection ( uxMap );
							frmProjection.OnApplySelectedProjection += new frmProjection.ProjectionEventHandler ( frmProjection_OnApplySelectedProjection );
							if ( frmProjection.ShowDialog () == DialogResult.OK )
							{
								projectionInfo = uxMap.Projection;
							}
						}
						#endregion 
					}

					if (DataManager.DefaultDataManager.ProgressHandler == null)
					{
						if (uxMap.ProgressHandler != null)
						{
							DataManager.DefaultDataManager.ProgressHandler = uxMap.ProgressHandler;
						}
					}
					// The map's progress handler is shared with the data manager the same way as
					// in the settings load.
					IFeatureSet featureSet = ( IFeatureSet ) DataManager.DefaultDataManager.OpenFile ( source, false );
					
					// Files with no rows are reported and skipped.
					if ( featureSet.NumRows () == 0 )
					{
						MessageBox.Show ( string.Format ( "{0} 파일의 데이터가 존재하지 않습니다.", featureSet.Filename ), "Shape파일 추가", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
						continue;
					}
					featureSet.UpdateExtent ();

					featureSet.IndexMode = true;


					//좌표계가 있는 경우 현재 좌표계로 수정
					if ( projectionInfo != null )
					{
						featureSet.Projection = projectionInfo;
					}

					openedLayers.Add ( featureSet );
					// Applies the matching cached code's visibility, label and legend classes to
					// the layer just added.
					ChangeLayerPropertyAdded ( openedLayers[openedLayers.Count - 1] );
				}//foreach종료
				#endregion

				// When every chosen file was skipped, the map and legend are left as they were.
				if(openedLayers.Count > 0)
				{
					// Each new layer is wrapped in an OrderByLayer so it can carry a sort index
					// taken from the code table.
					List<OrderByLayer> orderByLayerList = new List<OrderByLayer> ();

					//레이어 집계
					openedLayers.AsEnumerable<IMapLayer> ().ToList ().ForEach ( x => orderByLayerList.Add ( new OrderByLayer ( x ) ) );
					orderByLayerList.ForEach ( x =>
					{
    					x.Layer.IsSelected = false;
						// Every code that matches the layer's legend text assigns its
						// LayerDefalutOrder, so the last match wins. Layers with no match keep
						// whatever index OrderByLayer gives them.
						m_NGILayerCodes.Where ( y => y.CdName.Equals ( x.Layer.LegendText, StringComparison.CurrentCultureIgnoreCase ) || y.Alias.Equals ( x.Layer.LegendText, StringComparison.CurrentCultureIgnoreCase ) )
						.ToList().ForEach ( y => x.Index = y.LayerDefalutOrder );
					} );

					//집계된 레이어 INDEX 순서에 따라 추가
					mapLayerCollection.AddRange ( orderByLayerList.OrderBy ( x => x.Index ).Select ( x => x.Layer ) );
					// The wrappers are no longer needed once the sorted layers are in
					// mapLayerCollection.
					orderByLayerList.Clear ();

					#region 정렬된 레이어 리스트를 legendList로 세팅하고 맵에 세팅
					//레전드에 레이어 추가, 정렬
					m_legendList.RefreshLegendView ( mapLayerCollection );

					//레전드 순서에 따라 맵 레이어 재구성
					uxMap.Layers.Clear ();
					// The map is rebuilt from the legend's full list in reverse. The legend's top
					// entry is therefore added last and drawn on top, and earlier layers are
					// reordered to match the legend as well.
					uxMap.Layers.AddRange ( m_legendList.GetMapLayers.Reverse ().Select ( x => x.Layer ) );
					#endregion

					// Set only when a projection came from the map, a .prj file or the dialog.
					if ( projectionInfo != null ) uxMap.Projection = projectionInfo;

					// The kept view is restored. Otherwise the map zooms to the full extent when
					// any features exist.
					if ( extent != null )
					{
						uxMap.MapFrame.ViewExtents = extent;
						uxMap.Invalidate ();
					}
					else
					{
						if ( m_legendList.ExistsLayerFearures () ) uxMap.ZoomToMaxExtent ();
					}
				}
			}
			catch ( System.Exception ex )
			{
				System.Diagnostics.Debug.Print ( ex.StackTrace );
				log.Error ( ex.TargetSite.Name, ex );
			}
			finally
			{
				//방어코드
				m_axCommandBarsHandler.CommandController.IsCommandBusy = false;
				// Legend events resume only after the map has its new layers.
				m_legendList.AddEventLengendView = true;
				uxMap.MapFrame.ResumeEvents ();
				uxMap.IsBusy = false;
				this.Cursor = Cursors.Default;
				uxMap.Cursor = lastCursor;
			}//try - catch - finally
		} // AddUserLayers 사용자 추가

		/// <summary>
		/// 프로젝션 이벤트
		/// </summary>
		private void frmProjection_OnApplySelectedProjection(ProjectionInfo projectionInfo)
		{
			try
			{
				// Sets the chosen projection on the map and on the data set of every layer already
				// on it. The load and add loops then read the choice back from uxMap.Projection.
				uxMap.Projection = projectionInfo;

				FeatureSet featureSet;
				foreach ( IMapLayer mapLayer in uxMap.Layers )
				{
					featureSet = ( FeatureSet ) mapLayer.DataSet;
					featureSet.Projection = projectionInfo;
				}
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Debug.Print(ex.StackTrace);
				log.Error(ex.TargetSite.Name, ex);
			}
		}// frmProjection_OnApplySelectedProjection

		/// <summary>
		/// 레이어 속성 조정
		/// </summary>
		/// <param name="layerxNode">레이어의 xml 노드</param>
		/// <param name="layer">대상 레이어</param>
		private void MakeLayerProperty ( XmlNode layerxNode, IMapLayer layer )
		{
			try
			{
				#region 가시화 속성 처리
				// IsVisible is required. A missing element throws, the error is logged, and the
				// label and legend steps below are skipped for this layer.
				bool isVisible = bool.Parse(layerxNode["IsVisible"].InnerText);
				layer.IsVisible = isVisible;
				#endregion

				#region Label 속성 처리
				// Label and LgndItems may be absent, in which case SelectSingleNode returns null
				// and that null is what MapTools receives.
				XmlNode labelNode = layerxNode.SelectSingleNode("Label");
				MapTools.MakeLabelField(layer, labelNode);
				#endregion

				#region 분류레벨 속성 처리
				XmlNode lgndItemsNode = layerxNode.SelectSingleNode("LgndItems");
				MapTools.MakeLegendItems(layer, lgndItemsNode);
				#endregion
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Debug.Print(ex.StackTrace);
				log.Error(ex.TargetSite.Name, ex);
			}
		}// MakeLayerProperty

		/// <summary>
		/// 맵 화면 의 뷰 및 등록된 레이어 환경 설정에 대한 다른 이름 저장 출력
		/// </summary>
		private void SaveViewEnvironmentLayers()
		{
			// Writes the .nss format that LoadViewEnvironmentLayers reads: a View root holding one
			// ViewExtent and one Layer element per legend layer.
			System.Windows.Forms.SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = "NGI ShapeViewer Document Set(*.nss)|*.nss";
			dialog.Title = "설정파일 저장";
			dialog.OverwritePrompt = true;
			dialog.RestoreDirectory = true;
			if ( dialog.ShowDialog () != DialogResult.OK )
				return;
			string filePath = dialog.FileName;
			// The writer creates the file before anything is written. The finally block closes it
			// even when writing throws.
			XmlTextWriter xtw = new XmlTextWriter(filePath, Encoding.UTF8);
			xtw.Formatting = Formatting.Indented;
			xtw.WriteStartDocument();
			try
			{
				xtw.WriteStartElement("View");

				//화면 가시영역 정보 저장 
				xtw.WriteStartElement("ViewExtent");
				// Extent values use default double formatting, which is read back with
				// double.Parse on load.
				xtw.WriteAttributeString("MinX" , uxMap.ViewExtents.MinX.ToString ());
				xtw.WriteAttributeString("MinY" , uxMap.ViewExtents.MinY.ToString ());
				xtw.WriteAttributeString("MaxX" , uxMap.ViewExtents.MaxX.ToString ());
				xtw.WriteAttributeString("MaxY" , uxMap.ViewExtents.MaxY.ToString ());
				xtw.WriteEndElement();

				#region 맵 화면 정보 저장 - 경로,  가시화, 라벨 및 분류 방식 등
				//각 레이어 정보 저장
				IList<MapLayer> mapLayerList = m_legendList.GetMapLayers;
				// Layers are written in legend order, top first; loading reverses this order for
				// the map.
				foreach ( MapLayer mapLayer in mapLayerList )
				{
					xtw.WriteStartElement("Layer");
					xtw.WriteStartElement("FilePath");
					// The full path is stored, and loading falls back to the .nss file's own
					// folder when this path no longer exists.
					xtw.WriteString(mapLayer.FilePath);
					xtw.WriteEndElement();
					// GeometryType and IsVisibleLabel are saved, but the loader in this form reads
					// only FilePath and IsVisible directly and passes Label and LgndItems to
					// MapTools.
					xtw.WriteStartElement("GeometryType");
					xtw.WriteString(mapLayer.GeometryType.ToString());
					xtw.WriteEndElement();
					xtw.WriteStartElement("IsVisible");
					xtw.WriteString(mapLayer.IsVisible.ToString());
					xtw.WriteEndElement();
					xtw.WriteStartElement("IsVisibleLabel");
					xtw.WriteString(mapLayer.IsVisibleLabel.ToString());
					xtw.WriteEndElement();

					#region 레벨 정보
					xtw.WriteStartElement("Label");
					// Colors are stored as hex strings, and booleans and numbers in their default
					// ToString form.
					xtw.WriteAttributeString("LabelField", mapLayer.FeatureLgndCategory.LabelField);
					xtw.WriteAttributeString("FontColor", mapLayer.FeatureLgndCategory.LabelProperty.FontColor2Hexa);
					xtw.WriteAttributeString("FontName", mapLayer.FeatureLgndCategory.LabelProperty.FontName);
					xtw.WriteAttributeString("IsBold", mapLayer.FeatureLgndCategory.LabelProperty.IsBold.ToString());
					xtw.WriteAttributeString("TextSize", mapLayer.FeatureLgndCategory.LabelProperty.TextSize.ToString());
					xtw.WriteEndElement();

					xtw.WriteStartElement("LgndItems");
					xtw.WriteAttributeString("UniqueFieldName", mapLayer.UniqueFieldName);
					xtw.WriteAttributeString("classificationType", mapLayer.ClassificationType.ToString());
					// One LgndItem is written per legend class, in legend order. The point shape is
					// written as its SimplePointSymbolType name, which MapTools.MakeLegendItems reads back.
					foreach ( LgndItem lgndItem in mapLayer.FeatureLgndCategoryLegendItemList )
					{
						xtw.WriteStartElement("LgndItem");
						xtw.WriteAttributeString("LegendText", lgndItem.LegendText);
						xtw.WriteAttributeString("FillColor", lgndItem.GeometrySymbolDefinition.FillColor2Hexa);
						xtw.WriteAttributeString("OutlineColor", lgndItem.GeometrySymbolDefinition.OutlineColor2Hexa);
						xtw.WriteAttributeString("OutlineWidth", lgndItem.GeometrySymbolDefinition.OutlineWidth.ToString());
						xtw.WriteAttributeString("PointSize", lgndItem.GeometrySymbolDefinition.PointSize.ToString());
						xtw.WriteAttributeString("SimplePointSymbolType", lgndItem.GeometrySymbolDefinition.SimplePointSymbolType.ToString());
						xtw.WriteAttributeString("UseFillColor", lgndItem.GeometrySymbolDefinition.UseFillColor.ToString());
						xtw.WriteAttributeString("UseOutline", lgndItem.GeometrySymbolDefinition.UseOutline.ToString());
						xtw.WriteEndElement();
					}
					// Closes LgndItems, and the next line closes the Layer element.
					xtw.WriteEndElement();
					#endregion 레벨 정보

					xtw.WriteEndElement();
				}
				#endregion 맵 화면 정보 저장 - 경로,  가시화, 라벨 및 분류 방식 등
				// Closes the View root; the document end is completed when the writer closes in
				// finally.
				xtw.WriteEndElement();
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Debug.Print(ex.StackTrace);
				log.Error(ex.TargetSite.Name, ex);
			}
			finally
			{
				xtw.Close();
			}
		}// SaveViewEnvironmentLayers

		/// <summary>
		/// 환경 파일(environmentSet.nse)에 저장된 선택 피쳐 심볼 내용을 수정한다.
		/// </summary>
		private void WriteSelectedEnvirenmentSet()
		{
			try
			{
				// Edits the existing environmentSet.nse in place. It must already contain
				// /Define/SelectedFeatureSet, or nothing is saved.
				XmlDocument xDoc = new XmlDocument ();
				string path = Path.Combine ( System.AppDomain.CurrentDomain.BaseDirectory, "environmentSet.nse" );
				xDoc.Load ( path );

				//선택된 피쳐 심볼 변경
				XmlNode xNode = xDoc.SelectSingleNode ( "/Define/SelectedFeatureSet" );
					

				if ( xNode == null ) return;
				foreach ( XmlNode SubNode in xNode.ChildNodes )
				{
					// Child names are upper-cased, so they match regardless of case. Children with
					// other names are left as they are.
					switch ( SubNode.Name.ToUpper () )
					{
						case "FILLCOLOR":
							SubNode.InnerText = m_legendList.SelectedGeometrySymbolDefinition.FillColor2Hexa;
							break;
						case "USEFILLCOLOR":
							SubNode.InnerText = m_legendList.SelectedGeometrySymbolDefinition.UseFillColor.ToString ();
							break;
						case "OUTLINECOLOR":
							SubNode.InnerText = m_legendList.SelectedGeometrySymbolDefinition.OutlineColor2Hexa;
							break;
						case "USEOUTLINE":
							SubNode.InnerText = m_legendList.SelectedGeometrySymbolDefinition.UseOutline.ToString ();
							break;
						case "OUTLINEWIDTH":
							SubNode.InnerText = m_legendList.SelectedGeometrySymbolDefinition.OutlineWidth.ToString ();
							break;
					}
				}
				// Saves over the same file that LoadSelectedSymbol reads at the next start.
				xDoc.Save ( path );
			}
			catch (System.Exception ex)
			{
				log.Error(ex.TargetSite.Name, ex);
			}
		}// WriteSelectedEnvirenmentSet

		/// <summary>
		/// 작업 전 툴모드를 이동 모드로 전환
		/// </summary>
		private void InitializeCurrentTool2SelectTool ( bool isAddLayer )
		{
			try
			{
				// With isAddLayer true, pan replaces only an active SELECT_FEATURES or
				// SELECT_FEATURE tool. With false, pan is always forced.
				if ( isAddLayer )
				{
					if ( m_axCommandBarsHandler.CommandController.GetCommandControl ( ( int ) MainFormCommand.SELECT_FEATURES ).IsChecked ||
					   m_axCommandBarsHandler.CommandController.GetCommandControl ( ( int ) MainFormCommand.SELECT_FEATURE ).IsChecked )
					{
						// FunctionMode.None clears the current map tool before the MAP_PAN command
						// is run through the controller.
						uxMap.FunctionMode = FunctionMode.None;
						m_axCommandBarsHandler.CommandController.ExecuteCommand ( ( int ) MainFormCommand.MAP_PAN );
					}
				}
				else
				{
					uxMap.FunctionMode = FunctionMode.None;
					m_axCommandBarsHandler.CommandController.ExecuteCommand ( ( int ) MainFormCommand.MAP_PAN );
				}
			}
			catch ( System.Exception ex )
			{
				log.Error ( ex.TargetSite.Name, ex );
			}
		}
		#endregion SHP 추가 (레이어 추가후 값 로드)
		/// <summary>
		/// Reads the selection symbol from environmentSet.nse during InitializeControl. Colors are
		/// hex strings converted by Tools and passed through ToTransparent(255) before being stored
		/// on the legend.
		/// </summary>
		private void LoadSelectedSymbol()
		{
			try
			{
				XmlDocument xDoc = new XmlDocument ();
				string path = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "environmentSet.nse");
				xDoc.Load ( path );

				//선택된 피쳐 심볼 변경
				XmlNode xNode = xDoc.SelectSingleNode("/Define/SelectedFeatureSet");
				// If the SelectedFeatureSet node is missing, the legend keeps its default symbol.
				// A missing child element or an unparsable value throws, is logged, and has the
				// same result.
				if ( xNode == null ) return;

				string _fillColor = xNode[ "FillColor" ].InnerText;
				Color fillColor = Tools.ConvertHexadecimal2DrawingColor(_fillColor);
				bool useFillColor = bool.Parse(xNode[ "UseFillColor" ].InnerText);

				string _outlineColor = xNode[ "OutlineColor" ].InnerText;
				Color outlineColor = Tools.ConvertHexadecimal2DrawingColor(_outlineColor);
				bool useOutline = bool.Parse(xNode[ "UseOutline" ].InnerText);

				double outlineWidth = double.Parse(xNode[ "OutlineWidth" ].InnerText);

				GeometrySymbolDefinition symbol = new GeometrySymbolDefinition ();
				symbol.FillColor = fillColor.ToTransparent(255);
				symbol.UseFillColor = useFillColor;
				symbol.OutlineColor = outlineColor.ToTransparent(255);
				symbol.UseOutline = useOutline;
				symbol.OutlineWidth = outlineWidth;

				// The symbol is stored only when the legend was created.
				if ( m_legendList != null )
				{
					m_legendList.SelectedGeometrySymbolDefinition = symbol;
				}
			}
			catch (System.Exception ex)
			{
				log.Error(ex.TargetSite.Name, ex);
			}
		}

        #region Windows Form 디자이너에서 생성한 코드

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container, if one exists, before the base Form
			// cleanup.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));

            this.mnuStrip = new System.Windows.Forms.MenuStrip();
            this.파일ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.보기ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.포맷변환ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.도움말ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.tsLabelCoord = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.pnlLegend = new System.Windows.Forms.Panel();
            this.buttonLegendClose = new System.Windows.Forms.Button();
            this.labelLegend = new System.Windows.Forms.Label();
            this.legendSplitter = new System.Windows.Forms.Splitter();
            this.pnlMap = new System.Windows.Forms.Panel();
            this.uxMap = new DotSpatial.Controls.Map();
            this.mnuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.pnlLegend.SuspendLayout();
            this.pnlMap.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuStrip
            // 
            this.mnuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.파일ToolStripMenuItem,
            this.보기ToolStripMenuItem,
            this.포맷변환ToolStripMenuItem,
            this.도움말ToolStripMenuItem});
            this.mnuStrip.Location = new System.Drawing.Point(0, 0);
            this.mnuStrip.Name = "mnuStrip";
            this.mnuStrip.Size = new System.Drawing.Size(950, 24);
            this.mnuStrip.TabIndex = 0;
            this.mnuStrip.Text = "mnuStrip";
            // 
            // 파일ToolStripMenuItem
            // 
            this.파일ToolStripMenuItem.Name = "파일ToolStripMenuItem";
            this.파일ToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
            this.파일ToolStripMenuItem.Text = "파일";
            // 
            // 보기ToolStripMenuItem
            // 
            this.보기ToolStripMenuItem.Name = "보기ToolStripMenuItem";
            this.보기ToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
            this.보기ToolStripMenuItem.Text = "보기";
            // 
            // 포맷변환ToolStripMenuItem
            // 
            this.포맷변환ToolStripMenuItem.Name = "포맷변환ToolStripMenuItem";
            this.포맷변환ToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.포맷변환ToolStripMenuItem.Text = "포맷변환";
            // 
            // 도움말ToolStripMenuItem
            // 
            this.도움말ToolStripMenuItem.Name = "도움말ToolStripMenuItem";
            this.도움말ToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.도움말ToolStripMenuItem.Text = "도움말";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar,
            this.tsLabelCoord});
            this.statusStrip.Location = new System.Drawing.Point(0, 584);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(950, 22);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // tsLabelCoord
            // 
            this.tsLabelCoord.Name = "tsLabelCoord";
            this.tsLabelCoord.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStrip
            // 
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripSeparator1});
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(950, 41);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.CheckOnClick = true;
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(36, 36);
            this.toolStripButton1.Text = "toolStripButton1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // pnlLegend
            // 
            this.pnlLegend.Controls.Add(this.buttonLegendClose);
            this.pnlLegend.Controls.Add(this.labelLegend);
            this.pnlLegend.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLegend.Location = new System.Drawing.Point(0, 65);
            this.pnlLegend.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.pnlLegend.Name = "pnlLegend";
            this.pnlLegend.Size = new System.Drawing.Size(245, 519);
            this.pnlLegend.TabIndex = 4;
            // 
            // buttonLegendClose
            // 
            this.buttonLegendClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLegendClose.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.buttonLegendClose.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveCaption;
            this.buttonLegendClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLegendClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonLegendClose.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.buttonLegendClose.Location = new System.Drawing.Point(221, -2);
            this.buttonLegendClose.Name = "buttonLegendClose";
            this.buttonLegendClose.Size = new System.Drawing.Size(24, 22);
            this.buttonLegendClose.TabIndex = 31;
            this.buttonLegendClose.Text = "X";
            this.buttonLegendClose.UseVisualStyleBackColor = false;
            this.buttonLegendClose.Click += new System.EventHandler(this.buttonLegendClose_Click);
            // 
            // labelLegend
            // 
            this.labelLegend.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelLegend.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelLegend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLegend.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelLegend.Location = new System.Drawing.Point(0, 0);
            this.labelLegend.Name = "labelLegend";
            this.labelLegend.Size = new System.Drawing.Size(245, 20);
            this.labelLegend.TabIndex = 30;
            this.labelLegend.Text = "레이어 목록";
            this.labelLegend.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelLegend.VisibleChanged += new System.EventHandler(this.labelLegend_VisibleChanged);
            // 
            // legendSplitter
            // 
            this.legendSplitter.Location = new System.Drawing.Point(245, 65);
            this.legendSplitter.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.legendSplitter.Name = "legendSplitter";
            this.legendSplitter.Size = new System.Drawing.Size(3, 519);
            this.legendSplitter.TabIndex = 5;
            this.legendSplitter.TabStop = false;
            // 
            // pnlMap
            // 
            this.pnlMap.Controls.Add(this.uxMap);
            this.pnlMap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMap.Location = new System.Drawing.Point(248, 65);
            this.pnlMap.Name = "pnlMap";
            this.pnlMap.Size = new System.Drawing.Size(702, 519);
            this.pnlMap.TabIndex = 6;
            // 
            // uxMap
            // 
            this.uxMap.AllowDrop = true;
            this.uxMap.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.uxMap.BackColor = System.Drawing.Color.White;
            this.uxMap.CollectAfterDraw = false;
            this.uxMap.CollisionDetection = false;
            this.uxMap.ExtendBuffer = false;
            this.uxMap.FunctionMode = DotSpatial.Controls.FunctionMode.None;
            this.uxMap.IsBusy = false;
            this.uxMap.IsZoomedToMaxExtent = false;
            this.uxMap.Legend = null;
            this.uxMap.Location = new System.Drawing.Point(197, 149);
            this.uxMap.Name = "uxMap";
            this.uxMap.ProgressHandler = null;
            this.uxMap.ProjectionModeDefine = DotSpatial.Controls.ActionMode.Prompt;
            this.uxMap.ProjectionModeReproject = DotSpatial.Controls.ActionMode.Prompt;
            this.uxMap.RedrawLayersWhileResizing = false;
            this.uxMap.SelectionEnabled = true;
            this.uxMap.Size = new System.Drawing.Size(255, 200);
            this.uxMap.TabIndex = 4;
            this.uxMap.ZoomOutFartherThanMaxExtent = false;
            // 
            // mainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(950, 606);
            this.Controls.Add(this.pnlMap);
            this.Controls.Add(this.legendSplitter);
            this.Controls.Add(this.pnlLegend);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mnuStrip);
            this.MainMenuStrip = this.mnuStrip;
            this.Name = "mainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "연속수치지형도 Shape 뷰어";
            this.mnuStrip.ResumeLayout(false);
            this.mnuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.pnlLegend.ResumeLayout(false);
            this.pnlMap.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion

	} // public class mainForm : Form

} // namespace LANTEREL.ShpViewer
