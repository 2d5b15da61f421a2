/*
 * A PictureBox holding a page index string, "1" by default, and a left-direction flag, true by
 * default, that setDirection replaces.
 */
using System;
using System.Windows.Forms;

namespace LanneZa.Viewer.UI
{
    public class HcClipPicture : PictureBox
    {
        private String mPageIndex = "1";
        private bool mLeft = true;

        public void setDirection(bool bLeft)
        {
            mLeft = bLeft;
        }
    }
}
