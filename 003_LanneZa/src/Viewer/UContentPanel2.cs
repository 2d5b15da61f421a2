/*
 * Stores the user id, book and TOC URL, configures the browser settings, then creates the browser
 * control.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CefRefLib;
using CefRefLib.UI;
using LanneZa.BookItems;
using LanneZa.Mgmt;
using LanneZa.Login;

namespace LanneZa.Viewer
{
    public class UContentPanel2 : UContentPanel
    {
        public void InitializeComponent(Book book, string strTocUrl)
        {
            mId = Manager.getInstance().MivaliaId;

            m_OpenBookInfo = new OpenBookInfo();
            m_OpenBookInfo.init();

            m_BookItem = book;
            m_OpenBookInfo.TocUrl = strTocUrl;

            this.browserSettings = new CefBrowserSettings();
            browserSettings.FileAccessFromFileUrlsAllowed = true;
            browserSettings.DragDropDisabled = true;

            this.CreateBrowserControl();
        }
    }

}
