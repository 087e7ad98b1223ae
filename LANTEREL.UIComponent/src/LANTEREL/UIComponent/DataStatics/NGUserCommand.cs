/*
 * Numbers the application's commands twice: menu ids count up from 1 in declaration order, and
 * each toolbar id is the matching menu id times XControlID.CONST_BUTTONID_INCREASE, so multiplying
 * or dividing by that increment maps one to the other. Help and AboutMe have menu ids but no
 * toolbar entry.
 */
using ZALRATIA.Core.XBar.Control;

namespace LANTEREL.UIComponent.DataStatics
{
    /// <summary>
    /// 메뉴 항목 명령 아이디. 0은 "도구 없음"(CommandController 의 Paint 갱신)이므로 1부터 시작한다.
    /// </summary>
    public enum NGUserCommand
    {
        /// <summary>
        /// Later members take consecutive values from here: OpenMap is 2, AddShape 4, ExportKML 24
        /// and AboutMe 26. Inserting a member shifts every later menu id and, with it, every later
        /// toolbar id.
        /// </summary>
        NewMap = 1,
        OpenMap,
        SaveMap,
        AddShape,
        ExitApplication,
        Legend,
        TableView,
        ZoomInMap,
        ZoomOutMap,
        PanMap,
        FullExtent,
        MovePrevViewPort,
        MoveNextViewPort,
        SelectMap,
        ClearSelectMap,
        ZoomToSelectFeatures,
        SetSelectSymbol,
        Initialize,
        FeatureInfo,
        DistMeasure,
        AreaMeasure,
        ExportNGI,
        ExportGML,
        ExportKML,
        Help,
        /// <summary>
        /// Last menu id (26); CkbSelectLayerItem is derived from it as 27 times the increment.
        /// </summary>
        AboutMe
    }

    /// <summary>
    /// 툴바 버튼 명령 아이디. 각 버튼은 메뉴 아이디 × CONST_BUTTONID_INCREASE 이므로
    /// CommandController.UpdateToolCheckedState 가 메뉴와 버튼의 체크 상태를 함께 맞춘다.
    /// </summary>
    public enum NGUserToolCommand
    {
        /// <summary>
        /// Each toolbar id is computed from its menu member rather than counted, e.g. AddShape here
        /// is 4 × CONST_BUTTONID_INCREASE.
        /// </summary>
        NewMap = (int)NGUserCommand.NewMap * XControlID.CONST_BUTTONID_INCREASE,
        OpenMap = (int)NGUserCommand.OpenMap * XControlID.CONST_BUTTONID_INCREASE,
        SaveMap = (int)NGUserCommand.SaveMap * XControlID.CONST_BUTTONID_INCREASE,
        AddShape = (int)NGUserCommand.AddShape * XControlID.CONST_BUTTONID_INCREASE,
        ExitApplication = (int)NGUserCommand.ExitApplication * XControlID.CONST_BUTTONID_INCREASE,
        Legend = (int)NGUserCommand.Legend * XControlID.CONST_BUTTONID_INCREASE,
        TableView = (int)NGUserCommand.TableView * XControlID.CONST_BUTTONID_INCREASE,
        ZoomInMap = (int)NGUserCommand.ZoomInMap * XControlID.CONST_BUTTONID_INCREASE,
        ZoomOutMap = (int)NGUserCommand.ZoomOutMap * XControlID.CONST_BUTTONID_INCREASE,
        PanMap = (int)NGUserCommand.PanMap * XControlID.CONST_BUTTONID_INCREASE,
        FullExtent = (int)NGUserCommand.FullExtent * XControlID.CONST_BUTTONID_INCREASE,
        MovePrevViewPort = (int)NGUserCommand.MovePrevViewPort * XControlID.CONST_BUTTONID_INCREASE,
        MoveNextViewPort = (int)NGUserCommand.MoveNextViewPort * XControlID.CONST_BUTTONID_INCREASE,
        SelectMap = (int)NGUserCommand.SelectMap * XControlID.CONST_BUTTONID_INCREASE,
        ClearSelectMap = (int)NGUserCommand.ClearSelectMap * XControlID.CONST_BUTTONID_INCREASE,
        ZoomToSelectFeatures = (int)NGUserCommand.ZoomToSelectFeatures * XControlID.CONST_BUTTONID_INCREASE,
        SetSelectSymbol = (int)NGUserCommand.SetSelectSymbol * XControlID.CONST_BUTTONID_INCREASE,
        Initialize = (int)NGUserCommand.Initialize * XControlID.CONST_BUTTONID_INCREASE,
        FeatureInfo = (int)NGUserCommand.FeatureInfo * XControlID.CONST_BUTTONID_INCREASE,
        DistMeasure = (int)NGUserCommand.DistMeasure * XControlID.CONST_BUTTONID_INCREASE,
        AreaMeasure = (int)NGUserCommand.AreaMeasure * XControlID.CONST_BUTTONID_INCREASE,
        ExportNGI = (int)NGUserCommand.ExportNGI * XControlID.CONST_BUTTONID_INCREASE,
        ExportGML = (int)NGUserCommand.ExportGML * XControlID.CONST_BUTTONID_INCREASE,
        /// <summary>
        /// Toolbar entries stop at ExportKML (24 × increment), so the multiples 25 and 26 are not
        /// used by this enum.
        /// </summary>
        ExportKML = (int)NGUserCommand.ExportKML * XControlID.CONST_BUTTONID_INCREASE,
        /// <summary>
        /// 툴바 전용 레이어 선택 콤보(메뉴 짝 없음). 다른 아이디와 겹치지 않는 다음 배수.
        /// </summary>
        CkbSelectLayerItem = ((int)NGUserCommand.AboutMe + 1) * XControlID.CONST_BUTTONID_INCREASE
    }
}
