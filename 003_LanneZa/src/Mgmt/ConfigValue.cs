/*
 * Holds program-wide constants and defaults as static members. These cover file extensions,
 * protocol values, XML templates used as empty starting documents, thumbnail size, category keys
 * and enums that number the reader preferences. Most fields are plain initialized statics. Only
 * the display names for the PC and all-books categories start empty; setLocale fills them from the
 * manager's string table, so it has to run before those names are shown.
 */
using System;

using System.Windows.Forms;

using System.IO;

using LanneZa;
using LanneZa.Login;
using LanneZa.BookItems;
using LanneZa.Lists;

namespace LanneZa.Mgmt
{
    class ConfigValue
    {
        public static void setLocale(Manager mgr)
        {
            // String table entries 7507 and 7508 supply the names; calling setLocale again
            // overwrites them.
            m_defCategoryName_PC = mgr.getStringTable(7507);
            m_defCategoryName_MivaLiaAll = mgr.getStringTable(7508);
        }

        public static string m_defToken_WEBKIT_SEND_MSG = "@";
        public static string m_defOSName = "WINDOWS";
        /// <summary>
        /// The XML declaration on its own; each template below starts with the same declaration
        /// followed by an empty root.
        /// </summary>
        public static string m_defPI = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
        public static string m_defBookmark = "<?xml version=\"1.0\" encoding=\"utf-8\"?><BookMark><Data></Data></BookMark>";
        public static string m_defHighlight = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Highlight><Data></Data></Highlight>";
        public static string m_defMemo = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Memo><Data></Data></Memo>";
        public static string m_defFontface = "Malgun Gothic";
        public static string m_defFontface_Ko = "Malgun Gothic";
        public static string m_defDrmEpubFileExtention = ".upub";
        public static string m_defEpubFileExtention = ".epub";
        public static string m_defDrmPdfFileExtention = ".udf";
        public static string m_defPdfFileExtention = ".pdf";
        public static int m_defThumbImageAlphaValue = 160;
        public static string m_defProtocolVer = "1";
        public static string m_defProtocolVer_MyPaper = "3";
        public static string m_defProtocolVer_BookInfo = "3";
        public static string m_defDrmVer = "3";
        public static string m_defData9ScriptFile = "windows_v6.dat"; //UData9Lib의 Application.dat파일명.

        /// <summary>
        /// Thumbnail size in pixels, a 3:4 width-to-height ratio.
        /// </summary>
        public static int ThumImgWidth = 120;
        public static int ThumImgHeight = 160;

        //One File Epub 구조에 관한 변수
        public static string m_defOneFileEPubPaperKey = "e9e67bffd6464ccb9196ad322497b121";
        /// <summary>
        /// An empty Books document, which is the same root element that UserCategoryItem writes and
        /// expects when loading.
        /// </summary>
        public static string m_defOneFileEPubPaperTag = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Books></Books>";
        // >>> 개별 카테고리 전환 관련 추가
        public static string m_defBPaperType = "BPaper";
        public static string m_defBPaperName = "";
        public static string m_defBPaperKey = "categorys";

        public static string m_defCategoryName_PC = "";
        /// <summary>
        /// Fixed category keys; their display names come from setLocale.
        /// </summary>
        public static string m_defCategoryKey_PC = "pc";

        public static string m_defCategoryName_MivaLiaAll = "";
        public static string m_defCategoryKey_MivaLiaAll = "all";

        public static string m_defBPaperTag = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Categories><PName>mivaLia</PName></Categories>";

        /// <summary>
        /// An empty Categories document, used as a starting point that holds no category entries.
        /// </summary>
        public static string mUserDefCategory = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Categories></Categories>";
        /// <summary>
        /// This holds the same "all" value as m_defCategoryKey_MivaLiaAll, so change both together.
        /// </summary>
        public static string mUserDefCategoryCode_All = "all";
        
        //Help Guid Ui Visible속성
        public static int gHelpGuideUi_InVisible = 0;
        public static int gHelpGuideUi_Visible = 1;

        /// <summary>
        /// Book.isReadableContent's answers.
        /// </summary>
        public enum ReadableIndex { Success = 0, DisableReading = 1, NetworkConnectError = 2 }

        /// <summary>
        /// Reader preference values, as UPaperConst.PrefType_* numbers them; ERROR_VALUE marks a
        /// value that could not be read.
        /// </summary>
        public const int ERROR_VALUE = -1;
        /// <summary>
        /// Each enum starts at its UPaperConst base, and members without an explicit value count up
        /// by one; for example, FontSize.MIDIUM is PrefType_FontSize01 plus 1 and GIANT is plus 4.
        /// </summary>
        public enum FontFace { SANS_SERIF = UPaperConst.PrefType_FontFace01, SERIF = UPaperConst.PrefType_FontFace02 }
        public enum FontSize { SMALL = UPaperConst.PrefType_FontSize01, MIDIUM, LARGE, HUGE, GIANT }
        public enum LineSpace { SMALL = UPaperConst.PrefType_LineSpace01, MIDIUM, LARGE, HUGE, GIANT }
        public enum Align { JUSTIFY = UPaperConst.PrefType_Align01, LEFT = UPaperConst.PrefType_Align02 }
        /// <summary>
        /// Eight background choices, numbered upward from PrefType_BgColor01.
        /// </summary>
        public enum BackGround { BG_COLOR1 = UPaperConst.PrefType_BgColor01, BG_COLOR2, BG_COLOR3, BG_COLOR4, BG_COLOR5, BG_COLOR6, BG_COLOR7, BG_COLOR8 }
        public enum DayNightMode { DAY_MODE = UPaperConst.PrefType_DayMode01, NIGHT_MODE = UPaperConst.PrefType_DayMode02 }
        public enum PageEffect { MIN = UPaperConst.PrefType_PageEffect_None, DEFAULT_EFFECT = UPaperConst.PrefType_PageEffect_Slide }
        public enum RotateScreen { USE = UPaperConst.PrefType_RotateScreenLock }
    }
}
