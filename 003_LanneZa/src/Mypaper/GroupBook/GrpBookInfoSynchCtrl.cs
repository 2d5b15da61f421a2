using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using LanneZa.BookItems;
using LanneZa.Mgmt;
using LanneZa.Mgmt.Protocol;

namespace LanneZa.Mypaper.GroupBook
{
    /// <summary>
    /// Fetches the volumes of a group product from the book service on a BackgroundWorker and
    /// fills the group with them (new volumes registered, held ones updated), then saves its
    /// volume list. JobCompleted carries Status 1 on success, -1 on failure.
    /// </summary>
    public class GrpBookInfoSynchCtrl : UserControl
    {
        public delegate void JobCompletedHandler(object sender, JobEventEventArgs e);
        public event JobCompletedHandler JobCompleted;

        public delegate void JobEventHandler(object sender, JobEventEventArgs e);
        public event JobEventHandler JobEvent;

        private BookItemGroup mGroupBook;
        private BackgroundWorker worker;

        public GrpBookInfoSynchCtrl(BookItemGroup groupBook)
        {
            mGroupBook = groupBook;
            Size = new System.Drawing.Size(0, 0);

            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        }

        public void Start()
        {
            worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (JobEvent != null)
                JobEvent(this, new JobEventEventArgs(0));

            e.Result = synchGroup() ? 1 : -1;
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            int nStatus = (e.Error == null) ? (int)e.Result : -1;

            if (JobCompleted != null)
                JobCompleted(this, new JobEventEventArgs(nStatus));
        }

        private bool synchGroup()
        {
            Manager mgr = Manager.getInstance();
            HttpWebRequest req;

            if (!ServerProtocol.sendData4_ProdGrpList(out req, ConfigValue.m_defDrmVer, ConfigValue.m_defProtocolVer,
                    ConfigServerPath.m_defProdGrpList, mgr.MivaliaId, mgr.MivaliaPwd,
                    mGroupBook.mGrpProdSq, mGroupBook.mCategoryKey, mGroupBook.m_strBuyCode))
            {
                return false;
            }

            string strCipher = "";
            try
            {
                using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
                using (StreamReader reader = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                {
                    strCipher = reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                if (!mgr.isReleaseMode())
                    MivaLiaLog.log(ex.ToString());
                return false;
            }

            EM_ResultCode emResultCode;
            string strResultMsg;
            string strXml;
            new ServerResultMsg().parsingMsg_GrpProdList(out emResultCode, out strResultMsg, out strXml,
                    ConfigValue.m_defDrmVer, mgr.MivaliaId, mGroupBook.mGrpProdSq, strCipher);
            if (emResultCode != EM_ResultCode.RC_InitCode_Succ)
                return false;

            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            try
            {
                xDoc.LoadXml(strXml);
            }
            catch (XmlException)
            {
                return false;
            }

            XmlElement root = xDoc.DocumentElement;
            if (!getText(root, "Code").Equals("0"))
                return false;

            XmlNode bookList = root.SelectSingleNode("BookList");
            if (bookList != null)
            {
                foreach (XmlNode node in bookList.SelectNodes("Book"))
                {
                    addVolume(mgr, node);
                }
            }

            return mGroupBook.saveChildBook(mgr);
        }

        /// <summary>
        /// Updates the volume the group already lists, or registers it as a book of the group's
        /// category; an empty MbrLibSq marks a volume the user does not hold.
        /// </summary>
        private void addVolume(Manager mgr, XmlNode node)
        {
            string strCid = getText(node, "Cid");
            Book book = mGroupBook.existChildBook(strCid);

            if (book == null)
            {
                book = BoolRegister.regItemByMivaLia_V3(mgr, strCid, strCid, getText(node, "Title"), getText(node, "Author"),
                    getText(node, "Publisher"), getText(node, "MbrLibSq"), getText(node, "BuyDate"), getText(node, "EndDate"),
                    mGroupBook.mCategoryKey, getText(node, "Adult"), "", "", getText(node, "FileType"));
                mGroupBook.addChildBook(book);
            }
            else
            {
                book.m_strMbrLibSq = getText(node, "MbrLibSq");
                book.m_strEndDate = getText(node, "EndDate");
                book.saveBookInfo(mgr);
            }
        }

        private static string getText(XmlNode parent, string strName)
        {
            XmlNode node = parent.SelectSingleNode(strName);
            return (node == null) ? "" : node.InnerText;
        }
    }
}
