using System;

namespace VelbeNia
{
	/**
	 * @ingroup EPubReader
	 * @brief - EPUB 정보. (메타, ncx, toc, spine, guide...)
	 */
	public class EPubInfo
	{
		/// <summary>
		/// The NCX path is stored as the OPF folder plus the manifest href, so it is relative to
		/// the archive root.
		/// </summary>
		public String m_strFileNameNCX		= "";
		public String m_strFileNameOPF		= "";
		public String m_strFileNameContainer= "";
		public String m_strVirtualPath		= "";

		private EBookChapter m_BookChap   = new EBookChapter(null, 0);
		private BookInfo     m_BookInfo   = new BookInfo();
		private EBookResInfo m_BookRes    = new EBookResInfo();

		/**
		 * @brief - EPUB 버젼 반환.
		 */
		public String getEPubVersion()
		{
			return m_BookInfo.m_strVer;
		}
		/** 
		 * @brief - 목차 정보 반환.
		 * @return EBookChapter 
		 */
		public EBookChapter getBookChap()
		{
			return m_BookChap;
		}
		public BookInfo getBookInfo()
		{
			return m_BookInfo;
		}
		/**
		 * @brief - 책 리소스(xml,image,css, script...) 정보 반환.
		 * @return EBookResInfo - 책 리소스 정보 반환.
		 */
		public EBookResInfo getBookRes()
		{
			return m_BookRes;
		}
		/**
		 * @brief - 책 메타 정보 반환.
		 */
		public bool getBookInfo(BookInfo bookInfo)
		{
			return m_BookInfo.clone(bookInfo);
		}
		/**
		 * @brief - EPUB OPF(META-DATA) 파일 상대 경로 반환.
		 */
		public String getEPubResPath_OPF()
		{
			return m_strFileNameOPF;
		}
		/**
		 * @brief - EPUB NCX(목차) 파일 상대 경로 반환.
		 */
		public String getEPubResPath_NCX()
		{
			return m_strFileNameNCX;
		}
		/**
		 * @brief - EPUB 리소스 루트 경로 반환.
		 */
		public String getEPubResPath_Root()
		{
			return m_strVirtualPath;
		}

		/**
		 * @breif - EPUB OPF(META-DATA) 파일 경로 세팅.
		 */
		public void setEPubResPath_OPF(String strFileNameOPF)
		{
			m_strFileNameOPF = strFileNameOPF;

			// If there is no "/", nPos is -1 and the root becomes "". For example,
			// "OEBPS/content.opf" gives "OEBPS/".
			int nPos = strFileNameOPF.LastIndexOf("/");
			m_strVirtualPath = strFileNameOPF.Substring(0, nPos+1);
		}
		/**
		 * @brief - EPUB NCX(목차) 파일 경로 세팅.
		 */
		public void setEPubResPath_NCX(String strFileNameNCX)
		{
			// The OPF path must be set first, because the NCX path is prefixed with the root
			// derived from it.
			if (strFileNameNCX.Equals(""))
			{
				m_strFileNameNCX = "";
				return;
			}

			m_strFileNameNCX = m_strVirtualPath + strFileNameNCX;
		}
	}
}
