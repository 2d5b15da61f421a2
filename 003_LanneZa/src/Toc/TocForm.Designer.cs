namespace LanneZa.Toc
{
    partial class TocForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.TopMargin = new System.Windows.Forms.Panel();
            this.TocItemPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TocPanel = new TocListView();
            this.btn_Close = new System.Windows.Forms.PictureBox();
            this.btn_BookInfo = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.edge_BgColor = new System.Windows.Forms.Panel();
            this.edge_Shadow = new System.Windows.Forms.PictureBox();
            this.TocItemPanel = new System.Windows.Forms.Panel();
            this.btn_Toc_Title = new System.Windows.Forms.Label();
            this.TocItemPanel2.SuspendLayout();
            this.TocPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_BookInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.edge_BgColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edge_Shadow)).BeginInit();
            this.SuspendLayout();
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
            // TocItemPanel2
            // 
            this.TocItemPanel2.AutoScroll = true;
            this.TocItemPanel2.BackColor = System.Drawing.Color.White;
            this.TocItemPanel2.Controls.Add(this.TopMargin);
            this.TocItemPanel2.Controls.Add(this.panel1);
            this.TocItemPanel2.Location = new System.Drawing.Point(0, 41);
            this.TocItemPanel2.Name = "TocItemPanel2";
            this.TocItemPanel2.Size = new System.Drawing.Size(417, 246);
            this.TocItemPanel2.TabIndex = 18;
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
            // TocPanel
            // 
            this.TocPanel.AutoScroll = true;
            this.TocPanel.BackColor = System.Drawing.Color.White;
            this.TocPanel.Controls.Add(this.btn_Toc_Title);
            this.TocPanel.Controls.Add(this.btn_Close);
            this.TocPanel.Controls.Add(this.btn_BookInfo);
            this.TocPanel.Controls.Add(this.pictureBox2);
            this.TocPanel.Controls.Add(this.pictureBox3);
            this.TocPanel.Controls.Add(this.pictureBox1);
            this.TocPanel.Controls.Add(this.edge_BgColor);
            this.TocPanel.Controls.Add(this.TocItemPanel);
            this.TocPanel.Location = new System.Drawing.Point(0, 0);
            this.TocPanel.Margin = new System.Windows.Forms.Padding(0);
            this.TocPanel.Name = "TocPanel";
            this.TocPanel.Size = new System.Drawing.Size(430, 802);
            this.TocPanel.TabIndex = 17;
            // 
            // btn_Close
            // 
            this.btn_Close.BackgroundImage = global::LanneZa.Properties.Resources.BI_Btn_Close_N;
            this.btn_Close.Location = new System.Drawing.Point(372, 4);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(28, 33);
            this.btn_Close.TabIndex = 18;
            this.btn_Close.TabStop = false;
            this.btn_Close.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Close_MouseClick);
            this.btn_Close.MouseEnter += new System.EventHandler(this.btn_Close_MouseEnter);
            this.btn_Close.MouseLeave += new System.EventHandler(this.btn_Close_MouseLeave);
            // 
            // btn_BookInfo
            // 
            this.btn_BookInfo.BackgroundImage = global::LanneZa.Properties.Resources.BI_Btn_Toc_S;
            this.btn_BookInfo.Location = new System.Drawing.Point(20, 4);
            this.btn_BookInfo.Name = "btn_BookInfo";
            this.btn_BookInfo.Size = new System.Drawing.Size(85, 33);
            this.btn_BookInfo.TabIndex = 18;
            this.btn_BookInfo.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = global::LanneZa.Properties.Resources.BI_Menu_Bg_C;
            this.pictureBox2.Location = new System.Drawing.Point(20, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(380, 41);
            this.pictureBox2.TabIndex = 30;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = global::LanneZa.Properties.Resources.BI_Menu_Bg_R;
            this.pictureBox3.Location = new System.Drawing.Point(400, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(20, 41);
            this.pictureBox3.TabIndex = 29;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::LanneZa.Properties.Resources.BI_Menu_Bg_L;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 41);
            this.pictureBox1.TabIndex = 28;
            this.pictureBox1.TabStop = false;
            // 
            // edge_BgColor
            // 
            this.edge_BgColor.BackColor = System.Drawing.Color.Transparent;
            this.edge_BgColor.Controls.Add(this.edge_Shadow);
            this.edge_BgColor.Location = new System.Drawing.Point(420, 0);
            this.edge_BgColor.Margin = new System.Windows.Forms.Padding(0);
            this.edge_BgColor.Name = "edge_BgColor";
            this.edge_BgColor.Size = new System.Drawing.Size(10, 400);
            this.edge_BgColor.TabIndex = 27;
            // 
            // edge_Shadow
            // 
            this.edge_Shadow.BackgroundImage = global::LanneZa.Properties.Resources.BI_Edge_Shadow;
            this.edge_Shadow.Location = new System.Drawing.Point(0, 0);
            this.edge_Shadow.Name = "edge_Shadow";
            this.edge_Shadow.Size = new System.Drawing.Size(10, 300);
            this.edge_Shadow.TabIndex = 2;
            this.edge_Shadow.TabStop = false;
            // 
            // TocItemPanel
            // 
            this.TocItemPanel.AutoScroll = true;
            this.TocItemPanel.BackColor = System.Drawing.Color.White;
            this.TocItemPanel.Location = new System.Drawing.Point(0, 41);
            this.TocItemPanel.Margin = new System.Windows.Forms.Padding(0);
            this.TocItemPanel.Name = "TocItemPanel";
            this.TocItemPanel.Size = new System.Drawing.Size(417, 716);
            this.TocItemPanel.TabIndex = 1;
            // 
            // btn_Toc_Title
            // 
            this.btn_Toc_Title.BackColor = System.Drawing.Color.Transparent;
            this.btn_Toc_Title.Font = new System.Drawing.Font("Gulim", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.btn_Toc_Title.Location = new System.Drawing.Point(26, 11);
            this.btn_Toc_Title.Name = "btn_Toc_Title";
            this.btn_Toc_Title.Size = new System.Drawing.Size(73, 18);
            this.btn_Toc_Title.TabIndex = 36;
            this.btn_Toc_Title.Text = "목차";
            this.btn_Toc_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TocForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(949, 839);
            this.Controls.Add(this.TocItemPanel2);
            this.Controls.Add(this.TocPanel);
            this.DoubleBuffered = true;
            this.Name = "TocForm";
            this.Text = "TocForm";
            this.Load += new System.EventHandler(this.TocForm_Load);
            this.TocItemPanel2.ResumeLayout(false);
            this.TocPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_Close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btn_BookInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.edge_BgColor.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edge_Shadow)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private TocListView TocPanel;
        private System.Windows.Forms.Panel edge_BgColor;
        private System.Windows.Forms.PictureBox edge_Shadow;
        private System.Windows.Forms.Panel TocItemPanel;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox btn_BookInfo;
        private System.Windows.Forms.PictureBox btn_Close;
        private System.Windows.Forms.FlowLayoutPanel TocItemPanel2;
        private System.Windows.Forms.Panel TopMargin;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label btn_Toc_Title;
    }
}
