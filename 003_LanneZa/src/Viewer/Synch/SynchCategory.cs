using System;
using System.IO;
using System.Text;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Collections.Generic;

using LanneZa.Mgmt;

namespace LanneZa.Viewer.Synch
{
    /// <summary>
    /// 서재사이트의 카테고리 정보를 담고 있다.
    /// 실시간 정보를 담는 목적으로 구현이 된것이 아니다
    /// 변수명,데이터는 대소문자 구별됨
    /// </summary>
    public class SynchCategory
    {
        /// <summary>
        /// 카테고리 이름
        /// </summary>
        /// 
        public string Name { get; set; }

        /// <summary>
        /// 카테고리 정렬순서
        /// </summary>
        /// 
        public string Order { get; set; }

        /// <summary>
        /// 카테고리 키, 구분자
        /// </summary>
        /// 
        public string Key { get; set; }

        /// <summary>
        /// 카테고리 도서 서비스 식별자
        /// </summary>
        /// 
        public string Svcsq { get; set; }

        private List<SynchBook> mSynchBook = new List<SynchBook>();

        /// <summary>
        /// SynchCategory 기본 생성자
        /// </summary>
        /// 
        public SynchCategory()
        {
            Svcsq = "";
        }

        /// <summary>
        /// 카테고리 도서 목록에 도서 추가
        /// </summary>
        /// 
        public void addBook(SynchBook book)
        {
            mSynchBook.Add(book);
        }

        /// <summary>
        /// 카테고리 도서 키 정보로 해당 도서 정보 얻어옴
        /// </summary>
        /// 
        public SynchBook getBook(string key)
        {
            foreach (SynchBook tBook in mSynchBook)
            {
                // Keys are compared exactly and case-sensitively. The first match is returned, or
                // null if none matches.
                if (tBook.MivaLiaKey.Equals(key))
                {
                    return tBook;
                }
            }
            return null;
        }

        /// <summary>
        /// 동기화된 데이터를 XML포멧으로 저장한다
        /// </summary>
        /// 
        public bool save()
        {
            FileStream fs = null;
            StreamWriter sw = null;

            try
            {
                // One file per category key. File.Create overwrites the earlier copy.
                String path = ConfigPath.m_defPathCategory + this.Key + ".xml";
                fs = File.Create(path);
                sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
                sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><Books>");

                foreach (SynchBook book in mSynchBook)
                {
                    // Attribute values are written unescaped. grp is "1" for a group book and "0"
                    // otherwise.
                    sw.Write("<Book key=\"");
                    sw.Write(book.MivaLiaKey);
                    sw.Write("\" cate=\"");
                    sw.Write(book.CategoryKey);
                    sw.Write("\" grp=\"");
                    if (book.mIsGroupBook) sw.Write("1");
                    else sw.Write("0");
                    sw.Write("\" />");
                }
                sw.Write("</Books>");
                sw.Flush();
                sw.Close();
            }
            catch (System.Exception)
            {
                // Flush and close are each tried on their own, so a failed flush does not stop the
                // close. If File.Create threw, sw is still null and these attempts just throw and
                // are caught.
                try
                {
                    sw.Flush();
                }
                catch (Exception) { }
                try
                {
                    sw.Close();
                }
                catch (Exception) { }
                return false;
            }
            return true;
        }
    }
}
