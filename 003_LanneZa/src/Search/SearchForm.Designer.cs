namespace LanneZa.Search
{
    partial class SearchForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region 윈도우 폼 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.ListsPanel = new LanneZa.Toc.TocListView();
            this.ListsItemPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.edge_BgColor = new System.Windows.Forms.Panel();
            this.edge_Shadow = new System.Windows.Forms.PictureBox();
            this.MenuPanel = new System.Windows.Forms.Panel();
            this.mBtnSearch = new System.Windows.Forms.PictureBox();
            this.btn_Close = new System.Windows.Forms.PictureBox();
            this.mEditCtrlSearch = new System.Windows.Forms.TextBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ListsItemPanel = new System.Windows.Forms.Panel();
            this.ListsPanel.SuspendLayout();
            this.edge_BgColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edge_Shadow)).BeginInit();
            this.MenuPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // ListsPanel
            // 
            this.ListsPanel.BackColor = System.Drawing.Color.White;
            this.ListsPanel.Controls.Add(this.ListsItemPanel2);
            this.ListsPanel.Controls.Add(this.edge_BgColor);
            this.ListsPanel.Controls.Add(this.MenuPanel);
            this.ListsPanel.Controls.Add(this.ListsItemPanel);
            this.ListsPanel.Location = new System.Drawing.Point(0, 0);
            this.ListsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.ListsPanel.Name = "ListsPanel";
            this.ListsPanel.Size = new System.Drawing.Size(430, 548);
            this.ListsPanel.TabIndex = 35;
            // 
            // ListsItemPanel2
            // 
            this.ListsItemPanel2.AutoScroll = true;
            this.ListsItemPanel2.BackColor = System.Drawing.Color.White;
            this.ListsItemPanel2.Location = new System.Drawing.Point(0, 41);
            this.ListsItemPanel2.Name = "ListsItemPanel2";
            this.ListsItemPanel2.Size = new System.Drawing.Size(417, 420);
            this.ListsItemPanel2.TabIndex = 5;
            // 
            // edge_BgColor
            // 
            this.edge_BgColor.BackColor = System.Drawing.Color.Red;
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
            this.MenuPanel.Controls.Add(this.mBtnSearch);
            this.MenuPanel.Controls.Add(this.btn_Close);
            this.MenuPanel.Controls.Add(this.mEditCtrlSearch);
            this.MenuPanel.Controls.Add(this.pictureBox3);
            this.MenuPanel.Controls.Add(this.pictureBox2);
            this.MenuPanel.Controls.Add(this.pictureBox1);
            this.MenuPanel.Location = new System.Drawing.Point(0, 0);
            this.MenuPanel.Name = "MenuPanel";
            this.MenuPanel.Size = new System.Drawing.Size(420, 41);
            this.MenuPanel.TabIndex = 3;
            // 
            // mBtnSearch
            // 
            this.mBtnSearch.BackgroundImage = global::LanneZa.Properties.Resources.BI_Btn_Search_N;
            this.mBtnSearch.Location = new System.Drawing.Point(328, 4);
            this.mBtnSearch.Name = "mBtnSearch";
            this.mBtnSearch.Size = new System.Drawing.Size(36, 33);
            this.mBtnSearch.TabIndex = 29;
            this.mBtnSearch.TabStop = false;
            this.mBtnSearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mBtnSearch_MouseClick);
            this.mBtnSearch.MouseEnter += new System.EventHandler(this.mBtnSearch_MouseEnter);
            this.mBtnSearch.MouseLeave += new System.EventHandler(this.mBtnSearch_MouseLeave);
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
            // 
            // mEditCtrlSearch
            // 
            this.mEditCtrlSearch.BackColor = System.Drawing.Color.White;
            this.mEditCtrlSearch.Location = new System.Drawing.Point(20, 9);
            this.mEditCtrlSearch.Name = "mEditCtrlSearch";
            this.mEditCtrlSearch.Size = new System.Drawing.Size(308, 21);
            this.mEditCtrlSearch.TabIndex = 28;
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
            this.ListsItemPanel.Size = new System.Drawing.Size(417, 471);
            this.ListsItemPanel.TabIndex = 1;
            // 
            // SearchForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(577, 681);
            this.Controls.Add(this.ListsPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SearchForm";
            this.Text = "SearchForm";
            this.Load += new System.EventHandler(this.SearchForm_Load);
            this.Shown += new System.EventHandler(this.SearchForm_Shown);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.SearchForm_Validating);
            this.Validated += new System.EventHandler(this.SearchForm_Validated);
            this.ListsPanel.ResumeLayout(false);
            this.edge_BgColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edge_Shadow)).EndInit();
            this.MenuPanel.ResumeLayout(false);
            this.MenuPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mBtnSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox mEditCtrlSearch;
        private System.Windows.Forms.Panel MenuPanel;

        private System.Windows.Forms.PictureBox btn_Close;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;

        private LanneZa.Toc.TocListView ListsPanel;
        private System.Windows.Forms.FlowLayoutPanel ListsItemPanel2;
        private System.Windows.Forms.Panel edge_BgColor;
        private System.Windows.Forms.PictureBox edge_Shadow;
        private System.Windows.Forms.Panel ListsItemPanel;
        private System.Windows.Forms.PictureBox mBtnSearch;
    }
}
