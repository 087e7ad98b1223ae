using ZALRATIA.Core.XBar.Control;
using LANTEREL.UIComponent.DataStatics;

namespace LANTEREL.Configuration
{
	/// <summary>
	/// mainForm 이 처리하는 메뉴 명령 아이디. AxCommandBarsHandler 가 등록한 NGUserCommand 값과 같다.
	/// </summary>
	public enum MainFormCommand
	{
		NEW_JOB = NGUserCommand.NewMap,
		SETTINGS_OPEN = NGUserCommand.OpenMap,
		SETTINGS_SAVE = NGUserCommand.SaveMap,
		ADD_LAYER = NGUserCommand.AddShape,
		EXIT = NGUserCommand.ExitApplication,
		LEGEND_LIST_ON_OFF = NGUserCommand.Legend,
		ATTRIBUTE = NGUserCommand.TableView,
		MAP_PAN = NGUserCommand.PanMap,
		SELECT_FEATURES = NGUserCommand.SelectMap,
		SET_SELECTED_FEATURE_SYMBOL = NGUserCommand.SetSelectSymbol,
		SHP2NGI = NGUserCommand.ExportNGI,
		SHP2GML = NGUserCommand.ExportGML,
		SHP2KML = NGUserCommand.ExportKML,
		HELP_CONTENTS = NGUserCommand.Help,
		HELP_ABOUT = NGUserCommand.AboutMe,
		/// <summary>
		/// 툴바의 객체선택 버튼(선택 도구는 메뉴와 버튼 두 곳에 있다)
		/// </summary>
		SELECT_FEATURE = NGUserToolCommand.SelectMap,
		/// <summary>
		/// 툴바의 레이어 선택 콤보(등록 키)
		/// </summary>
		SELECT_LAYER_COMBO = NGUserToolCommand.CkbSelectLayerItem,
		/// <summary>
		/// 레이어 목록 새로고침: 등록된 메뉴가 없어 어느 아이디와도 겹치지 않는 값
		/// </summary>
		REFRESH_LAYER = -1
	}

	/// <summary>
	/// mainForm 이 처리하는 툴바 명령 아이디(메뉴 아이디 × CONST_BUTTONID_INCREASE). NGUserToolCommand 값과 같다.
	/// 도움말과 정보는 버튼이 없으므로 같은 규칙의 값만 갖는다.
	/// </summary>
	public enum MainFormToolCommand
	{
		NEW_JOB_TOOL = NGUserToolCommand.NewMap,
		SETTINGS_OPEN_TOOL = NGUserToolCommand.OpenMap,
		SETTINGS_SAVE_TOOL = NGUserToolCommand.SaveMap,
		ADD_LAYER_TOOL = NGUserToolCommand.AddShape,
		EXIT_TOOL = NGUserToolCommand.ExitApplication,
		LEGEND_LIST_ON_OFF_TOOL = NGUserToolCommand.Legend,
		ATTRIBUTE_TOOL = NGUserToolCommand.TableView,
		SET_SELECTED_FEATURE_SYMBOL_TOOL = NGUserToolCommand.SetSelectSymbol,
		SHP2NGI_TOOL = NGUserToolCommand.ExportNGI,
		SHP2GML_TOOL = NGUserToolCommand.ExportGML,
		SHP2KML_TOOL = NGUserToolCommand.ExportKML,
		HELP_CONTENTS_TOOL = NGUserCommand.Help * XControlID.CONST_BUTTONID_INCREASE,
		HELP_ABOUT_TOOL = NGUserCommand.AboutMe * XControlID.CONST_BUTTONID_INCREASE,
		REFRESH_LAYER_TOOL = MainFormCommand.REFRESH_LAYER * XControlID.CONST_BUTTONID_INCREASE
	}
}
