/*
 * Describes one purchased book or book group during synchronisation and owns its folder on disk.
 * Each keyed constructor derives the folder from the category and the key, creates the folder if
 * it is absent, and sets the paths of the info XML, the cover and the thumbnail files. Callers
 * then fill the metadata properties and call saveBookInfo to write the XML. Once Cover.png exists,
 * they call createThumbImage to scale it into Thumb.png. Setting IsExist to true makes
 * saveBookInfo skip writing.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using LanneZa.Mgmt;
using LanneZa.BookItems;

namespace LanneZa.Viewer.Synch
{
    public class SynchBook
    {
        public bool IsExist
        {
            get;
            set;
        }
        public string MivaLiaKey
        {
            get;
            set;
        }
        public string Title
        {
            get;
            set;
        }
        public string Author
        {
            get;
            set;
        }
        public string Company
        {
            get;
            set;
        }
        public string Cover
        {
            get;
            set;
        }
        public string MbrLibSq
        {
            get;
            set;
        }
        public string BuyDate
        {
            get;
            set;
        }
        public string EndDate
        {
            get;
            set;
        }
        public string CategoryKey
        {
            get;
            set;
        }
        public string Adult
        {
            get;
            set;
        }
        public string BookCount
        {
            get;
            set;
        }
        public string BuyCode
        {
            get;
            set;
        }

        public string FileType
        {
            get;
            set;
        }

        public string Printable
        {
            get;
            set;
        }

        /// <summary>
        /// Full file paths that the keyed constructors set under the book folder; the parameterless
        /// constructor leaves them empty.
        /// </summary>
        public string m_strBookInfoFilePath = "";
        public string m_strCoverFilePath = "";
        public string m_strThumbFilePath = "";
        public string m_strAlphaThumbFilePath = "";
        /// <summary>
        /// Set only by the group constructor; saveBookInfo reads it to pick the group XML layout.
        /// </summary>
        public bool mIsGroupBook;
        /// <summary>
        /// The key used in the folder name; both keyed constructors copy it from the same argument
        /// as MivaLiaKey.
        /// </summary>
        public string m_strMgmtKey;
        private string m_strRootPath;

        public Book DownloadBook;

        public SynchBook()
        {
        }

        /// <summary>
        /// The folder is ConfigPath.m_defPathBook + category + "_" + key + "/", so category "C1"
        /// and key "K9" give a folder ending in C1_K9/. Directory.CreateDirectory also creates any
        /// missing parent folders, and the check beforehand leaves an existing folder and its files
        /// untouched.
        /// </summary>
        public SynchBook(string strMivaLiaKey, string strCateKey)
        {
            IsExist = false;
            m_strMgmtKey = strMivaLiaKey;
            MivaLiaKey = strMivaLiaKey;
            CategoryKey = strCateKey;
            this.m_strRootPath = ConfigPath.m_defPathBook + CategoryKey + "_" + m_strMgmtKey + "/";
            if (!Directory.Exists(this.m_strRootPath))
            {
                Directory.CreateDirectory(this.m_strRootPath);
            }
            this.m_strBookInfoFilePath = m_strRootPath + "BookInfo.xml";
            this.m_strCoverFilePath = m_strRootPath + "Cover.png";
            this.m_strThumbFilePath = m_strRootPath + "Thumb.png";
            this.m_strAlphaThumbFilePath = m_strRootPath + "Thumb_a.png";
            BookCount = "1";
        }

        /// <summary>
        /// Group variant. The bGroup argument is not read; choosing this overload is what sets
        /// mIsGroupBook. The folder is built the same way as for a single book, but the info file
        /// path is left empty.
        /// </summary>
        public SynchBook(string strGroupKey, bool bGroup, string strCateKey)
        {
            IsExist = false;
            mIsGroupBook = true;
            m_strMgmtKey = strGroupKey;
            MivaLiaKey = strGroupKey;
            CategoryKey = strCateKey;
            this.m_strRootPath = ConfigPath.m_defPathBook + CategoryKey + "_" + m_strMgmtKey + "/";
            if (!Directory.Exists(this.m_strRootPath))
            {
                Directory.CreateDirectory(this.m_strRootPath);
            }
            this.m_strBookInfoFilePath = "";
            this.m_strCoverFilePath = m_strRootPath + "Cover.png";
            this.m_strThumbFilePath = m_strRootPath + "Thumb.png";
            this.m_strAlphaThumbFilePath = m_strRootPath + "Thumb_a.png";
            BookCount = "1";
        }

        /// <summary>
        /// Returns true at once without writing when IsExist is set. Otherwise it dispatches on
        /// mIsGroupBook to either the group layout or the single-book layout.
        /// </summary>
        public bool saveBookInfo()
        {
            if (IsExist)
            {
                return true;
            }
            if (mIsGroupBook)
            {
                return _saveGroupInfo();
            }
            return _saveBookInfo();
        }

        /// <summary>
        /// Writes the group XML by hand. Keys and counts go in as plain element text, while Title,
        /// Author and Company sit inside CDATA so that markup characters in them need no escaping.
        /// File.Create truncates any existing file, and any exception yields false.
        /// </summary>
        protected bool _saveGroupInfo()
        {
            try
            {
                // 파일을 생성한다.
                FileStream outf = File.Create(this.m_strBookInfoFilePath);
                StreamWriter txtWriter = new StreamWriter(outf, Encoding.UTF8);
                txtWriter.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><Book><GBKey>");
                txtWriter.Write(this.MivaLiaKey);
                txtWriter.Write("</GBKey><CateKey>");
                txtWriter.Write(CategoryKey);
                txtWriter.Write("</CateKey><Title><![CDATA[");
                txtWriter.Write(this.Title);
                txtWriter.Write("]]></Title><Author><![CDATA[");
                txtWriter.Write(this.Author);
                txtWriter.Write("]]></Author><Company><![CDATA[");
                txtWriter.Write(Company);
                txtWriter.Write("]]></Company><BookCount>");
                txtWriter.Write(BookCount);
                txtWriter.Write("</BookCount><Adult>");
                txtWriter.Write(Adult);
                txtWriter.Write("</Adult><BuyCode>");
                txtWriter.Write(BuyCode);
                txtWriter.Write("</BuyCode></Book>");
                txtWriter.Flush();
                txtWriter.Close();

            }
            catch (Exception ex)
            {
                // 오류가 발생했습니다.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes the single-book XML in the same hand-built style, with UKey in place of GBKey.
        /// The path, identifier, type, ISBN, date and description elements are written empty, and
        /// DRM and Content are fixed at 0. Adult and Printable come from the properties.
        /// </summary>
        protected bool _saveBookInfo()
        {
            try
            {
                // 파일을 생성한다.
                FileStream outf = File.Create(this.m_strBookInfoFilePath);
                StreamWriter txtWriter = new StreamWriter(outf, Encoding.UTF8);
                txtWriter.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><Book><UKey>");
                txtWriter.Write(this.MivaLiaKey);
                txtWriter.Write("</UKey><CateKey>");
                txtWriter.Write(CategoryKey);
                txtWriter.Write("</CateKey><AbsFilePath>");
                txtWriter.Write("");
                txtWriter.Write("</AbsFilePath><Identifier>");
                txtWriter.Write("");
                txtWriter.Write("</Identifier><DRM>");
                txtWriter.Write("0");
                txtWriter.Write("</DRM><Content>");
                txtWriter.Write("0");
                txtWriter.Write("</Content><CType>");
                txtWriter.Write("");
                txtWriter.Write("</CType><FType>");
                txtWriter.Write("");
                txtWriter.Write("</FType><Isbn>");
                txtWriter.Write("");
                txtWriter.Write("</Isbn><Title><![CDATA[");
                txtWriter.Write(this.Title);
                txtWriter.Write("]]></Title><Author><![CDATA[");
                txtWriter.Write(this.Author);
                txtWriter.Write("]]></Author><Company><![CDATA[");
                txtWriter.Write(Company);
                txtWriter.Write("]]></Company><PubDate><![CDATA[");
                txtWriter.Write("");
                txtWriter.Write("]]></PubDate><RegTime>");
                txtWriter.Write("");
                txtWriter.Write("</RegTime><Des><![CDATA[");
                txtWriter.Write("");
                txtWriter.Write("]]></Des><Adult>");
                txtWriter.Write(Adult);
                txtWriter.Write("</Adult><Printable>");
                txtWriter.Write(Printable);
                txtWriter.Write("</Printable></Book>");
                txtWriter.Flush();
                txtWriter.Close();

            }
            catch (Exception ex)
            {
                // 오류가 발생했습니다.
            }
            return true;
        }

        /// <summary>
        /// Loads Cover.png inside a using block so the cover file handle is released afterwards. It
        /// scales the image to exactly nLimitWidth by nLimitHeight, which does not keep the aspect
        /// ratio, and saves the result to Thumb.png. A missing cover or any other exception returns
        /// false.
        /// </summary>
        public bool createThumbImage(int nLimitWidth, int nLimitHeight)
        {
            try
            {
                using (Bitmap from = new Bitmap(this.m_strCoverFilePath))
                {
                    Image.GetThumbnailImageAbort myCallback = new Image.GetThumbnailImageAbort(createThumbImageCallback);
                    Image myThumbnail = from.GetThumbnailImage(nLimitWidth, nLimitHeight, myCallback, IntPtr.Zero);
                    myThumbnail.Save(this.m_strThumbFilePath);
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The abort callback that the GetThumbnailImage signature requires.
        /// </summary>
        private bool createThumbImageCallback()
        {
            return true;
        }
    }
}
