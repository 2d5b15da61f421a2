using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using LanneZa.BookItemsUser;
using LanneZa.Mgmt;
using LanneZa.Mypaper.Pref;
using LanneZa.Properties;

namespace LanneZa.Mypaper.Shortcut
{
    /// <summary>
    /// The shelf window's bottom bar. It shows one link a shortcut: the PC shelf always, and when
    /// logged in the whole web shelf and the user's shortcuts from mConfigData.mlistShortcut.
    /// A click hands the shortcut's category key to MyPaperForm.doChangeCategory.
    /// </summary>
    public class ShortcutControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Height of the bar. MyPaperForm reserves the same 112 px at the bottom of the window and
        /// places its page strip 14 px above it.
        /// </summary>
        public static int mHeight = 112;

        /// <summary>
        /// Link size and gap. The links are centred as one row; 9 links of 104 px with 6 px gaps
        /// take 984 px, the width of a 6-column shelf.
        /// </summary>
        private int mLinkWidth = 104;
        private int mLinkHeight = 30;
        private int mLinkGap = 6;
        private int mLinkTop = 44;

        private MyPaperForm mParent;
        private Bitmap mCacheGg = null;

        private List<Label> mlistLink = new List<Label>();
        /// <summary>
        /// Key of the category shown on the shelf; its link is drawn selected.
        /// </summary>
        private string m_strSelectKey = "";

        private Font mFont = new Font("Malgun Gothic", 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)129);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public ShortcutControl(MyPaperForm parent)
        {
            mParent = parent;
            this.Name = "ShortcutControl";
            this.Size = new Size(1024, mHeight);

            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer | ControlStyles.UserPaint, true);
            this.UpdateStyles();
        }

        /// <summary>
        /// The height is always mHeight, whatever nHeight is (the window's height is passed).
        /// </summary>
        public void initControl(int nWidth, int nHeight)
        {
            this.Size = new Size(nWidth, mHeight);
            layoutControl();

            if (mCacheGg != null)
            {
                mCacheGg.Dispose();
                mCacheGg = null;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Rebuilds the links. nComboIndex is the category combo's raw index (0 PC, 1 all web
        /// books, 2 and up the user categories); that category's link is shown selected.
        /// </summary>
        public void createControl(int nComboIndex)
        {
            clearAllControl();

            Manager manager = Manager.getInstance();
            m_strSelectKey = getCategoryKeyByComboIndex(nComboIndex);

            addLink(ConfigValue.m_defCategoryName_PC, ConfigValue.m_defCategoryKey_PC);

            if (manager.IsLogin)
            {
                addLink(ConfigValue.m_defCategoryName_MivaLiaAll, ConfigValue.m_defCategoryKey_MivaLiaAll);

                List<UserCategoryItem> cateList = manager.mUserCategoryMgr.getCagetoryList();
                foreach (ShortcutItem item in manager.mConfigData.mlistShortcut)
                {
                    // Free slots and the two fixed shelves (already shown) get no link.
                    if (item.mKey.Equals("empty")) { continue; }
                    if (item.mKey.Equals(ConfigValue.m_defCategoryKey_PC) || item.mKey.Equals(ConfigValue.m_defCategoryKey_MivaLiaAll)) { continue; }

                    // A shortcut whose category was deleted is left out; a renamed category shows
                    // its current name.
                    int nCateIndex = manager.mUserCategoryMgr.getIndexOnCategory(item.mKey);
                    if (nCateIndex < 0) { continue; }

                    addLink(cateList[nCateIndex].getName(), item.mKey);
                }
            }

            layoutControl();
            this.Invalidate();
        }

        /// <summary>
        /// Removes every link, e.g. on logout before the PC-only bar is built.
        /// </summary>
        public void clearAllControl()
        {
            foreach (Label lbl in mlistLink)
            {
                this.Controls.Remove(lbl);
                lbl.Dispose();
            }
            mlistLink.Clear();
        }

        private string getCategoryKeyByComboIndex(int nComboIndex)
        {
            if (nComboIndex == 0) { return ConfigValue.m_defCategoryKey_PC; }
            if (nComboIndex == 1) { return ConfigValue.m_defCategoryKey_MivaLiaAll; }

            List<UserCategoryItem> cateList = Manager.getInstance().mUserCategoryMgr.getCagetoryList();
            int nCateIndex = nComboIndex - 2;
            if (nCateIndex >= 0 && nCateIndex < cateList.Count)
            {
                return cateList[nCateIndex].getCode();
            }
            return "";
        }

        private void addLink(string strName, string strKey)
        {
            Label lbl = new Label();
            lbl.AutoSize = false;
            lbl.AutoEllipsis = true;
            lbl.BackColor = Color.Transparent;
            lbl.BackgroundImageLayout = ImageLayout.Stretch;
            lbl.Cursor = Cursors.Hand;
            lbl.Font = mFont;
            lbl.ForeColor = Color.FromArgb(80, 52, 29);
            lbl.Margin = new Padding(0);
            lbl.Name = strKey;
            lbl.Size = new Size(mLinkWidth, mLinkHeight);
            lbl.Tag = strKey;
            lbl.Text = strName;
            lbl.TextAlign = ContentAlignment.MiddleCenter;
            setLinkImage(lbl, false);

            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(lbl, strName);

            lbl.MouseEnter += new EventHandler(Link_MouseEnter);
            lbl.MouseLeave += new EventHandler(Link_MouseLeave);
            lbl.MouseClick += new MouseEventHandler(Link_MouseClick);

            mlistLink.Add(lbl);
            this.Controls.Add(lbl);
        }

        /// <summary>
        /// Centres the links as one row. When they do not fit, they are narrowed to share the
        /// width.
        /// </summary>
        private void layoutControl()
        {
            int nCnt = mlistLink.Count;
            if (nCnt == 0) { return; }

            int nLinkWidth = mLinkWidth;
            int nTotal = nCnt * nLinkWidth + (nCnt - 1) * mLinkGap;
            if (nTotal > this.Width - 20)
            {
                nLinkWidth = (this.Width - 20 - (nCnt - 1) * mLinkGap) / nCnt;
                if (nLinkWidth < 20) { nLinkWidth = 20; }
                nTotal = nCnt * nLinkWidth + (nCnt - 1) * mLinkGap;
            }

            int x = (this.Width - nTotal) / 2;
            foreach (Label lbl in mlistLink)
            {
                lbl.Location = new Point(x, mLinkTop);
                lbl.Size = new Size(nLinkWidth, mLinkHeight);
                x += nLinkWidth + mLinkGap;
            }
        }

        private void setLinkImage(Label lbl, bool isHover)
        {
            string strKey = (string)lbl.Tag;
            if (isHover || strKey.Equals(m_strSelectKey))
            {
                lbl.BackgroundImage = Resources.MP_Shortcut_Link_S;
            }
            else
            {
                lbl.BackgroundImage = Resources.MP_Shortcut_Link_N;
            }
        }

        private void Link_MouseEnter(object sender, EventArgs e)
        {
            setLinkImage((Label)sender, true);
        }

        private void Link_MouseLeave(object sender, EventArgs e)
        {
            setLinkImage((Label)sender, false);
        }

        /// <summary>
        /// Like the menu's buttons, a click first closes an open popup and does nothing while the
        /// settings panel is open.
        /// </summary>
        private void Link_MouseClick(object sender, MouseEventArgs e)
        {
            if (!mParent.preTranslateUserMsged())
            {
                return;
            }

            string strKey = (string)((Label)sender).Tag;

            m_strSelectKey = strKey;
            foreach (Label lbl in mlistLink)
            {
                setLinkImage(lbl, lbl == sender);
            }

            mParent.doChangeCategory(strKey);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            // The background is tiled once into mCacheGg; initControl drops it when the width
            // changes.
            if (mCacheGg == null && this.Width > 0)
            {
                mCacheGg = new Bitmap(this.Width, mHeight);
                using (Graphics gg = Graphics.FromImage(mCacheGg))
                {
                    Bitmap bg = Resources.MP_Shortcut_Bg;
                    int nTileW = bg.Width > 0 ? bg.Width : this.Width;
                    int nCnt = this.Width / nTileW;
                    if ((this.Width % nTileW) > 0) { nCnt++; }
                    for (int i = 0; i < nCnt; i++)
                    {
                        gg.DrawImage(bg, i * nTileW, 0, nTileW, mHeight);
                    }
                    bg.Dispose();
                }
            }

            if (mCacheGg != null)
            {
                g.DrawImage(mCacheGg, 0, 0, this.Width, mHeight);
            }
        }
    }
}
