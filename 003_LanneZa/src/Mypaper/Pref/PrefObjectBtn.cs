using System.Drawing;

namespace LanneZa.Mypaper.Pref
{
    /// <summary>
    /// A drawn button of the settings panel with three images: normal, selected (the tab that is
    /// shown, a pressed paging arrow) and over (the pointer on it, e.g. the trash opening while
    /// books are dragged onto it). The caption is centred on the image.
    /// </summary>
    class PrefObjectBtn : PrefObject
    {
        private Bitmap mImgNormal;
        private Bitmap mImgSelect;
        private Bitmap mImgOver;

        public bool mIsSelected = false;

        public PrefObjectBtn(Bitmap btnNormal, Bitmap btnSelect, Bitmap btnOver, int x, int y, int w, int h, string strText)
        {
            this.mImgNormal = btnNormal;
            this.mImgSelect = btnSelect;
            this.mImgOver = btnOver;
            this.mDragDropObject = btnNormal;
            this.mX = x;
            this.mY = y;
            this.mWidth = w;
            this.mHeight = h;
            this.mText = strText;
        }

        public void setSelect(bool isSelect)
        {
            this.mIsSelected = isSelect;
        }

        /// <summary>
        /// The over image wins over the selected one, which wins over the normal one.
        /// </summary>
        public override void draw(Graphics g)
        {
            if (!mIsShow)
                return;

            Bitmap img = this.mImgNormal;
            if (this.mIsOver)
            {
                img = this.mImgOver;
            }
            else if (this.mIsSelected)
            {
                img = this.mImgSelect;
            }

            if (img != null)
            {
                g.DrawImage(img, this.mX, this.mY, this.mWidth, this.mHeight);
            }

            if (!this.mText.Equals(""))
            {
                Font defFont = new Font("Malgun Gothic", 10);
                StringFormat drawFormat = new StringFormat();
                drawFormat.LineAlignment = StringAlignment.Center;
                drawFormat.Alignment = StringAlignment.Center;
                // A selected or pointed button shows its caption in black, the others in dark grey.
                Brush brush = (this.mIsSelected || this.mIsOver) ? Brushes.Black : Brushes.DimGray;
                g.DrawString(this.mText, defFont, brush, new Rectangle(mX, mY, mWidth, mHeight), drawFormat);
            }
        }
    }
}
