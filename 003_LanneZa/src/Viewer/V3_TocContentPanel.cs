using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using LanneZa.BookItems;
using LanneZa.Mgmt;
using LanneZa.Properties;
using LanneZa.Toc;

namespace LanneZa.Viewer
{
    /// <summary>
    /// Table of contents of an EPUB 3 book, laid over the page area of the text viewer. The
    /// entries come from the book's navigation document (Book.m_strEPubTocFilePath, the nav
    /// element of type "toc"); when that cannot be read, from the NCX list and then the spine, as
    /// TocForm does. A chosen entry moves the viewer through doChangingToc and hides the panel;
    /// the close button and hideTocView hide it too. The viewer places and sizes it from the page
    /// panel's m_nX, m_nY, m_nViewerWidth and m_nViewerHeight each time it is shown.
    /// </summary>
    public class V3_TocContentPanel : Panel
    {
        public int m_nX = 0;
        public int m_nY = 0;
        public int m_nViewerWidth = 918;
        public int m_nViewerHeight = 612;

        UViewerForm mParent = null;
        Book m_BookItem = null;

        List<BookToc> mTocList = new List<BookToc>();

        Panel mMenuPanel = null;
        Label mTitle = null;
        PictureBox mBtnClose = null;
        TocListView mTocListView = null;
        List<UxLabel> mTocItems = new List<UxLabel>();

        int mMenuHeight = 41;       // header strip, as in the TOC dialog
        int mItemHeight = 32;       // one entry
        int mItemIndent = 24;       // per depth level
        int mItemLeft = 20;         // left margin of a depth 1 entry

        public V3_TocContentPanel()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// Keeps the viewer for the call-backs and joins the panel to the container that holds the
        /// viewer's page panel, on top of it, since m_nX and m_nY are places in that container.
        /// When no page panel is found the panel goes onto the viewer form itself.
        /// </summary>
        public void setParent(UViewerForm parent)
        {
            mParent = parent;

            if (parent == null)
            {
                return;
            }

            Control container = findPagePanelContainer(parent);
            if (container == null)
            {
                container = parent;
            }

            if (this.Parent != container)
            {
                container.Controls.Add(this);
            }
            this.BringToFront();
        }

        /// <summary>
        /// Builds the header and the entry list of the book. Calling it again rebuilds both.
        /// </summary>
        public void InitializeComponent(Book bookItem)
        {
            m_BookItem = bookItem;

            this.SuspendLayout();
            clearControls();

            this.BackColor = Color.White;

            mMenuPanel = new Panel();
            mMenuPanel.BackgroundImage = Resources.BI_Menu_Bg_C;
            mMenuPanel.BackgroundImageLayout = ImageLayout.Stretch;
            mMenuPanel.Location = new Point(0, 0);
            mMenuPanel.Margin = new Padding(0);
            mMenuPanel.Name = "MenuPanel";

            mTitle = new Label();
            mTitle.BackColor = Color.Transparent;
            mTitle.Font = new Font(ConfigValue.m_defFontface, 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(129)));
            mTitle.Location = new Point(26, 11);
            mTitle.Name = "btn_Toc_Title";
            mTitle.Size = new Size(200, 18);
            mTitle.TextAlign = ContentAlignment.MiddleLeft;
            mTitle.Text = Manager.getInstance().getStringTable(7509);
            mMenuPanel.Controls.Add(mTitle);

            mBtnClose = new PictureBox();
            mBtnClose.BackgroundImage = Resources.BI_Btn_Close_N;
            mBtnClose.BackgroundImageLayout = ImageLayout.Stretch;
            mBtnClose.Cursor = Cursors.Hand;
            mBtnClose.Name = "btn_Close";
            mBtnClose.Size = new Size(28, 33);
            mBtnClose.TabStop = false;
            mBtnClose.MouseClick += new MouseEventHandler(btn_Close_MouseClick);
            mBtnClose.MouseEnter += new EventHandler(btn_Close_MouseEnter);
            mBtnClose.MouseLeave += new EventHandler(btn_Close_MouseLeave);
            mMenuPanel.Controls.Add(mBtnClose);

            mTocListView = new TocListView();
            mTocListView.AutoScroll = true;
            mTocListView.BackColor = Color.White;
            mTocListView.Margin = new Padding(0);
            mTocListView.Name = "TocPanel";

            this.Controls.Add(mTocListView);
            this.Controls.Add(mMenuPanel);

            mTocList = loadToc(bookItem);
            addToc(mTocList);

            layoutControls();
            this.ResumeLayout(false);
        }

        #region 목차 목록
        /// <summary>
        /// One label per entry, indented by its depth. A label with no path (a heading of the nav
        /// list) is shown but does not move the viewer.
        /// </summary>
        private void addToc(List<BookToc> listToc)
        {
            int nY = 8;
            foreach (BookToc item in listToc)
            {
                int nDepth = 1;
                if (!int.TryParse(item.m_strDepth, out nDepth) || nDepth < 1)
                {
                    nDepth = 1;
                }

                UxLabel lblOpenToc = new UxLabel(item.m_strHref, item.m_strFrag);
                lblOpenToc.AutoEllipsis = true;
                lblOpenToc.Margin = new Padding(0);
                lblOpenToc.BackColor = Color.White;
                lblOpenToc.ForeColor = item.m_strHref.Equals("") ? Color.Gray : Color.Black;
                lblOpenToc.TextAlign = ContentAlignment.MiddleLeft;
                lblOpenToc.Location = new Point(mItemLeft + (nDepth - 1) * mItemIndent, nY);
                lblOpenToc.Size = new Size(100, mItemHeight);
                lblOpenToc.Tag = nDepth;
                lblOpenToc.Text = item.m_strTitle;
                // Depth 1 is written larger, deeper entries as the TOC dialog writes them.
                float fSize = (nDepth == 1) ? 12.0f : 10.0f;
                lblOpenToc.Font = new Font(ConfigValue.m_defFontface, fSize, FontStyle.Regular, GraphicsUnit.Point, ((byte)(129)));

                if (!item.m_strHref.Equals(""))
                {
                    lblOpenToc.Cursor = Cursors.Hand;
                    lblOpenToc.MouseClick += new MouseEventHandler(lblOpenToc_MouseClick);
                }

                mTocListView.Controls.Add(lblOpenToc);
                mTocItems.Add(lblOpenToc);

                nY += mItemHeight;
            }
        }

        /// <summary>
        /// Moves the viewer to the chosen entry: by path alone when it has no fragment (the viewer
        /// then hides this panel), else by TOC index and fragment, after which the panel is hidden
        /// here.
        /// </summary>
        private void lblOpenToc_MouseClick(object sender, MouseEventArgs e)
        {
            UxLabel item = sender as UxLabel;
            if (item == null || m_BookItem == null) return;
            if (item.m_strPath == null || item.m_strPath.Equals("")) return;

            if (mParent == null)
            {
                this.Hide();
                return;
            }

            string strAbsolutePath = m_BookItem.getDefRootPath() + item.m_strPath;
            if (item.m_strFrag == null || item.m_strFrag.Equals(""))
            {
                mParent.doChangingToc(strAbsolutePath);
            }
            else
            {
                int nTocIndex = m_BookItem.getTocIndexByAbsolutePath(strAbsolutePath);
                mParent.doChangingToc(nTocIndex, item.m_strFrag);
                mParent.hideTocView();
            }
        }
        #endregion

        #region 목차 읽기
        /// <summary>
        /// The nav document's TOC; failing that the NCX list, then the spine, whose untitled
        /// entries are named by their file name.
        /// </summary>
        private List<BookToc> loadToc(Book bookItem)
        {
            List<BookToc> listToc = new List<BookToc>();
            if (bookItem == null)
            {
                return listToc;
            }

            try
            {
                listToc = loadNavToc(bookItem);
            }
            catch (Exception e)
            {
                string strError = e.Message;
                listToc = new List<BookToc>();
            }

            if (listToc.Count > 0)
            {
                return listToc;
            }

            List<BookToc> listBook = bookItem.getTocListNcx();
            if (listBook.Count == 0)
            {
                listBook = bookItem.getTocList();
            }

            foreach (BookToc toc in listBook)
            {
                BookToc item = new BookToc();
                item.m_strDepth = toc.m_strDepth;
                item.m_strId = toc.m_strId;
                item.m_strHref = (toc.m_strHref == null) ? "" : toc.m_strHref;
                item.m_strFrag = (toc.m_strFrag == null) ? "" : toc.m_strFrag;
                item.m_strTitle = (toc.m_strTitle == null) ? "" : toc.m_strTitle.Trim();
                if (item.m_strTitle.Equals(""))
                {
                    item.m_strTitle = getFileName(item.m_strHref);
                }
                listToc.Add(item);
            }

            return listToc;
        }

        /// <summary>
        /// Reads the nav document under the book folder (decrypted first for a DRM book) and lists
        /// its TOC with hrefs made relative to the book folder, like the spine's, so that
        /// Book.getTocIndexByAbsolutePath finds them. For example, nav "OEBPS/nav.xhtml" with
        /// href "text/ch1.xhtml#s2" gives path "OEBPS/text/ch1.xhtml" and fragment "s2".
        /// </summary>
        private List<BookToc> loadNavToc(Book bookItem)
        {
            List<BookToc> listToc = new List<BookToc>();

            string strNavPath = bookItem.m_strEPubTocFilePath;
            if (strNavPath == null || strNavPath.Trim().Equals(""))
            {
                return listToc;
            }
            strNavPath = strNavPath.Trim().Replace('\\', '/');

            string strFilePath = bookItem.getDefRootPath() + strNavPath;
            XmlElement navElement = null;

            // A DRM book's files are kept encrypted; a file that does not decrypt is read as it is.
            if (bookItem.isDRM())
            {
                navElement = findTocNav(loadXml(readDrmFile(bookItem, strFilePath)));
            }
            if (navElement == null)
            {
                XmlHelper helper = new XmlHelper();
                navElement = findTocNav(loadXml(helper.getHtmlContent(strFilePath)));
            }
            if (navElement == null)
            {
                return listToc;
            }

            string strBaseFolder = "";
            int nSlash = strNavPath.LastIndexOf('/');
            if (nSlash >= 0)
            {
                strBaseFolder = strNavPath.Substring(0, nSlash + 1);
            }

            foreach (XmlNode child in navElement.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element && child.LocalName.Equals("ol"))
                {
                    addNavList((XmlElement)child, 1, strBaseFolder, listToc);
                }
            }

            return listToc;
        }

        private string readDrmFile(Book bookItem, string strFilePath)
        {
            try
            {
                Manager mgr = Manager.getInstance();
                string strRightKey = "";
                UData9Lib.Data9.getRightsKey(out strRightKey, bookItem.getDRM(), mgr.MivaliaId, bookItem.m_strIdentKey, mgr.mDeviceID);

                string strHtml = "";
                if (UData9Lib.Data9.decryptFileToString(out strHtml, strFilePath, strRightKey) && strHtml != null)
                {
                    XmlHelper helper = new XmlHelper();
                    return helper.getHtmlContentByHtmlString(strHtml);
                }
            }
            catch (Exception e)
            {
                string strError = e.Message;
            }

            return "";
        }

        /// <summary>
        /// Parses the document without fetching any DTD. The named entity nbsp, common in XHTML
        /// but undeclared without the DTD, is written as its number first. Null when it fails.
        /// </summary>
        private XmlElement loadXml(string strHtml)
        {
            if (strHtml == null || strHtml.Trim().Equals(""))
            {
                return null;
            }

            strHtml = strHtml.Replace("&nbsp;", "&#160;");

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(strHtml);
            }
            catch (Exception e)
            {
                string strError = e.Message;
                return null;
            }

            return doc.DocumentElement;
        }

        /// <summary>
        /// The nav element whose epub:type holds "toc"; the first nav element when none says so.
        /// Names are compared without their prefix.
        /// </summary>
        private XmlElement findTocNav(XmlElement root)
        {
            if (root == null)
            {
                return null;
            }

            XmlElement firstNav = null;
            XmlNodeList listNav = root.GetElementsByTagName("*");
            foreach (XmlNode node in listNav)
            {
                if (!node.LocalName.Equals("nav"))
                {
                    continue;
                }

                XmlElement nav = (XmlElement)node;
                if (firstNav == null)
                {
                    firstNav = nav;
                }

                foreach (XmlAttribute att in nav.Attributes)
                {
                    if (!att.LocalName.Equals("type"))
                    {
                        continue;
                    }

                    string[] arrayType = att.Value.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string strType in arrayType)
                    {
                        if (strType.Equals("toc"))
                        {
                            return nav;
                        }
                    }
                }
            }

            return firstNav;
        }

        /// <summary>
        /// Each li gives one entry from its a (or span, a heading with no link); an ol inside the
        /// li holds the entries one level deeper.
        /// </summary>
        private void addNavList(XmlElement olElement, int nDepth, string strBaseFolder, List<BookToc> listToc)
        {
            foreach (XmlNode liNode in olElement.ChildNodes)
            {
                if (liNode.NodeType != XmlNodeType.Element || !liNode.LocalName.Equals("li"))
                {
                    continue;
                }

                XmlElement label = null;
                XmlElement subList = null;
                foreach (XmlNode child in liNode.ChildNodes)
                {
                    if (child.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }

                    string strName = child.LocalName;
                    if (label == null && (strName.Equals("a") || strName.Equals("span")))
                    {
                        label = (XmlElement)child;
                    }
                    else if (subList == null && strName.Equals("ol"))
                    {
                        subList = (XmlElement)child;
                    }
                }

                if (label != null)
                {
                    BookToc item = new BookToc();
                    item.m_strDepth = nDepth.ToString();
                    item.m_strTitle = normalizeText(label.InnerText);

                    string strHref = label.GetAttribute("href");
                    string strFrag = "";
                    string strPath = resolveHref(strBaseFolder, strHref, out strFrag);
                    item.m_strHref = strPath;
                    item.m_strFrag = strFrag;
                    if (item.m_strTitle.Equals(""))
                    {
                        item.m_strTitle = getFileName(strPath);
                    }

                    listToc.Add(item);
                }

                if (subList != null)
                {
                    addNavList(subList, nDepth + 1, strBaseFolder, listToc);
                }
            }
        }

        /// <summary>
        /// Joins a relative href to the nav folder and folds "." and ".." away. An outside address
        /// (one with a scheme) or an empty one gives "". A bare "#id" points into the nav document
        /// itself.
        /// </summary>
        private string resolveHref(string strBaseFolder, string strHref, out string strFrag)
        {
            strFrag = "";
            if (strHref == null)
            {
                return "";
            }
            strHref = strHref.Trim();
            if (strHref.Equals("") || strHref.IndexOf("://") >= 0 || strHref.StartsWith("mailto:"))
            {
                return "";
            }

            string strPath = strHref;
            int nSharp = strHref.IndexOf('#');
            if (nSharp >= 0)
            {
                strFrag = strHref.Substring(nSharp + 1);
                strPath = strHref.Substring(0, nSharp);
            }

            try
            {
                strPath = Uri.UnescapeDataString(strPath);
            }
            catch (Exception e)
            {
                string strError = e.Message;
            }
            strPath = strPath.Replace('\\', '/');

            string strJoined;
            if (strPath.Equals(""))
            {
                strJoined = m_BookItem.m_strEPubTocFilePath.Trim().Replace('\\', '/');
            }
            else if (strPath.StartsWith("/"))
            {
                strJoined = strPath.Substring(1);
            }
            else
            {
                strJoined = strBaseFolder + strPath;
            }

            List<string> listPart = new List<string>();
            foreach (string strPart in strJoined.Split('/'))
            {
                if (strPart.Equals("") || strPart.Equals("."))
                {
                    continue;
                }
                if (strPart.Equals(".."))
                {
                    if (listPart.Count > 0)
                    {
                        listPart.RemoveAt(listPart.Count - 1);
                    }
                    continue;
                }
                listPart.Add(strPart);
            }

            return string.Join("/", listPart.ToArray());
        }

        private string normalizeText(string strText)
        {
            if (strText == null)
            {
                return "";
            }

            string[] arrayWord = strText.Split(new char[] { ' ', '\t', '\r', '\n', '\u00a0' }, StringSplitOptions.RemoveEmptyEntries);
            return string.Join(" ", arrayWord);
        }

        private string getFileName(string strPath)
        {
            if (strPath == null)
            {
                return "";
            }

            int nSlash = strPath.Replace('\\', '/').LastIndexOf('/');
            return (nSlash >= 0) ? strPath.Substring(nSlash + 1) : strPath;
        }
        #endregion

        #region 화면 배치
        private void clearControls()
        {
            mTocItems.Clear();

            List<Control> listOld = new List<Control>();
            foreach (Control c in this.Controls)
            {
                listOld.Add(c);
            }
            this.Controls.Clear();
            foreach (Control c in listOld)
            {
                c.Dispose();
            }

            mMenuPanel = null;
            mTitle = null;
            mBtnClose = null;
            mTocListView = null;
        }

        /// <summary>
        /// The header takes the full width and the list the rest of the height; each entry runs to
        /// the right edge of the list less its scroll bar.
        /// </summary>
        private void layoutControls()
        {
            if (mMenuPanel == null || mTocListView == null)
            {
                return;
            }

            int nWidth = this.ClientSize.Width;
            int nHeight = this.ClientSize.Height;

            mMenuPanel.Size = new Size(nWidth, mMenuHeight);
            mBtnClose.Location = new Point(Math.Max(0, nWidth - 48), 4);

            mTocListView.Location = new Point(0, mMenuHeight);
            mTocListView.Size = new Size(nWidth, Math.Max(0, nHeight - mMenuHeight));

            int nRight = Math.Max(0, nWidth - SystemInformation.VerticalScrollBarWidth - mItemLeft);
            foreach (UxLabel item in mTocItems)
            {
                item.Width = Math.Max(40, nRight - item.Left);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            layoutControls();
        }

        /// <summary>
        /// The container of the viewer's page panel (a UContentPanel), searched through the
        /// viewer's controls; null when there is none.
        /// </summary>
        private Control findPagePanelContainer(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (child == this)
                {
                    continue;
                }
                if (child is UContentPanel)
                {
                    return parent;
                }

                Control found = findPagePanelContainer(child);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
        #endregion

        #region 닫기 버튼
        private void btn_Close_MouseClick(object sender, MouseEventArgs e)
        {
            if (mParent != null)
            {
                mParent.hideTocView();
            }
            else
            {
                this.Hide();
            }
        }

        private void btn_Close_MouseEnter(object sender, EventArgs e)
        {
            mBtnClose.BackgroundImage = Resources.BI_Btn_Close_S;
        }

        private void btn_Close_MouseLeave(object sender, EventArgs e)
        {
            mBtnClose.BackgroundImage = Resources.BI_Btn_Close_N;
        }
        #endregion
    }
}
