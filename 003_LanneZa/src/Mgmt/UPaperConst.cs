/*
 * Integer codes shared across the reader: device sizes, result and progress states, message
 * identifiers, preference settings with their options, page effects, view and menu identifiers,
 * and touch targets. They are plain int constants, not enums, so the compiler does not keep the
 * groups apart, and some numbers recur across groups. As constants they are inlined where used, so
 * callers see a changed value only after rebuilding.
 */
namespace LanneZa.Mgmt
{
    internal class UPaperConst
    {
        /// <summary>
        /// Unknown is 0, so an int left at its default reads as an unknown device.
        /// </summary>
        public const int DeviceType_Unknown = 0;
        public const int DeviceType_480_800 = 1;
        public const int DeviceType_600_1024 = 2;

        public const int MaxLength_Txtbook_TocLen = 40000;

        /// <summary>
        /// Fail and Success are 99 and 100 rather than 0 and 1, so a default 0 matches neither code
        /// and cannot pass for success.
        /// </summary>
        public const int ResultCode_Fail = 99;
        public const int ResultCode_Success = 100;

        /// <summary>
        /// Negative values mark failure or cancellation, 0 completion, and positive values the
        /// running stages in order. A value above 0 therefore means the work is still in progress.
        /// The download and registration flags share these numbers, so a bare int does not say
        /// which process it came from.
        /// </summary>
        public const int StatusFlag_Download_Error = -2;
        public const int StatusFlag_Download_Done = 0;
        public const int StatusFlag_Download_Prepare = 1;
        public const int StatusFlag_Download_Start = 2;
        public const int StatusFlag_Download_Doing = 3;

        public const int StatusFlag_RegContent_Error = -2;
        public const int StatusFlag_RegContent_Cancel = -1;
        public const int StatusFlag_RegContent_Done = 0;
        public const int StatusFlag_RegContent_Prepare = 1;
        public const int StatusFlag_RegContent_Start = 2;
        public const int StatusFlag_RegContent_Doing = 3;

        public const int TocOpenType_Default = 0;
        public const int TocOpenType_Page = 1;
        public const int TocOpenType_Page_Fragement = 2;
        public const int TocOpenType_Toc = 3;
        public const int TocOpenType_Toc_Fragment = 4;
        /// <summary>
        /// Every MsgType value is distinct, so all of them can sit in one switch. Start and end
        /// pairs are consecutive; for example, loading the table of contents uses 1013 and 1014.
        /// </summary>
        public const int MsgType_LoadDRM = 1000;
        public const int MsgType_LoadDRMResource = 1001;
        public const int MsgType_LoadedDRM = 1002;
        public const int MsgType_LoadTocFirst = 1006;
        public const int MsgType_LoadBook_Start = 1011;
        public const int MsgType_LoadBook_End = 1012;
        public const int MsgType_Toc_Load_Start = 1013;
        public const int MsgType_Toc_Load_End = 1014;
        public const int MsgType_Toc_JSLoad_initBase = 1015;
        public const int MsgType_Toc_JSLoad_initPref = 1016;

        /// <summary>
        /// 1019 falls numerically right after the FindPageIndex pair (1017, 1018), though it is
        /// declared apart from them.
        /// </summary>
        public const int MsgType_JSB_Paging_End = 1019;

        public const int MsgType_JS_FindPageIndex_Start = 1017;
        public const int MsgType_JS_FindPageIndex_End = 1018;

        public const int MsgType_JS_Bookmark_CalcPages_Start = 1021;
        public const int MsgType_JS_Bookmark_CalcPages_End = 1022;

        public const int MsgType_JS_Highlight_Call = 1031;
        public const int MsgType_JS_Highlight_CalcPages_Start = 1032;
        public const int MsgType_JS_Highlight_CalcPages_End = 1033;

        public const int MsgType_JS_Memo_Call = 1041;
        public const int MsgType_JS_Memo_CalcPages_Start = 1042;
        public const int MsgType_JS_Memo_CalcPages_End = 1043;

        public const int MsgType_JS_TocFragment_Call = 1051;
        public const int MsgType_JS_TocFragment_CalcPages_Start = 1052;
        public const int MsgType_JS_TocFragment_CalcPages_End = 1053;

        public const int MsgType_Hdl_ShowPageInfo = 1050;
        public const int MsgType_BookView_View_Done = 1056;
        public const int MsgType_Hdl_ReceiveData = 1091;

        public const int MsgType_JS_Bookmark_Setting = 1081;

        public const int MsgType_JS_Page_Change = 1082;

        public const int MsgType_JS_Pref = 1071;
        public const int MsgType_JS_Pref_Reload = 1072;

        public const int MsgType_JS_Receive_SearchData = 1061;

        /// <summary>
        /// Each PrefType from 2001 to 2009 names a setting, and the constants after it are that
        /// setting's options, mostly zero-based indices. Since 0 and 1 recur for every setting, an
        /// option only has meaning when paired with its type.
        /// </summary>
        public const int PrefType_FontFace = 2001;
        public const int PrefType_FontFace01 = 0;
        public const int PrefType_FontFace02 = 1;

        public const int PrefType_FontSize = 2002;
        public const int PrefType_FontSize01 = 0;
        public const int PrefType_FontSize02 = 1;
        public const int PrefType_FontSize03 = 2;
        public const int PrefType_FontSize04 = 3;
        public const int PrefType_FontSize05 = 4;

        public const int PrefType_LineSpace = 2003;
        public const int PrefType_LineSpace01 = 0;
        public const int PrefType_LineSpace02 = 1;
        public const int PrefType_LineSpace03 = 2;
        public const int PrefType_LineSpace04 = 3;
        public const int PrefType_LineSpace05 = 4;

        public const int PrefType_Align = 2004;
        public const int PrefType_Align01 = 0;
        public const int PrefType_Align02 = 1;

        public const int PrefType_BgColor = 2005;
        public const int PrefType_BgColor01 = 0;
        public const int PrefType_BgColor02 = 1;
        public const int PrefType_BgColor03 = 2;
        public const int PrefType_BgColor04 = 3;
        public const int PrefType_BgColor05 = 4;
        public const int PrefType_BgColor06 = 5;
        public const int PrefType_BgColor07 = 6;
        public const int PrefType_BgColor08 = 7;

        public const int PrefType_DayMode = 2006;
        public const int PrefType_DayMode01 = 0;
        public const int PrefType_DayMode02 = 1;

        public const int PrefType_PageEffect = 2007;
        /// <summary>
        /// Reversion and None are both 10, so they cannot both be case labels in one switch. The
        /// option values 10 to 12 equal the EffectType constants.
        /// </summary>
        public const int PrefType_PageEffect_Reversion = 10;
        public const int PrefType_PageEffect_None = 10;
        public const int PrefType_PageEffect_Slide = 11;
        public const int PrefType_PageEffect_PageTurn = 12;

        public const int PrefType_RotateScreen = 2008;
        public const int PrefType_RotateScreenUnlock = 0;
        public const int PrefType_RotateScreenLock = 1;

        public const int PrefType_RotateScreenAngle = 2009;
        /// <summary>
        /// These are option indices, not degrees: 90 degrees is stored as 2, and there is no entry
        /// for 180.
        /// </summary>
        public const int PrefType_RotateScreenAngle_Sensor = 0;
        public const int PrefType_RotateScreenAngle_0 = 1;
        public const int PrefType_RotateScreenAngle_90 = 2;
        public const int PrefType_RotateScreenAngle_270 = 3;

        public const int EffectType_None = (10);
        public const int EffectType_Slide = (11);
        public const int EffectType_PageTurn = (12);

        public const int SearchInPage_Start = 1;
        public const int SearchInPage_Done = 2;
        public const int SearchInPage_End = 3;


        /// <summary>
        /// 9101 and 9102 cover the loading stages, and 9111 to 9119 cover the screens of an open
        /// book.
        /// </summary>
        public const int ViewType_OB_LoadBook = (9101);
        public const int ViewType_OB_LoadToc = (9102);

        public const int ViewType_OB_BookView = (9111);
        public const int ViewType_OB_BookMenu = (9112);
        public const int ViewType_OB_TocView = (9113);
        public const int ViewType_OB_Lists = (9114);
        public const int ViewType_OB_Search = (9115);
        public const int ViewType_OB_Preference = (9116);
        public const int ViewType_OB_Selector = (9117);
        public const int ViewType_OB_Selector_Comment = (9118);
        public const int ViewType_OB_Selector_Share = (9119);

        /// <summary>
        /// Each top-level menu takes a multiple of 1000 from 10000, and its items follow as +1, +2
        /// and so on. The selector menu is 19100, with items 19101 to 19106.
        /// </summary>
        public const int Menu_OB = (10000);

        public const int Menu_OB_Toc = (11000);

        public const int Menu_OB_Lists = (12000);
        public const int Menu_OB_Lists_Bookinfo = (12001);
        public const int Menu_OB_Lists_Bookmark = (12002);
        public const int Menu_OB_Lists_Highlight = (12003);
        public const int Menu_OB_Lists_Memo = (12004);
        public const int Menu_OB_Lists_Close = (12005);

        public const int Menu_OB_PageSearch = (13000);

        public const int Menu_OB_Pref = (14000);
        public const int Menu_OB_Pref_Ok = (14001);
        public const int Menu_OB_Pref_Close = (14002);

        public const int Menu_OB_Library = (15000);

        public const int Menu_OB_Selector = (19100);
        public const int Menu_OB_Selector_Highlight = (19101);
        public const int Menu_OB_Selector_Memo = (19102);
        public const int Menu_OB_Selector_GoogleSearch = (19103);
        public const int Menu_OB_Selector_Facebook = (19104);
        public const int Menu_OB_Selector_Twitter = (19105);
        public const int Menu_OB_Selector_Close = (19106);

       /// <summary>
       /// Touch targets start at 100, the same value as ResultCode_Success, and as plain ints
       /// nothing keeps the two apart at compile time.
       /// </summary>
       public const int TouchObject_None = (100);
        public const int TouchObject_Hightlight = (101);
        public const int TouchObject_Memo = (102);
        public const int TouchObject_Anchor = (103);
        public const int TouchObject_Video = (104);
        public const int TouchObject_Audio = (105);
        public const int TouchObject_Image = (106);
    }
}
