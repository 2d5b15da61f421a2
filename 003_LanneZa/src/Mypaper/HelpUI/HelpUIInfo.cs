using System;
using System.IO;
using System.Xml;
using LanneZa.Mgmt;

namespace LanneZa.Mypaper.HelpUI
{
    /// <summary>
    /// Whether the help overlays of the shelf, the settings panel's common tab and its category
    /// tab are still to be shown ("1") or were turned off ("0"); kept in HelpUI.xml.
    /// </summary>
    public class HelpUIInfo
    {
        private string m_strMyPaper = "1";
        private string m_strComm = "1";
        private string m_strCate = "1";

        private string m_strFilePath = ConfigPath.m_LocalAppDataRootPath + "HelpUI.xml";

        public HelpUIInfo()
        {
            load();
        }

        public bool isHelpUI_MyPaper()
        {
            return m_strMyPaper.Equals("1");
        }

        public bool isHelpUI_Comm()
        {
            return m_strComm.Equals("1");
        }

        public bool isHelpUI_Cate()
        {
            return m_strCate.Equals("1");
        }

        public void setHelpUIValue_MyPaper(string strValue)
        {
            m_strMyPaper = strValue;
            save();
        }

        public void setHelpUIValue_Comm(string strValue)
        {
            m_strComm = strValue;
            save();
        }

        public void setHelpUIValue_Cate(string strValue)
        {
            m_strCate = strValue;
            save();
        }

        private void load()
        {
            if (!File.Exists(m_strFilePath))
                return;

            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(m_strFilePath);
                XmlElement root = xDoc.DocumentElement;

                m_strMyPaper = root.GetAttribute("MyPaper");
                m_strComm = root.GetAttribute("Comm");
                m_strCate = root.GetAttribute("Cate");
            }
            catch (Exception)
            {
            }
        }

        private void save()
        {
            Utility.createDirectory(ConfigPath.m_LocalAppDataRootPath);

            XmlDocument xDoc = new XmlDocument();
            XmlElement root = xDoc.CreateElement("HelpUI");
            root.SetAttribute("MyPaper", m_strMyPaper);
            root.SetAttribute("Comm", m_strComm);
            root.SetAttribute("Cate", m_strCate);
            xDoc.AppendChild(root);
            xDoc.Save(m_strFilePath);
        }
    }
}
