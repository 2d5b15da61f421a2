/*
 * Holds the resource tables parsed from an EPUB package: manifest items keyed by id, the spine as
 * play order mapped to item id, guide entries keyed by href, and CSS hrefs in manifest order. The
 * OPF parser fills these tables through addItem, addCSSPath and addSpine. Readers then turn spine
 * positions into items, hrefs or lists of cloned items. The spine readers walk play orders 0 to
 * getSpineSize()-1, so they need the spine keys to run without gaps from zero, which is how the
 * OPF spine parsers assign them.
 */
using System;
using System.Collections.Generic;

namespace VelbeNia
{
    public class EBookResInfo
    {
        /// <summary>
        /// Manifest items keyed by their id attribute; a duplicate id makes addItem throw.
        /// </summary>
        private Dictionary<string, BookItem> m_mapItem = new Dictionary<string, BookItem>();
        /// <summary>
        /// Maps each play order, counted from 0, to a manifest item id.
        /// </summary>
        private Dictionary<int, string> m_mapSpine = new Dictionary<int, string>();
        /// <summary>
        /// Guide entries keyed by href; getSpineEx matches them against item hrefs.
        /// </summary>
        private Dictionary<string, BookGuide> m_mapGuide = new Dictionary<string, BookGuide>();
        private List<string> m_listCSS = new List<string>();

        public EBookResInfo()
        {
        }

        public int getSpineSize()
        {
            return m_mapSpine.Count;
        }
        /// <summary>
        /// Resolves a play order to its item href through two lookups. A play order that is not in
        /// the spine, or a spine id with no manifest item, returns an empty string instead of
        /// throwing.
        /// </summary>
        public string getChapterURI(int nPlayOrder)
        {
            string strID;
            try
            {
                strID = m_mapSpine[nPlayOrder];
            }
            catch(Exception e)
            {
                strID = "";
            }
            if (strID.Equals(""))
                return "";

            BookItem bookItem = null;
            try
            {
                bookItem = m_mapItem[strID];
            }
            catch (Exception e)
            {
                bookItem = null;
            }
            if (bookItem == null)
                return "";

            return bookItem.strHref;

        }


        /// <summary>
        /// Appends a clone of each spine item in play order, so callers can change the list without
        /// touching the stored items. A spine id with no manifest item returns false at once, and
        /// any clones already appended stay in the list. A play order missing between 0 and Count-1
        /// would throw from the unguarded spine lookup.
        /// </summary>
        public bool getSpine(List<BookItem> listSpine) 
        {
            if (listSpine == null)
                return false;

            for (int i = 0; i < m_mapSpine.Count; i++)
            {
                string id = m_mapSpine[i];
                BookItem bookItem = null;
                try
                {
                    bookItem = m_mapItem[id];
                }
                catch (Exception e)
                {
                    bookItem = null;
                    return false;   // 없는 리소스.. 
                }
                if (bookItem!=null)
                {
                    BookItem newItem = bookItem.cloneItem();
                    listSpine.Add(newItem);
                }
            }

            return true;
        }

        /// <summary>
        /// Works like getSpine but builds extended clones that carry a 1-based index, any guide
        /// entry whose href equals the item href, and an archive path. Spine ids without a manifest
        /// item are skipped instead of ending the call, so indexes can have gaps: with spine ids a,
        /// b, c and b missing, the list holds indexes 1 and 3.
        /// </summary>
        public bool getSpineEx(List<BookItemEx> listSpine, string strVirtualRootPath)
        {
            if (listSpine == null)
                return false;

            for (int i = 0; i < m_mapSpine.Count; i++)
            {
                string id = m_mapSpine[i];
                BookItem bookItem = null;
                try
                {
                    bookItem = m_mapItem[id];
                }
                catch (Exception e)
                {
                    bookItem = null;
                }
                if (bookItem != null)
                {
                    BookItemEx newItem = bookItem.cloneItemEx();
                    newItem.m_nIndex = i + 1;
                    if (m_mapGuide.ContainsKey(newItem.m_strHref))
                    {
                        BookGuide bookGuide = null;
                        try
                        {
                            bookGuide = m_mapGuide[newItem.m_strHref];
                        }
                        catch (Exception e)
                        {
                            bookGuide = null;
                        }
                        if (bookGuide != null)
                        {
                            newItem.m_strGuideType = bookGuide.m_strType;
                            newItem.m_strGuideTitle = bookGuide.m_strTitle;
                            newItem.m_strGuideHref = bookGuide.m_strHref;
                        }
                    }
                    // This is plain concatenation, so the root must end with its own separator:
                    // "OEBPS/" plus "ch1.xhtml" gives "OEBPS/ch1.xhtml".
                    newItem.m_strZIPFilePath = strVirtualRootPath + newItem.m_strHref;

                    listSpine.Add(newItem);
                }
            }
            return true;
        }

        /// <summary>
        /// An empty string stands in for each spine id with no manifest item, so list position i
        /// still matches play order i.
        /// </summary>
        public void getChapterURIList(List<string> listChapter)
        {
            if (listChapter == null)
                return;

            for (int i = 0; i < m_mapSpine.Count; i++)
            {
                string id = m_mapSpine[i];
                BookItem bookItem = null;
                try
                {
                    bookItem = m_mapItem[id];
                }
                catch (Exception e)
                {
                    bookItem = null;
                }
                if (bookItem == null)
                    listChapter.Add("");
                else
                    listChapter.Add(bookItem.strHref);
            }
        }

        /// <summary>
        /// Returns the stored list itself, so any change the caller makes also changes this
        /// object's CSS list.
        /// </summary>
        public List<string> getCSSPath() 
        {
            return m_listCSS;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate or null id; during OPF parsing that exception makes
        /// the parse return false.
        /// </summary>
        public void addItem(BookItem bookItem)
        {
            m_mapItem.Add(bookItem.strId, bookItem);
        }
        /// <summary>
        /// Returns null when no item has the key.
        /// </summary>
        public BookItem getItem(string strKey)
        {
            BookItem item = null;
            try
            {
                item = m_mapItem[strKey];
            }
            catch (Exception e)
            {
                item = null;
            }
            return item;
        }
        public void addCSSPath(string strCSSPath)
        {
            m_listCSS.Add(strCSSPath);
        }
        /// <summary>
        /// Throws if the play order is already present.
        /// </summary>
        public void addSpine(int nPlayOrder, string strId)
        {
            m_mapSpine.Add(nPlayOrder, strId);
        }
        /// <summary>
        /// Entries are keyed by href, so a second entry with the same href throws.
        /// </summary>
        public void addGuide(BookGuide bookGuide) 
        {
            m_mapGuide.Add(bookGuide.m_strHref, bookGuide);
        }

        public BookItem createBookItem()
        {
            BookItem bookItem = new BookItem();
            return bookItem;
        }

        public BookGuide createBookGuide() 
        {
            BookGuide bookGuide = new BookGuide();
            return bookGuide;
        }

    }
}
