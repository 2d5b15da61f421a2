/*
 * Drives loading an EPUB and then answers queries about it. loadEPub and loadEPub_OneFile open the
 * archive through an EPubContentFileHandler, then parse in a fixed order. container.xml gives the
 * OPF path, the OPF gives metadata, version and NCX path, and for any version other than "3" the
 * NCX gives the chapter tree. loadEPubPath does the same from files in an unpacked folder and
 * returns a numeric code. Each load replaces the EPubInfo in m_Book, and the later getters,
 * resource readers and image savers read from that object and the open handler, so a load must
 * succeed first.
 */
using System;
using System.IO;
using System.Collections.Generic;

using ICSharpCode.SharpZipLib.Zip;

namespace VelbeNia
{
	/**
	 * @ingroup EPubReader
	 * @brief Epub 파일을 파싱하는 Loader.
	 */
	public class EPubFileLoader
	{
		private EPubInfo		m_Book;
		private EPubFileHandler m_hEPubFile;

		/**
		 * @brief - Constructor
		 */
		public EPubFileLoader()
		{
		}

		/// <summary>
		/// Closes the archive from the last load, if any. m_Book is kept, so chapter and metadata
		/// getters still answer, but resource and image reads need the archive open.
		/// </summary>
		public void close()
		{
			if (m_hEPubFile != null)
			{
				m_hEPubFile.close();
			}
		}

		/// <summary>
		/// Returns true once container, OPF and, for versions other than "3", NCX all parse;
		/// otherwise it returns false at the first step that fails.
		/// </summary>
		public bool loadEPub(String strFileLocation)
		{
			if (!this.isValidatePath(strFileLocation))
			{
				return false;
			}

			if (m_hEPubFile != null)
			{
				m_hEPubFile = null;
			}

			m_hEPubFile = getEPubFileHandler(strFileLocation);
			// getEPubFileHandler returns a content handler for any path; load then opens the zip,
			// and a missing or non-zip file fails here.
			if (!m_hEPubFile.load())
			{
				return false;
			}

			// EPUB내부에 메타 정보.toc(ncx)
			if (m_Book == null)
			{
				// Either branch ends with a new EPubInfo, so paths, metadata and the chapter tree
				// from an earlier load never carry over.
				m_Book = new EPubInfo();
			}
			else
			{
				m_Book = null;
				m_Book = new EPubInfo();
			}

			// 1. container.xml 파일 정리.
			Stream fileContainerXML = m_hEPubFile.getInputStreamX("META-INF/container.xml");
			// Order matters: the OPF lookup below reads the path this parse stores, and the NCX
			// path is only read from m_Book after the OPF parse.
			EPubResFile container = new EPubFileContainer();
			if (!container.parseInfo(m_Book, fileContainerXML))
			{
				m_hEPubFile.close();
				return false;
			}
			container = null;

			// 2. toc(.ncx)/메타(OPF) 파일 정리.
			Stream fileOPF = m_hEPubFile.getInputStreamX(m_Book.getEPubResPath_OPF());
			// If container.xml named no package document the OPF path is "", and getInputStreamX
			// returns null for an empty path, so the load ends here.
			if (fileOPF == null)
			{
				return false;
			}

			EPubResFile opf = new EPubFileOPF();
			if (!opf.parseInfo(m_Book, fileOPF))
			{
				m_hEPubFile.close();
				return false;
			}

			// Only the exact string "3" skips the NCX step; "2", "3.0" or an unset version all
			// require the NCX, and a missing NCX entry fails the load.
			if (!m_Book.getEPubVersion().Equals("3"))
			{
				Stream fileNCX = m_hEPubFile.getInputStreamX(m_Book.getEPubResPath_NCX());
				if (fileNCX == null)
				{
					m_hEPubFile.close();
					return false;
				}

				EPubResFile ncx = new EPubFileNCX();
				if (!ncx.parseInfo(m_Book, fileNCX))
				{
					m_hEPubFile.close();
					return false;
				}
				ncx = null;
			}

			return true;
		}

		/// <summary>
		/// Same steps as loadEPub, except the NCX goes through parseInfoExtractTag, which strips
		/// the DOCTYPE and the ncx namespace text before parsing.
		/// </summary>
		public bool loadEPub_OneFile(String strFileLocation)
		{
			if (!this.isValidatePath(strFileLocation))
			{
				return false;
			}

			if (m_hEPubFile != null)
			{
				m_hEPubFile = null;
			}

			m_hEPubFile = getEPubFileHandler(strFileLocation);
			if (!m_hEPubFile.load())
			{
				return false;
			}

			// EPUB내부에 메타 정보.toc(ncx)
			if (m_Book == null)
			{
				m_Book = new EPubInfo();
			}
			else
			{
				m_Book = null;
				m_Book = new EPubInfo();
			}

			// 1. container.xml 파일 정리.
			Stream fileContainerXML = m_hEPubFile.getInputStreamX("META-INF/container.xml");
			EPubResFile container = new EPubFileContainer();
			if (!container.parseInfo(m_Book, fileContainerXML))
			{
				m_hEPubFile.close();
				return false;
			}
			container = null;

			// 2. toc(.ncx)/메타(OPF) 파일 정리.
			Stream fileOPF = m_hEPubFile.getInputStreamX(m_Book.getEPubResPath_OPF());
			if (fileOPF == null)
			{
				return false;
			}

			EPubResFile opf = new EPubFileOPF();
			if (!opf.parseInfo(m_Book, fileOPF))
			{
				m_hEPubFile.close();
				return false;
			}

			if (!m_Book.getEPubVersion().Equals("3"))
			{
				Stream fileNCX = m_hEPubFile.getInputStreamX(m_Book.getEPubResPath_NCX());
				if (fileNCX == null)
				{
					m_hEPubFile.close();
					return false;
				}

				EPubResFile ncx = new EPubFileNCX();
				if (!ncx.parseInfoExtractTag(m_Book, fileNCX))
				{
					m_hEPubFile.close();
					return false;
				}
				ncx = null;
			}

			return true;
		}

		/// <summary>
		/// Loads from an unpacked folder instead of a zip. The folder is joined by plain
		/// concatenation, so it must end in a backslash: "C:\book\" gives
		/// "C:\book\META-INF\container.xml". Returns 0 on success, 1 for a blank location, 3 for
		/// container, 5 for OPF and 6 for NCX failure; outResultMessage comes back empty in every
		/// case.
		/// </summary>
		public int loadEPubPath(String strFileLocation, out String outResultMessage)
		{
			outResultMessage = "";

			if (!this.isValidatePath(strFileLocation))
			{
				return 1;
			}

			if (m_hEPubFile != null)
			{
				m_hEPubFile = null;
			}

			// EPUB내부에 메타 정보.toc(ncx)
			if (m_Book == null)
			{
				m_Book = new EPubInfo();
			}
			else
			{
				m_Book = null;
				m_Book = new EPubInfo();
			}


			/** ----------------------------------------------------
			 * 1. container.xml 파일 정리.
			 * 
			 * 
			 * 
			 * ----------------------------------------------------*/
			String strFileNameContainerXML = strFileLocation + "META-INF\\container.xml";
			EPubResFile container = new EPubFileContainer();
			if (!container.parseInfo(m_Book, strFileNameContainerXML))
			{
				return 3;
			}
			container = null;



			/** ----------------------------------------------------
			 * 2. toc(.ncx)/메타(OPF) 파일 정리.
			 * 
			 * 
			 * 
			 * ----------------------------------------------------*/
			String szTempContainerMetaFilePath = m_Book.getEPubResPath_OPF().Replace("/", "\\");
			// Archive paths use forward slashes and are turned into backslashes before joining,
			// e.g. "OEBPS/content.opf" becomes "OEBPS\content.opf".
			String strFileNameOPF = strFileLocation + szTempContainerMetaFilePath;
			EPubResFile opf = new EPubFileOPF();
			if( ! opf.parseInfo(m_Book, strFileNameOPF) )
			{
				return 5;
			}


			if (!m_Book.getEPubVersion().Equals("3"))
			{
				// The NCX path already carries the resource root, since setEPubResPath_NCX
				// prefixes it, so only the folder is prepended.
				String szTempContainerNCXFilePath = m_Book.getEPubResPath_NCX().Replace("/", "\\");
				String strFileNameNCX = strFileLocation + szTempContainerNCXFilePath;
				EPubFileNCX ncx = new EPubFileNCX();
				if (!ncx.parseInfo02(m_Book, strFileNameNCX, out outResultMessage))
				{
					return 6;
				}
			}

			return 0;
		}


		/*
		 * Public
		 */

		/** 
		 * @brief - 책 리소스 루트 경로 얻기.
		 * @return String - EPub 리소스 루트 경로.
		 */
		public String getVirtualPath()
		{
			// The root is the OPF path up to and including its last slash, e.g. "OEBPS/" for
			// "OEBPS/content.opf", or "" when the OPF sits at the archive root.
			return m_Book.getEPubResPath_Root();
		}

		/** 
		 * @brief Get book(opf)'s info(author, url, ISBN, ...). 
		 */
		public bool getBookInfo(BookInfo bookInfo)
		{
			if (bookInfo == null)
			{
				return false;
			}

			// Fills the caller's object from the metadata of the last load.
			return m_Book.getBookInfo(bookInfo);
		}

		/**
		 * @brief EPUB을 구성하는 리소스의 상대 경로에 해당하는 파일 입력 스트림 반환.
		 */
		public Stream getResourceWithoutRoot(String strXPath)
		{
			// Blank paths give null; other paths are resolved against the resource root, so
			// "images/c.jpg" under root "OEBPS/" reads entry "OEBPS/images/c.jpg".
			if (!this.isValidatePath(strXPath))
			{
				return null;
			}

			return m_hEPubFile.getInputStream(m_Book.getEPubResPath_Root() + strXPath);
		}

		/// <summary>
		/// Takes a full path inside the archive; no root is prepended.
		/// </summary>
		public Stream getResource(String strPath)
		{
			if( ! this.isValidatePath(strPath) )
			{
				return null;
			}

			return m_hEPubFile.getInputStream(strPath);
		}

		public EBookChapter getBookChapter()
		{
			return m_Book.getBookChap();
		}

		/** ------------------------------------------------------------------
		 * @brief Linear 페이지 항목 반환.
		 * 
		 * 
		 * @param listChapter - String 형태의 리스트 strust.
		 * @return void
		-------------------------------------------------------------------*/
		public void getBookPlayOrderList(List<string> listChapter)
		{
			if( listChapter == null )
			{
				return;
			}

			// Fills the caller's list in place through EBookResInfo; a null list is ignored.
			m_Book.getBookRes().getChapterURIList(listChapter);
		}
		public bool getSpine(List<BookItem> listSpine)
		{
			if( listSpine == null )
			{
				return false;
			}

			return m_Book.getBookRes().getSpine(listSpine);
		}
		public bool getSpineEx(List<BookItemEx> listSpine)
		{
			if (listSpine == null)
			{
				return false;
			}

			// Same as getSpine but for the extended item type, also passing the resource root.
			return m_Book.getBookRes().getSpineEx(listSpine, m_Book.getEPubResPath_Root());
		}

		/// <summary>
		/// Always builds an EPubContentFileHandler; the null branch is taken only if its
		/// isValidation returns false, which the override shown never does.
		/// </summary>
		private EPubFileHandler getEPubFileHandler(String strFileLocation)
		{
			EPubFileHandler hEPubFileHandler = new EPubContentFileHandler(strFileLocation);
			if (hEPubFileHandler.isValidation())
			{
				return hEPubFileHandler;
			}

			return null;
		}

		/// <summary>
		/// Rejects empty and whitespace-only strings; a null string throws, because Length is read
		/// first.
		/// </summary>
		private bool isValidatePath(String strPath)
		{
			if (strPath.Length == 0)
			{
				return false;
			}
			if (strPath.Trim().Length == 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Decodes the image entry under the resource root with System.Drawing and writes it as PNG
		/// to the absolute path, whatever its source format; decode or write errors give false.
		/// </summary>
		public bool saveCoverImage(String strXPath, String strAbsoluteSavePath)
		{
			if (!this.isValidatePath(strXPath))
			{
				return false;
			}

			System.IO.Stream isCover = m_hEPubFile.getInputStream(m_Book.getEPubResPath_Root() + strXPath);
			if (isCover == null)
			{
				return false;
			}

			try
			{
				System.Drawing.Bitmap bmPack = new System.Drawing.Bitmap(isCover);
				using (System.IO.FileStream fs = System.IO.File.Create(strAbsoluteSavePath))
				{
					bmPack.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
				}
				bmPack.Dispose();
			}
			catch (Exception e)
			{
				return false;
			}

			return true;
		}
		/// <summary>
		/// Scales the image to exactly nLimitWidth by nLimitHeight with GetThumbnailImage, which
		/// does not keep the aspect ratio, and writes a PNG. Unlike saveCoverImage, decode or write
		/// exceptions reach the caller.
		/// </summary>
		public bool saveThumbImage(String strXPath, String strAbsoluteSavePath, Int32 nLimitWidth, Int32 nLimitHeight)
		{
			if (!this.isValidatePath(strXPath))
			{
				return false;
			}

			// 리소스에서 원본 이미지 가져오기.
			System.IO.Stream isCover = m_hEPubFile.getInputStream(m_Book.getEPubResPath_Root() + strXPath);
			if (isCover == null)
			{
				return false;
			}

			using (System.Drawing.Bitmap org = new System.Drawing.Bitmap(isCover))
			{
				// 섬네일 이미지 저장.
				System.Drawing.Image.GetThumbnailImageAbort myCallback = new System.Drawing.Image.GetThumbnailImageAbort(saveThumbImageCallback);
				System.Drawing.Image decodeBookCoverThumbImg = org.GetThumbnailImage(nLimitWidth, nLimitHeight, myCallback, System.IntPtr.Zero);
				using (System.IO.FileStream fs = System.IO.File.Create(strAbsoluteSavePath))
				{
					decodeBookCoverThumbImg.Save(fs, System.Drawing.Imaging.ImageFormat.Png);
				}
			}

			return true;
		}
		/// <summary>
		/// Abort callback passed to GetThumbnailImage, which takes a delegate argument.
		/// </summary>
		public bool saveThumbImageCallback()
		{
			return true;
		}

	}
}
