/*
 * Turns a borderless WinForms form into a base window that draws its own chrome: a title panel
 * docked at the top, caption picture buttons, four edge panels and a one-pixel middle line. The
 * properties switch these pieces on or off, or set their colour and size, and the button setters
 * call ResetBtn so the buttons are placed again at once. On Load the chrome is brought to the
 * front, Resize and Paint are hooked, and one resize pass runs. Each resize then runs ResetBtn
 * and, when ShowRadius is on, rebuilds a rounded window Region. Dragging uses ReleaseCapture plus
 * a WM_SYSCOMMAND message, and FormClosing checks enClose before it lets the form close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELDABEX
{
    /// <summary>
    /// Borderless form base that draws its own title bar, caption buttons and optional border
    /// lines; subclasses set enClose and may call ResetFont or MoveWin.
    /// </summary>
    public class FWin : Form
    {
        /// <summary>
        /// The message sent through SendMessage to start the system move loop.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// These two are not referenced by name; the drag code passes their sum as a literal.
        /// </summary>
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        /// <summary>
        /// ResetBtn recomputes the Left of the three visible caption buttons, so the designer
        /// locations only hold until the first layout pass.
        /// </summary>
        private PictureBox pb_Close;
        private PictureBox pb_Max;
        private PictureBox pb_Min;
        /// <summary>
        /// The four edge panels sit directly on the form; ResetBtn stretches them to the form's
        /// height or width and moves the bottom and right ones.
        /// </summary>
        private Panel lbl_Left;
        private Panel lbl_Top;
        private Panel lbl_Right;
        private Panel lbl_Bottom;
        private Panel lbl_Middle;
        /// <summary>
        /// Docked to the top; its MouseDown starts a drag and its DoubleClick toggles maximize, but
        /// only when the press lands on the panel itself and not on a child control.
        /// </summary>
        private Panel pnl_Title;
        /// <summary>
        /// Shows the form's Text, which is copied in at Load and on every ResetBtn.
        /// </summary>
        private Label lb_Left;
        /// <summary>
        /// Hidden by default; its MouseDown goes to lbl_Left_Paint and its DoubleClick to
        /// lb_Left_DoubleClick.
        /// </summary>
        private PictureBox pb_Drag;
        private PictureBox pb_MinNormal;
        /// <summary>
        /// A hidden 10x10 group box whose picture boxes hold the normal and hover images swapped
        /// onto the caption buttons.
        /// </summary>
        private GroupBox gb_Images;
        private PictureBox pb_CloseHover;
        private PictureBox pb_Max2;
        private PictureBox pb_MinHover;
        private PictureBox pb_CloseNormal;
        private PictureBox pb_Max1;

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// Declared to return bool here, and the result is not read.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        public bool ShowBorderLine
        {
            // The getter reads only the left line; the setter changes all four.
            get { return this.lbl_Left.Visible; }
            set
            {
                this.lbl_Left.Visible = value;
                this.lbl_Bottom.Visible = value;
                this.lbl_Right.Visible = value;
                this.lbl_Top.Visible = value;
            }
        }

        /// <summary>
        /// The designer starts this line hidden.
        /// </summary>
        public bool ShowMiddleLine
        {
            get { return this.lbl_Middle.Visible; }
            set { this.lbl_Middle.Visible = value; }
        }

        /// <summary>
        /// The vertical lines take this as width and the horizontal ones as height; positions
        /// update on the next ResetBtn.
        /// </summary>
        public int ShowBorderLineThick
        {
            get { return this.lbl_Left.Width; }
            set
            {
                this.lbl_Left.Width = value;
                this.lbl_Bottom.Height = value;
                this.lbl_Right.Width = value;
                this.lbl_Top.Height = value;
            }
        }

        public Color ShowBorderColor
        {
            get { return this.lbl_Left.BackColor; }
            set
            {
                // The middle line is coloured here too.
                this.lbl_Left.BackColor = value;
                this.lbl_Bottom.BackColor = value;
                this.lbl_Right.BackColor = value;
                this.lbl_Top.BackColor = value;
                this.lbl_Middle.BackColor = value;
            }
        }

        /// <summary>
        /// The close button is visible by default, and the min and max buttons are hidden, so a
        /// subclass must set ShowMin or ShowMax to get them.
        /// </summary>
        public bool ShowClose
        {
            get { return this.pb_Close.Visible; }
            set
            {
                this.pb_Close.Visible = value;
                // Re-lays out the buttons so the remaining ones close the gap.
                this.ResetBtn();
            }
        }

        public bool ShowMin
        {
            get { return this.pb_Min.Visible; }
            set
            {
                this.pb_Min.Visible = value;
                this.ResetBtn();
            }
        }

        public bool ShowMax
        {
            get { return this.pb_Max.Visible; }
            set
            {
                this.pb_Max.Visible = value;
                this.ResetBtn();
            }
        }

        public bool ShowRadius
        {
            get { return this.showRadius; }
            // Takes effect only on the next resize.
            set { this.showRadius = value; }
        }

        public Color ShowTitleColor
        {
            get { return this.pnl_Title.BackColor; }
            set { this.pnl_Title.BackColor = value; }
        }

        public int ShowTitleHeight
        {
            get { return this.pnl_Title.Height; }
            set { this.pnl_Title.Height = value; }
        }

        /// <summary>
        /// Hides only the caption label; the coloured title panel and its drag and double-click
        /// handling remain.
        /// </summary>
        public bool ShowTitle
        {
            get { return this.lb_Left.Visible; }
            set { this.lb_Left.Visible = value; }
        }

        private bool showRadius = false;
        /// <summary>
        /// Subclasses set this; with the default true, closing goes ahead normally.
        /// </summary>
        protected bool enClose = true;

        /// <summary>
        /// Top offset of the rounded rectangle; at 0 the region covers the whole form height.
        /// </summary>
        private int radiusTop = 0;
        /// <summary>
        /// Passed to GetRoundedRectPath, where it is used as the corner arc's box size.
        /// </summary>
        private int radius = 30;

        private IContainer components = null;

        /// <summary>
        /// The handlers that need the final size and text go on Load, because a subclass
        /// constructor runs after this one and may still change them.
        /// </summary>
        public FWin()
        {
            InitializeComponent();
            Load += new EventHandler(FWin_Load);
            FontChanged += new EventHandler(FWin_FontChanged);
            FormClosing += new FormClosingEventHandler(FWin_FormClosing);
        }

        private void FWin_FontChanged(object sender, EventArgs e)
        {
            // Keeps the title label's font in step with the form font.
            this.lb_Left.Font = this.Font;
        }
        private void FWin_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close attempt, whether the close is cancelled or not.
            this.ResetBtn();
            // When enClose is false, closing is cancelled and the window is minimized instead, so
            // the form stays alive.
            bool flag = (!this.enClose);
            if (flag)
            {
                e.Cancel = true;
                this.WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Returns only leaf controls: a child that has children of its own is recursed into but
        /// not added, and a container with no children counts as a leaf.
        /// </summary>
        protected System.Collections.Generic.List<Control> GetAllCotrol(Control T)
        {
            // Panel containing a GroupBox with two Labels: the result is the two Labels, not the
            // GroupBox.
            System.Collections.Generic.List<Control> result = new System.Collections.Generic.List<Control>();
            foreach (Control child in T.Controls)
            {
                if (child.Controls.Count > 0)
                    result.AddRange(GetAllCotrol(child));
                else
                    result.Add(child);
            }
            return result;
        }
        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="fm"></param>
        protected void ResetFont(Form fm)
        {
            #region 判断缩放比例,如果是100%则不用设置字体
            float dpi;
            using (Graphics g = fm.CreateGraphics())
            {
                // The variable holds the horizontal DPI divided by 96, not the DPI itself, and it
                // is read from the form being scaled.
                dpi = g.DpiX / 96F;
            }
            // A ratio of 1 means 96 DPI and nothing is changed. At 144 DPI the ratio is 1.5, so a
            // 9pt font becomes 6pt. Each call divides the current sizes again.
            bool flag = (dpi == 1f);
            if (flag)
            {
                return;
            }
            #endregion

            #region 设置每个容器,每个组内控件的字体
            // Only fm's direct children are iterated; deeper controls are reached only through a
            // top-level Panel or GroupBox.
            foreach (Control control in fm.Controls)
            {
                // User controls are skipped entirely, including their children.
                bool flag2 = control is UserControl;
                if (flag2)
                {
                    continue;
                }
                #region 只要是容器类的就遍历下面的控件设置字体
                // A top-level GroupBox passes both this test and the one below, so its leaves are
                // scaled here and the box itself is scaled there; a Panel's own font is left as it
                // is.
                if (control is Panel || control is GroupBox)
                {
                    List<Control> source = GetAllCotrol(control);
                    foreach (Control cConatiner in source)
                    {
                        if (cConatiner is TextBox || cConatiner is ComboBox || cConatiner is GroupBox || cConatiner is Label)
                        {
                            // This Font constructor keeps only family and size, so bold or italic
                            // styles become regular.
                            cConatiner.Font = new Font(cConatiner.Font.FontFamily, cConatiner.Font.Size / dpi);
                        }
                    }
                }
                #endregion
                #region 如果控件是文本框、下拉框、分组框或Label
                if (control is TextBox || control is ComboBox || control is GroupBox || control is Label)
                {
                    control.Font = new Font(control.Font.FontFamily, control.Font.Size / dpi);
                }
                #endregion
            }
            #endregion
        }
        /// <summary>
        /// Runs once, after subclass constructors, so it sees their controls and final size.
        /// </summary>
        private void FWin_Load(object sender, EventArgs e)
        {
            #region 按钮和边框置顶, 并挂接重绘和大小变化事件
            // Brings the buttons and border lines in front of sibling controls, including ones
            // added by subclasses.
            this.pb_Close.BringToFront();
            this.pb_Max.BringToFront();
            this.pb_Min.BringToFront();
            this.lbl_Left.BringToFront();
            this.lbl_Bottom.BringToFront();
            this.lbl_Right.BringToFront();
            this.lbl_Top.BringToFront();
            // Resize is also hooked in InitializeComponent, so after Load each resize runs
            // FWin_Resize twice with the same result.
            this.Resize += new EventHandler(this.FWin_Resize);
            this.Paint += new PaintEventHandler(this.FWin_Paint);
            // Applies the layout and the region once for the size at load, before any resize
            // happens.
            this.FWin_Resize(this, EventArgs.Empty);
            #endregion
            lb_Left.Text = this.Text;
        }
        /// <summary>
        /// ResetBtn runs before the region is rebuilt, but the region depends only on the form
        /// size, not on the layout.
        /// </summary>
        private void FWin_Resize(object sender, EventArgs e)
        {
            this.ResetBtn();
            bool resizeable = this.showRadius;
            // The old rounded region is dropped so the new one is built from the current size, or
            // none remains once ShowRadius is off.
            base.Region = null;
            if (resizeable)
            {
                this.SetWindowRegionRadius();
            }
        }
        /// <summary>
        /// Lays out the border lines and caption buttons from the current form size, right to left.
        /// Width 400 with 31-wide buttons, all shown: Close 367, Max 338, Min 307.
        /// </summary>
        protected void ResetBtn()
        {
            // Copying Text here makes the caption follow later Text changes whenever layout runs.
            this.lb_Left.Text = this.Text;
            this.lbl_Left.Height = base.Height;
            this.lbl_Bottom.Width = base.Width;
            // Anchoring alone does not follow a thickness change, so the bottom and right lines
            // are repositioned from their own thickness.
            this.lbl_Bottom.Top = base.Height - this.lbl_Bottom.Height;
            this.lbl_Right.Height = base.Height;
            this.lbl_Right.Left = base.Width - this.lbl_Right.Width;
            this.lbl_Top.Width = base.Width;
            // The middle line sits on the title bar's last pixel row, so a new ShowTitleHeight
            // shows up here.
            this.lbl_Middle.Top = this.pnl_Title.Height - 1;
            this.lbl_Middle.Width = this.pnl_Title.Width;
            // x is the right edge of the next free button slot; it starts at the form width and
            // shrinks by each visible button to its right.
            int x = base.Width;
            if (this.pb_Close.Visible)
            {
                x = base.Width - this.pb_Close.Width;
            }
            // Close is always placed 2 px in from the right edge, even when hidden, so x ignores
            // that 2 px gap.
            this.pb_Close.Left = base.Width - this.pb_Close.Width - 2;
            // Width 400 with Close hidden: x stays 400, Max goes to 369, and Min goes to 338 if
            // Max is visible, else to 369.
            this.pb_Max.Left = x - this.pb_Max.Width;
            this.pb_Min.Left = this.pb_Max.Left - this.pb_Min.Width;
            bool visible = this.pb_Max.Visible;
            if (visible)
            {
                x -= this.pb_Max.Width;
            }
            // This overrides the Min position set above: Min moves into Max's slot when Max is
            // hidden.
            this.pb_Min.Left = x - this.pb_Min.Width;
        }
        private void FWin_Paint(object sender, PaintEventArgs e)
        {
        }

        private void pb_Min_Click(object sender, EventArgs e)
        {
            // Pending messages are processed before the window is minimized.
            Application.DoEvents();
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// From Minimized this goes to Maximized, unlike ToggleMaximize, which returns to Normal.
        /// </summary>
        private void pb_Max_Click(object sender, EventArgs e)
        {
            bool flag = this.WindowState == FormWindowState.Maximized;
            if (flag)
            {
                this.WindowState = FormWindowState.Normal;
            }
            else
            {
                // The change of WindowState raises Resize, which runs ResetBtn again for the
                // maximized size.
                this.ResetBtn();
                this.WindowState = FormWindowState.Maximized;
            }
        }

        private void lbl_Div_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Hooked to pb_Close.Click.
        /// </summary>
        private void lb_Right_Click(object sender, EventArgs e)
        {
            if (!base.ShowInTaskbar)
            {
                base.ShowInTaskbar = false;
            }
            this.ResetBtn();
            // Close still goes through FWin_FormClosing, so with enClose false the form is
            // minimized instead of closed.
            this.Visible = false;
            this.Close();
        }

        /// <summary>
        /// The hover images swap on MouseEnter and swap back on MouseLeave; these pairs must stay
        /// matched or a button keeps its hover look.
        /// </summary>
        private void pb_Close_MouseEnter(object sender, EventArgs e)
        {
            // The hover and normal images come from hidden picture boxes in gb_Images, which only
            // stores images.
            this.pb_Close.Image = this.pb_CloseHover.Image;
        }

        private void pb_Close_MouseLeave(object sender, EventArgs e)
        {
            this.pb_Close.Image = this.pb_CloseNormal.Image;
        }

        private void pb_Min_MouseEnter(object sender, EventArgs e)
        {
            this.pb_Min.Image = this.pb_MinHover.Image;
        }

        /// <summary>
        /// pb_Max2 holds the hover image and pb_Max1 the normal one.
        /// </summary>
        private void pb_Max_MouseEnter(object sender, EventArgs e)
        {
            this.pb_Max.Image = this.pb_Max2.Image;
        }

        private void pb_Min_MouseLeave(object sender, EventArgs e)
        {
            this.pb_Min.Image = this.pb_MinNormal.Image;
        }

        private void pb_Max_MouseLeave(object sender, EventArgs e)
        {
            this.pb_Max.Image = this.pb_Max1.Image;
        }

        /// <summary>
        /// Public, but FWin_Resize clears Region and calls this again on every resize while
        /// showRadius is set.
        /// </summary>
        public void SetWindowRegionRadius()
        {
            // With radiusTop 0 and a 400x300 window, the rectangle is (0, 0, 400, 300) in window
            // coordinates.
            Rectangle rect = new Rectangle(0, this.radiusTop, base.Width, base.Height - this.radiusTop);
            Region region = new Region(this.GetRoundedRectPath(rect, this.radius));
            base.Region = region;
        }

        /// <summary>
        /// The four corner arcs are added clockwise from the top-left, and AddArc joins each one to
        /// the last with a straight edge.
        /// </summary>
        private GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            // The radius is used as the arc box's diameter, so the default of 30 rounds each
            // corner by 15 pixels.
            int diameter = radius;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));
            path.AddArc(arcRect, 180, 90);
            // The arc box moves one coordinate at a time; for 400x300 with diameter 30 its corners
            // are at (0,0), (370,0), (370,270) and (0,270).
            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);
            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Hooked to pnl_Title.MouseDown.
        /// </summary>
        private void lbl_Left_MouseDown(object sender, MouseEventArgs e)
        {
            // A double click starts no drag when the maximize button is shown, and the panel's
            // DoubleClick handler toggles maximize; otherwise every press starts a drag.
            bool flag = e.Clicks > 1 && this.ShowMax;
            if (flag)
            {
                return;
            }
            else
            {
                FWin.ReleaseCapture();
                // 61458 is SC_MOVE + HTCAPTION (0xF010 + 2), which starts the system move loop as
                // if the caption were dragged; ReleaseCapture must come first so the clicked
                // control gives up the mouse.
                FWin.SendMessage(base.Handle, FWin.WM_SYSCOMMAND, 61458, 0);
            }
        }

        private void pnl_Title_DoubleClick(object sender, EventArgs e)
        {
            this.ToggleMaximize();
        }

        /// <summary>
        /// Shared by the title panel, pb_Drag and its double-click handlers.
        /// </summary>
        private void ToggleMaximize()
        {
            // Any state other than Normal, including Minimized, goes back to Normal.
            bool flag = this.WindowState == FormWindowState.Normal;
            if (flag)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
            }
        }

        private void lbl_Right_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void lb_Right_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles mouse-down on pb_Drag: a double click toggles maximize without checking ShowMax.
        /// </summary>
        private void lbl_Left_Paint(object sender, MouseEventArgs e)
        {
            // A double click here toggles maximize even when the max button is hidden.
            bool flag = e.Clicks > 1;
            if (flag)
            {
                this.ToggleMaximize();
            }
            else
            {
                this.MoveWin();
            }
        }

        /// <summary>
        /// Lets subclasses start a window drag from their own controls.
        /// </summary>
        public void MoveWin()
        {
            // Meant to be called from a MouseDown handler while the left button is down; the
            // system move loop then follows the mouse until release.
            FWin.ReleaseCapture();
            FWin.SendMessage(base.Handle, FWin.WM_SYSCOMMAND, 61458, 0);
        }

        /// <summary>
        /// Hooked to pb_Drag.DoubleClick, not to lb_Left.
        /// </summary>
        private void lb_Left_DoubleClick(object sender, EventArgs e)
        {
            this.ToggleMaximize();
        }

        /// <summary>
        /// The chrome controls sit in the form's Controls collection, so base.Dispose releases them
        /// along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout at 400x300: names, fonts and images come from StringTable
        /// lookups, and lbl_Right is the only edge line not set hidden, so ShowBorderLine reads
        /// false while one line still shows.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FWin));
            this.pnl_Title = new Panel();
            this.pb_Min = new PictureBox();
            this.gb_Images = new GroupBox();
            this.pb_CloseHover = new PictureBox();
            this.pb_Max2 = new PictureBox();
            this.pb_MinHover = new PictureBox();
            this.pb_CloseNormal = new PictureBox();
            this.pb_Max1 = new PictureBox();
            this.pb_MinNormal = new PictureBox();
            this.lbl_Middle = new Panel();
            this.lb_Left = new Label();
            this.pb_Close = new PictureBox();
            this.pb_Max = new PictureBox();
            this.pb_Drag = new PictureBox();
            this.lbl_Left = new Panel();
            this.lbl_Bottom = new Panel();
            this.lbl_Right = new Panel();
            this.lbl_Top = new Panel();
            this.pnl_Title.SuspendLayout();
            ((ISupportInitialize)this.pb_Min).BeginInit();
            this.gb_Images.SuspendLayout();
            ((ISupportInitialize)this.pb_CloseHover).BeginInit();
            ((ISupportInitialize)this.pb_Max2).BeginInit();
            ((ISupportInitialize)this.pb_MinHover).BeginInit();
            ((ISupportInitialize)this.pb_CloseNormal).BeginInit();
            ((ISupportInitialize)this.pb_Max1).BeginInit();
            ((ISupportInitialize)this.pb_MinNormal).BeginInit();
            ((ISupportInitialize)this.pb_Close).BeginInit();
            ((ISupportInitialize)this.pb_Max).BeginInit();
            ((ISupportInitialize)this.pb_Drag).BeginInit();
            this.SuspendLayout();
            // 
            // pnl_Title
            // 
            this.pnl_Title.BackColor = Color.FromArgb(44, 173, 78);
            this.pnl_Title.Controls.Add(this.pb_Min);
            this.pnl_Title.Controls.Add(this.gb_Images);
            this.pnl_Title.Controls.Add(this.lbl_Middle);
            this.pnl_Title.Controls.Add(this.lb_Left);
            this.pnl_Title.Controls.Add(this.pb_Close);
            this.pnl_Title.Controls.Add(this.pb_Max);
            this.pnl_Title.Controls.Add(this.pb_Drag);
            this.pnl_Title.Dock = DockStyle.Top;
            this.pnl_Title.ForeColor = SystemColors.ActiveCaptionText;
            this.pnl_Title.Location = new Point(0, 0);
            this.pnl_Title.Margin = new Padding(4);
            this.pnl_Title.Name = StringTable.StringTable.dVhNE0iC6y(6792);
            this.pnl_Title.Size = new Size(400, 34);
            this.pnl_Title.TabIndex = 26;
            this.pnl_Title.Click += new EventHandler(this.lb_Right_Click_1);
            this.pnl_Title.DoubleClick += new EventHandler(this.pnl_Title_DoubleClick);
            this.pnl_Title.MouseDown += new MouseEventHandler(this.lbl_Left_MouseDown);
            this.pnl_Title.MouseUp += new MouseEventHandler(this.lbl_Right_MouseDown);
            // 
            // pb_Min
            // 
            this.pb_Min.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pb_Min.Image = (Image)resources.GetObject(StringTable.StringTable.dVhNE0iC6y(6822));
            this.pb_Min.Location = new Point(300, 0);
            this.pb_Min.Margin = new Padding(3, 2, 3, 2);
            this.pb_Min.Name = StringTable.StringTable.dVhNE0iC6y(6852);
            this.pb_Min.Size = new Size(31, 32);
            this.pb_Min.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pb_Min.TabIndex = 18;
            this.pb_Min.TabStop = false;
            this.pb_Min.Visible = false;
            this.pb_Min.Click += new EventHandler(this.pb_Min_Click);
            this.pb_Min.MouseEnter += new EventHandler(this.pb_Min_MouseEnter);
            this.pb_Min.MouseLeave += new EventHandler(this.pb_Min_MouseLeave);
            // 
            // gb_Images
            // 
            this.gb_Images.Controls.Add(this.pb_CloseHover);
            this.gb_Images.Controls.Add(this.pb_Max2);
            this.gb_Images.Controls.Add(this.pb_MinHover);
            this.gb_Images.Controls.Add(this.pb_CloseNormal);
            this.gb_Images.Controls.Add(this.pb_Max1);
            this.gb_Images.Controls.Add(this.pb_MinNormal);
            this.gb_Images.Location = new Point(317, 8);
            this.gb_Images.Name = StringTable.StringTable.dVhNE0iC6y(6870);
            this.gb_Images.Size = new Size(10, 10);
            this.gb_Images.TabIndex = 28;
            this.gb_Images.TabStop = false;
            this.gb_Images.Visible = false;
            // 
            // pb_CloseHover
            // 
            this.pb_CloseHover.BackgroundImageLayout = ImageLayout.Stretch;
            this.pb_CloseHover.Image = (Image)resources.GetObject(StringTable.StringTable.dVhNE0iC6y(6920));
            this.pb_CloseHover.Location = new Point(81, 48);
            this.pb_CloseHover.Name = StringTable.StringTable.dVhNE0iC6y(6950);
            this.pb_CloseHover.Size = new Size(31, 22);
            this.pb_CloseHover.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pb_CloseHover.TabIndex = 27;
            this.pb_CloseHover.TabStop = false;
            // 
            // pb_Max2
            // 
            this.pb_Max2.BackgroundImageLayout = ImageLayout.Stretch;
            this.pb_Max2.Image = (Image)resources.GetObject(StringTable.StringTable.dVhNE0iC6y(6968));
            this.pb_Max2.Location = new Point(44, 48);
            this.pb_Max2.Name = StringTable.StringTable.dVhNE0iC6y(6994);
            this.pb_Max2.Size = new Size(31, 22);
            this.pb_Max2.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pb_Max2.TabIndex = 27;
            this.pb_Max2.TabStop = false;
            // 
            // pb_MinHover
            // 
            this.pb_MinHover.BackgroundImageLayout = ImageLayout.Stretch;
            this.pb_MinHover.Image = (Image)resources.GetObject(StringTable.StringTable.dVhNE0iC6y(7008));
            this.pb_MinHover.Location = new Point(6, 48);
            this.pb_MinHover.Name = StringTable.StringTable.dVhNE0iC6y(7034);
            this.pb_MinHover.Size = new Size(31, 22);
            this.pb_MinHover.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pb_MinHover.TabIndex = 27;
            this.pb_MinHover.TabStop = false;
            // 
            // pb_CloseNormal
            // 
            this.pb_CloseNormal.BackgroundImageLayout = ImageLayout.Stretch;
            this.pb_CloseNormal.Image = (Image)resources.GetObject(StringTable.StringTable.dVhNE0iC6y(7048));
            this.pb_CloseNormal.Location = new Point(81, 20);
            this.pb_CloseNormal.Name = StringTable.StringTable.dVhNE0iC6y(7078);
            this.pb_CloseNormal.Size = new Size(31, 22);
            this.pb_CloseNormal.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pb_CloseNormal.TabIndex = 27;
            this.pb_CloseNormal.TabStop = false;
            // 
            // pb_Max1
            // 
            this.pb_Max1.BackgroundImageLayout = ImageLayout.Stretch;
            this.pb_Max1.Image = (Image)resources.GetObject(StringTable.StringTable.dVhNE0iC6y(7096));
            this.pb_Max1.Location = new Point(44, 20);
            this.pb_Max1.Name = StringTable.StringTable.dVhNE0iC6y(7122);
            this.pb_Max1.Size = new Size(31, 22);
            this.pb_Max1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pb_Max1.TabIndex = 27;
            this.pb_Max1.TabStop = false;
            // 
            // pb_MinNormal
            // 
            this.pb_MinNormal.BackgroundImageLayout = ImageLayout.Stretch;
            this.pb_MinNormal.Image = (Image)resources.GetObject(StringTable.StringTable.dVhNE0iC6y(7136));
            this.pb_MinNormal.Location = new Point(7, 20);
            this.pb_MinNormal.Name = StringTable.StringTable.dVhNE0iC6y(7162);
            this.pb_MinNormal.Size = new Size(31, 22);
            this.pb_MinNormal.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pb_MinNormal.TabIndex = 27;
            this.pb_MinNormal.TabStop = false;
            // 
            // lbl_Middle
            // 
            this.lbl_Middle.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbl_Middle.BackColor = Color.FromArgb(255, 255, 192);
            this.lbl_Middle.Location = new Point(0, 32);
            this.lbl_Middle.Name = StringTable.StringTable.dVhNE0iC6y(7176);
            this.lbl_Middle.Size = new Size(400, 1);
            this.lbl_Middle.TabIndex = 30;
            this.lbl_Middle.Visible = false;
            // 
            // lb_Left
            // 
            this.lb_Left.AutoSize = true;
            this.lb_Left.Font = new Font(StringTable.StringTable.dVhNE0iC6y(7196), 9F);
            this.lb_Left.ForeColor = Color.White;
            this.lb_Left.Location = new Point(12, 6);
            this.lb_Left.Margin = new Padding(4, 0, 4, 0);
            this.lb_Left.Name = StringTable.StringTable.dVhNE0iC6y(7204);
            this.lb_Left.Size = new Size(0, 12);
            this.lb_Left.TabIndex = 21;
            // 
            // pb_Close
            // 
            this.pb_Close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pb_Close.Image = (Image)resources.GetObject(StringTable.StringTable.dVhNE0iC6y(7230));
            this.pb_Close.Location = new Point(366, 0);
            this.pb_Close.Margin = new Padding(3, 2, 3, 2);
            this.pb_Close.Name = StringTable.StringTable.dVhNE0iC6y(7264);
            this.pb_Close.Size = new Size(31, 32);
            this.pb_Close.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pb_Close.TabIndex = 20;
            this.pb_Close.TabStop = false;
            this.pb_Close.Click += new EventHandler(this.lb_Right_Click);
            this.pb_Close.MouseEnter += new EventHandler(this.pb_Close_MouseEnter);
            this.pb_Close.MouseLeave += new EventHandler(this.pb_Close_MouseLeave);
            // 
            // pb_Max
            // 
            this.pb_Max.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pb_Max.Image = (Image)resources.GetObject(StringTable.StringTable.dVhNE0iC6y(7286));
            this.pb_Max.Location = new Point(333, 0);
            this.pb_Max.Margin = new Padding(3, 2, 3, 2);
            this.pb_Max.Name = StringTable.StringTable.dVhNE0iC6y(7316);
            this.pb_Max.Size = new Size(31, 32);
            this.pb_Max.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pb_Max.TabIndex = 19;
            this.pb_Max.TabStop = false;
            this.pb_Max.Visible = false;
            this.pb_Max.Click += new EventHandler(this.pb_Max_Click);
            this.pb_Max.MouseEnter += new EventHandler(this.pb_Max_MouseEnter);
            this.pb_Max.MouseLeave += new EventHandler(this.pb_Max_MouseLeave);
            // 
            // pb_Drag
            // 
            this.pb_Drag.Location = new Point(73, -1);
            this.pb_Drag.Margin = new Padding(4);
            this.pb_Drag.Name = StringTable.StringTable.dVhNE0iC6y(7334);
            this.pb_Drag.Size = new Size(133, 32);
            this.pb_Drag.TabIndex = 23;
            this.pb_Drag.TabStop = false;
            this.pb_Drag.Visible = false;
            this.pb_Drag.DoubleClick += new EventHandler(this.lb_Left_DoubleClick);
            this.pb_Drag.MouseDown += new MouseEventHandler(this.lbl_Left_Paint);
            // 
            // lbl_Left
            // 
            this.lbl_Left.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lbl_Left.BackColor = Color.FromArgb(255, 255, 192);
            this.lbl_Left.Location = new Point(0, 0);
            this.lbl_Left.Margin = new Padding(4);
            this.lbl_Left.Name = StringTable.StringTable.dVhNE0iC6y(7376);
            this.lbl_Left.Size = new Size(1, 600);
            this.lbl_Left.TabIndex = 22;
            this.lbl_Left.Visible = false;
            // 
            // lbl_Bottom
            // 
            this.lbl_Bottom.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lbl_Bottom.BackColor = Color.FromArgb(255, 255, 192);
            this.lbl_Bottom.Location = new Point(0, 298);
            this.lbl_Bottom.Margin = new Padding(4);
            this.lbl_Bottom.Name = StringTable.StringTable.dVhNE0iC6y(7392);
            this.lbl_Bottom.Size = new Size(400, 1);
            this.lbl_Bottom.TabIndex = 25;
            this.lbl_Bottom.Visible = false;
            // 
            // lbl_Right
            // 
            this.lbl_Right.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.lbl_Right.BackColor = Color.FromArgb(255, 255, 192);
            this.lbl_Right.Location = new Point(398, 0);
            this.lbl_Right.Margin = new Padding(4);
            this.lbl_Right.Name = StringTable.StringTable.dVhNE0iC6y(7412);
            this.lbl_Right.Size = new Size(1, 300);
            this.lbl_Right.TabIndex = 24;
            // 
            // lbl_Top
            // 
            this.lbl_Top.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbl_Top.BackColor = Color.FromArgb(255, 255, 192);
            this.lbl_Top.Location = new Point(0, 0);
            this.lbl_Top.Margin = new Padding(4);
            this.lbl_Top.Name = StringTable.StringTable.dVhNE0iC6y(7430);
            this.lbl_Top.Size = new Size(800, 1);
            this.lbl_Top.TabIndex = 23;
            this.lbl_Top.Visible = false;
            // 
            // FWin
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(44, 173, 78);
            this.ClientSize = new Size(400, 300);
            this.Controls.Add(this.lbl_Left);
            this.Controls.Add(this.lbl_Top);
            this.Controls.Add(this.lbl_Bottom);
            this.Controls.Add(this.lbl_Right);
            this.Controls.Add(this.pnl_Title);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (Icon)resources.GetObject(StringTable.StringTable.dVhNE0iC6y(2100));
            this.Margin = new Padding(3, 2, 3, 2);
            this.Name = StringTable.StringTable.dVhNE0iC6y(7444);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = StringTable.StringTable.dVhNE0iC6y(7456);
            this.MouseDown += new MouseEventHandler(this.lbl_Div_MouseDown);
            this.Resize += new EventHandler(this.FWin_Resize);
            this.pnl_Title.ResumeLayout(false);
            this.pnl_Title.PerformLayout();
            ((ISupportInitialize)this.pb_Min).EndInit();
            this.gb_Images.ResumeLayout(false);
            ((ISupportInitialize)this.pb_CloseHover).EndInit();
            ((ISupportInitialize)this.pb_Max2).EndInit();
            ((ISupportInitialize)this.pb_MinHover).EndInit();
            ((ISupportInitialize)this.pb_CloseNormal).EndInit();
            ((ISupportInitialize)this.pb_Max1).EndInit();
            ((ISupportInitialize)this.pb_MinNormal).EndInit();
            ((ISupportInitialize)this.pb_Close).EndInit();
            ((ISupportInitialize)this.pb_Max).EndInit();
            ((ISupportInitialize)this.pb_Drag).EndInit();
            this.ResumeLayout(false);
        }
    }
}
