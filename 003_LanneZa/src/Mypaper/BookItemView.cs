/*
 * Draws one book in the library as a double-buffered panel. It shows the book's cover, or, when no
 * cover image is loaded, a placeholder with the title printed on it. A PDF or EPUB badge goes in
 * the cover's top-right corner, and a frame bitmap is laid over the whole item last. The
 * constructor stores the Book, the Manager that supplies the placeholder image, and the item's row
 * and column, and OnPaint reads them on every repaint.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Windows;
using System.Windows.Forms;

using System;

using System.IO;
using ICSharpCode.SharpZipLib.Zip;

using CefRefLib;
using LanneZa.Mgmt;
using LanneZa.UI;
using LanneZa.BookItems;


namespace LanneZa.Mypaper
{
    // 본 서재의 도서 Item에 대한 UI 정의 class
	public class BookItemView : Panel 
    {
        /// <summary>
        /// Offset and size of the cover inside the panel; nPaddingTop stays 0 unless a subclass
        /// sets it.
        /// </summary>
        protected int nPaddingTop;
        protected int nPaddingLeft = 15;
        protected int nThumbWidth = 120;
        protected int nThumbHeight = 171;

        protected Manager mMgr;
        protected UcData mDownloadBoolProc = null;

        public Book mBook = null;
        public int mColumn;
        public int mRow;
#region 생성자
        /// <summary>
        /// Leaves mBook null; OnPaint reads mBook without a null check, so a book must be assigned
        /// before the panel paints.
        /// </summary>
        public BookItemView()
        {
        }
        public BookItemView(Book book, Manager mgr, int nRow, int nColumn)
        {
            mBook = book;
            mMgr = mgr;
            mColumn = nColumn;
            mRow = nRow;

            // Double buffering plus a full repaint on resize let the panel redraw without flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }
#endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            if (mBook.mCoverImage != null)
            {	/// 도서 Cover image가 존재 하는 경우
                if (mBook.isExistContent())
                {	/// 도서 Content가 존재 하는 경우
                    g.DrawImage(mBook.mCoverImage, nPaddingLeft, nPaddingTop, nThumbWidth, nThumbHeight);
                }
                else
                {   /// 도서 Content가 존재 하지 않는 경우
                    g.DrawImage(mBook.mCoverImage, nPaddingLeft, nPaddingTop, nThumbWidth, nThumbHeight);
                }

                // 하단에 File type 정보 표시
                Bitmap bmpFileType = null;
                // The comparison is case-sensitive: any type other than exactly "PDF", including
                // "pdf", gets the EPUB badge.
                if (mBook.getFileType().Equals("PDF"))
                { bmpFileType = Properties.Resources.MP_FileType_pdf; }
                else
                { bmpFileType = Properties.Resources.MP_FileType_epub; }
                if (bmpFileType != null)
                {
                    // Right-aligns the badge with the cover's right edge: a 30-pixel-wide badge
                    // lands at x = 15 + 120 - 30 = 105.
                    g.DrawImage(bmpFileType,
                        nPaddingLeft + nThumbWidth - bmpFileType.Width,
                        nPaddingTop, bmpFileType.Width, bmpFileType.Height);
                }
            }
            else
            {	/// 도서 Cover image가 존재하지 않는 경우
                g.DrawImage(mMgr.imgNoCover, nPaddingLeft, nPaddingTop, nThumbWidth, nThumbHeight);

                // 제목 Title 표시
                using (Font font = new Font(ConfigValue.m_defFontface, 12, FontStyle.Bold, GraphicsUnit.Point))
                {
                    // The title wraps inside this fixed box over the placeholder art, and text
                    // beyond its height is cut off.
                    Rectangle rect = new Rectangle(30, 44, 94, 58);
                    g.DrawString(mBook.getTitle(), font, Brushes.Black, rect);
                }

                // 하단에 File type 정보 표시
                Bitmap bmpFileType = null;
                if (mBook.getFileType().Equals("PDF"))
                { bmpFileType = Properties.Resources.MP_FileType_pdf; }
                else
                { bmpFileType = Properties.Resources.MP_FileType_epub; }

                if (bmpFileType != null)
                {
                    g.DrawImage(bmpFileType,
                        nPaddingLeft + nThumbWidth - bmpFileType.Width,
                        nPaddingTop, bmpFileType.Width, bmpFileType.Height);
                }
            }

            // Drawn last at a fixed 150x172 size, so the frame sits on top of the cover and the
            // badge.
            g.DrawImage(Properties.Resources.MP_BookCover, 0, 0, 150, 172);
        }
    }
}
