/*
 * Represents one table-of-contents entry (depth, id, href, fragment, title) and gathers the image
 * paths used by the page it points to. Either extract method loads that page, from a plain file or
 * by decrypting it with a rights key. It strips the page's XML declaration and DOCTYPE through
 * XmlHelper, parses it, and walks every element for img src values, resolving each against the
 * page's folder. The base folder and its tokens are stored on the instance first, because the
 * recursive walk reads them. saveToc then writes the entry and its image list as an Item element
 * into the caller's stream.
 */
using System;
using System.Collections.Generic;
using LanneZa.Mgmt;
using System.Xml;
using System.IO;

namespace LanneZa.BookItems
{
    public class BookToc
    {

        public String m_strDepth = "1";
        public String m_strId = "";
        public String m_strHref = "";
        public String m_strFrag = "";
        public String m_strTitle = "";

        //전체 목차 내의 리소스에서 화상 리소스만 집어 넣은다.
        public List<string> mResImg = new List<string>();

        /// <summary>
        /// Tokens of the current page's folder, replaced on every extract call and read by addImage
        /// to resolve relative src values.
        /// </summary>
        private List<string> m_listRootPath = new List<string>();
        private string m_strBaseFolder = "";

        public void addResImg(string strResImgPath)
        {
            mResImg.Add(strResImgPath);
        }

        public bool extractResImgFromFile(string strRootPath)
        {
            // The href is appended with no separator, so strRootPath must already end with one.
            string strFilePath = strRootPath + m_strHref;
            m_strBaseFolder = Utility.extractFilePath(strFilePath);
            if (m_listRootPath == null)
            {
                m_listRootPath = new List<string>();
            }
            else
            {
                m_listRootPath.Clear();
            }
            m_listRootPath = Utility.parseTokenStringBySlash(m_strBaseFolder);

            XmlHelper helper = new XmlHelper();
            String strHtml = helper.getHtmlContent(strFilePath);

            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities named by the
            // page.
            doc.XmlResolver = null;
            XmlElement element = null;

            try
            {
                // An empty string, which XmlHelper returns for a missing or unreadable file, fails
                // here, and the method returns false with mResImg unchanged.
                doc.LoadXml(strHtml);
                element = doc.DocumentElement;
            }
            catch (Exception e)
            {
                string strError = e.Message;
                return false;
            }
            // Paths are appended, not replaced, so calling an extract method twice on the same
            // entry lists each image twice.
            addImage(element, mResImg);

            return true;
        }

        public bool extractResImgFromDrmFile(Mgmt.Manager mgr, Book book, string strRootPath)
        {
            String strFilePath = strRootPath + m_strHref;
            m_strBaseFolder = Utility.extractFilePath(strFilePath);
            if (m_listRootPath == null)
            {
                m_listRootPath = new List<string>();
            }
            else
            {
                m_listRootPath.Clear();
            }
            m_listRootPath = Utility.parseTokenStringBySlash(m_strBaseFolder);

            String strRightKey = "";
            String strUpaperId = mgr.MivaliaId;
            String strDRMPath = book.getDRM();
            // The rights key is derived from the book's DRM data, the manager's MivaliaId, the
            // book's ident key and the device id; that key is what decrypts the page below.
            UData9Lib.Data9.getRightsKey(out strRightKey, strDRMPath, strUpaperId, book.m_strIdentKey, mgr.mDeviceID);

            String strHtml = "";
            // A failed decryption returns false before any parsing, leaving mResImg as it was.
            bool bFileRead = UData9Lib.Data9.decryptFileToString(out strHtml, strFilePath, strRightKey);
            if (!bFileRead)
            {
                return false;
            }

            XmlHelper helper = new XmlHelper();
            // Only the declaration and DOCTYPE stripping is applied here, because the decrypted
            // text is already in memory rather than in a file.
            strHtml = helper.getHtmlContentByHtmlString(strHtml);

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            XmlElement element = null;

            try
            {
                doc.LoadXml(strHtml);
                element = doc.DocumentElement;
            }
            catch (Exception e)
            {
                string strError = e.Message;
                return false;
            }
            addImage(element, mResImg);

            return true;
        }

        /// <summary>
        /// Depth-first walk over child nodes. An element whose qualified name is exactly "img"
        /// contributes its src and is not descended into; every other node is searched recursively.
        /// An upper-case or prefixed tag such as "IMG" does not match, and an img without a src is
        /// skipped.
        /// </summary>
        private void addImage(XmlNode rootNode, List<string> listImage)
        {
            XmlNodeList nodeList = rootNode.ChildNodes;

            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlNode xNode = nodeList.Item(i);
                String strTag = xNode.Name;

                if (strTag.Equals("img"))
                {
                    XmlAttributeCollection atColl = xNode.Attributes;
                    if (atColl != null)
                    {
                        XmlNode srcNode = atColl.GetNamedItem("src");
                        if (srcNode != null)
                        {
                            String strImagePath = srcNode.Value;
                            strImagePath = Utility.makeAbsolutePath(m_listRootPath, m_strBaseFolder, strImagePath);
                            listImage.Add(strImagePath);
                        }
                    }
                }
                else
                {
                    addImage(xNode, listImage);
                }
            }
        }

        /// <summary>
        /// Writes one Item fragment with no surrounding root, so the caller must open and close the
        /// enclosing element. The depth is written raw; id, href, fragment, title and image paths
        /// sit in CDATA sections.
        /// </summary>
        public bool saveToc(StreamWriter sw)
        {
            try
            {
                sw.Write("<Item>");

                sw.Write("<Dep>");
                sw.Write(m_strDepth);
                sw.Write("</Dep>");

                sw.Write("<Id><![CDATA[");
                sw.Write(m_strId);
                sw.Write("]]></Id>");

                sw.Write("<Href><![CDATA[");
                sw.Write(m_strHref);
                sw.Write("]]></Href>");

                sw.Write("<Frag><![CDATA[");
                sw.Write(m_strFrag);
                sw.Write("]]></Frag>");

                sw.Write("<Title><![CDATA[");
                sw.Write(m_strTitle);
                sw.Write("]]></Title>");

                //화상 리소스를 저장한다.
                if (mResImg.Count > 0)
                {
                    // The Catoon element is written only when at least one image was collected, so
                    // entries without images carry no empty wrapper.
                    sw.Write("<Catoon>");
                    foreach (string strImgPath in mResImg)
                    {
                        sw.Write("<Img><![CDATA[");
                        sw.Write(strImgPath);
                        sw.Write("]]></Img>");
                    }
                    sw.Write("</Catoon>");
                }

                sw.Write("</Item>");
            }
            catch (IOException e)
            {
                String strError = e.Message;
                // Only IOException is caught; tags already written stay in the stream when this
                // returns false.
                return false;
            }

            return true;
        }






    }
}
