/*
 * Collects the synchronised categories of one paper, finds categories and books by key, and writes
 * the category list XML. save calls save on each category in list order before it creates the list
 * file, so those category files are already written even if writing the list fails afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using LanneZa.Mgmt;

namespace LanneZa.Viewer.Synch
{
    public class SynchPaper
    {
        private List<SynchCategory> mSynchCategory = new List<SynchCategory>();

        /// <summary>
        /// isBuyPaper is not read; the object starts with an empty category list.
        /// </summary>
        public SynchPaper(bool isBuyPaper)
        {
        }

        public void addCategory(SynchCategory category)
        {
            mSynchCategory.Add(category);
        }

        /// <summary>
        /// Linear search for an exact Key match. With duplicate keys the first one added wins, and
        /// a null result means no match.
        /// </summary>
        public SynchCategory getCategory(string strKey)
        {
            foreach (SynchCategory cate in mSynchCategory)
            {
                if (cate.Key.Equals(strKey))
                {
                    return cate;
                }
            }
            return null;
        }

        /// <summary>
        /// Asks each category in insertion order and returns the first non-null book, so a key
        /// present in two categories resolves to the earlier category.
        /// </summary>
        public SynchBook getBook(string key)
        {
            foreach (SynchCategory category in mSynchCategory)
            {
                SynchBook book = category.getBook(key);
                if (book != null)
                {
                    return book;
                }
            }
            return null;
        }

        public void existBook()
        {
            LanneZa.Mgmt.Manager manager = LanneZa.Mgmt.Manager.getInstance();
            manager.getBookContainer().getBPaper();
        }

        public bool save()
        {
            FileStream outf = null;
            StreamWriter txtWriter = null;
            try
            {
                string strXmlContent = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Categories>";
                strXmlContent += "<PName>" + System.Security.SecurityElement.Escape(LanneZa.Mgmt.Manager.getInstance().mPaperName) + "</PName>";
                // A fixed PC category is always written first, ahead of the stored ones. Names
                // pass through SecurityElement.Escape, while keys and Svcsq are written unchanged.
                strXmlContent += "<Category><Name>" + ConfigValue.m_defCategoryName_PC + "</Name><Code>" + ConfigValue.m_defCategoryKey_PC + "</Code></Category>";
                foreach (SynchCategory category in mSynchCategory)
                {
                    strXmlContent += "<Category><Name>" + System.Security.SecurityElement.Escape(category.Name) + "</Name><Code>" + category.Key + "</Code><SvcSq>" + category.Svcsq + "</SvcSq></Category>";
                    category.save();
                }
                strXmlContent += "</Categories>";
                
                string defBpaperPath = ConfigPath.m_defPathCategory + ConfigValue.m_defBPaperKey + ".xml";

                // 파일을 생성한다.
                outf = File.Create(defBpaperPath);
                txtWriter = new StreamWriter(outf, Encoding.UTF8);
                txtWriter.Write(strXmlContent);
                txtWriter.Flush();
                txtWriter.Close();

            }
            catch (Exception e2)
            {
                return false;
            }
            return true;
        }
    }
}
