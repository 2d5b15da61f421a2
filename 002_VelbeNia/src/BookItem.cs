/*
 * Plain records for manifest items and guide entries. cloneItem makes a field-for-field copy of
 * the four strings. cloneItemEx carries the same four values into the wider BookItemEx, leaving
 * its index, guide and zip-path fields at their defaults.
 */
using System;

namespace VelbeNia
{
	public class BookItem
	{
		public String strId			= "";
		public String strHref		= "";
		public String strMediaType	= "";
		public String strProperties	= "";

		public BookItem()
		{

		}

		public BookItem cloneItem()
		{
			BookItem bItem = new BookItem();
			bItem.strId         = this.strId;
			bItem.strHref       = this.strHref;
			bItem.strMediaType  = this.strMediaType;
			bItem.strProperties = this.strProperties;

			return bItem;
		}
		public BookItemEx cloneItemEx()
		{
			BookItemEx bItem = new BookItemEx();
			bItem.m_strId         = this.strId;
			bItem.m_strHref       = this.strHref;
			bItem.m_strMediaType  = this.strMediaType;
			bItem.m_strProperties = this.strProperties;

			return bItem;
		}
	}

	/// <summary>
	/// Guide entry with type, title and href, all empty until assigned.
	/// </summary>
	public class BookGuide
	{
		public String m_strType     = "";
		public String m_strTitle    = "";
		public String m_strHref     = "";

		public BookGuide()
		{

		}
	}
}
