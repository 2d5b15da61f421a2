/*
 * Builds a new Book for the given EPub version string, files it under the PC category, gives it
 * one fresh key used as both its m_strMgmtKey and m_strMivaLiaKey, and only then calls initPath.
 */
using LanneZa.Mgmt;

namespace LanneZa.BookItems
{
    public class BookItemFactory
    {

        protected static BookItemFactory m_Singleton;

        public static Book createEPub(string strEPubVer)
        {
            Book book = new Book(strEPubVer);
            book.mCategoryKey = ConfigValue.m_defCategoryKey_PC;
            book.m_strMgmtKey = Utility.getKey();
            book.m_strMivaLiaKey = book.m_strMgmtKey;

            book.initPath();

            return book;
        }


    }
}
