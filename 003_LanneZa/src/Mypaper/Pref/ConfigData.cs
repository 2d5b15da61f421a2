/*
 * Holds the bookcase grid size, a page-navigation visibility flag and a list of shortcut slots,
 * and saves them as two separate XML files whose paths come from ConfigPath. loadPaper and
 * savePaper handle the grid and the flag. loadShortcut and saveShortcut handle the slots;
 * loadShortcut rebuilds the list from scratch and pads it to at least six. A slot whose key is the
 * text "empty" is free, and the edit and lookup methods use indices two higher than list
 * positions, matching ShortcutItem.mIndex. The list starts empty, so loadShortcut should run
 * before edit, delete or getEmptyShortcut.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LanneZa.Mgmt;
using System.Xml;
using System.IO;

namespace LanneZa.Mypaper.Pref
{
    //コンフィグデータ
    public class ConfigData
    {
        /// <summary>
        /// Default grid size. loadPaper falls back to these same values (3 rows, 6 columns) when a
        /// stored number fails to parse, and keeps them when the file cannot be loaded.
        /// </summary>
        public int mBookcaseRow = 3;
        public int mBookcaseCol = 6;
        public bool mIsPageNaviShow = true;
        /// <summary>
        /// Shortcut slots in display order. A slot whose key is "empty" counts as free.
        /// </summary>
        public List<ShortcutItem> mlistShortcut = new List<ShortcutItem>();

        public ConfigData() { }

        //
        // ショートカットのクリア
        //
        public void clearShortcut()
        {
            mlistShortcut.Clear();
        }

        //
        // ショートカットの編集
        //
        public void editShortcut(int nIndex, String strName, String strKey)
        {
            // Callers pass the shifted index used by ShortcutItem.mIndex, so 2 maps to list
            // position 0 and 4 maps to position 2.
            nIndex = nIndex - 2;

            // A caller index below 2, or past the end of the list, makes the List indexer throw
            // ArgumentOutOfRangeException.
            ShortcutItem shortcut = mlistShortcut[nIndex];

            // The item is changed in place, so slot order and its mIndex stay as they were.
            shortcut.mKey = strKey;
            shortcut.mName = strName;
        }

        //
        // ショートカットの削除
        //
        public void deleteShortcut(String strKey)
        {
            foreach (ShortcutItem shortcut in mlistShortcut)
            {
                // Only the first matching slot is reset. It stays at its position, so the indices
                // of later slots don't shift.
                if (shortcut.mKey.Equals(strKey))
                {
                    shortcut.mKey = "empty";
                    shortcut.mName = Manager.getInstance().getStringTable(9417);
                    return;
                }
            }
        }


        // 
        // ショートカットの存在
        //
        public bool existShortcut(String strKey)
        {
            foreach (ShortcutItem shortcut in mlistShortcut)
            {
                // Uses a case-sensitive ordinal comparison, so keys must match exactly.
                if (shortcut.mKey.Equals(strKey))
                {
                    return true;
                }
            }
            return false;
        }


        //
        // 空いているインデックスを返します
        //
        public int getEmptyShortcut()
        {
            // For example, with keys "a", "empty", "b", the loop reaches position 1 and returns 1
            // + 2 = 3.
            int nIndex = 0;
            foreach (ShortcutItem shortcut in mlistShortcut)
            {
                if (shortcut.mKey.Equals("empty"))
                {
                    nIndex = nIndex + 2;
                    return nIndex;
                }
                nIndex++;
            }

            // -1 when every slot holds a key, and also when the list has not been loaded yet.
            return -1;
        }


        //
        // My本棚の設定の保存
        //
        public bool savePaper()
        {
            // If the first write fails, it is tried once more; the result is false only when both
            // attempts fail.
            return _savePaper() || _savePaper();
        }

        private bool _savePaper()
        {
            //設定ファイルに書きこむ
            FileStream fsConf = null;
            StreamWriter sw = null;

            try
            {
                // File.Create replaces any existing file. The output looks like <MyPaperConf
                // ver="2"><Size><Row>3</Row><Col>6</Col></Size><PageNaviShow>1</PageNaviShow></MyPaperConf>.
                fsConf = File.Create(ConfigPath.m_defFilePref_Paper);
                sw = new StreamWriter(fsConf, Encoding.UTF8);
                sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                          "<MyPaperConf ver=\"2\"><Size><Row>");
                sw.Write(mBookcaseRow);
                sw.Write("</Row><Col>");
                sw.Write(mBookcaseCol);
                sw.Write("</Col></Size><PageNaviShow>");
                // Stored as "1" or "0", which loadPaper reads back, treating anything but "1" as
                // false.
                if (mIsPageNaviShow)
                {
                    sw.Write("1");
                }
                else
                {
                    sw.Write("0");
                }

                sw.Write("</PageNaviShow></MyPaperConf>");

                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }



        //
        // ショートカットの保存
        //
        public bool saveShortcut()
        {
            // Same single retry as savePaper.
            return _saveShortcut() || _saveShortcut();
        }

        private bool _saveShortcut()
        {
            //設定ファイルに書きこむ
            FileStream fsConf = null;
            StreamWriter sw = null;
            try
            {
                fsConf = File.Create(ConfigPath.m_defFilePref_Shortcut);
                sw = new StreamWriter(fsConf, Encoding.UTF8);
                sw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                         "<MyPaperConf ver=\"2\"><Shortcut>");

                // Every slot is written in order, free ones included, so a reload restores the
                // same positions.
                foreach (ShortcutItem shortcut in mlistShortcut)
                {
                    sw.Write("<Li><Name>");
                    // Escape turns characters such as & and < into entities, so the file stays
                    // well-formed whatever the name or key contains.
                    sw.Write(System.Security.SecurityElement.Escape(shortcut.mName));
                    sw.Write("</Name><Key>");
                    sw.Write(System.Security.SecurityElement.Escape(shortcut.mKey));
                    sw.Write("</Key></Li>");
                }

                sw.Write("</Shortcut></MyPaperConf>");

                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }


        //
        // ショートカットの読みみ
        //
        public bool loadShortcut()
        {
	        // Clearing first means a rejected file (wrong root element) returns false with the
	        // list left empty.
	        mlistShortcut.Clear();
	        //################################################
	        Manager mgr = Manager.getInstance();

	        //------------------------------------------
	        if (!Utility.existFile(ConfigPath.m_defFilePref_Shortcut)) {

		        // With no file yet, the list becomes six free slots carrying the string-table
		        // display name.
		        for (int id=0; id<6; id++){
			        mlistShortcut.Add(new ShortcutItem(id, 
						        mgr.getStringTable(9417),
						        "empty"));
		        }
		        return true;
	        }

	        //------------------------------------------
	        XmlDocument xmlBook = new XmlDocument();
            // With no resolver, the loader does not fetch external resources that the document
            // refers to.
            xmlBook.XmlResolver = null;
            try
            {
                xmlBook.Load(ConfigPath.m_defFilePref_Shortcut);
            }
            catch (Exception e)
            {
                // A file that cannot be read or parsed is handled like a missing one and still
                // reports success.
                for (int id = 0; id < 6; id++)
                {
                    mlistShortcut.Add(new ShortcutItem(id,
                                mgr.getStringTable(9417),
                                "empty"));
                }
                return true;
            }
            XmlElement xe = xmlBook.DocumentElement;
	        // Any root element other than MyPaperConf is rejected.
	        if (!xe.Name.Equals("MyPaperConf")){
		        return false;
	        }
	        //############################################################
	        XmlNodeList rootList = xe.ChildNodes;
	        XmlNode xn;
	        String strNodeName="";

	        //############################################################

	        for (int i=0; i<rootList.Count; i++){
		        xn = rootList.Item(i);
		        strNodeName = xn.Name;

		        if (strNodeName.Equals("Shortcut")){
			        XmlNodeList xnlist0= xn.ChildNodes;
			        int nShortcutCnt = 0;
			        for (int j=0; j<xnlist0.Count; j++){
				        XmlNode xn0 = xnlist0.Item(j);
				        String strName0 = xn0.Name;
				        if (strName0.Equals("Li")) {
					        String strName = "";
					        String strKey = "";
					        XmlNodeList xnlist1= xn0.ChildNodes;
					        for (int k=0; k<xnlist1.Count; k++){
						        XmlNode xn1 = xnlist1.Item(k);
						        String strName1 = xn1.Name;
						        String strContent = "";
						        // Only the first child's text is taken, and an empty element
						        // yields "".
						        XmlNode xchild = xn1.FirstChild;
						        if (xchild != null){
							        strContent = xchild.InnerText;
						        }
						        if (strName1.Equals("Name")){
							        strName = strContent;
						        }else if (strName1.Equals("Key")){
							        strKey = strContent;
						        }
					        }
						        
					        // Free slots get their display name from the string table; the stored
					        // name is ignored for them.
					        if (strKey.Equals("empty")){
						        mlistShortcut.Add(new ShortcutItem(nShortcutCnt,
							        mgr.getStringTable(9417),
							        strKey));
					        }else{
						        mlistShortcut.Add(new ShortcutItem(nShortcutCnt,
							        strName,
							        strKey));
					        }
					        nShortcutCnt++;
				        }
			        }
			        // Pads to six slots. If the file held more than six Li entries, all of them
			        // are kept and this loop adds nothing.
			        for (int j=nShortcutCnt; j<6; j++){
				        mlistShortcut.Add(new ShortcutItem(j, 
						        mgr.getStringTable(9417),
						        "empty"));
			        }
		        }
	        }
	        return true;
        }


        //
        // My本棚の設定を読み込みます。
        //
        public bool loadPaper()
        {
	        //################################################
            Manager.getInstance();

	        //------------------------------------------
	        XmlDocument xmlBook = new XmlDocument();
            xmlBook.XmlResolver = null;
            try
            {
                xmlBook.Load(ConfigPath.m_defFilePref_Paper);
            }
            catch (Exception e)
            {
                // An unreadable file still reports success and leaves the fields at their current
                // values.
                return true;
            }
            XmlElement xe = xmlBook.DocumentElement;
	        if (!xe.Name.Equals("MyPaperConf")){
		        return false;
	        }
	        //############################################################
	        XmlNodeList rootList = xe.ChildNodes;
	        XmlNode xn;
	        String strNodeName="";

	        //############################################################

	        for (int i=0; i<rootList.Count; i++){
		        xn = rootList.Item(i);
		        strNodeName = xn.Name;

		        if (strNodeName.Equals("Size")){
			        XmlNodeList xnlist0= xn.ChildNodes;
			        for (int j=0; j<xnlist0.Count; j++){
				        XmlNode xn0 = xnlist0.Item(j);
				        String strName0 = xn0.Name;
				        String strNodeContent = "";
				        XmlNode xchild = xn0.FirstChild;
				        if (xchild != null){
					        strNodeContent = xchild.InnerText;
				        }
				        if (strName0.Equals("Row")){
					        //行
					        try {
						        // A missing or non-numeric value restores the default, e.g. "abc"
						        // gives 3.
						        mBookcaseRow = int.Parse(strNodeContent);
					        }catch(Exception e){
						        mBookcaseRow = 3;
					        }
				        }else if (strName0.Equals("Col")){
					        //列
					        try {
						        mBookcaseCol = int.Parse(strNodeContent);
					        }catch(Exception e){
						        mBookcaseCol = 6;
					        }
				        }
			        }
		        }else if (strNodeName.Equals("PageNaviShow")){
			        String strNodeContent = "";
                    XmlNode xchild = xn.FirstChild;
			        if (xchild != null){
				        strNodeContent = xchild.InnerText;
			        }
			        // Only the exact text "1" turns navigation on. An empty element or any other
			        // text turns it off.
			        if (strNodeContent.Equals("1")){
				        mIsPageNaviShow = true;
			        }else{
				        mIsPageNaviShow = false;
			        }
		        }
	        }

            // Elements absent from the file leave their fields unchanged.
            return true;
        }

    }
}
