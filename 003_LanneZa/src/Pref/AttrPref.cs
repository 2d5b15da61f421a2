/*
 * Holds the viewer's display preferences as numeric codes alongside a font face, each with a
 * starting default.
 */
using LanneZa.Mgmt;

namespace LanneZa.Pref
{
    public class AttrPref
    {
        public string m_strFontface = ConfigValue.m_defFontface_Ko;
        public int m_nFontsize = 2;
        public int m_nLinespace = 2;
        public int m_nAlign = 0;
        public int m_nViewSize = 1;
        public int m_nBgColor = 0;
        public int m_nPageNavi = 0;
        public int m_nLocaleLangCode = 0;

        /// <summary>
        /// Sets most codes to -1 rather than their declared defaults. The font face goes back to
        /// ConfigValue.m_defFontface_Ko and the locale code goes back to 0.
        /// </summary>
        public void clear()
        {
            this.m_strFontface = ConfigValue.m_defFontface_Ko;
            this.m_nFontsize = -1 ;
            this.m_nLinespace = -1;
            this.m_nAlign = -1;
            this.m_nBgColor = -1;
            this.m_nViewSize = -1;
            this.m_nPageNavi = -1;
            this.m_nLocaleLangCode = 0;
        }
    }
}
