/*
 * Holds the reader's display preferences and keeps them in a small XML file at
 * ConfigPath.m_defFilePreference. load reads the known child elements of a Pref root into the
 * inherited AttrPref fields, and savePref writes every field back as hand-built XML. Other code
 * reads the values through getPreference, the boolean helpers and getBgColor, and through
 * getPrefScript, which turns the stored indexes into a quoted argument string. The language code
 * is kept at 1 or 2; when the file gives neither, the operating system locale from WMI decides,
 * and Korean is used when no locale can be read. Call load before the getters if the file's values
 * are wanted, since each getter reads only the current fields.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using LanneZa.Mgmt;
using LanneZa.Language;
using System.Management;

namespace LanneZa.Pref
{
    /// <summary>
    /// 환경설정 정보를 담고있는 클래스
    /// </summary>
    public class PrefData : AttrPref
    {
        /// <summary>
        /// Set back to false after each successful write in _savePref.
        /// </summary>
        private bool m_bSave = false;

        /// <summary>
        /// A missing file, unparsable XML or a root element other than Pref each return early and
        /// leave every field as it was.
        /// </summary>
        public void load()
        {
            if (!File.Exists(ConfigPath.m_defFilePreference))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(ConfigPath.m_defFilePreference);
            }
            catch (Exception)
            {
                return;
            }
            XmlElement root = doc.DocumentElement;

            if ( false == root.Name.Equals("Pref") )
            {
                return;
            }

            // Children are matched by exact, case-sensitive element name. Unknown names match no
            // branch and are ignored, and a later duplicate element overwrites an earlier one.
            XmlNodeList children = root.ChildNodes;
            for ( int i=0;  i<children.Count; i++ )
            {
                XmlNode item = children.Item(i);
                string   strName = item.Name;
                // Stays 0 when a numeric element has no child node, so an empty element such as
                // <FS></FS> stores 0 rather than keeping the current value.
                int      nValue = 0;

                if ( strName.Equals("FF") )
                {
                    // 글꼴
                    XmlNode node = item.FirstChild;
                    if (node != null)
                    {
                        try
                        {
                            String strFontface = node.InnerText;
                            strFontface   = strFontface.Trim();

                            // An empty or all-whitespace font face keeps the current font.
                            if ( false == strFontface.Equals("") )
                            {
                                this.m_strFontface = strFontface;
                            }
                        } 
                        catch (Exception)
                        {
                            // Any exception while reading the font text falls back to
                            // ConfigValue.m_defFontface_Ko.
                            this.m_strFontface = ConfigValue.m_defFontface_Ko;
                        }
                    }
                }
                else
                {
                    XmlNode node = item.FirstChild;
                    if (node != null)
                    {
                        try
                        {
                            String strValue = node.InnerText;
                            nValue = int.Parse(strValue);
                        }
                        catch ( Exception )
                        {
                            // -1 marks a failed parse, and every branch below skips -1. For
                            // example, <FS>abc</FS> keeps the current size, and so does a stored
                            // value of -1.
                            nValue = -1;
                        }
                    }
                }

                // FF elements also reach this chain but match none of its branches, so nValue is
                // unused for them.
                if ( strName.Equals("FS") ) // 글자크기
                {
                    if ( nValue != -1 )
                    {
                        m_nFontsize = nValue;
                    }
                }
                else if ( strName.Equals("LS") ) // 줄간격
                {
                    if ( nValue != -1 )
                    {
                        m_nLinespace = nValue;
                    }
                }
                else if ( strName.Equals("BC") ) // 배경색
                {
                    if ( nValue != -1 )
                    {
                        m_nBgColor = nValue;
                    }
                }
                else if ( strName.Equals("A") ) // 문단정렬 방식
                {
                    if ( nValue != -1 )
                    {
                        m_nAlign = nValue;
                    }
                }
                else if ( strName.Equals("VS") ) // 보기크기
                {
                    if ( nValue != -1 )
                    {
                        m_nViewSize = nValue;
                    }
                }
                else if (strName.Equals("PN")) // 페이지 컨트롤 사이드바 보기
                {
                    if (nValue != -1)
                    {
                        this.m_nPageNavi = nValue;
                    }
                }
                else if (strName.Equals("LLC")) // 기본 언어코드
                {
                    if (nValue != -1)
                    {
                        this.m_nLocaleLangCode = nValue;
                    }
                }
            }

            // Any code other than 1 or 2 is replaced by the OS-detected code. This includes 0 from
            // an empty LLC element and a file with no LLC at all.
            if ( this.m_nLocaleLangCode != 1 && this.m_nLocaleLangCode != 2 )
            {
                this.initLocaleLangCode();
            }
        }

        /// <summary>
        /// Returns a new AttrPref that copies the font, size, spacing, alignment, colour, view size
        /// and language fields, so the caller can change the copy without touching this object.
        /// </summary>
        public AttrPref getPreference()
        {
            AttrPref data = new AttrPref();
            data.m_strFontface      = this.m_strFontface;
            data.m_nFontsize        = this.m_nFontsize;
            data.m_nLinespace       = this.m_nLinespace;
            data.m_nAlign           = this.m_nAlign;
            data.m_nBgColor         = this.m_nBgColor;
            data.m_nViewSize        = this.m_nViewSize;
            data.m_nLocaleLangCode  = this.m_nLocaleLangCode;
            return data;
        }

        public void savePref()
        {
            // Tries the write up to twice, and the result of the second attempt is not reported to
            // the caller.
            if ( false == this._savePref() )
            {
                this._savePref();
            }
        }

        private bool _savePref()
        {
            try
            {
                // File.Create replaces any existing file. The elements are written on one line
                // with no whitespace, and since load looks each one up by name, their order here
                // does not matter to it.
                FileStream   fs = File.Create(ConfigPath.m_defFilePreference);
                StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);

                sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                sw.Write("<Pref>");
                sw.Write("<FF>"); //글꼴
                sw.Write(this.m_strFontface);
                sw.Write("</FF>");
                sw.Write("<FS>"); //글자크기
                sw.Write(this.m_nFontsize.ToString());
                sw.Write("</FS>");
                sw.Write("<LS>"); //줄간격
                sw.Write(this.m_nLinespace.ToString());
                sw.Write("</LS>");
                sw.Write("<BC>"); //배경색
                sw.Write(this.m_nBgColor.ToString());
                sw.Write("</BC>");
                sw.Write("<A>"); //문단정렬
                sw.Write(this.m_nAlign.ToString());
                sw.Write("</A>");
                sw.Write("<VS>"); //보기배율
                sw.Write(this.m_nViewSize.ToString());
                sw.Write("</VS>");
                sw.Write("<PN>"); //페이지 콘트롤 나비게이션 사이트 보기 유무
                sw.Write(this.m_nPageNavi.ToString());
                sw.Write("</PN>");
                sw.Write("<LLC>"); //기본 언어코드
                sw.Write(this.m_nLocaleLangCode.ToString());
                sw.Write("</LLC>");
                sw.Write("</Pref>");

                sw.Flush();
                sw.Close();
                fs.Close();

                m_bSave = false;
            }
            catch (Exception)
            {
                // Any exception during create, write or close turns into false, which savePref
                // uses to decide whether to retry.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a comma-separated list of quoted values in the order font, size factor, line
        /// factor, alignment, colour, 0, page count, resource path. For example, font F with size
        /// 2, linespace 3, align 0, colour 1 and view 0 gives 'F', '1.0', '1.2', 'justify',
        /// '#eee3b6', 0,2, 'path'. An index outside a switch's cases adds nothing for that slot.
        /// </summary>
        public string getPrefScript()
        {
            String    strScriptValue = "";

            strScriptValue = "'" + this.m_strFontface + "', ";
            switch (this.m_nFontsize)
            {
                case 0: strScriptValue += "'0.8', "; break;
                case 1: strScriptValue += "'0.9', "; break;
                case 2: strScriptValue += "'1.0', "; break;
                case 3: strScriptValue += "'1.1', "; break;
                case 4: strScriptValue += "'1.2', "; break;
            }
            switch (this.m_nLinespace)
            {
                case 0: strScriptValue += "'0.8', "; break;
                case 1: strScriptValue += "'0.9', "; break;
                case 2: strScriptValue += "'1.0', "; break;
                case 3: strScriptValue += "'1.2', "; break;
                case 4: strScriptValue += "'1.4', "; break;
            }
            switch (this.m_nAlign)
            {
                case 0: strScriptValue += "'justify', "; break;
                case 1: strScriptValue += "'left', ";    break;
            }
            switch (m_nBgColor)
            {
                case 0: strScriptValue += "'white', "; break; // 흰색
                case 1: strScriptValue += "'#eee3b6', "; break; // 미색
                case 2: strScriptValue += "'#f0e8d1', "; break;
                case 3: strScriptValue += "'#F7D9BE', "; break;
                case 4: strScriptValue += "'#DEB887', "; break;
                case 5: strScriptValue += "'#F0E68C', "; break;
                case 6: strScriptValue += "'#B8BBA5', "; break;
                case 7: strScriptValue += "'#666666', "; break;
            }
            // A fixed unquoted 0 is written in this slot every time.
            strScriptValue += "0,";
            // View sizes 0 and 1 give 2, the same cases that isDoublicPageView treats as
            // double-page; any other value gives 1.
            switch (this.m_nViewSize)
            {
                case 0: 
                case 1:
                    strScriptValue += "2, '";
                    break;
                default:
                    strScriptValue += "1, '";
                    break;
            }

            // Backslashes become forward slashes, so a path like C:\app\res is emitted as
            // C:/app/res inside single quotes.
            String strResReplace = ConfigPath.m_defPathResources.Replace("\\", "/");

            strScriptValue += strResReplace;
            strScriptValue += "'";

            return strScriptValue;
        }

        /// <summary>
        /// Sets m_nLocaleLangCode from the Locale of the first Win32_OperatingSystem row. An empty
        /// or unreadable locale gives 1, "0412", which the code marks as Korean, also gives 1, and
        /// any other locale gives 2.
        /// </summary>
        private void initLocaleLangCode()
        {
            if (this.m_nLocaleLangCode == 1 || this.m_nLocaleLangCode == 2)
            {
                return;
            }

            String strLocale = "";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem ");
            // Without WMI (Mono) no row is read: the locale reads as unknown and its fallback applies.
            System.Collections.IEnumerable queryObjs = new ManagementObject[0];
            try
            {
                // Only NotImplementedException is caught here; any other error from the query
                // reaches the caller of load.
                queryObjs = searcher.Get();
            }
            catch (NotImplementedException)
            {
            }
            foreach (ManagementObject queryObj in queryObjs)
            {
                try
                {
                    // A null Locale makes ToString throw; the catch clears the value and the loop
                    // moves on to the next row.
                    strLocale = queryObj["Locale"].ToString();
                    break;
                }
                catch (Exception)
                {
                    strLocale = "";
                }
            }

            if (strLocale.Equals(""))
            {
                this.m_nLocaleLangCode = 1;
                return;
            }

            if (strLocale.Equals("0412")) // 한국어
            {
                this.m_nLocaleLangCode = 1;
                return;
            }

            // 한국어 이외의 모든언어의 경우 영문
            this.m_nLocaleLangCode = 2;
        }

        /// <summary>
        /// Uses the same detection as initLocaleLangCode but has no early return, so it overwrites
        /// a code already set to 1 or 2.
        /// </summary>
        private void setSystemLocaleLangCode()
        { 
            String strLocale = "";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem ");
            // Without WMI (Mono) no row is read: the locale reads as unknown and its fallback applies.
            System.Collections.IEnumerable queryObjs = new ManagementObject[0];
            try
            {
                queryObjs = searcher.Get();
            }
            catch (NotImplementedException)
            {
            }
            foreach (ManagementObject queryObj in queryObjs)
            {
                try
                {
                    strLocale = queryObj["Locale"].ToString();
                    break;
                }
                catch (Exception)
                {
                    strLocale = "";
                }
            }

            if (strLocale.Equals(""))
            {
                this.m_nLocaleLangCode = 1;
                return;
            }

            if (strLocale.Equals("0412")) //한국어
            {
                this.m_nLocaleLangCode = 1;
                return;
            }

            this.m_nLocaleLangCode = 2;
        }

        /// <summary>
        /// Uses the stored code when it is 1 or 2. Otherwise it queries the OS locale on every call
        /// without storing the result, and treats an unreadable locale as "0412", which gives
        /// Korean.
        /// </summary>
        public EM_AppLocale getLocaleLangCode()
        {
            if (this.m_nLocaleLangCode == 1)
            {
                return EM_AppLocale.AppLocale_Ko;
            }
            else if (this.m_nLocaleLangCode == 2)
            {
                return EM_AppLocale.AppLocale_En;
            }

            String strLocale = "";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem ");
            // Without WMI (Mono) no row is read: the locale reads as unknown and its fallback applies.
            System.Collections.IEnumerable queryObjs = new ManagementObject[0];
            try
            {
                queryObjs = searcher.Get();
            }
            catch (NotImplementedException)
            {
            }
            foreach (ManagementObject queryObj in queryObjs)
            {

                try
                {
                    strLocale = queryObj["Locale"].ToString();
                    break;
                }
                catch (Exception)
                {
                    strLocale = "";
                }
            }
            if (strLocale.Equals(""))
            {
                strLocale = "0412";
            }

            if (strLocale.Equals("0412")) //한국어
            {
                return EM_AppLocale.AppLocale_Ko;
            }
            else
            {
                return EM_AppLocale.AppLocale_En;
            }
        }

        /// <summary>
        /// True for view sizes 0 and 1, matching the 2 that getPrefScript emits for them.
        /// </summary>
        public bool isDoublicPageView()
        {
            switch ( m_nViewSize )
            {
                case 0:
                case 1:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Any nonzero PN value counts as on, not only 1.
        /// </summary>
        public bool IsPageNavi()
        {
            if ( m_nPageNavi != 0 )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a background index from 0 to 7 to a fixed colour. Indexes 1 to 7 use the same RGB
        /// values as the hex strings in getPrefScript, while index 0 uses fixed RGB components
        /// where the script writes 'white'.
        /// </summary>
        public static Color getBgColor(int nIndex)
        {
            switch (nIndex)
            {
                case 0:
                    return Color.FromArgb(0xfb, 0xfb, 0xfb); // 흰색
                case 1:
                    return Color.FromArgb(0xee, 0xe3, 0xb6); // 미색
                case 2:
                    return Color.FromArgb(0xf0, 0xe8, 0xd1);
                case 3:
                    return Color.FromArgb(0xF7, 0xD9, 0xBE);
                case 4:
                    return Color.FromArgb(0xDE, 0xB8, 0x87);
                case 5:
                    return Color.FromArgb(0xF0, 0xE6, 0x8C);
                case 6:
                    return Color.FromArgb(0xB8, 0xBB, 0xA5);
                case 7:
                    return Color.FromArgb(0x66, 0x66, 0x66);
            }

            // Any other index, negative ones included, gets the same colour as index 0.
            return Color.FromArgb(0xfb, 0xfb, 0xfb);
        }        
    }
}
