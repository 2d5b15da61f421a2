/*
 * Edits the reader's display settings (font face, font size, background color, line spacing,
 * alignment and viewer size) as a panel placed beside the owner window. On load it reads the
 * shared PrefData from the Manager singleton, checks the matching controls and relabels them from
 * the manager's string table. Each click handler writes one number into the pending AttrPref, and
 * the font list does the same when its selection changes. Apply copies every differing field into
 * PrefData, sets the public IsChanged flags for the owner to read after closing, and saves only
 * when something changed. Cancel applies the same step only if the user confirms.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LanneZa.Mgmt;
using LanneZa.Properties;
using LanneZa.Viewer;

#endregion

namespace LanneZa.Pref
{
	/// <summary>
	/// Summary description for PrefForm.
	/// </summary>
	public class PrefForm : Form
	{
		/// <summary>
		/// These flags and nChangedBgColor are public so the owner can see, after the form closes,
		/// which groups of settings _applyAttrPref actually changed.
		/// </summary>
		public bool IsChangedBgColor = false; // 배경색 속성 변경되었는지 체크 
		public bool IsChangedViewSize = false; // 뷰어 사이즈 변경되었는지 체크
		public bool IsChangedPref = false; // 속성 변경되었는지 체크 
		public bool IsChangedPageNavi = false; // 페이지 이동 변경되었는지 체크

		public bool IsChangedLocalLang = false; // 지역언어 변경되었는지 체크

		/// <summary>
		/// Geometry handed in by the owner; PrefForm_Load places the form at X,Y and stretches
		/// every panel to mHeight.
		/// </summary>
		int mHeight;
		UViewerForm mParent;
		int mWidth;
		int X;
		int Y;
		/// <summary>
		/// Pending edits: click handlers write here, and apply and cancel compare these values
		/// against the stored PrefData.
		/// </summary>
		AttrPref m_AtrrPrefTemp = new AttrPref();
		/// <summary>
		/// Stays -1 until an apply changes the background color, then holds the new color index.
		/// </summary>
		public int nChangedBgColor = -1;
		private IContainer components;
		private Panel TocItemPanel;
		private GroupBox grpFontFace;
		private ComboBox PrefFontFace;
		private GroupBox grpFontSize;
		private RadioButton radioFontSize_2;
		private RadioButton radioFontSize_0;
		private RadioButton radioFontSize_1;
		private RadioButton radioFontSize_3;
		private RadioButton radioFontSize_4;
		private GroupBox grpBgColor;
		private RadioButton radioBgColor_6;
		private RadioButton radioBgColor_5;
		private RadioButton radioBgColor_2;
		private RadioButton radioBgColor_1;
		private RadioButton radioBgColor_0;
		private RadioButton radioBgColor_4;
		private GroupBox grpLineHeight;
		private RadioButton radioLineSpace_2;
		private RadioButton radioLineSpace_0;
		private RadioButton radioLineSpace_1;
		private RadioButton radioLineSpace_3;
		private RadioButton radioLineSpace_4;
		private GroupBox grpViewPageSize;
		private RadioButton radioViewPageSize_0;
		private RadioButton radioViewPageSize_2;
		private RadioButton radioViewPageSize_1;
		private RadioButton radioViewPageSize_3;
		private GroupBox grpAlign;
		private RadioButton radioAlign_1;
		private RadioButton radioAlign_0;
		private Button PrefBtnOk;
		private Button PrefBtnClose;
		private Panel edge_BgColor;
		private PictureBox edge_Shadow;
		private LanneZa.Toc.TocListView TocPanel;

		/// <summary>
		/// With this constructor X, Y and mHeight stay 0, so Load places the form at 0,0 with zero
		/// height.
		/// </summary>
		public PrefForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Stores the owner and the position and size the form will take when it loads.
		/// </summary>
		public PrefForm(UViewerForm parent, int x, int y, int width, int height)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			mParent = parent;
			X = x;
			Y = y;
			mWidth = width;
			mHeight = height;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.TocPanel = new LanneZa.Toc.TocListView();
			this.edge_BgColor = new System.Windows.Forms.Panel();
			this.edge_Shadow = new System.Windows.Forms.PictureBox();
			this.TocItemPanel = new System.Windows.Forms.Panel();
			this.grpFontFace = new System.Windows.Forms.GroupBox();
			this.PrefFontFace = new System.Windows.Forms.ComboBox();
			this.grpFontSize = new System.Windows.Forms.GroupBox();
			this.radioFontSize_2 = new System.Windows.Forms.RadioButton();
			this.radioFontSize_0 = new System.Windows.Forms.RadioButton();
			this.radioFontSize_1 = new System.Windows.Forms.RadioButton();
			this.radioFontSize_3 = new System.Windows.Forms.RadioButton();
			this.radioFontSize_4 = new System.Windows.Forms.RadioButton();
			this.grpBgColor = new System.Windows.Forms.GroupBox();
			this.radioBgColor_6 = new System.Windows.Forms.RadioButton();
			this.radioBgColor_5 = new System.Windows.Forms.RadioButton();
			this.radioBgColor_2 = new System.Windows.Forms.RadioButton();
			this.radioBgColor_1 = new System.Windows.Forms.RadioButton();
			this.radioBgColor_0 = new System.Windows.Forms.RadioButton();
			this.radioBgColor_4 = new System.Windows.Forms.RadioButton();
			this.grpLineHeight = new System.Windows.Forms.GroupBox();
			this.radioLineSpace_2 = new System.Windows.Forms.RadioButton();
			this.radioLineSpace_0 = new System.Windows.Forms.RadioButton();
			this.radioLineSpace_1 = new System.Windows.Forms.RadioButton();
			this.radioLineSpace_3 = new System.Windows.Forms.RadioButton();
			this.radioLineSpace_4 = new System.Windows.Forms.RadioButton();
			this.grpViewPageSize = new System.Windows.Forms.GroupBox();
			this.radioViewPageSize_0 = new System.Windows.Forms.RadioButton();
			this.radioViewPageSize_2 = new System.Windows.Forms.RadioButton();
			this.radioViewPageSize_1 = new System.Windows.Forms.RadioButton();
			this.radioViewPageSize_3 = new System.Windows.Forms.RadioButton();
			this.grpAlign = new System.Windows.Forms.GroupBox();
			this.radioAlign_1 = new System.Windows.Forms.RadioButton();
			this.radioAlign_0 = new System.Windows.Forms.RadioButton();
			this.PrefBtnOk = new System.Windows.Forms.Button();
			this.PrefBtnClose = new System.Windows.Forms.Button();
			this.TocPanel.SuspendLayout();
			this.edge_BgColor.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edge_Shadow)).BeginInit();
			this.TocItemPanel.SuspendLayout();
			this.grpFontFace.SuspendLayout();
			this.grpFontSize.SuspendLayout();
			this.grpBgColor.SuspendLayout();
			this.grpLineHeight.SuspendLayout();
			this.grpViewPageSize.SuspendLayout();
			this.grpAlign.SuspendLayout();
			this.SuspendLayout();
			// 
			// TocPanel
			// 
			this.TocPanel.AutoScroll = true;
			this.TocPanel.BackColor = System.Drawing.Color.White;
			this.TocPanel.Controls.Add(this.edge_BgColor);
			this.TocPanel.Controls.Add(this.TocItemPanel);
			this.TocPanel.Location = new System.Drawing.Point(0, 0);
			this.TocPanel.Margin = new System.Windows.Forms.Padding(0);
			this.TocPanel.Name = "TocPanel";
			this.TocPanel.Size = new System.Drawing.Size(430, 625);
			this.TocPanel.TabIndex = 19;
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
			this.edge_Shadow.BackColor = System.Drawing.Color.Transparent;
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
			this.TocItemPanel.Controls.Add(this.grpFontFace);
			this.TocItemPanel.Controls.Add(this.grpFontSize);
			this.TocItemPanel.Controls.Add(this.grpBgColor);
			this.TocItemPanel.Controls.Add(this.grpLineHeight);
			this.TocItemPanel.Controls.Add(this.grpViewPageSize);
			this.TocItemPanel.Controls.Add(this.grpAlign);
			this.TocItemPanel.Controls.Add(this.PrefBtnOk);
			this.TocItemPanel.Controls.Add(this.PrefBtnClose);
			this.TocItemPanel.Location = new System.Drawing.Point(0, 0);
			this.TocItemPanel.Margin = new System.Windows.Forms.Padding(0);
			this.TocItemPanel.Name = "TocItemPanel";
			this.TocItemPanel.Size = new System.Drawing.Size(417, 611);
			this.TocItemPanel.TabIndex = 1;
			// 
			// grpFontFace
			// 
			this.grpFontFace.Controls.Add(this.PrefFontFace);
			this.grpFontFace.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.grpFontFace.Location = new System.Drawing.Point(17, 12);
			this.grpFontFace.Name = "grpFontFace";
			this.grpFontFace.Size = new System.Drawing.Size(385, 48);
			this.grpFontFace.TabIndex = 16;
			this.grpFontFace.TabStop = false;
			this.grpFontFace.Text = "글자 모양";
			// 
			// PrefFontFace
			// 
			this.PrefFontFace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PrefFontFace.FormattingEnabled = true;
			this.PrefFontFace.ItemHeight = 16;
			this.PrefFontFace.Location = new System.Drawing.Point(97, 18);
			this.PrefFontFace.Name = "PrefFontFace";
			this.PrefFontFace.Size = new System.Drawing.Size(159, 24);
			this.PrefFontFace.TabIndex = 0;
			this.PrefFontFace.SelectedIndexChanged += new System.EventHandler(this.PrefFontFace_SelectedIndexChanged);
			// 
			// grpFontSize
			// 
			this.grpFontSize.Controls.Add(this.radioFontSize_2);
			this.grpFontSize.Controls.Add(this.radioFontSize_0);
			this.grpFontSize.Controls.Add(this.radioFontSize_1);
			this.grpFontSize.Controls.Add(this.radioFontSize_3);
			this.grpFontSize.Controls.Add(this.radioFontSize_4);
			this.grpFontSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.grpFontSize.Location = new System.Drawing.Point(17, 73);
			this.grpFontSize.Name = "grpFontSize";
			this.grpFontSize.Size = new System.Drawing.Size(385, 77);
			this.grpFontSize.TabIndex = 18;
			this.grpFontSize.TabStop = false;
			this.grpFontSize.Text = "글자 크기";
			// 
			// radioFontSize_2
			// 
			this.radioFontSize_2.AutoSize = true;
			this.radioFontSize_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioFontSize_2.Location = new System.Drawing.Point(276, 21);
			this.radioFontSize_2.Name = "radioFontSize_2";
			this.radioFontSize_2.Size = new System.Drawing.Size(48, 20);
			this.radioFontSize_2.TabIndex = 4;
			this.radioFontSize_2.TabStop = true;
			this.radioFontSize_2.Text = "보통";
			this.radioFontSize_2.UseVisualStyleBackColor = true;
			this.radioFontSize_2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioFontSize_2_MouseClick);
			// 
			// radioFontSize_0
			// 
			this.radioFontSize_0.AutoSize = true;
			this.radioFontSize_0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioFontSize_0.Location = new System.Drawing.Point(276, 47);
			this.radioFontSize_0.Name = "radioFontSize_0";
			this.radioFontSize_0.Size = new System.Drawing.Size(73, 20);
			this.radioFontSize_0.TabIndex = 3;
			this.radioFontSize_0.TabStop = true;
			this.radioFontSize_0.Text = "가장 작게";
			this.radioFontSize_0.UseVisualStyleBackColor = true;
			this.radioFontSize_0.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioFontSize_0_MouseClick);
			// 
			// radioFontSize_1
			// 
			this.radioFontSize_1.AutoSize = true;
			this.radioFontSize_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioFontSize_1.Location = new System.Drawing.Point(40, 47);
			this.radioFontSize_1.Name = "radioFontSize_1";
			this.radioFontSize_1.Size = new System.Drawing.Size(48, 20);
			this.radioFontSize_1.TabIndex = 2;
			this.radioFontSize_1.TabStop = true;
			this.radioFontSize_1.Text = "작게";
			this.radioFontSize_1.UseVisualStyleBackColor = true;
			this.radioFontSize_1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioFontSize_1_MouseClick);
			// 
			// radioFontSize_3
			// 
			this.radioFontSize_3.AutoSize = true;
			this.radioFontSize_3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioFontSize_3.Location = new System.Drawing.Point(166, 21);
			this.radioFontSize_3.Name = "radioFontSize_3";
			this.radioFontSize_3.Size = new System.Drawing.Size(48, 20);
			this.radioFontSize_3.TabIndex = 1;
			this.radioFontSize_3.TabStop = true;
			this.radioFontSize_3.Text = "크게";
			this.radioFontSize_3.UseVisualStyleBackColor = true;
			this.radioFontSize_3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioFontSize_3_MouseClick);
			// 
			// radioFontSize_4
			// 
			this.radioFontSize_4.AutoSize = true;
			this.radioFontSize_4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioFontSize_4.Location = new System.Drawing.Point(40, 21);
			this.radioFontSize_4.Name = "radioFontSize_4";
			this.radioFontSize_4.Size = new System.Drawing.Size(73, 20);
			this.radioFontSize_4.TabIndex = 0;
			this.radioFontSize_4.TabStop = true;
			this.radioFontSize_4.Text = "가장 크게";
			this.radioFontSize_4.UseVisualStyleBackColor = true;
			this.radioFontSize_4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioFontSize_4_MouseClick);
			// 
			// grpBgColor
			// 
			this.grpBgColor.Controls.Add(this.radioBgColor_6);
			this.grpBgColor.Controls.Add(this.radioBgColor_5);
			this.grpBgColor.Controls.Add(this.radioBgColor_2);
			this.grpBgColor.Controls.Add(this.radioBgColor_1);
			this.grpBgColor.Controls.Add(this.radioBgColor_0);
			this.grpBgColor.Controls.Add(this.radioBgColor_4);
			this.grpBgColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.grpBgColor.Location = new System.Drawing.Point(17, 167);
			this.grpBgColor.Name = "grpBgColor";
			this.grpBgColor.Size = new System.Drawing.Size(385, 124);
			this.grpBgColor.TabIndex = 18;
			this.grpBgColor.TabStop = false;
			this.grpBgColor.Text = "배경 색상";
			// 
			// radioBgColor_6
			// 
			this.radioBgColor_6.AutoSize = true;
			this.radioBgColor_6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(187)))), ((int)(((byte)(165)))));
			this.radioBgColor_6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioBgColor_6.ForeColor = System.Drawing.Color.Black;
			this.radioBgColor_6.Location = new System.Drawing.Point(184, 84);
			this.radioBgColor_6.Name = "radioBgColor_6";
			this.radioBgColor_6.Size = new System.Drawing.Size(113, 20);
			this.radioBgColor_6.TabIndex = 14;
			this.radioBgColor_6.TabStop = true;
			this.radioBgColor_6.Text = "가나다 123 ABC";
			this.radioBgColor_6.UseVisualStyleBackColor = false;
			this.radioBgColor_6.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioBgColor_6_MouseClick);
			// 
			// radioBgColor_5
			// 
			this.radioBgColor_5.AutoSize = true;
			this.radioBgColor_5.BackColor = System.Drawing.Color.Khaki;
			this.radioBgColor_5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioBgColor_5.ForeColor = System.Drawing.Color.Black;
			this.radioBgColor_5.Location = new System.Drawing.Point(184, 52);
			this.radioBgColor_5.Name = "radioBgColor_5";
			this.radioBgColor_5.Size = new System.Drawing.Size(113, 20);
			this.radioBgColor_5.TabIndex = 13;
			this.radioBgColor_5.TabStop = true;
			this.radioBgColor_5.Text = "가나다 123 ABC";
			this.radioBgColor_5.UseVisualStyleBackColor = false;
			this.radioBgColor_5.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioBgColor_5_MouseClick);
			// 
			// radioBgColor_2
			// 
			this.radioBgColor_2.AutoSize = true;
			this.radioBgColor_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(232)))), ((int)(((byte)(209)))));
			this.radioBgColor_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioBgColor_2.ForeColor = System.Drawing.Color.Black;
			this.radioBgColor_2.Location = new System.Drawing.Point(29, 84);
			this.radioBgColor_2.Name = "radioBgColor_2";
			this.radioBgColor_2.Size = new System.Drawing.Size(113, 20);
			this.radioBgColor_2.TabIndex = 11;
			this.radioBgColor_2.TabStop = true;
			this.radioBgColor_2.Text = "가나다 123 ABC";
			this.radioBgColor_2.UseVisualStyleBackColor = false;
			this.radioBgColor_2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioBgColor_2_MouseClick);
			// 
			// radioBgColor_1
			// 
			this.radioBgColor_1.AutoSize = true;
			this.radioBgColor_1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(227)))), ((int)(((byte)(182)))));
			this.radioBgColor_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioBgColor_1.ForeColor = System.Drawing.Color.Black;
			this.radioBgColor_1.Location = new System.Drawing.Point(30, 52);
			this.radioBgColor_1.Name = "radioBgColor_1";
			this.radioBgColor_1.Size = new System.Drawing.Size(113, 20);
			this.radioBgColor_1.TabIndex = 10;
			this.radioBgColor_1.TabStop = true;
			this.radioBgColor_1.Text = "가나다 123 ABC";
			this.radioBgColor_1.UseVisualStyleBackColor = false;
			this.radioBgColor_1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioBgColor_1_MouseClick);
			// 
			// radioBgColor_0
			// 
			this.radioBgColor_0.AutoSize = true;
			this.radioBgColor_0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(251)))), ((int)(((byte)(251)))));
			this.radioBgColor_0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioBgColor_0.ForeColor = System.Drawing.Color.Black;
			this.radioBgColor_0.Location = new System.Drawing.Point(30, 21);
			this.radioBgColor_0.Name = "radioBgColor_0";
			this.radioBgColor_0.Size = new System.Drawing.Size(113, 20);
			this.radioBgColor_0.TabIndex = 9;
			this.radioBgColor_0.TabStop = true;
			this.radioBgColor_0.Text = "가나다 123 ABC";
			this.radioBgColor_0.UseVisualStyleBackColor = false;
			this.radioBgColor_0.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioBgColor_0_MouseClick);
			// 
			// radioBgColor_4
			// 
			this.radioBgColor_4.AutoSize = true;
			this.radioBgColor_4.BackColor = System.Drawing.Color.BurlyWood;
			this.radioBgColor_4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioBgColor_4.ForeColor = System.Drawing.Color.Black;
			this.radioBgColor_4.Location = new System.Drawing.Point(184, 21);
			this.radioBgColor_4.Name = "radioBgColor_4";
			this.radioBgColor_4.Size = new System.Drawing.Size(113, 20);
			this.radioBgColor_4.TabIndex = 8;
			this.radioBgColor_4.TabStop = true;
			this.radioBgColor_4.Text = "가나다 123 ABC";
			this.radioBgColor_4.UseVisualStyleBackColor = false;
			this.radioBgColor_4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioBgColor_4_MouseClick);
			// 
			// grpLineHeight
			// 
			this.grpLineHeight.Controls.Add(this.radioLineSpace_2);
			this.grpLineHeight.Controls.Add(this.radioLineSpace_0);
			this.grpLineHeight.Controls.Add(this.radioLineSpace_1);
			this.grpLineHeight.Controls.Add(this.radioLineSpace_3);
			this.grpLineHeight.Controls.Add(this.radioLineSpace_4);
			this.grpLineHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.grpLineHeight.Location = new System.Drawing.Point(17, 307);
			this.grpLineHeight.Name = "grpLineHeight";
			this.grpLineHeight.Size = new System.Drawing.Size(385, 80);
			this.grpLineHeight.TabIndex = 17;
			this.grpLineHeight.TabStop = false;
			this.grpLineHeight.Text = "줄 간격";
			// 
			// radioLineSpace_2
			// 
			this.radioLineSpace_2.AutoSize = true;
			this.radioLineSpace_2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioLineSpace_2.Location = new System.Drawing.Point(276, 20);
			this.radioLineSpace_2.Name = "radioLineSpace_2";
			this.radioLineSpace_2.Size = new System.Drawing.Size(48, 20);
			this.radioLineSpace_2.TabIndex = 4;
			this.radioLineSpace_2.TabStop = true;
			this.radioLineSpace_2.Text = "중간";
			this.radioLineSpace_2.UseVisualStyleBackColor = true;
			this.radioLineSpace_2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioLineSpace_2_MouseClick);
			// 
			// radioLineSpace_0
			// 
			this.radioLineSpace_0.AutoSize = true;
			this.radioLineSpace_0.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioLineSpace_0.Location = new System.Drawing.Point(276, 54);
			this.radioLineSpace_0.Name = "radioLineSpace_0";
			this.radioLineSpace_0.Size = new System.Drawing.Size(73, 20);
			this.radioLineSpace_0.TabIndex = 3;
			this.radioLineSpace_0.TabStop = true;
			this.radioLineSpace_0.Text = "가장 좁게";
			this.radioLineSpace_0.UseVisualStyleBackColor = true;
			this.radioLineSpace_0.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioLineSpace_0_MouseClick);
			// 
			// radioLineSpace_1
			// 
			this.radioLineSpace_1.AutoSize = true;
			this.radioLineSpace_1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioLineSpace_1.Location = new System.Drawing.Point(40, 54);
			this.radioLineSpace_1.Name = "radioLineSpace_1";
			this.radioLineSpace_1.Size = new System.Drawing.Size(48, 20);
			this.radioLineSpace_1.TabIndex = 2;
			this.radioLineSpace_1.TabStop = true;
			this.radioLineSpace_1.Text = "좁게";
			this.radioLineSpace_1.UseVisualStyleBackColor = true;
			this.radioLineSpace_1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioLineSpace_1_MouseClick);
			// 
			// radioLineSpace_3
			// 
			this.radioLineSpace_3.AutoSize = true;
			this.radioLineSpace_3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioLineSpace_3.Location = new System.Drawing.Point(166, 20);
			this.radioLineSpace_3.Name = "radioLineSpace_3";
			this.radioLineSpace_3.Size = new System.Drawing.Size(48, 20);
			this.radioLineSpace_3.TabIndex = 1;
			this.radioLineSpace_3.TabStop = true;
			this.radioLineSpace_3.Text = "넓게";
			this.radioLineSpace_3.UseVisualStyleBackColor = true;
			this.radioLineSpace_3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioLineSpace_3_MouseClick);
			// 
			// radioLineSpace_4
			// 
			this.radioLineSpace_4.AutoSize = true;
			this.radioLineSpace_4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.radioLineSpace_4.Location = new System.Drawing.Point(40, 20);
			this.radioLineSpace_4.Name = "radioLineSpace_4";
			this.radioLineSpace_4.Size = new System.Drawing.Size(73, 20);
			this.radioLineSpace_4.TabIndex = 0;
			this.radioLineSpace_4.TabStop = true;
			this.radioLineSpace_4.Text = "가장 넓게";
			this.radioLineSpace_4.UseVisualStyleBackColor = true;
			this.radioLineSpace_4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioLineSpace_4_MouseClick);
			// 
			// grpViewPageSize
			// 
			this.grpViewPageSize.Controls.Add(this.radioViewPageSize_0);
			this.grpViewPageSize.Controls.Add(this.radioViewPageSize_2);
			this.grpViewPageSize.Controls.Add(this.radioViewPageSize_1);
			this.grpViewPageSize.Controls.Add(this.radioViewPageSize_3);
			this.grpViewPageSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.grpViewPageSize.Location = new System.Drawing.Point(17, 471);
			this.grpViewPageSize.Name = "grpViewPageSize";
			this.grpViewPageSize.Size = new System.Drawing.Size(385, 68);
			this.grpViewPageSize.TabIndex = 16;
			this.grpViewPageSize.TabStop = false;
			this.grpViewPageSize.Text = "뷰어 크기";
			// 
			// radioViewPageSize_0
			// 
			this.radioViewPageSize_0.AutoSize = true;
			this.radioViewPageSize_0.Location = new System.Drawing.Point(216, 42);
			this.radioViewPageSize_0.Name = "radioViewPageSize_0";
			this.radioViewPageSize_0.Size = new System.Drawing.Size(108, 20);
			this.radioViewPageSize_0.TabIndex = 3;
			this.radioViewPageSize_0.TabStop = true;
			this.radioViewPageSize_0.Text = "1280 - 양면보기";
			this.radioViewPageSize_0.UseVisualStyleBackColor = true;
			this.radioViewPageSize_0.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioViewPageSize_0_MouseClick);
			// 
			// radioViewPageSize_2
			// 
			this.radioViewPageSize_2.AutoSize = true;
			this.radioViewPageSize_2.Location = new System.Drawing.Point(216, 19);
			this.radioViewPageSize_2.Name = "radioViewPageSize_2";
			this.radioViewPageSize_2.Size = new System.Drawing.Size(108, 20);
			this.radioViewPageSize_2.TabIndex = 2;
			this.radioViewPageSize_2.TabStop = true;
			this.radioViewPageSize_2.Text = "1280 - 단면보기";
			this.radioViewPageSize_2.UseVisualStyleBackColor = true;
			this.radioViewPageSize_2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioViewPageSize_2_MouseClick);
			// 
			// radioViewPageSize_1
			// 
			this.radioViewPageSize_1.AutoSize = true;
			this.radioViewPageSize_1.Location = new System.Drawing.Point(65, 42);
			this.radioViewPageSize_1.Name = "radioViewPageSize_1";
			this.radioViewPageSize_1.Size = new System.Drawing.Size(108, 20);
			this.radioViewPageSize_1.TabIndex = 1;
			this.radioViewPageSize_1.TabStop = true;
			this.radioViewPageSize_1.Text = "1024 - 양면보기";
			this.radioViewPageSize_1.UseVisualStyleBackColor = true;
			this.radioViewPageSize_1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioViewPageSize_1_MouseClick);
			// 
			// radioViewPageSize_3
			// 
			this.radioViewPageSize_3.AutoSize = true;
			this.radioViewPageSize_3.Location = new System.Drawing.Point(65, 20);
			this.radioViewPageSize_3.Name = "radioViewPageSize_3";
			this.radioViewPageSize_3.Size = new System.Drawing.Size(108, 20);
			this.radioViewPageSize_3.TabIndex = 0;
			this.radioViewPageSize_3.TabStop = true;
			this.radioViewPageSize_3.Text = "1024 - 단면보기";
			this.radioViewPageSize_3.UseVisualStyleBackColor = true;
			this.radioViewPageSize_3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioViewPageSize_3_MouseClick);
			// 
			// grpAlign
			// 
			this.grpAlign.Controls.Add(this.radioAlign_1);
			this.grpAlign.Controls.Add(this.radioAlign_0);
			this.grpAlign.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.grpAlign.Location = new System.Drawing.Point(17, 403);
			this.grpAlign.Name = "grpAlign";
			this.grpAlign.Size = new System.Drawing.Size(385, 51);
			this.grpAlign.TabIndex = 15;
			this.grpAlign.TabStop = false;
			this.grpAlign.Text = "양쪽 정렬";
			// 
			// radioAlign_1
			// 
			this.radioAlign_1.AutoSize = true;
			this.radioAlign_1.Location = new System.Drawing.Point(206, 21);
			this.radioAlign_1.Name = "radioAlign_1";
			this.radioAlign_1.Size = new System.Drawing.Size(70, 20);
			this.radioAlign_1.TabIndex = 1;
			this.radioAlign_1.TabStop = true;
			this.radioAlign_1.Text = "정렬안함";
			this.radioAlign_1.UseVisualStyleBackColor = true;
			this.radioAlign_1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioAlign_1_MouseClick);
			// 
			// radioAlign_0
			// 
			this.radioAlign_0.AutoSize = true;
			this.radioAlign_0.Location = new System.Drawing.Point(109, 21);
			this.radioAlign_0.Name = "radioAlign_0";
			this.radioAlign_0.Size = new System.Drawing.Size(48, 20);
			this.radioAlign_0.TabIndex = 0;
			this.radioAlign_0.TabStop = true;
			this.radioAlign_0.Text = "정렬";
			this.radioAlign_0.UseVisualStyleBackColor = true;
			this.radioAlign_0.MouseClick += new System.Windows.Forms.MouseEventHandler(this.radioAlign_0_MouseClick);
			// 
			// PrefBtnOk
			// 
			this.PrefBtnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.PrefBtnOk.Location = new System.Drawing.Point(109, 563);
			this.PrefBtnOk.Name = "PrefBtnOk";
			this.PrefBtnOk.Size = new System.Drawing.Size(75, 23);
			this.PrefBtnOk.TabIndex = 6;
			this.PrefBtnOk.Text = "적  용";
			this.PrefBtnOk.UseVisualStyleBackColor = true;
			this.PrefBtnOk.Click += new System.EventHandler(this.PrefBtnOk_Click_1);
			// 
			// PrefBtnClose
			// 
			this.PrefBtnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
			this.PrefBtnClose.Location = new System.Drawing.Point(223, 563);
			this.PrefBtnClose.Name = "PrefBtnClose";
			this.PrefBtnClose.Size = new System.Drawing.Size(75, 23);
			this.PrefBtnClose.TabIndex = 7;
			this.PrefBtnClose.Text = "취  소";
			this.PrefBtnClose.UseVisualStyleBackColor = true;
			this.PrefBtnClose.Click += new System.EventHandler(this.PrefBtnClose_Click_1);
			// 
			// PrefForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(832, 777);
			this.Controls.Add(this.TocPanel);
			this.Name = "PrefForm";
			this.Text = "환경설정";
			this.Load += new System.EventHandler(this.PrefForm_Load);
			this.TocPanel.ResumeLayout(false);
			this.edge_BgColor.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edge_Shadow)).EndInit();
			this.TocItemPanel.ResumeLayout(false);
			this.grpFontFace.ResumeLayout(false);
			this.grpFontSize.ResumeLayout(false);
			this.grpFontSize.PerformLayout();
			this.grpBgColor.ResumeLayout(false);
			this.grpBgColor.PerformLayout();
			this.grpLineHeight.ResumeLayout(false);
			this.grpLineHeight.PerformLayout();
			this.grpViewPageSize.ResumeLayout(false);
			this.grpViewPageSize.PerformLayout();
			this.grpAlign.ResumeLayout(false);
			this.grpAlign.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// The width is fixed at 430 and only the height comes from the owner. For example, with a
		/// height of 700 the form is 430x700, the item panel is 417x700 and the 10-pixel edge strip
		/// at x=420 is 10x700.
		/// </summary>
		private void PrefForm_Load(object sender, EventArgs e)
		{
			FormBorderStyle = FormBorderStyle.None;
			WindowState = FormWindowState.Normal;
			Location = new Point(X, Y);
			Size = new Size(430, mHeight);
			TocPanel.Size = new Size(430, mHeight);
			TocItemPanel.Size = new Size(417, mHeight);
			edge_BgColor.Size = new Size(10, mHeight);

			PrefData pd = Manager.getInstance().getPreference();
			// The edge strip takes the stored background color, so it matches the reading area
			// before any change.
			edge_BgColor.BackColor = PrefData.getBgColor(pd.m_nBgColor);
			edge_Shadow.Size = new Size(10, mHeight);

			// _initPref fills and checks the controls and returns the stored locale code, which is
			// then passed to the relabeling step.
			int nLocaleLanguageCode = _initPref();
			_initUITextByLocale(nLocaleLanguageCode);
		}

		/// <summary>
		/// Replaces the designer's Korean captions with entries from the manager's string table.
		/// The comment under each call keeps the designer default.
		/// </summary>
		private void _initUITextByLocale(int nLocaleLanguageCode)
		{
			Manager manager = Manager.getInstance();
			grpFontFace.Text = manager.getStringTable(8501);
				//"글자 모양";
			grpFontSize.Text = manager.getStringTable(8502);
				//"글자 크기";
			grpBgColor.Text = manager.getStringTable(8503);
				//"배경 색상";
			grpLineHeight.Text = manager.getStringTable(8504);
				//"줄 간격";
			grpAlign.Text = manager.getStringTable(8505);
				//"양쪽 정렬";
			grpViewPageSize.Text = manager.getStringTable(8506);
				//"뷰어 크기";

			radioFontSize_4.Text = manager.getStringTable(8521);
				//"가장 크게";
			radioFontSize_3.Text = manager.getStringTable(8522);
				//"크게";
			radioFontSize_2.Text = manager.getStringTable(8523);
				//"보통";
			radioFontSize_1.Text = manager.getStringTable(8524);
				//"작게";
			radioFontSize_0.Text = manager.getStringTable(8525);
				//"가장 작게";

			radioLineSpace_4.Text = manager.getStringTable(8531);
				//"가장 넓게";
			radioLineSpace_3.Text = manager.getStringTable(8532);
				//"넓게";
			radioLineSpace_2.Text = manager.getStringTable(8523);
				//"보통";
			radioLineSpace_1.Text = manager.getStringTable(8534);
				//"좁게";
			radioLineSpace_0.Text = manager.getStringTable(8535);
				//"가장 좁게";

			radioAlign_0.Text = manager.getStringTable(8541);
				//"정렬";
			radioAlign_1.Text = manager.getStringTable(8542);
				//"정렬안함";

			radioViewPageSize_3.Text = "1024 - " + manager.getStringTable(8551); //"단면보기";
			// These labels join a fixed width to a localized page-mode word: radios 3 and 1 are
			// 1024, and radios 2 and 0 are 1280.
			radioViewPageSize_2.Text = "1280 - " + manager.getStringTable(8551); //"단면보기";
			radioViewPageSize_1.Text = "1024 - " + manager.getStringTable(8552); //"양면보기";
			radioViewPageSize_0.Text = "1280 - " + manager.getStringTable(8552); //"양면보기";

			// Entry 8702 labels the apply button and entry 8701 labels the cancel button.
			PrefBtnOk.Text = manager.getStringTable(8702); //"적  용";
			PrefBtnClose.Text = manager.getStringTable(8701); //"취  소";
		}

		/// <summary>
		/// Loads the stored preferences into the pending AttrPref and into the controls. It returns
		/// the stored locale code.
		/// </summary>
		private int _initPref()
		{
			PrefData prefData = Manager.getInstance().getPreference();

			m_AtrrPrefTemp.clear();

			m_AtrrPrefTemp = prefData.getPreference();

			// Clearing first keeps the list from gaining duplicate families if this runs again.
			if (PrefFontFace.Items.Count > 0)
			{
				PrefFontFace.Items.Clear();
			}

			// nItem starts at 0, so if the stored face is not an installed family the first family
			// is selected. Setting SelectedIndex raises SelectedIndexChanged, which writes that
			// family into the pending face, and _isChangeAttrPref then reports it as a change.
			int nItem = 0;
			String[] arrFontFaceFamily =
				FontFamily.Families.Select(s => s.GetName(0)).ToArray();
			for (int i = 0; i < arrFontFaceFamily.Length; i++)
			{
				PrefFontFace.Items.Add(arrFontFaceFamily[i]);
				// The comparison is an exact, case-sensitive string match, and the last matching
				// family wins.
				if (prefData.m_strFontface.Equals(arrFontFaceFamily[i]))
				{
					nItem = i;
				}
			}
			PrefFontFace.SelectedIndex = nItem;

			int nFontSize = prefData.m_nFontsize;
			// A stored value outside 0 to 4 checks no radio, and the pending value keeps the
			// stored number.
			switch (nFontSize)
			{
				case 0:
					radioFontSize_0.Checked = true;
					break;
				case 1:
					radioFontSize_1.Checked = true;
					break;
				case 2:
					radioFontSize_2.Checked = true;
					break;
				case 3:
					radioFontSize_3.Checked = true;
					break;
				case 4:
					radioFontSize_4.Checked = true;
					break;
			}

			int nBgColor = prefData.m_nBgColor;
			// There is no case 3 and no radio for it, so a stored color of 3 leaves the whole
			// group unchecked.
			switch (nBgColor)
			{
				case 0:
					radioBgColor_0.Checked = true;
					break;
				case 1:
					radioBgColor_1.Checked = true;
					break;
				case 2:
					radioBgColor_2.Checked = true;
					break;
				case 4:
					radioBgColor_4.Checked = true;
					break;
				case 5:
					radioBgColor_5.Checked = true;
					break;
				case 6:
					radioBgColor_6.Checked = true;
					break;
			}

			int nLinespace = prefData.m_nLinespace;
			switch (nLinespace)
			{
				case 0:
					radioLineSpace_0.Checked = true;
					break;
				case 1:
					radioLineSpace_1.Checked = true;
					break;
				case 2:
					radioLineSpace_2.Checked = true;
					break;
				case 3:
					radioLineSpace_3.Checked = true;
					break;
				case 4:
					radioLineSpace_4.Checked = true;
					break;
			}

			int nAlign = prefData.m_nAlign;
			switch (nAlign)
			{
				case 0:
					radioAlign_0.Checked = true;
					break;
				case 1:
					radioAlign_1.Checked = true;
					break;
			}

			int nViewSize = prefData.m_nViewSize;
			// The stored view size maps one-to-one onto the radio with the same suffix.
			switch (nViewSize)
			{
				case 0:
					radioViewPageSize_0.Checked = true;
					break;
				case 1:
					radioViewPageSize_1.Checked = true;
					break;

				case 2:
					radioViewPageSize_2.Checked = true;
					break;
				case 3:
					radioViewPageSize_3.Checked = true;
					break;
			}

			return prefData.m_nLocaleLangCode;
		}

		/// <summary>
		/// The guard skips the moment when the list has no selection and SelectedIndex is -1.
		/// </summary>
		private void PrefFontFace_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (PrefFontFace.SelectedIndex > -1)
			{
				m_AtrrPrefTemp.m_strFontface = PrefFontFace.SelectedItem.ToString();
			}
		}

		/// <summary>
		/// Apply writes the pending values into the shared PrefData, saves if needed, and closes.
		/// </summary>
		private void PrefBtnOk_Click_1(object sender, EventArgs e)
		{
			PrefData prefData = Manager.getInstance().getPreference();
			_applyAttrPref(prefData, m_AtrrPrefTemp);

			// 환경설정 닫기
			Close();
		}

		/// <summary>
		/// Cancel closes in every case. It asks to apply only when a compared field differs, and
		/// PrefData is changed only on a Yes answer.
		/// </summary>
		private void PrefBtnClose_Click_1(object sender, EventArgs e)
		{
			PrefData prefData = Manager.getInstance().getPreference();
			if (_isChangeAttrPref(prefData, m_AtrrPrefTemp) == true)
			{
				// 변경된 속성이 있다 이것을 적용할지 물어보고 물어볼만 하면 적용시킨다.
				if (
					MessageBox.Show("변경된 속성이 있습니다.\n 적용하시겠습니까?", "변경된 속성 확인", MessageBoxButtons.YesNo) ==
					DialogResult.Yes)
				{
					_applyAttrPref(prefData, m_AtrrPrefTemp);
				}
			}

			// 환경설정 닫기
			Close();
		}

		/// <summary>
		/// Checks seven fields in order and returns true at the first difference. The locale code
		/// is not among them, so a change to it alone does not trigger the prompt.
		/// </summary>
		private Boolean _isChangeAttrPref(PrefData resPrefData, AttrPref tempAtrrPref)
		{
			if ((resPrefData.m_strFontface.Equals(tempAtrrPref.m_strFontface) == false)) return true;
			if (resPrefData.m_nFontsize != tempAtrrPref.m_nFontsize) return true;
			if (resPrefData.m_nLinespace != tempAtrrPref.m_nLinespace) return true;
			if (resPrefData.m_nAlign != tempAtrrPref.m_nAlign) return true;
			if (resPrefData.m_nBgColor != tempAtrrPref.m_nBgColor) return true;
			if (resPrefData.m_nViewSize != tempAtrrPref.m_nViewSize) return true;
			if (resPrefData.m_nPageNavi != tempAtrrPref.m_nPageNavi) return true;

			return false;
		}

		/// <summary>
		/// Copies each differing field into PrefData and records which groups changed.
		/// IsChangedPref, IsChangedViewSize, IsChangedPageNavi and IsChangedLocalLang are reset at
		/// the start, while IsChangedBgColor and nChangedBgColor are only ever set here. Example:
		/// if only the color goes from 0 to 4, IsChangedPref and IsChangedBgColor become true,
		/// nChangedBgColor becomes 4, and savePref runs.
		/// </summary>
		private void _applyAttrPref(PrefData resPrefData, AttrPref tempAtrrPref)
		{
			IsChangedPref = false;

			if (resPrefData.m_strFontface.Equals(tempAtrrPref.m_strFontface) == false)
			{
				resPrefData.m_strFontface = tempAtrrPref.m_strFontface;
				IsChangedPref = true;
			}
			if (resPrefData.m_nFontsize != tempAtrrPref.m_nFontsize)
			{
				resPrefData.m_nFontsize = tempAtrrPref.m_nFontsize;
				IsChangedPref = true;
			}
			if (resPrefData.m_nLinespace != tempAtrrPref.m_nLinespace)
			{
				resPrefData.m_nLinespace = tempAtrrPref.m_nLinespace;
				IsChangedPref = true;
			}
			if (resPrefData.m_nAlign != tempAtrrPref.m_nAlign)
			{
				resPrefData.m_nAlign = tempAtrrPref.m_nAlign;
				IsChangedPref = true;
			}
			if (resPrefData.m_nBgColor != tempAtrrPref.m_nBgColor)
			{
				resPrefData.m_nBgColor = tempAtrrPref.m_nBgColor;
				IsChangedPref = true;
				IsChangedBgColor = true;
				nChangedBgColor = tempAtrrPref.m_nBgColor;
			}

			IsChangedViewSize = false;
			if (resPrefData.m_nViewSize != tempAtrrPref.m_nViewSize)
			{
				resPrefData.m_nViewSize = tempAtrrPref.m_nViewSize;
				IsChangedViewSize = true;
			}

			IsChangedPageNavi = false;
			if (resPrefData.m_nPageNavi != tempAtrrPref.m_nPageNavi)
			{
				resPrefData.m_nPageNavi = tempAtrrPref.m_nPageNavi;
				IsChangedPageNavi = true;
			}

			IsChangedLocalLang = false;
			if (resPrefData.m_nLocaleLangCode != tempAtrrPref.m_nLocaleLangCode)
			{
				resPrefData.m_nLocaleLangCode = tempAtrrPref.m_nLocaleLangCode;
				IsChangedLocalLang = true;
			}

			// Saving is skipped when no field differed, so pressing apply with no edits writes
			// nothing.
			if (IsChangedPref == true ||
					IsChangedViewSize == true ||
					IsChangedPageNavi == true ||
					IsChangedLocalLang == true)
			{
				resPrefData.savePref();
			}
		}

		/// <summary>
		/// Closes the form without comparing or applying anything.
		/// </summary>
		private void btn_Close_MouseClick(object sender, MouseEventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Each font size radio writes its own suffix as the size index. The handlers are wired to
		/// MouseClick, so only mouse clicks update the pending value.
		/// </summary>
		private void radioFontSize_4_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nFontsize = 4;
		}

		private void radioFontSize_3_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nFontsize = 3;
		}

		private void radioFontSize_2_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nFontsize = 2;
		}

		private void radioFontSize_1_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nFontsize = 1;
		}

		private void radioFontSize_0_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nFontsize = 0;
		}

		/// <summary>
		/// The background index written here is the radio suffix, and PrefData.getBgColor turns
		/// that index into a color.
		/// </summary>
		private void radioBgColor_0_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nBgColor = 0;
		}

		private void radioBgColor_1_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nBgColor = 1;
		}

		private void radioBgColor_2_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nBgColor = 2;
		}

		private void radioBgColor_3_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nBgColor = 3;
		}

		private void radioBgColor_4_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nBgColor = 4;
		}

		private void radioBgColor_5_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nBgColor = 5;
		}

		private void radioBgColor_6_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nBgColor = 6;
		}

		private void radioBgColor_7_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nBgColor = 7;
		}

		/// <summary>
		/// Line spacing indexes follow the radio suffix, from 0 for the narrowest to 4 for the
		/// widest, according to the labels.
		/// </summary>
		private void radioLineSpace_4_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nLinespace = 4;
		}

		private void radioLineSpace_3_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nLinespace = 3;
		}

		private void radioLineSpace_2_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nLinespace = 2;
		}

		private void radioLineSpace_1_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nLinespace = 1;
		}

		private void radioLineSpace_0_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nLinespace = 0;
		}

		/// <summary>
		/// Radio 0 stores alignment 0 and radio 1 stores alignment 1, matching the align and
		/// no-align labels.
		/// </summary>
		private void radioAlign_0_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nAlign = 0;
		}

		private void radioAlign_1_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nAlign = 1;
		}

		/// <summary>
		/// View size values follow the radio suffixes: 3 is 1024 single page, 1 is 1024 double
		/// page, 2 is 1280 single page and 0 is 1280 double page.
		/// </summary>
		private void radioViewPageSize_3_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nViewSize = 3;
		}

		private void radioViewPageSize_1_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nViewSize = 1;
		}

		private void radioViewPageSize_2_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nViewSize = 2;
		}

		private void radioViewPageSize_0_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nViewSize = 0;
		}

		/// <summary>
		/// The page navigation value is reported to the owner through IsChangedPageNavi when it is
		/// applied.
		/// </summary>
		private void radioPageNavi_0_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nPageNavi = 0;
		}

		private void radioPageNavi_1_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nPageNavi = 1;
		}

		/// <summary>
		/// Stores the locale code and relabels the controls at once, before any apply.
		/// </summary>
		private void radioLocaleLangCode1_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nLocaleLangCode = 1;
			_initUITextByLocale(1);
		}

		private void radioLocaleLangCode2_MouseClick(object sender, MouseEventArgs e)
		{
			m_AtrrPrefTemp.m_nLocaleLangCode = 2;
			_initUITextByLocale(2);
		}
	}
}
