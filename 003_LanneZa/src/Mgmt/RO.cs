using System;
using System.IO;
using System.Xml;

namespace LanneZa.Mgmt
{
    /// <summary>
    /// The rights object of a book: the rental end date the service last gave for it, kept in the
    /// book folder's RO.xml.
    /// </summary>
    static class RO
    {
        /// <summary>
        /// The saved end date of the book with this key, or "" when none is saved.
        /// </summary>
        public static string readRO(Manager mgr, string strKey, string strROFilePath)
        {
            if (!File.Exists(strROFilePath))
                return "";

            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(strROFilePath);

                XmlNode keyNode = xDoc.DocumentElement.SelectSingleNode("Key");
                XmlNode endNode = xDoc.DocumentElement.SelectSingleNode("EndDate");
                if (keyNode == null || endNode == null || !keyNode.InnerText.Equals(strKey))
                    return "";

                return endNode.InnerText;
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static void saveRO(Manager mgr, string strKey, string strEndDate, string strROFilePath)
        {
            XmlDocument xDoc = new XmlDocument();
            XmlElement root = xDoc.CreateElement("RO");
            xDoc.AppendChild(root);

            XmlElement keyNode = xDoc.CreateElement("Key");
            keyNode.InnerText = strKey;
            root.AppendChild(keyNode);

            XmlElement endNode = xDoc.CreateElement("EndDate");
            endNode.InnerText = strEndDate;
            root.AppendChild(endNode);

            xDoc.Save(strROFilePath);
        }
    }
}
