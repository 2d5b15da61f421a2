/*
 * Holds one shortcut slot's display name and key, with an index stored two higher than its list
 * position.
 */
using System;

namespace LanneZa.Mypaper.Pref
{
    //ショートカットアイテム
    public class ShortcutItem
    {
        public int mIndex;
        public String mName = "";
        public String mKey = "";

        public ShortcutItem(int nIndex, String strName, String strKey)
        {
            mIndex = nIndex + 2;
            mName = strName;
            mKey = strKey;
        }
    }
}
