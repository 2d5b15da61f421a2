/*
 * Wider item record: BookItem's four strings plus an index, guide type, title and href, and a zip
 * file path; strings start empty and the index starts at zero.
 */
using System;

namespace VelbeNia
{
	public class BookItemEx
	{
		public int     m_nIndex;
		public String  m_strId            = "";
		public String  m_strHref          = "";
		public String  m_strMediaType     = "";
		public String  m_strGuideType     = "";
		public String  m_strGuideTitle    = "";
		public String  m_strGuideHref     = "";
		public String  m_strZIPFilePath   = "";
		public String  m_strProperties    = "";

		public BookItemEx()
		{

		}
	}
}
