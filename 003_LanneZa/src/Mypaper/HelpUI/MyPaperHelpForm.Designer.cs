using System;
using System.Windows.Forms;

using LanneZa.Mgmt;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace LanneZa.Mypaper.HelpUI {
    public class MyPaperHelpForm : Form {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.mChkOpenWnd = new System.Windows.Forms.CheckBox();
            this.mBtnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mChkOpenWnd
            // 
            this.mChkOpenWnd.AutoSize = true;
            this.mChkOpenWnd.BackColor = System.Drawing.Color.Transparent;
            this.mChkOpenWnd.Location = new System.Drawing.Point(301, 582);
            this.mChkOpenWnd.Name = "mChkOpenWnd";
            this.mChkOpenWnd.Size = new System.Drawing.Size(168, 16);
            this.mChkOpenWnd.TabIndex = 0;
            this.mChkOpenWnd.Text = "다음부터 이 창 열지 않음. ";
            this.mChkOpenWnd.UseVisualStyleBackColor = false;
            this.mChkOpenWnd.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mChkOpenWnd_MouseClick);
            // 
            // mBtnClose
            // 
            this.mBtnClose.Location = new System.Drawing.Point(597, 578);
            this.mBtnClose.Name = "mBtnClose";
            this.mBtnClose.Size = new System.Drawing.Size(75, 23);
            this.mBtnClose.TabIndex = 1;
            this.mBtnClose.Text = "닫기";
            this.mBtnClose.UseVisualStyleBackColor = true;
            this.mBtnClose.Click += new System.EventHandler(this.mBtnClose_Click);
            // 
            // MyPaperHelpForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::LanneZa.Properties.Resources.MP_HelpUI;
            this.ClientSize = new System.Drawing.Size(684, 602);
            this.Controls.Add(this.mBtnClose);
            this.Controls.Add(this.mChkOpenWnd);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MyPaperHelpForm";
            this.Text = "MyPaperHelpForm";
            this.Load += new System.EventHandler(this.MyPaperHelpForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox mChkOpenWnd;
        private System.Windows.Forms.Button mBtnClose;

        /* Parent Form 의 좌표 및 크기 */
        int mParentX;
        int mParentY;
        int mParentW;
        int mParentH;
        bool mChecked;

        public MyPaperHelpForm(int nParentX, int nParentY, int nParentW, int nParentH) {
            InitializeComponent();
            mParentX = nParentX;
            mParentY = nParentY;
            mParentW = nParentW;
            mParentH = nParentH;
            this.Size = new Size(684, 602);
        }


        #region UI Event
        private void MyPaperHelpForm_Load(object sender, EventArgs e) {
            /* 위치 이동 */
            int nX = mParentX + (mParentW - this.Width) / 2;
            int nY = mParentY + (mParentH - this.Height) / 2;
            this.Location = new Point(nX, nY);

            /* 다국어 정보 가져오기 */
            Manager Mgmt = Manager.getInstance();
            mChkOpenWnd.Text = Mgmt.getStringTable(StringTable.SK_DontOpenWindow);
            mBtnClose.Text = Mgmt.getStringTable(StringTable.SK_Close);
        }


        private void mBtnClose_Click(object sender, EventArgs e) {
            this.Close();
        }


        private void mChkOpenWnd_MouseClick(object sender, MouseEventArgs e) {
            mChecked = !mChecked;
            mChkOpenWnd.Checked = mChecked;

            string strValue = "1";
            if (mChecked) strValue = "0";
            Manager.getInstance().getHelpUI().setHelpUIValue_MyPaper(strValue);
        }
        #endregion


        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Manager Mgmt = Manager.getInstance();

            Font font = new Font("Malgun Gothic", 10);
            StringFormat format = new StringFormat {
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center
            };
            { 
                //A 영역
                Rectangle rect1 = new Rectangle(378, 27, 219, 45);
                string str1 = Mgmt.getStringTable(StringTable.SK_MovebookViewControl_hlp1);
                StringCollections sc1 = Utility.getWordwrapped(str1, this, rect1.Width, font);
                int Width1 = (int)sc1.mWidth + 20;
                int Height1 = (int)sc1.mHeight + 20 + (sc1.mStringList.Count - 1) * 2;
                int alpha1 = 255;
                Rectangle rs1 = new Rectangle(rect1.Left, rect1.Top, Width1 - 1, Height1 - 1);

                using (GraphicsPath path1 = DrawUtil.getDrawRoundRectPath(rs1, 8)) {
                    g.FillPath(Brushes.White, path1);
                    Pen p = new Pen(Color.FromArgb(alpha1, 0, 0, 0));
                    g.DrawPath(p, path1);
                }
                for (int i = 0; i < sc1.mStringList.Count; i++) {
                    RectangleF rectf1 = new RectangleF(rect1.Left + 10, rect1.Top + 10 + i * (sc1.mLineHeight + 2), rect1.Width, sc1.mLineHeight + 2);
                    g.DrawString(sc1.mStringList[i], font, Brushes.Black, rectf1, format);
                }
            }
            { 
                //B 영역
                Rectangle rect2 = new Rectangle(150, 177, 219, 45);
                string str2 = Mgmt.getStringTable(StringTable.SK_MovebookViewControl_hlp2);
                StringCollections sc2 = Utility.getWordwrapped(str2, this, rect2.Width, font);
                int Width2 = (int)sc2.mWidth + 20;
                int Height2 = (int)sc2.mHeight + 20 + (sc2.mStringList.Count - 1) * 2;
                int alpha2 = 255;
                Rectangle rs2 = new Rectangle(rect2.Left, rect2.Top, Width2 - 1, Height2 - 1);

                using (GraphicsPath path2 = DrawUtil.getDrawRoundRectPath(rs2, 8)) {
                    g.FillPath(Brushes.White, path2);
                    Pen p = new Pen(Color.FromArgb(alpha2, 0, 0, 0));
                    g.DrawPath(p, path2);
                }
                for (int i = 0; i < sc2.mStringList.Count; i++) {
                    RectangleF rectf2 = new RectangleF(rect2.Left + 10, rect2.Top + 10 + i * (sc2.mLineHeight + 2), rect2.Width, sc2.mLineHeight + 2);
                    g.DrawString(sc2.mStringList[i], font, Brushes.Black, rectf2, format);
                }
            }
            { 
                //C 영역
                Rectangle rect3 = new Rectangle(63, 315, 219, 45);
                string str3 = Mgmt.getStringTable(StringTable.SK_MovebookViewControl_hlp3);
                StringCollections sc3 = Utility.getWordwrapped(str3, this, rect3.Width, font);
                int Width3 = (int)sc3.mWidth + 20;
                int Height3 = (int)sc3.mHeight + 20 + (sc3.mStringList.Count - 1) * 2;
                int alpha3 = 255;
                Rectangle rs3 = new Rectangle(rect3.Left, rect3.Top, Width3 - 1, Height3 - 1);
                using (GraphicsPath path3 = DrawUtil.getDrawRoundRectPath(rs3, 8)) {
                    g.FillPath(Brushes.White, path3);
                    Pen p = new Pen(Color.FromArgb(alpha3, 0, 0, 0));
                    g.DrawPath(p, path3);
                }
                for (int i = 0; i < sc3.mStringList.Count; i++) {
                    RectangleF rectf3 = new RectangleF(rect3.Left + 10, rect3.Top + 10 + i * (sc3.mLineHeight + 2), rect3.Width, sc3.mLineHeight + 2);
                    g.DrawString(sc3.mStringList[i], font, Brushes.Black, rectf3, format);
                }
            }
            { 
                //D 영역
                Rectangle rect4 = new Rectangle(400, 315, 219, 45);
                string str4 = Mgmt.getStringTable(StringTable.SK_MovebookViewControl_hlp4);
                StringCollections sc4 = Utility.getWordwrapped(str4, this, rect4.Width, font);
                int Width4 = (int)sc4.mWidth + 20;
                int Height4 = (int)sc4.mHeight + 20 + (sc4.mStringList.Count - 1) * 2;
                int alpha4 = 255;
                Rectangle rs4 = new Rectangle(rect4.Left, rect4.Top, Width4 - 1, Height4 - 1);
                using (GraphicsPath path4 = DrawUtil.getDrawRoundRectPath(rs4, 8)) {
                    g.FillPath(Brushes.White, path4);
                    Pen p = new Pen(Color.FromArgb(alpha4, 0, 0, 0));
                    g.DrawPath(p, path4);
                }
                for (int i = 0; i < sc4.mStringList.Count; i++) {
                    RectangleF rectf4 = new RectangleF(rect4.Left + 10, rect4.Top + 10 + i * (sc4.mLineHeight + 2), rect4.Width, sc4.mLineHeight + 2);
                    g.DrawString(sc4.mStringList[i], font, Brushes.Black, rectf4, format);
                }
            }
            { 
                //E 영역
                Rectangle rect5 = new Rectangle(296, 500, 300, 45);
                string str5 = Mgmt.getStringTable(StringTable.SK_MovebookViewControl_hlp5);
                StringCollections sc5 = Utility.getWordwrapped(str5, this, rect5.Width, font);
                int Width5 = (int)sc5.mWidth + 20;
                int Height5 = (int)sc5.mHeight + 20 + (sc5.mStringList.Count - 1) * 2;
                int alpha5 = 255;
                Rectangle rs5 = new Rectangle(rect5.Left, rect5.Top, Width5 - 1, Height5 - 1);
                using (GraphicsPath path5 = DrawUtil.getDrawRoundRectPath(rs5, 8)) {
                    g.FillPath(Brushes.White, path5);
                    Pen p = new Pen(Color.FromArgb(alpha5, 0, 0, 0));
                    g.DrawPath(p, path5);
                }
                for (int i = 0; i < sc5.mStringList.Count; i++) {
                    RectangleF rectf5 = new RectangleF(rect5.Left + 10, rect5.Top + 10 + i * (sc5.mLineHeight + 2), rect5.Width, sc5.mLineHeight + 2);
                    g.DrawString(sc5.mStringList[i], font, Brushes.Black, rectf5, format);
                }
            }
        }

    }
}
