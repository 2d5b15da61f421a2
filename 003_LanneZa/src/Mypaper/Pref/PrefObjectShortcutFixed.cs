using System.Drawing;

namespace LanneZa.Mypaper.Pref
{
    /// <summary>
    /// The two fixed slots at the start of the shortcut bar (the PC shelf and the whole web
    /// shelf). They are drawn like the others but cannot be deleted, and PrefControl never drops
    /// a category into them.
    /// </summary>
    class PrefObjectShortcutFixed : PrefObjectShortcut
    {
        public PrefObjectShortcutFixed(Bitmap bg, int x, int y, int w, int h, int nIndex, string strName, string strKey)
            : base(bg, x, y, w, h, nIndex, strName, strKey)
        {
        }

        public override bool isDeletable()
        {
            return false;
        }

        public override bool isDropTarget()
        {
            return false;
        }
    }
}
