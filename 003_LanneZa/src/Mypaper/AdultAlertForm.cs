/*
 * Shows a fixed-size notice window that paints a resource bitmap and a message from the Manager
 * string table, and centers itself over a rectangle given by the caller. The four-argument
 * constructor stores that rectangle. The Load handler replaces the title and button captions with
 * table strings and then positions the form. OnPaint loads the bitmap into a field on first paint
 * and reuses it afterwards, and the button closes the form.
 */
namespace LanneZa.Mypaper
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using LanneZa.Mgmt;
    using LanneZa.Properties;

    public class AdultAlertForm : Form
    {
        private IContainer components = null;
        private Button button1;
        /// <summary>
        /// Owner window rectangle, read only by the Load handler for centering. The parameterless
        /// constructor leaves all four at zero, so the form's centre lands at the screen origin.
        /// </summary>
        private int mParentX;
        private int mParentY;
        private int mParentW;
        private int mParentH;
        /// <summary>
        /// Resource bitmap fetched on first paint and kept for later paints; OnClosing disposes it.
        /// </summary>
        private Bitmap mCacheGg;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button1 = new Button();
            base.SuspendLayout();
            this.button1.Location = new Point(530, 130);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x4b, 0x17);
            this.button1.TabIndex = 0;
            this.button1.Text = "닫  기";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.MouseClick += new MouseEventHandler(this.button1_MouseClick);
            base.AutoScaleMode = AutoScaleMode.None;
            base.ClientSize = new Size(0x2b6, 0xa1);
            base.Controls.Add(this.button1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "AdultAlertForm";
            this.Text = "  성인 컨텐츠 알림창";
            base.Load += new EventHandler(this.AdultAlertForm_Load);
            base.ResumeLayout(false);
        }

        public AdultAlertForm()
        {
            this.InitializeComponent();
            // User painting with double buffering lets OnPaint draw the bitmap and text without
            // flicker.
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            base.UpdateStyles();
        }

        public AdultAlertForm(int nParentX, int nParentY, int nParentW, int nParentH)
        {
            this.InitializeComponent();
            this.mParentX = nParentX;
            this.mParentY = nParentY;
            this.mParentW = nParentW;
            this.mParentH = nParentH;
            base.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            base.UpdateStyles();
        }

        private void AdultAlertForm_Load(object sender, EventArgs e)
        {
            Manager instance = Manager.getInstance();
            this.Text = instance.getStringTable(0x1f83);
            this.button1.Text = instance.getStringTable(0x2201);
            // Example: parent X 100, width 1000, form width 700 gives x = 100 + 300 / 2 = 250. A
            // form wider than the parent gets a negative offset.
            int x = this.mParentX + ((this.mParentW - base.Width) / 2);
            int y = this.mParentY + ((this.mParentH - base.Height) / 2);
            base.Location = new Point(x, y);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            this.mCacheGg.Dispose();
            base.DestroyHandle();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics graphics = e.Graphics;
            if (this.mCacheGg == null)
            {
                this.mCacheGg = Resources.MP_Adult;
            }
            if (this.mCacheGg != null)
            {
                // With no argument, the bitmap's lower-left pixel colour becomes transparent. This
                // runs on every paint.
                this.mCacheGg.MakeTransparent();
                graphics.DrawImage(this.mCacheGg, 0, 0, 700, 0xb9);
                Font font = new Font("Malgun Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x81);
                StringFormat format = new StringFormat {
                    LineAlignment = StringAlignment.Center,
                    Alignment = StringAlignment.Near
                };
                // The message is centred vertically and left-aligned inside this rectangle.
                graphics.DrawString(Manager.getInstance().getStringTable(0x2453), font, Brushes.Black, new Rectangle(0xaf, 0x12, 470, 110), format);
            }
        }

        private void button1_MouseClick(object sender, MouseEventArgs e)
        {
            this.Close();
        }
    }
}
