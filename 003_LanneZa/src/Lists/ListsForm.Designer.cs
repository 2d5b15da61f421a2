namespace LanneZa.Lists
{
    partial class ListsForm
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private LanneZa.Toc.TocListView ListsPanel;
        private System.Windows.Forms.Panel ListsItemPanel;
        private System.Windows.Forms.Panel MenuPanel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox btn_Close;
        private System.Windows.Forms.PictureBox btn_Memo;
        private System.Windows.Forms.PictureBox btn_Highlight;
        private System.Windows.Forms.PictureBox btn_Bookmark;
        private System.Windows.Forms.PictureBox btn_BookInfo;
        private System.Windows.Forms.Panel edge_BgColor;
        private System.Windows.Forms.PictureBox edge_Shadow;
        private System.Windows.Forms.FlowLayoutPanel ListsItemPanel2;
        private System.Windows.Forms.Panel TopMargin;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label btn_Memo_Title;
        private System.Windows.Forms.Label btn_Highlight_Title;
        private System.Windows.Forms.Label btn_Bookmark_Title;
        private System.Windows.Forms.Label btn_BookInfo_Title;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.ListsPanel = new LanneZa.Toc.TocListView();
            this.ListsItemPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.TopMargin = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.edge_BgColor = new System.Windows.Forms.Panel();
            this.edge_Shadow = new System.Windows.Forms.PictureBox();
            this.MenuPanel = new System.Windows.Forms.Panel();
            this.btn_Memo_Title = new System.Windows.Forms.Label();
            this.btn_Highlight_Title = new System.Windows.Forms.Label();
            this.btn_Bookmark_Title = new System.Windows.Forms.Label();
            this.btn_BookInfo_Title = new System.Windows.Forms.Label();
            this.btn_Close = new System.Windows.Forms.PictureBox();
            this.btn_Memo = new System.Windows.Forms.PictureBox();
            this.btn_Highlight = new System.Windows.Forms.PictureBox();
            this.btn_Bookmark = new System.Windows.Forms.PictureBox();
            this.btn_BookInfo = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ListsItemPanel = new System.Windows.Forms.Panel();
            this.ListsPanel.SuspendLayout();
            this.ListsItemPanel2.SuspendLayout();
            this.edge_BgColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edge_Shadow)).BeginInit();
            this.MenuPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Memo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Highlight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Bookmark)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_BookInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // ListsPanel
            // 
            this.ListsPanel.BackColor = System.Drawing.Color.Transparent;
            this.ListsPanel.Controls.Add(this.ListsItemPanel2);
            this.ListsPanel.Controls.Add(this.edge_BgColor);
            this.ListsPanel.Controls.Add(this.MenuPanel);
            this.ListsPanel.Controls.Add(this.ListsItemPanel);
            this.ListsPanel.Location = new System.Drawing.Point(0, 0);
            this.ListsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.ListsPanel.Name = "ListsPanel";
            this.ListsPanel.Size = new System.Drawing.Size(430, 548);
            this.ListsPanel.TabIndex = 34;
            // 
            // ListsItemPanel2
            // 
            this.ListsItemPanel2.AutoScroll = true;
            this.ListsItemPanel2.BackColor = System.Drawing.Color.White;
            this.ListsItemPanel2.Controls.Add(this.TopMargin);
            this.ListsItemPanel2.Controls.Add(this.panel1);
            this.ListsItemPanel2.Location = new System.Drawing.Point(0, 41);
            this.ListsItemPanel2.Name = "ListsItemPanel2";
            this.ListsItemPanel2.Size = new System.Drawing.Size(417, 154);
            this.ListsItemPanel2.TabIndex = 5;
            // 
            // TopMargin
            // 
            this.TopMargin.BackColor = System.Drawing.Color.Transparent;
            this.TopMargin.Location = new System.Drawing.Point(0, 0);
            this.TopMargin.Margin = new System.Windows.Forms.Padding(0);
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Size = new System.Drawing.Size(388, 8);
            this.TopMargin.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Location = new System.Drawing.Point(0, 8);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(388, 42);
            this.panel1.TabIndex = 0;
            // 
            // edge_BgColor
            // 
            this.edge_BgColor.BackColor = System.Drawing.Color.Transparent;
            this.edge_BgColor.Controls.Add(this.edge_Shadow);
            this.edge_BgColor.Location = new System.Drawing.Point(420, 0);
            this.edge_BgColor.Name = "edge_BgColor";
            this.edge_BgColor.Size = new System.Drawing.Size(10, 461);
            this.edge_BgColor.TabIndex = 4;
            // 
            // edge_Shadow
            // 
            this.edge_Shadow.BackColor = System.Drawing.Color.Transparent;
            this.edge_Shadow.BackgroundImage = global::LanneZa.Properties.Resources.BI_Edge_Shadow;
            this.edge_Shadow.Location = new System.Drawing.Point(0, 0);
            this.edge_Shadow.Name = "edge_Shadow";
            this.edge_Shadow.Size = new System.Drawing.Size(10, 400);
            this.edge_Shadow.TabIndex = 0;
            this.edge_Shadow.TabStop = false;
            // 
            // MenuPanel
            // 
            this.MenuPanel.Controls.Add(this.btn_Memo_Title);
            this.MenuPanel.Controls.Add(this.btn_Highlight_Title);
            this.MenuPanel.Controls.Add(this.btn_Bookmark_Title);
            this.MenuPanel.Controls.Add(this.btn_BookInfo_Title);
            this.MenuPanel.Controls.Add(this.btn_Close);
            this.MenuPanel.Controls.Add(this.btn_Memo);
            this.MenuPanel.Controls.Add(this.btn_Highlight);
            this.MenuPanel.Controls.Add(this.btn_Bookmark);
            this.MenuPanel.Controls.Add(this.btn_BookInfo);
            this.MenuPanel.Controls.Add(this.pictureBox3);
            this.MenuPanel.Controls.Add(this.pictureBox2);
            this.MenuPanel.Controls.Add(this.pictureBox1);
            this.MenuPanel.Location = new System.Drawing.Point(0, 0);
            this.MenuPanel.Name = "MenuPanel";
            this.MenuPanel.Size = new System.Drawing.Size(420, 41);
            this.MenuPanel.TabIndex = 3;
            // 
            // btn_Memo_Title
            // 
            this.btn_Memo_Title.BackColor = System.Drawing.Color.Transparent;
            this.btn_Memo_Title.Location = new System.Drawing.Point(281, 12);
            this.btn_Memo_Title.Name = "btn_Memo_Title";
            this.btn_Memo_Title.Size = new System.Drawing.Size(73, 18);
            this.btn_Memo_Title.TabIndex = 38;
            this.btn_Memo_Title.Text = "메모";
            this.btn_Memo_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Memo_Title.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Memo_Title_MouseClick);
            this.btn_Memo_Title.MouseEnter += new System.EventHandler(this.btn_Memo_Title_MouseEnter);
            this.btn_Memo_Title.MouseLeave += new System.EventHandler(this.btn_Memo_Title_MouseLeave);
            // 
            // btn_Highlight_Title
            // 
            this.btn_Highlight_Title.BackColor = System.Drawing.Color.Transparent;
            this.btn_Highlight_Title.Location = new System.Drawing.Point(196, 12);
            this.btn_Highlight_Title.Name = "btn_Highlight_Title";
            this.btn_Highlight_Title.Size = new System.Drawing.Size(73, 18);
            this.btn_Highlight_Title.TabIndex = 37;
            this.btn_Highlight_Title.Text = "형광펜";
            this.btn_Highlight_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Highlight_Title.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Highlight_Title_MouseClick);
            this.btn_Highlight_Title.MouseEnter += new System.EventHandler(this.btn_Highlight_Title_MouseEnter);
            this.btn_Highlight_Title.MouseLeave += new System.EventHandler(this.btn_Highlight_Title_MouseLeave);
            // 
            // btn_Bookmark_Title
            // 
            this.btn_Bookmark_Title.BackColor = System.Drawing.Color.Transparent;
            this.btn_Bookmark_Title.Location = new System.Drawing.Point(111, 12);
            this.btn_Bookmark_Title.Name = "btn_Bookmark_Title";
            this.btn_Bookmark_Title.Size = new System.Drawing.Size(73, 18);
            this.btn_Bookmark_Title.TabIndex = 36;
            this.btn_Bookmark_Title.Text = "책갈피";
            this.btn_Bookmark_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_Bookmark_Title.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Bookmark_Title_MouseClick);
            this.btn_Bookmark_Title.MouseEnter += new System.EventHandler(this.btn_Bookmark_Title_MouseEnter);
            this.btn_Bookmark_Title.MouseLeave += new System.EventHandler(this.btn_Bookmark_Title_MouseLeave);
            // 
            // btn_BookInfo_Title
            // 
            this.btn_BookInfo_Title.BackColor = System.Drawing.Color.Transparent;
            this.btn_BookInfo_Title.Font = new System.Drawing.Font("Gulim", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btn_BookInfo_Title.Location = new System.Drawing.Point(26, 12);
            this.btn_BookInfo_Title.Name = "btn_BookInfo_Title";
            this.btn_BookInfo_Title.Size = new System.Drawing.Size(73, 18);
            this.btn_BookInfo_Title.TabIndex = 35;
            this.btn_BookInfo_Title.Text = "도서정보";
            this.btn_BookInfo_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_BookInfo_Title.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_BookInfo_Title_MouseClick);
            this.btn_BookInfo_Title.MouseEnter += new System.EventHandler(this.btn_BookInfo_Title_MouseEnter);
            this.btn_BookInfo_Title.MouseLeave += new System.EventHandler(this.btn_BookInfo_Title_MouseLeave);
            // 
            // btn_Close
            // 
            this.btn_Close.BackgroundImage = global::LanneZa.Properties.Resources.BI_Btn_Close_N;
            this.btn_Close.Location = new System.Drawing.Point(372, 4);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(28, 33);
            this.btn_Close.TabIndex = 7;
            this.btn_Close.TabStop = false;
            this.btn_Close.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Close_MouseClick);
            this.btn_Close.MouseEnter += new System.EventHandler(this.btn_Close_MouseEnter);
            this.btn_Close.MouseLeave += new System.EventHandler(this.btn_Close_MouseLeave);
            // 
            // btn_Memo
            // 
            this.btn_Memo.BackgroundImage = global::LanneZa.Properties.Resources.BI_Btn_Memo_N;
            this.btn_Memo.Location = new System.Drawing.Point(275, 4);
            this.btn_Memo.Name = "btn_Memo";
            this.btn_Memo.Size = new System.Drawing.Size(85, 33);
            this.btn_Memo.TabIndex = 6;
            this.btn_Memo.TabStop = false;
            this.btn_Memo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Memo_MouseClick);
            this.btn_Memo.MouseEnter += new System.EventHandler(this.btn_Memo_MouseEnter);
            this.btn_Memo.MouseLeave += new System.EventHandler(this.btn_Memo_MouseLeave);
            // 
            // btn_Highlight
            // 
            this.btn_Highlight.BackgroundImage = global::LanneZa.Properties.Resources.BI_Btn_Highlight_N;
            this.btn_Highlight.Location = new System.Drawing.Point(190, 4);
            this.btn_Highlight.Name = "btn_Highlight";
            this.btn_Highlight.Size = new System.Drawing.Size(85, 33);
            this.btn_Highlight.TabIndex = 5;
            this.btn_Highlight.TabStop = false;
            this.btn_Highlight.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Highlight_MouseClick);
            this.btn_Highlight.MouseEnter += new System.EventHandler(this.btn_Highlight_MouseEnter);
            this.btn_Highlight.MouseLeave += new System.EventHandler(this.btn_Highlight_MouseLeave);
            // 
            // btn_Bookmark
            // 
            this.btn_Bookmark.BackgroundImage = global::LanneZa.Properties.Resources.BI_Btn_Bookmark_N;
            this.btn_Bookmark.Location = new System.Drawing.Point(105, 4);
            this.btn_Bookmark.Name = "btn_Bookmark";
            this.btn_Bookmark.Size = new System.Drawing.Size(85, 33);
            this.btn_Bookmark.TabIndex = 4;
            this.btn_Bookmark.TabStop = false;
            this.btn_Bookmark.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Bookmark_MouseClick);
            this.btn_Bookmark.MouseEnter += new System.EventHandler(this.btn_Bookmark_MouseEnter);
            this.btn_Bookmark.MouseLeave += new System.EventHandler(this.btn_Bookmark_MouseLeave);
            // 
            // btn_BookInfo
            // 
            this.btn_BookInfo.BackColor = System.Drawing.Color.Transparent;
            this.btn_BookInfo.BackgroundImage = global::LanneZa.Properties.Resources.BI_Btn_BookInfo_N;
            this.btn_BookInfo.Location = new System.Drawing.Point(20, 4);
            this.btn_BookInfo.Name = "btn_BookInfo";
            this.btn_BookInfo.Size = new System.Drawing.Size(85, 33);
            this.btn_BookInfo.TabIndex = 3;
            this.btn_BookInfo.TabStop = false;
            this.btn_BookInfo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_BookInfo_MouseClick);
            this.btn_BookInfo.MouseEnter += new System.EventHandler(this.btn_BookInfo_MouseEnter);
            this.btn_BookInfo.MouseLeave += new System.EventHandler(this.btn_BookInfo_MouseLeave);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = global::LanneZa.Properties.Resources.BI_Menu_Bg_R;
            this.pictureBox3.Location = new System.Drawing.Point(400, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(20, 41);
            this.pictureBox3.TabIndex = 2;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = global::LanneZa.Properties.Resources.BI_Menu_Bg_C;
            this.pictureBox2.Location = new System.Drawing.Point(20, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(380, 41);
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::LanneZa.Properties.Resources.BI_Menu_Bg_L;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 41);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // ListsItemPanel
            // 
            this.ListsItemPanel.AutoScroll = true;
            this.ListsItemPanel.BackColor = System.Drawing.Color.White;
            this.ListsItemPanel.Location = new System.Drawing.Point(0, 41);
            this.ListsItemPanel.Margin = new System.Windows.Forms.Padding(0);
            this.ListsItemPanel.Name = "ListsItemPanel";
            this.ListsItemPanel.Size = new System.Drawing.Size(417, 276);
            this.ListsItemPanel.TabIndex = 1;
            // 
            // ListsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(583, 675);
            this.Controls.Add(this.ListsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ListsForm";
            this.Text = "ListsForm";
            this.Load += new System.EventHandler(this.ListsForm_Load);
            this.ListsPanel.ResumeLayout(false);
            this.ListsItemPanel2.ResumeLayout(false);
            this.edge_BgColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edge_Shadow)).EndInit();
            this.MenuPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_Close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Memo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Highlight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Bookmark)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_BookInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
