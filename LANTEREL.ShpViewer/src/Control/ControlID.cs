using System.Windows.Forms;

namespace LANTEREL.ShpViewer.Control
{
    /// <summary>
    /// 컨트롤의 아이디를 정의한 클래스
    /// </summary>
    public abstract class ControlID
    {
        /// <summary>
        /// Ids are grouped by range: 1021–1025 are application actions, 2011–2012 tabs, 3011–3027
        /// groups, 4011–4066 map and file commands, 7010 the view group, and 8010/8020 docking
        /// panes.
        /// </summary>
        public const int ID_SYSTEM_ICON = ((int)1021);
        public const int ID_APP_ABOUT = ((int)1022);
        public const int ID_APP_EXIT = ((int)1023);
        public const int ID_APP_HELP = ((int)1024);
        public const int ID_APP_INFO = ((int)1025);

        public const int ID_TAB_FILE = ((int)2011);
        public const int ID_TAB_MAP = ((int)2012);

        public const int ID_GROUP_FILE = ((int)3011);
        public const int ID_GROUP_ZOOM = ((int)3021);
        public const int ID_GROUP_EXTENT = ((int)3022);
        public const int ID_GROUP_FEATURE = ((int)3023);
        public const int ID_GROUP_TOOLS = ((int)3024);
        /// <summary>
        /// Group ids are not listed in numeric order, so check the values rather than the position
        /// when adding a new group.
        /// </summary>
        public const int ID_GROUP_FORMATCONV = ((int)3027);
        public const int ID_GROUP_DATA = ((int)3025);
        public const int ID_GROUP_MAP_SCALE = ((int)3026);

        public const int ID_VIEW_GROUP = ((int)7010);
        public const int ID_PANE_LEGNED = ((int)8010);
        public const int ID_PANE_ATABLE = ((int)8020);     // 속성 테이블        

        public const int ID_FILE_NEW = ((int)4011);
        public const int ID_FILE_OPEN = ((int)4012);
        public const int ID_FILE_SAVE = ((int)4013);
        public const int ID_FILE_SAVE_AS = ((int)4014);

        public const int ID_MAP_ZOOM_IN = ((int)4021);
        public const int ID_MAP_ZOOM_OUT = ((int)4022);
        public const int ID_MAP_ZOOM_IN_FIXED = ((int)4023);
        public const int ID_MAP_ZOOM_OUT_FIXED = ((int)4024);
        public const int ID_MAP_PAN = ((int)4031);
        public const int ID_MAP_FULL_EXTENT = ((int)4032);
        public const int ID_MAP_PREV_EXTENT = ((int)4033);
        public const int ID_MAP_NEXT_EXTENT = ((int)4034);
        public const int ID_MAP_SELECT_FEATURES = ((int)4041);
        public const int ID_MAP_CLEAR_SELECTION = ((int)4042);
        public const int ID_MAP_ZOOM_TO_SELECTED = ((int)4043);
        public const int ID_MAP_SELECT_LAYER = ((int)4044);
        public const int ID_MAP_SELECT_TOOL = ((int)4051);
        public const int ID_MAP_IDENTIFY = ((int)4052);
        public const int ID_MAP_GO_TO = ((int)4053);
        public const int ID_MAP_ADD_DATA = ((int)4061);
        public const int ID_MAP_ADD_LAYER = ((int)4062);       // 맵에 Layer + 
        public const int ID_MAP_LEGEND = ((int)4063);
        public const int ID_MAP_ATTRIBUTE_TABLE = ((int)4064);
        public const int ID_MAP_SCALELABEL = ((int)4065);
        public const int ID_MAP_SCALE = ((int)4066);           // 스케일

        /// <summary>
        /// The measure sub-commands are derived by appending a digit to the parent id. For example,
        /// 4054 × 10 + 1 = 40541 for line and 40542 for area.
        /// </summary>
        public const int ID_MAP_MEASURE = ((int)4054);         // 길이, 면적 측정 통합
        public const int ID_MAP_MEASURE_LINE = ((int)40541);    // 길이 측정
        public const int ID_MAP_MEASURE_AREA = ((int)40542);    // 면적 측정

        public const int ID_MAP_BOOKMARK = ((int)4055);         // 북마크
        
        public const int ID_EXPORT_IMAGE = ((int)4056);         // 이미지로 저장
        public const int ID_MAP_IMAGE_CLIPBORD = ((int)4057);   // 이미지 클립보드

        /// <summary>
        /// The next free id after ID_MAP_IMAGE_CLIPBORD (4057), so anything keyed by id, such as the
        /// command bar or the pane map, tells the two apart.
        /// </summary>
        public const int ID_MAP_SELECTEDFEAT_PROPERTY = ((int)4058);   // Selected Feature 레코드 정보 표시

        /// <summary>
        /// The 4161–4163 conversion ids sit apart from the 40xx map commands and are ordered NGI,
        /// GML, KML, the same order as the conversion menu entries.
        /// </summary>
        public const int ID_FORMAT_2NGI = ((int)4161);                 // 파일 포맷 변환(Shpfile -> K-geodata)
        public const int ID_FORMAT_2GML = ((int)4162);                 // 파일 포맷 변환(Shpfile -> GML)
        public const int ID_FORMAT_2KML = ((int)4163);                 // 파일 포맷 변환(Shpfile -> KML)


        /// <summary>
        /// These caption and indicator values are small indexes or 59xxx values rather than the
        /// 4-digit ranges above. Keep them distinct from the command ids.
        /// </summary>
        public const int ID_CAPTION_XY = 0;
        public const int ID_CAPTION_VOID = 59002;
        public const int ID_CAPTION_TIME = 2;

        public const int INDICATOR_CAPS = 59137;
        public const int INDICATOR_NUM = 59138;
        public const int INDICATOR_SCRL = 59139;



        public const int ID_VIEW_STATUS_BAR = ((int)59000);

        public const int ID_LGND_PLUS = ((int)82231);
        public const int ID_LGND_MINUS = ((int)82232);
        public const int ID_LGND_VISIBLE = ((int)82234);
        public const int ID_LGND_INVISIBLE = ((int)82235);

        public const int ID_MAP_PRINT = ((int)40015);

        public const int ID_MAP_PRINTPAGESET = ((int)40016);
        public const int ID_MAP_PRINTPREVIEW = ((int)40017);

        public const int ID_OPTIONS = ((int)9111);

        public const int ID_OPTIONS_STYLE = ((int)9112);

        /// <summary>
        /// The style ids 9000–9007 lie below the option ids 9111/9112, so the style choices form a
        /// separate contiguous block.
        /// </summary>
        public const int ID_OPTIONS_STYLEBLUE = ((int)9000);

        public const int ID_OPTIONS_STYLEBLACK = ((int)9001);

        public const int ID_OPTIONS_STYLEAQUA = ((int)9002);

        public const int ID_OPTIONS_RTL = ((int)9003);

        public const int ID_OPTIONS_ANIMATION = ((int)9004);

        public const int ID_OPTIONS_STYLESILVER = ((int)9005);

        public const int ID_OPTIONS_STYLESCENIC = ((int)9006);

        public const int ID_OPTIONS_STYLEWHITE = ((int)9007);
    }
}
