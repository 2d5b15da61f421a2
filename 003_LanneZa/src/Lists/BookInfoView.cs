/*
 * Paints one book's details panel at fixed pixel positions: a centered title strip across the top,
 * the cover on the left, and author, company, publication-date and DRM rows on the right. The Book
 * is given once in the constructor and read again on every paint. When its cover isn't loaded yet,
 * OnPaint asks the book to load it, and otherwise falls back to the manager's placeholder image
 * with the title written over it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LanneZa.Mgmt;
using LanneZa.BookItems;

namespace LanneZa.Lists
{
    public class BookInfoView : Panel
    {
        private Book m_BookItem = null;

        public BookInfoView(Book bookItem)
        {
            this.m_BookItem = bookItem;

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            String fontface = ConfigValue.m_defFontface;

            Font f = new Font(fontface, 12);
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            // The title box spans x 15 to 388 across the top 30 pixels and is centered both ways.
            g.DrawString(m_BookItem.m_strTitle, f, Brushes.Black, new RectangleF(15, 0, 373, 30), sf);
            f.Dispose();

            f = new Font(fontface, 10);
            SolidBrush sb = new SolidBrush(Color.Black);
            if (m_BookItem.mCoverImage == null)
            {
                // loadCover is tried on every paint while mCoverImage stays null, so a book
                // without a cover retries it on each repaint.
                m_BookItem.loadCover();
            }
            if (m_BookItem.mCoverImage != null)
            {
                // The file's bytes are read first, so the Image decodes from memory rather than
                // from an open file; it is disposed right after drawing.
                Image im = Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(m_BookItem.m_strCoverFilePath)));
                g.DrawImage(im, 25, 45, 158, 227);
                im.Dispose();
            }
            else
            {
                g.DrawImage(Manager.getInstance().imgNoCover, 25, 45, 158, 227);

                StringFormat sfm = new StringFormat();
                sfm.Alignment = StringAlignment.Center;
                g.DrawString(m_BookItem.m_strTitle, f, Brushes.Black, new RectangleF(40, 60, 128, 50), sfm);
            }

            Manager mgr = Manager.getInstance();

            g.DrawString(mgr.getStringTable(8091) + " : ", f, sb, 198, 60);
            // Each value goes in a 140×58 rectangle starting at x 248, so long text wraps inside
            // it; its label sits at x 198 on the same row.
            g.DrawString(m_BookItem.getAuthor(), f, sb, new Rectangle(248, 60, 140, 58));
            g.DrawString(mgr.getStringTable(8092) + " : ", f, sb, 198, 120);
            g.DrawString(m_BookItem.getCompany(), f, sb, new Rectangle(248, 120, 140, 58));
            g.DrawString(mgr.getStringTable(8093) + " : " + m_BookItem.getPubDate(), f, sb, new Rectangle(198, 180, 190, 28));
            // isDRM shows as O when true and X when false.
            g.DrawString("D R M : " + (m_BookItem.isDRM() ? "O" : "X"), f, sb, new Rectangle(198, 210, 190, 28));

            f.Dispose();

        }
    }
}
