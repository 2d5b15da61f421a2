/*
 * Holds a book's package metadata as public strings. Every field starts as an empty string except
 * the version, which starts as "2". EPubInfo keeps one instance, and callers get a copy of it
 * through clone, which fills an object the caller supplies. The loader takes any version other
 * than "3" down the NCX table-of-contents path, so an instance whose version is left at its
 * default is read as that layout.
 */
using System;

namespace VelbeNia
{
	/**
	 * @ingroup EPubReader
	 * @brief EBook meta(opf) 파일에서 쓰여지는 메타 정보.
	 */
	public class BookInfo
	{
		/**
		 * @brief - EPUB 버젼.
		 */
		public String m_strVer              = "2";
		/**
		 * @brief - 책 제목.
		 */
		public String m_strTitle            = "";
		/**
		 * @brief - 책 저자.
		 */
		public String m_strCreator          = "";
		/// <summary>
		/// Creator companion fields; like the other fields here they start as empty strings, not
		/// null, and stay so unless something assigns them.
		/// </summary>
		public String m_strCreatorRole      = "";
		public String m_strCreatorAs        = "";
		/**
		 * @brief - 출판사.
		 */
		public String m_strPublisher        = "";
		/**
		 * @brief - 출간일.
		 */
		public String m_strDate             = "";
		/// <summary>
		/// Further metadata strings with no logic of their own; each is copied by clone and
		/// otherwise only read.
		/// </summary>
		public String m_strDateEvent        = "";
		public String m_strType             = "";
		public String m_strReadDirection    = "";
		public String m_strFormat           = "";
		public String m_strSource           = "";
		/**
		 * @brief - 책 저작권.
		 */
		public String m_strRights           = "";
		/// <summary>
		/// Identifiers come in groups of three (value, scheme, id): a general one first, then GUID,
		/// ISBN and UUID groups with the same shape.
		/// </summary>
		public String m_strIdent            = "";
		public String m_strIdentScheme      = "";
		public String m_strIdentId          = "";
		public String m_strIdentGuid        = "";
		public String m_strIdentGuidScheme  = "";
		public String m_strIdentGuidId      = "";
		/**
		 * @brief - ISBN 번호(도서 번호)
		 */
		public String m_strIdentISBN        = "";
		public String m_strIdentISBNScheme  = "";
		public String m_strIdentISBNId      = "";
		public String m_strIdentUUID        = "";
		public String m_strIdentUUIDScheme  = "";
		public String m_strIdentUUIDId      = "";
		/**
		 * @brief - 책 내용 언어.
		 */
		public String m_strLanguage         = "";
		public String m_strSubject          = "";
		public String m_strDescription      = "";
		/// <summary>
		/// Resource paths kept as plain strings; nothing in this class joins them with the resource
		/// root.
		/// </summary>
		public String m_strCoverPath        = "";
		public String m_strLogoPath         = "";
		/**
		 * @brief - 책 표지 섬네일 이미지.
		 */
		public String m_strCoverThumnailPath= "";
		public String m_strTocPath          = "";

		/// <summary>
		/// Field initializers already set every default, so the constructor has nothing to do.
		/// </summary>
		public BookInfo()
		{
		}

		/// <summary>
		/// Copies every field of this object into the caller's instance rather than returning a new
		/// one, so the caller owns the target. It returns false and copies nothing when the target
		/// is null, otherwise true.
		/// </summary>
		public bool clone(BookInfo bookInfo)
		{
			if (bookInfo == null)
			{
				return false;
			}

			// Strings are immutable, so sharing the references leaves the two objects independent;
			// the order of these assignments has no effect.
			bookInfo.m_strVer                = this.m_strVer;
			bookInfo.m_strTocPath            = this.m_strTocPath;
			bookInfo.m_strTitle              = this.m_strTitle;
			bookInfo.m_strCreator            = this.m_strCreator;
			bookInfo.m_strCreatorRole        = this.m_strCreatorRole;
			bookInfo.m_strCreatorAs          = this.m_strCreatorAs;
			bookInfo.m_strPublisher          = this.m_strPublisher;
			bookInfo.m_strDate               = this.m_strDate;
			bookInfo.m_strDateEvent          = this.m_strDateEvent;
			bookInfo.m_strType               = this.m_strType;
			bookInfo.m_strReadDirection      = this.m_strReadDirection;
			bookInfo.m_strFormat             = this.m_strFormat;
			bookInfo.m_strSource             = this.m_strSource;
			bookInfo.m_strRights             = this.m_strRights;
			bookInfo.m_strIdent              = this.m_strIdent;
			bookInfo.m_strIdentScheme        = this.m_strIdentScheme;
			bookInfo.m_strIdentId            = this.m_strIdentId;
			bookInfo.m_strIdentGuid          = this.m_strIdentGuid;
			bookInfo.m_strIdentGuidScheme    = this.m_strIdentGuidScheme;
			bookInfo.m_strIdentGuidId        = this.m_strIdentGuidId;
			bookInfo.m_strIdentISBN          = this.m_strIdentISBN;
			bookInfo.m_strIdentISBNScheme    = this.m_strIdentISBNScheme;
			bookInfo.m_strIdentISBNId        = this.m_strIdentISBNId;
			bookInfo.m_strIdentUUID          = this.m_strIdentUUID;
			bookInfo.m_strIdentUUIDScheme    = this.m_strIdentUUIDScheme;
			bookInfo.m_strIdentUUIDId        = this.m_strIdentUUIDId;
			bookInfo.m_strLanguage           = this.m_strLanguage;
			bookInfo.m_strSubject            = this.m_strSubject;
			bookInfo.m_strDescription        = this.m_strDescription;
			bookInfo.m_strCoverPath          = this.m_strCoverPath;
			bookInfo.m_strLogoPath           = this.m_strLogoPath;
			bookInfo.m_strCoverThumnailPath  = this.m_strCoverThumnailPath;

			return true;
		}
	}
}
