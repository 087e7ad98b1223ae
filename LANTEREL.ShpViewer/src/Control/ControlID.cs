/*
 * Gathers the integer ids that the viewer's commands, ribbon tabs and groups, docking panes,
 * status-bar indicators and style options are keyed by. The class is abstract and holds only
 * constants, so it is read through its type name and never instantiated. Most values cluster by
 * their leading digit: 1xxx for application items, 2xxx for tabs, 3xxx for groups, 4xxx for file
 * and map commands and 9xxx for options. MenuBar passes the same value both as the command-bar key
 * and as the CommandBarControl id, so two entries sharing a value would collide. Since these are
 * const fields, callers compile the values in, and changing one means rebuilding every assembly
 * that uses it.
 */
using System.Windows.Forms;

namespace LANTEREL.ShpViewer.Control
{
    /// <summary>
    /// 컨트롤의 아이디를 정의한 클래스
    /// </summary>
    public abstract class ControlID
    {
        /// <summary>
        /// Application-level ids in the 1020s; MenuBar binds ID_APP_EXIT to its exit entry.
        /// </summary>
        public const int ID_SYSTEM_ICON = 1021;
        public const int ID_APP_ABOUT = 1022;
        public const int ID_APP_EXIT = 1023;
        public const int ID_APP_HELP = 1024;
        public const int ID_APP_INFO = 1025;

        public const int ID_TAB_FILE = 2011;
        public const int ID_TAB_MAP = 2012;

        public const int ID_GROUP_FILE = 3011;
        public const int ID_GROUP_ZOOM = 3021;
        public const int ID_GROUP_EXTENT = 3022;
        public const int ID_GROUP_FEATURE = 3023;
        public const int ID_GROUP_TOOLS = 3024;
        public const int ID_GROUP_FORMATCONV = 3027;
        public const int ID_GROUP_DATA = 3025;
        public const int ID_GROUP_MAP_SCALE = 3026;

        /// <summary>
        /// AxDockingPaneHandler keeps the first pane stored under an id and silently drops a second
        /// one, so any ids used there as pane keys must stay distinct.
        /// </summary>
        public const int ID_VIEW_GROUP = 7010;
        public const int ID_PANE_LEGNED = 8010;
        public const int ID_PANE_ATABLE = 8020;     // 속성 테이블        

        public const int ID_FILE_NEW = 4011;
        public const int ID_FILE_OPEN = 4012;
        public const int ID_FILE_SAVE = 4013;
        public const int ID_FILE_SAVE_AS = 4014;

        /// <summary>
        /// Map command ids come in blocks of ten by kind: 402x zoom, 403x pan and extent, 404x
        /// selection, 405x tools, 406x data and map furniture.
        /// </summary>
        public const int ID_MAP_ZOOM_IN = 4021;
        public const int ID_MAP_ZOOM_OUT = 4022;
        public const int ID_MAP_ZOOM_IN_FIXED = 4023;
        public const int ID_MAP_ZOOM_OUT_FIXED = 4024;
        public const int ID_MAP_PAN = 4031;
        public const int ID_MAP_FULL_EXTENT = 4032;
        public const int ID_MAP_PREV_EXTENT = 4033;
        public const int ID_MAP_NEXT_EXTENT = 4034;
        public const int ID_MAP_SELECT_FEATURES = 4041;
        public const int ID_MAP_CLEAR_SELECTION = 4042;
        public const int ID_MAP_ZOOM_TO_SELECTED = 4043;
        public const int ID_MAP_SELECT_LAYER = 4044;
        public const int ID_MAP_SELECT_TOOL = 4051;
        public const int ID_MAP_IDENTIFY = 4052;
        public const int ID_MAP_GO_TO = 4053;
        public const int ID_MAP_ADD_DATA = 4061;
        public const int ID_MAP_ADD_LAYER = 4062;       // 맵에 Layer + 
        public const int ID_MAP_LEGEND = 4063;
        public const int ID_MAP_ATTRIBUTE_TABLE = 4064;
        public const int ID_MAP_SCALELABEL = 4065;
        public const int ID_MAP_SCALE = 4066;           // 스케일

        /// <summary>
        /// Sub-commands append a digit to their parent's id, so measure 4054 gives 40541 for line
        /// and 40542 for area, which keeps them out of the four-digit block.
        /// </summary>
        public const int ID_MAP_MEASURE = 4054;         // 길이, 면적 측정 통합
        public const int ID_MAP_MEASURE_LINE = 40541;    // 길이 측정
        public const int ID_MAP_MEASURE_AREA = 40542;    // 면적 측정

        public const int ID_MAP_BOOKMARK = 4055;         // 북마크
        
        public const int ID_EXPORT_IMAGE = 4056;         // 이미지로 저장
        public const int ID_MAP_IMAGE_CLIPBORD = 4057;   // 이미지 클립보드

        /// <summary>
        /// The next free id after ID_MAP_IMAGE_CLIPBORD (4057), so anything keyed by id, such as the
        /// command bar or the pane map, tells the two apart.
        /// </summary>
        public const int ID_MAP_SELECTEDFEAT_PROPERTY = 4058;   // Selected Feature 레코드 정보 표시

        /// <summary>
        /// Conversion ids sit in a 416x block; MenuBar adds its SHP conversion entries without
        /// passing these ids to AddCommandControl.
        /// </summary>
        public const int ID_FORMAT_2NGI = 4161;                 // 파일 포맷 변환(Shpfile -> K-geodata)
        public const int ID_FORMAT_2GML = 4162;                 // 파일 포맷 변환(Shpfile -> GML)
        public const int ID_FORMAT_2KML = 4163;                 // 파일 포맷 변환(Shpfile -> KML)


        /// <summary>
        /// Unlike the other ids these are small, 0 and 2, so an int field left at its default of 0
        /// equals ID_CAPTION_XY.
        /// </summary>
        public const int ID_CAPTION_XY = 0;
        public const int ID_CAPTION_VOID = 59002;
        public const int ID_CAPTION_TIME = 2;

        public const int INDICATOR_CAPS = 59137;
        public const int INDICATOR_NUM = 59138;
        public const int INDICATOR_SCRL = 59139;



        public const int ID_VIEW_STATUS_BAR = 59000;

        public const int ID_LGND_PLUS = 82231;
        public const int ID_LGND_MINUS = 82232;
        public const int ID_LGND_VISIBLE = 82234;
        public const int ID_LGND_INVISIBLE = 82235;

        /// <summary>
        /// Print ids use five digits, 40015 to 40017, and so cannot clash with the four-digit 4xxx
        /// command block.
        /// </summary>
        public const int ID_MAP_PRINT = 40015;

        public const int ID_MAP_PRINTPAGESET = 40016;
        public const int ID_MAP_PRINTPREVIEW = 40017;

        public const int ID_OPTIONS = 9111;

        public const int ID_OPTIONS_STYLE = 9112;

        /// <summary>
        /// Style ids run from 9000 to 9007 with RTL and animation at 9003 and 9004 in between, all
        /// below ID_OPTIONS at 9111.
        /// </summary>
        public const int ID_OPTIONS_STYLEBLUE = 9000;

        public const int ID_OPTIONS_STYLEBLACK = 9001;

        public const int ID_OPTIONS_STYLEAQUA = 9002;

        public const int ID_OPTIONS_RTL = 9003;

        public const int ID_OPTIONS_ANIMATION = 9004;

        public const int ID_OPTIONS_STYLESILVER = 9005;

        public const int ID_OPTIONS_STYLESCENIC = 9006;

        public const int ID_OPTIONS_STYLEWHITE = 9007;
    }
}
