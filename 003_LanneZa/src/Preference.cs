/*
 * Holds the reader's display settings as integers, loads them from an XML preference file whose
 * root is Pref with one short tag per setting, and saves them back. Defaults from the field
 * initializers, or 0, survive whenever the file, a tag or a parsable value is missing.
 * getPreference hands out an independent copy. savePref writes all nine settings under the same
 * tag names that load reads. getPrefScript turns the settings into a comma-separated list of
 * quoted values.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using LanneZa.Mgmt;

namespace LanneZa
{
    public class Preference
    {
        private bool m_bSave; //same as Container m_bSave

        /// <summary>
        /// Defaults used until load finds a valid value; fields without an initializer start at 0.
        /// </summary>
        public int m_nFontsize = (int)ConfigValue.FontSize.LARGE;
        public int m_nFontface;
        public int m_nLinespace = (int)ConfigValue.LineSpace.LARGE;
        public int m_nAlign;
        public int m_nBgColor = (int)ConfigValue.BackGround.BG_COLOR2;
        public int m_nDayMode;
        public int m_nPageEffect = (int)ConfigValue.PageEffect.DEFAULT_EFFECT;
        public int m_nRotateScreen = (int)ConfigValue.RotateScreen.USE;
        public int m_nRotateScreenAngle;

        public Preference()
        {
        }

        public void load()
        {
            // With no file, every setting keeps its default.
            if (!File.Exists(ConfigPath.m_defFilePreference))
            {
                return;
            }

            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(ConfigPath.m_defFilePreference);
                XmlElement rootNode = xDoc.DocumentElement;

                //root is Preference
                if (!rootNode.Name.Equals("Pref"))
                {
                    return;
                }

                XmlNodeList nodeChildren = rootNode.ChildNodes;
                for (int i = 0; i < nodeChildren.Count; ++i)
                {
                    // Tags are matched by exact name. Unknown tags are ignored, and a repeated tag
                    // overwrites the value from an earlier one.
                    XmlNode xChild = nodeChildren.Item(i);
                    String xChildName = xChild.Name;

                    // n starts at 0, so an empty element such as <FF/> has no FirstChild and sets
                    // that setting to 0 rather than being skipped.
                    int n = 0;
                    XmlNode xChildValue = xChild.FirstChild;
                    if (xChildValue != null)
                    {
                        try
                        {
                            n = int.Parse(xChildValue.InnerText);
                        }
                        catch (Exception e)
                        {
                            // An unparsable value becomes ERROR_VALUE, which every branch below
                            // except RS treats as "leave the field as it is". A stored number
                            // equal to ERROR_VALUE is ignored the same way.
                            n = ConfigValue.ERROR_VALUE;
                            string temp = e.Message;
                        }
                    }

                    //font face
                    if (xChildName.Equals("FF"))
                    {
                        if (n != ConfigValue.ERROR_VALUE)
                        {
                            m_nFontface = n;
                        }
                    }
                    //font size
                    else if (xChildName.Equals("FS"))
                    {
                        if (n != ConfigValue.ERROR_VALUE)
                        {
                            m_nFontsize = n;
                        }
                    }
                    //line space
                    else if (xChildName.Equals("LS"))
                    {
                        if (n != ConfigValue.ERROR_VALUE)
                        {
                            m_nLinespace = n;
                        }
                    }
                    //back ground
                    else if (xChildName.Equals("BC"))
                    {
                        if (n != ConfigValue.ERROR_VALUE)
                        {
                            m_nBgColor = n;
                        }
                    }
                    //day mode
                    else if (xChildName.Equals("DM"))
                    {
                        if (n != ConfigValue.ERROR_VALUE)
                        {
                            m_nDayMode = n;
                        }
                    }
                    //effect
                    else if (xChildName.Equals("PE"))
                    {
                        if (n != ConfigValue.ERROR_VALUE)
                        {
                            // Values below MIN fall back to DEFAULT_EFFECT; there is no upper
                            // bound, so any value at or above MIN is kept as stored.
                            if (n < (int)ConfigValue.PageEffect.MIN)
                            {
                                m_nPageEffect = (int)ConfigValue.PageEffect.DEFAULT_EFFECT;
                            }
                            else
                            {
                                m_nPageEffect = n;
                            }
                        }
                    }
                    //rotate screen
                    else if (xChildName.Equals("RS"))
                    {
                        //always true
                        m_nRotateScreen = (int)ConfigValue.RotateScreen.USE;
                    }
                    //rotate screen angle
                    else if (xChildName.Equals("RSA"))
                    {
                        if (n != ConfigValue.ERROR_VALUE)
                        {
                            m_nRotateScreenAngle = n;
                        }
                    }
                    //align
                    else if (xChildName.Equals("A"))
                    {
                        if (n != ConfigValue.ERROR_VALUE)
                        {
                            m_nAlign = n;
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // A file that fails to parse throws in Load, before any field changes, so all
                // current values stay.
                String strError = e.Message;
            }
        }

        /// <summary>
        /// Returns a new instance carrying all nine settings, so the caller can change the copy
        /// without touching this one; m_bSave is not copied.
        /// </summary>
        public Preference getPreference()
        {
            return new Preference()
            {
                m_nFontface = m_nFontface,
                m_nFontsize = m_nFontsize,
                m_nLinespace = m_nLinespace,
                m_nAlign = m_nAlign,
                m_nBgColor = m_nBgColor,
                m_nDayMode = m_nDayMode,
                m_nPageEffect = m_nPageEffect,
                m_nRotateScreen = m_nRotateScreen,
                m_nRotateScreenAngle = m_nRotateScreenAngle
            };
        }

        public void savePref()
        {
            // Retries once after a failed write. The retry's result is dropped, so the caller gets
            // no report of a second failure.
            if (!_savePref())
            {
                _savePref();
            }
        }

        private bool _savePref()
        {
            try
            {
                // File.Create truncates the preference file first. The tags below use the names
                // load matches, and their order does not matter to load.
                FileStream fileStream = File.Create(ConfigPath.m_defFilePreference);
                StreamWriter sw = new StreamWriter(fileStream, Encoding.UTF8);

                sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><Pref>");

                sw.Write("<FF>");
                sw.Write(m_nFontface.ToString());
                sw.Write("</FF>");

                sw.Write("<FS>");
                sw.Write(m_nFontsize.ToString());
                sw.Write("</FS>");

                sw.Write("<LS>");
                sw.Write(m_nLinespace.ToString());
                sw.Write("</LS>");

                sw.Write("<BC>");
                sw.Write(m_nBgColor.ToString());
                sw.Write("</BC>");

                sw.Write("<DM>");
                sw.Write(m_nDayMode.ToString());
                sw.Write("</DM>");

                sw.Write("<PE>");
                sw.Write(m_nPageEffect.ToString());
                sw.Write("</PE>");

                sw.Write("<RS>");
                sw.Write(m_nRotateScreen.ToString());
                sw.Write("</RS>");

                sw.Write("<RSA>");
                sw.Write(m_nRotateScreenAngle.ToString());
                sw.Write("</RSA>");

                sw.Write("<A>");
                sw.Write(m_nAlign.ToString());
                sw.Write("</A>");
                sw.Write("</Pref>");

                sw.Flush();
                sw.Close();
                fileStream.Close();
                // m_bSave is cleared only after a complete write.
                m_bSave = false;
            }
            catch (Exception e)
            {
                String strError = e.Message;
                return false;
            }
            return true;
        }

        public bool isDayMode()
        {
            if (m_nDayMode == (int)ConfigValue.DayNightMode.DAY_MODE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Concatenates one quoted value followed by ", " for each of font face, size, line space,
        /// align and background, in that order, then an unquoted 0 for day mode or 1 for night
        /// mode. A setting that matches no case adds nothing, so later values move forward.
        /// Example: SANS_SERIF, LARGE, LARGE, JUSTIFY, BG_COLOR2 and DAY_MODE give "'Sans Serif',
        /// '16pt', '160%', 'justify', '#eee3b6', 0"; with an unknown font face, the string starts
        /// at "'16pt'".
        /// </summary>
        public String getPrefScript()
        {
            String strPrefScript = "";

            switch (m_nFontface)
            {
                case (int)ConfigValue.FontFace.SANS_SERIF:
                    strPrefScript = "'Sans Serif', ";
                    break;
                case (int)ConfigValue.FontFace.SERIF:
                    strPrefScript = "'Serif', ";
                    break;
            }

            switch (m_nFontsize)
            {
                case (int)ConfigValue.FontSize.SMALL:
                    strPrefScript += "'12pt', ";
                    break;
                case (int)ConfigValue.FontSize.MIDIUM:
                    strPrefScript += "'14pt', ";
                    break;
                case (int)ConfigValue.FontSize.LARGE:
                    strPrefScript += "'16pt', ";
                    break;
                case (int)ConfigValue.FontSize.HUGE:
                    strPrefScript += "'20pt', ";
                    break;
                case (int)ConfigValue.FontSize.GIANT:
                    strPrefScript += "'24pt', ";
                    break;
            }

            switch (m_nLinespace)
            {
                case (int)ConfigValue.LineSpace.SMALL:
                    strPrefScript += "'120%', ";
                    break;
                case (int)ConfigValue.LineSpace.MIDIUM:
                    strPrefScript += "'140%', ";
                    break;
                case (int)ConfigValue.LineSpace.LARGE:
                    strPrefScript += "'160%', ";
                    break;
                case (int)ConfigValue.LineSpace.HUGE:
                    strPrefScript += "'180%', ";
                    break;
                case (int)ConfigValue.LineSpace.GIANT:
                    strPrefScript += "'200%', ";
                    break;
            }

            switch (m_nAlign)
            {
                case (int)ConfigValue.Align.JUSTIFY:
                    strPrefScript += "'justify', ";
                    break;
                case (int)ConfigValue.Align.LEFT:
                    strPrefScript += "'left', ";
                    break;
            }

            switch (m_nBgColor)
            {
                case (int)ConfigValue.BackGround.BG_COLOR1:
                    strPrefScript += "'#fbfbfb', ";
                    break;
                case (int)ConfigValue.BackGround.BG_COLOR2:
                    strPrefScript += "'#eee3b6', ";
                    break;
                case (int)ConfigValue.BackGround.BG_COLOR3:
                    strPrefScript += "'#f0e8d1', ";
                    break;
                case (int)ConfigValue.BackGround.BG_COLOR4:
                    strPrefScript += "'#F7D9BE', ";
                    break;
                case (int)ConfigValue.BackGround.BG_COLOR5:
                    strPrefScript += "'#DEB887', ";
                    break;
                case (int)ConfigValue.BackGround.BG_COLOR6:
                    strPrefScript += "'#F0E68C', ";
                    break;
                case (int)ConfigValue.BackGround.BG_COLOR7:
                    strPrefScript += "'#B8BBA5', ";
                    break;
                case (int)ConfigValue.BackGround.BG_COLOR8:
                    strPrefScript += "'#666666', ";
                    break;
            }

            switch (m_nDayMode)
            {
                case (int)ConfigValue.DayNightMode.DAY_MODE:
                    strPrefScript += "0";
                    break;
                case (int)ConfigValue.DayNightMode.NIGHT_MODE:
                    strPrefScript += "1";
                    break;
            }

            return strPrefScript;
        }



    }
}
