/*
 * Builds a borderless form base with its own green title panel, optional one-pixel border panels,
 * and picture-box minimize, maximize and close buttons whose images swap on hover. The designer
 * method creates the controls, and the constructor then hooks Load, FontChanged and FormClosing.
 * Load brings the buttons and borders to the front, hooks Resize and runs it once. Each resize
 * calls ResetBtn to re-place the borders and buttons, and rebuilds a rounded window region when
 * ShowRadius is set. Pressing on the title panel or the logo drags the window through a Win32
 * system command, and a double press toggles maximize.
 */
using NLog;
using NLog.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELDABEX
{
    public  class FWin : Form
    {
        /// <summary>
        /// Releases the mouse capture held by this thread, so the system can take over the drag
        /// that the following SendMessage starts.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]

        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        public const int WM_SYSCOMMAND = 0x112;

        /// <summary>
        /// SC_MOVE and HTCAPTION are added together when sent, which asks the system to move the
        /// window with the mouse as if its caption were dragged.
        /// </summary>
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;

        private PictureBox PicClose;
        private PictureBox PciMax;
        private PictureBox PicMin;
        private Panel PanelLineLeft;
        private Panel PanelLineTop;
        private Panel PanelLineRight;
        private Panel PanelLineBottom;
        private Panel PanelTitleLine;
        private Panel PanelTitle;
        private Label LabMsg;
        private PictureBox PictureBoxLogo;
        /// <summary>
        /// The six Normal and Hover picture boxes sit inside the hidden RGroupBox and only hold
        /// images, which the MouseEnter and MouseLeave handlers copy onto the visible buttons.
        /// </summary>
        private PictureBox PicMinNormal;
        private GroupBox RGroupBox;
        private PictureBox PicCloseHover;
        private PictureBox PicMaxHover;
        private PictureBox PicMinHover;
        private PictureBox PicCloseNormal;
        private PictureBox PicMaxNormal;

        /// <summary>
        /// 是否显示边框线
        /// </summary>
        public bool ShowBorderLine
        {
            // Reads only the left panel, while the setter keeps all four in step, so the value
            // stays accurate as long as borders change only through this property.
            get { return PanelLineLeft.Visible; }
            set
            {
                PanelLineLeft.Visible = value;
                PanelLineBottom.Visible = value;
                PanelLineRight.Visible = value;
                PanelLineTop.Visible = value;
            }
        }
        /// <summary>
        /// 是否显示中间线
        /// </summary>
        public bool ShowMiddleLine
        {
            get { return PanelTitleLine.Visible; }
            set { PanelTitleLine.Visible = value; }
        }

        /// <summary>
        /// 边框线粗细
        /// </summary>
        public int ShowBorderLineThick
        {
            // Vertical lines take the value as width and horizontal lines as height. ResetBtn uses
            // PanelLineBottom.Height and PanelLineRight.Width to pin those panels to the edges, so
            // a new thickness is positioned correctly after the next ResetBtn.
            get { return PanelLineLeft.Width; }
            set
            {
                PanelLineLeft.Width = value;
                PanelLineBottom.Height = value;
                PanelLineRight.Width = value;
                PanelLineTop.Height = value;
            }
        }
        /// <summary>
        /// 边框线颜色
        /// </summary>
        public Color ShowBorderColor
        {
            get { return PanelLineLeft.BackColor; }
            set
            {
                PanelLineLeft.BackColor = value;
                PanelLineRight.BackColor = value;
                PanelLineBottom.BackColor = value;
                PanelLineTop.BackColor = value;
                // The title separator line shares the border colour.
                PanelTitleLine.BackColor = value;
            }
        }
        /// <summary>
        /// 是否显示关闭按钮
        /// </summary>
        public bool ShowClose
        {
            get { return PicClose.Visible; }
            // ResetBtn runs here because hiding or showing a button shifts the buttons to its
            // left.
            set { PicClose.Visible = value; ResetBtn(); }
        }
        /// <summary>
        /// 是否显示最小化按钮
        /// </summary>
        public bool ShowMin
        {
            get { return PicMin.Visible; }
            set { PicMin.Visible = value; ResetBtn(); }
        }
        /// <summary>
        /// 是否显示最大化按钮
        /// </summary>
        public bool ShowMax
        {
            get { return PciMax.Visible; }
            set { PciMax.Visible = value; ResetBtn(); }
        }
        /// <summary>
        /// Read only in FWin_Resize, so a change takes effect on the next resize, including the one
        /// Load triggers.
        /// </summary>
        bool _showRadius = false;
        /// <summary>
        /// 是否显示圆角
        /// </summary>
        public bool ShowRadius
        {
            get { return _showRadius; }
            set { _showRadius = value; }
        }
        /// <summary>
        /// 标题背景色
        /// </summary>
        public Color ShowTitleColor
        {
            get { return PanelTitle.BackColor; }
            set { PanelTitle.BackColor = value; }
        }
        /// <summary>
        /// 标题栏高度
        /// </summary>
        public int ShowTitleHeight
        {
            get { return PanelTitle.Height; }
            // ResetBtn places PanelTitleLine at this height minus one.
            set { PanelTitle.Height = value; }
        }
        /// <summary>
        /// 是否显示标题
        /// </summary>
        public bool ShowTitle
        {
            get { return LabMsg.Visible; }
            set { LabMsg.Visible = value; }
        }

        /// <summary>
        /// When false, FWin_FormClosing cancels every close and minimizes the form instead.
        /// </summary>
        protected bool enClose = true;
        public FWin()
        {
            InitializeComponent();
            this.Load += new EventHandler(FWin_Load);
            this.FontChanged += new EventHandler(FWin_FontChanged);
            this.FormClosing += new FormClosingEventHandler(FWin_FormClosing);
        }

        private void FWin_FontChanged(object sender, EventArgs e)
        {
            this.LabMsg.Font = this.Font;
        }
        private void FWin_FormClosing(object sender, FormClosingEventArgs e)
        {
           
            // ResetBtn runs before the cancel decision, so the title and layout are refreshed even
            // when the close goes through.
            ResetBtn();

            if (!enClose)
            {
                e.Cancel = true;
                this.WindowState = FormWindowState.Minimized;
            }

        }

        /// <summary>
        /// 遍历得到控件下的所有控件
        /// </summary>
        protected List<Control> GetAllCotrol(Control T)
        {
            // Only leaf controls are returned, not the containers that hold them. For example, a
            // Panel holding a GroupBox that holds a Label yields only the Label.
            List<Control> controls = new List<Control>();
            foreach (Control ct in T.Controls)
            {
                if (ct.Controls.Count > 0)
                    controls.AddRange(GetAllCotrol(ct));
                else
                    controls.Add(ct);
            }
            return controls;
        }
        /// <summary>
        /// 等比缩放
        /// </summary>
        protected void ResetFont(Form fm)
        {
            // The scale factor is the screen DPI over 96. At 144 DPI scale is 1.5, so a 9pt font is
            // set to 6pt. At 96 DPI the factor is exactly 1 and nothing is touched.
            float scale = fm.CreateGraphics().DpiX / 96;
            // At 96 DPI the division gives exactly 1, so the exact float comparison holds.
            if (scale == 1f)
            {
                return;
            }

            foreach (Control ctl in fm.Controls)
            {
                // A UserControl and everything inside it is left at its designed font.
                if (ctl is UserControl)
                    continue;

                // Leaf Labels, ComboBoxes, TextBoxes and GroupBoxes under a top-level Panel or
                // GroupBox are scaled. A nested GroupBox that has children is not itself in the
                // leaf list, so its own font is left alone.
                if (ctl is Panel || ctl is GroupBox)
                {
                    List<Control> allCtrls = GetAllCotrol(ctl);
                    foreach (Control ctl2 in allCtrls)//处理窗体的控件
                    {
                        if (ctl2 is Label || ctl2 is ComboBox || ctl2 is TextBox || ctl2 is GroupBox)
                        {
                            ctl2.Font = new Font(ctl2.Font.FontFamily, ctl2.Font.Size / scale);
                        }
                    }
                }

                // A top-level GroupBox matches here as well as above, so both its own font and its
                // leaf children's fonts are divided.
                if (ctl is Label || ctl is ComboBox || ctl is TextBox || ctl is GroupBox)
                {

                    ctl.Font = new Font(ctl.Font.FontFamily, ctl.Font.Size / scale);


                }
            }

        }

        void FWin_Load(object sender, EventArgs e)
        {
            // Raises the buttons and border panels to the top of the z-order, so they draw over
            // controls added before Load.
            PicClose.BringToFront();
            PciMax.BringToFront();
            PicMin.BringToFront();
            PanelLineLeft.BringToFront();
            PanelLineBottom.BringToFront();
            PanelLineRight.BringToFront();
            PanelLineTop.BringToFront();
            this.Paint += new PaintEventHandler(FWin_Paint);
            this.Resize += new EventHandler(FWin_Resize);
            // Runs the layout once, because no Resize has fired yet for the initial size.
            FWin_Resize(this, EventArgs.Empty);

            LabMsg.Text = this.Text;
        }

        private void FWin_Resize(object sender, EventArgs e)
        {
            ResetBtn();
            if (_showRadius)
            {
                // Clears the old region before building one for the new size.
                this.Region = null;
                this.SetWindowRegionRadius();
            }
        }

        protected void ResetBtn()
        {
            // ResetBtn lays the buttons out from the right edge. Example: with Width 400, the
            // close button visible and buttons 31 wide, PicClose.Left is 367 and X becomes 369.
            // PciMax.Left is then 338. PicMin.Left is 307 if maximize is visible, otherwise 338,
            // which takes over the maximize slot.
            LabMsg.Text = this.Text;
            PanelLineLeft.Height = Height;
            PanelLineBottom.Width = Width;
            PanelLineBottom.Top = Height - PanelLineBottom.Height;
            PanelLineRight.Height = Height;
            PanelLineRight.Left = Width - PanelLineRight.Width;
            PanelLineTop.Width = Width;
            // Puts the separator on the last pixel row of the title panel.
            PanelTitleLine.Top = PanelTitle.Height - 1;
            PanelTitleLine.Width = PanelTitle.Width;

            int X = Width;
            if (PicClose.Visible)
            {
                X = Width - PicClose.Width;
            }
            PicClose.Left = Width - PicClose.Width - 2;
            PciMax.Left = X - PciMax.Width;
            PicMin.Left = PciMax.Left - PicMin.Width;
            if (PciMax.Visible)
            {
                X -= PciMax.Width;
            }
            PicMin.Left = X - PicMin.Width;
        }

        private void FWin_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// 最小化按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PicMin_Click(object sender, EventArgs e)
        {
            // Processes pending window messages before the state change.
            Application.DoEvents();
            WindowState = FormWindowState.Minimized;
        }


        /// <summary>
        /// 最大化按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PciMax_Click(object sender, EventArgs e)
        {
           
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            else {
                // Relays the buttons before maximizing, and the Resize that follows relays them
                // again at the new size.
                ResetBtn();
                this.WindowState = FormWindowState.Maximized;
            }
        }

        private void FWin_MouseDown(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PicClose_Click(object sender, EventArgs e)
        {
            if (!this.ShowInTaskbar)
            {
                this.ShowInTaskbar = false;
            }
            ResetBtn();
            // Close raises FormClosing, so when enClose is false the form stays hidden and
            // minimized rather than closing.
            this.Visible = false;
            this.Close();
        }
        private void PicMin_MouseEnter(object sender, EventArgs e)
        {

            // Hover images come from the hidden sample picture boxes, and the matching MouseLeave
            // handler restores the normal image.
            PicMin.Image = PicMinHover.Image;

        }

        private void PicMin_MouseLeave(object sender, EventArgs e)
        {
            PicMin.Image = PicMinNormal.Image;
        }
        private void PciMax_MouseEnter(object sender, EventArgs e)
        {
            PciMax.Image = PicMaxHover.Image;

        }
        private void PciMax_MouseLeave(object sender, EventArgs e)
        {
            PciMax.Image = PicMaxNormal.Image;

        }
        private void PicClose_MouseEnter(object sender, EventArgs e)
        {
            PicClose.Image = PicCloseHover.Image;

        }
        private void PicClose_MouseLeave(object sender, EventArgs e)
        {
            PicClose.Image = PicCloseNormal.Image;
        }



        /// <summary>
        /// 窗体设置成圆角 
        /// </summary>
        public void SetWindowRegionRadius()
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            // The region starts _regionTop pixels down, so any rows above it are cut out of the
            // window. The default of 0 keeps the whole form.
            Rectangle rectangle = new Rectangle(0, _regionTop, Width, this.Height - _regionTop);

            graphicsPath = GetRoundedRectPath(rectangle, _radius);

            // Setting Region clips both painting and mouse hit-testing to the rounded shape.
            Region= new Region(graphicsPath);
          
        }
        /// <summary>
        /// 图形设置为圆角
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        private GraphicsPath GetRoundedRectPath(Rectangle rect, int radius)
        {
            // The radius is used as the arc box size, so the default _radius of 30 gives corners
            // with a 15-pixel radius.
            int diameter = radius;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));

            GraphicsPath path = new GraphicsPath();

            // 左上角
            path.AddArc(arcRect, 180, 90);

            // 右上角
            arcRect.X = rect.Right - diameter;
            // GDI+ measures angles clockwise from the positive x-axis, and AddArc joins each new
            // arc to the previous one with a straight edge, so four 90-degree sweeps trace the
            // four corners in clockwise order.
            path.AddArc(arcRect, 270, 90);

            // 右下角
            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);

            // 左下角
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);

            // Closes the left edge from the bottom-left arc back to the top-left arc.
            path.CloseFigure();

            return path;
        }
        private int _regionTop = 0;
        private int _radius = 30;
        private IContainer components = null;

        /// <summary>
        /// 自定义标题栏
        /// </summary>
        private void PanelTitle_MouseDown(object sender, MouseEventArgs e)
        {
            // The second press of a double click arrives with Clicks of 2 and toggles maximize
            // only when the maximize button is shown. Any other press starts a window drag.
            if (e.Clicks > 1 && this.ShowMax)
            {
                ToggleMaximize();
            }
            else
            {
                ReleaseCapture();

                SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
            }

        }
        private void PanelTitle_DoubleClick(object sender, EventArgs e)
        {
            // The double click was already handled by the second MouseDown above.
        }
        private void ToggleMaximize()
        {

            if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
            }
        }


  

        private void PanelTitle_MouseUp(object sender, MouseEventArgs e)
        {

        }

        private void PanelTitle_Click(object sender, EventArgs e)
        {

        }

        private void PictureBoxLogo_MouseDown(object sender, MouseEventArgs e)
        {
            // Unlike the title panel, the logo toggles maximize whether or not the maximize button
            // is shown.
            if (e.Clicks > 1)
            {
                ToggleMaximize();
            }
            else
            {
                MoveWin();
            }
        }
        /// <summary>
        /// Public, so derived forms can start a drag from their own mouse handlers.
        /// </summary>
        public void MoveWin()
        {
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }
        private void PictureBoxLogo_DoubleClick(object sender, EventArgs e)
        {
            // The double click was already handled by the second MouseDown above.
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes only the container's components, while base.Dispose disposes the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 400 by 300 form with no system border and AutoScaleMode set to None, so DPI
        /// scaling is left to ResetFont. The minimize and maximize buttons, the logo, the separator
        /// and all border panels except the right one start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FWin));
            PanelTitle = new Panel();
            PicMin = new PictureBox();
            RGroupBox = new GroupBox();
            PicCloseHover = new PictureBox();
            PicMaxHover = new PictureBox();
            PicMinHover = new PictureBox();
            PicCloseNormal = new PictureBox();
            PicMaxNormal = new PictureBox();
            PicMinNormal = new PictureBox();
            PanelTitleLine = new Panel();
            LabMsg = new Label();
            PicClose = new PictureBox();
            PciMax = new PictureBox();
            PictureBoxLogo = new PictureBox();
            PanelLineLeft = new Panel();
            PanelLineBottom = new Panel();
            PanelLineRight = new Panel();
            PanelLineTop = new Panel();
            PanelTitle.SuspendLayout();
            ((ISupportInitialize)PicMin).BeginInit();
            RGroupBox.SuspendLayout();
            ((ISupportInitialize)PicCloseHover).BeginInit();
            ((ISupportInitialize)PicMaxHover).BeginInit();
            ((ISupportInitialize)PicMinHover).BeginInit();
            ((ISupportInitialize)PicCloseNormal).BeginInit();
            ((ISupportInitialize)PicMaxNormal).BeginInit();
            ((ISupportInitialize)PicMinNormal).BeginInit();
            ((ISupportInitialize)PicClose).BeginInit();
            ((ISupportInitialize)PciMax).BeginInit();
            ((ISupportInitialize)PictureBoxLogo).BeginInit();
            SuspendLayout();
            //PanelTitle
            PanelTitle.BackColor = Color.FromArgb(44, 173, 78);
            PanelTitle.Controls.Add(PicMin);
            PanelTitle.Controls.Add(RGroupBox);
            PanelTitle.Controls.Add(PanelTitleLine);
            PanelTitle.Controls.Add(LabMsg);
            PanelTitle.Controls.Add(PicClose);
            PanelTitle.Controls.Add(PciMax);
            PanelTitle.Controls.Add(PictureBoxLogo);
            PanelTitle.Dock = DockStyle.Top;
            PanelTitle.ForeColor = SystemColors.ActiveCaptionText;
            PanelTitle.Location = new Point(0, 0);
            PanelTitle.Margin = new Padding(4);
            PanelTitle.Name = "PanelTitle";
            PanelTitle.Size = new Size(400, 34);
            PanelTitle.TabIndex = 26;
            PanelTitle.Click += new EventHandler(PanelTitle_Click);
            PanelTitle.DoubleClick += new EventHandler(PanelTitle_DoubleClick);
            PanelTitle.MouseDown += new MouseEventHandler(PanelTitle_MouseDown);
            PanelTitle.MouseUp += new MouseEventHandler(PanelTitle_MouseUp);
            //PicMin
            PicMin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PicMin.Image = (Image)resources.GetObject("PicMin.Image");
            PicMin.Location = new Point(300, 0);
            PicMin.Margin = new Padding(3, 2, 3, 2);
            PicMin.Name = "PicMin";
            PicMin.Size = new Size(31, 32);
            PicMin.SizeMode = PictureBoxSizeMode.StretchImage;
            PicMin.TabIndex = 18;
            PicMin.TabStop = false;
            PicMin.Visible = false;
            PicMin.Click += new EventHandler(PicMin_Click);
            PicMin.MouseEnter += new EventHandler(PicMin_MouseEnter);
            PicMin.MouseLeave += new EventHandler(PicMin_MouseLeave);
            //RGroupBox
            RGroupBox.Controls.Add(PicCloseHover);
            RGroupBox.Controls.Add(PicMaxHover);
            RGroupBox.Controls.Add(PicMinHover);
            RGroupBox.Controls.Add(PicCloseNormal);
            RGroupBox.Controls.Add(PicMaxNormal);
            RGroupBox.Controls.Add(PicMinNormal);
            RGroupBox.Location = new Point(317, 8);
            RGroupBox.Name = "RGroupBox";
            RGroupBox.Size = new Size(10, 10);
            RGroupBox.TabIndex = 28;
            RGroupBox.TabStop = false;
            RGroupBox.Visible = false;
            //PicCloseHover
            PicCloseHover.BackgroundImageLayout = ImageLayout.Stretch;
            PicCloseHover.Image = (Image)resources.GetObject("PicCloseHover.Image");
            PicCloseHover.Location = new Point(81, 48);
            PicCloseHover.Name = "PicCloseHover";
            PicCloseHover.Size = new Size(31, 22);
            PicCloseHover.SizeMode = PictureBoxSizeMode.StretchImage;
            PicCloseHover.TabIndex = 27;
            PicCloseHover.TabStop = false;
            //PicMaxHover
            PicMaxHover.BackgroundImageLayout = ImageLayout.Stretch;
            PicMaxHover.Image = (Image)resources.GetObject("PicMaxHover.Image");
            PicMaxHover.Location = new Point(44, 48);
            PicMaxHover.Name = "PicMaxHover";
            PicMaxHover.Size = new Size(31, 22);
            PicMaxHover.SizeMode = PictureBoxSizeMode.StretchImage;
            PicMaxHover.TabIndex = 27;
            PicMaxHover.TabStop = false;
            //PicMinHover
            PicMinHover.BackgroundImageLayout = ImageLayout.Stretch;
            PicMinHover.Image = (Image)resources.GetObject("PicMinHover.Image");
            PicMinHover.Location = new Point(6, 48);
            PicMinHover.Name = "PicMinHover";
            PicMinHover.Size = new Size(31, 22);
            PicMinHover.SizeMode = PictureBoxSizeMode.StretchImage;
            PicMinHover.TabIndex = 27;
            PicMinHover.TabStop = false;
            //PicCloseNormal
            PicCloseNormal.BackgroundImageLayout = ImageLayout.Stretch;
            PicCloseNormal.Image = (Image)resources.GetObject("PicCloseNormal.Image");
            PicCloseNormal.Location = new Point(81, 20);
            PicCloseNormal.Name = "PicCloseNormal";
            PicCloseNormal.Size = new Size(31, 22);
            PicCloseNormal.SizeMode = PictureBoxSizeMode.StretchImage;
            PicCloseNormal.TabIndex = 27;
            PicCloseNormal.TabStop = false;
            //PicMaxNormal
            PicMaxNormal.BackgroundImageLayout = ImageLayout.Stretch;
            PicMaxNormal.Image = (Image)resources.GetObject("PicMaxNormal.Image");
            PicMaxNormal.Location = new Point(44, 20);
            PicMaxNormal.Name = "PicMaxNormal";
            PicMaxNormal.Size = new Size(31, 22);
            PicMaxNormal.SizeMode = PictureBoxSizeMode.StretchImage;
            PicMaxNormal.TabIndex = 27;
            PicMaxNormal.TabStop = false;
            //PicMinNormal
            PicMinNormal.BackgroundImageLayout = ImageLayout.Stretch;
            PicMinNormal.Image = (Image)resources.GetObject("PicMinNormal.Image");
            PicMinNormal.Location = new Point(7, 20);
            PicMinNormal.Name = "PicMinNormal";
            PicMinNormal.Size = new Size(31, 22);
            PicMinNormal.SizeMode = PictureBoxSizeMode.StretchImage;
            PicMinNormal.TabIndex = 27;
            PicMinNormal.TabStop = false;
            //PanelTitleLine
            PanelTitleLine.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PanelTitleLine.BackColor = Color.FromArgb(255, 255, 192);
            PanelTitleLine.Location = new Point(0, 32);
            PanelTitleLine.Name = "PanelTitleLine";
            PanelTitleLine.Size = new Size(400, 1);
            PanelTitleLine.TabIndex = 30;
            PanelTitleLine.Visible = false;
            //LabMsg
            LabMsg.AutoSize = true;
            LabMsg.Font = new Font("宋体", 9F);
            LabMsg.ForeColor = Color.White;
            LabMsg.Location = new Point(12, 6);
            LabMsg.Margin = new Padding(4, 0, 4, 0);
            LabMsg.Name = "LabMsg";
            LabMsg.Size = new Size(0, 12);
            LabMsg.TabIndex = 21;
            //PicClose
            PicClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PicClose.Image = (Image)resources.GetObject("PicClose.Image");
            PicClose.Location = new Point(366, 0);
            PicClose.Margin = new Padding(3, 2, 3, 2);
            PicClose.Name = "PicClose";
            PicClose.Size = new Size(31, 32);
            PicClose.SizeMode = PictureBoxSizeMode.StretchImage;
            PicClose.TabIndex = 20;
            PicClose.TabStop = false;
            PicClose.Click += new EventHandler(PicClose_Click);
            PicClose.MouseEnter += new EventHandler(PicClose_MouseEnter);
            PicClose.MouseLeave += new EventHandler(PicClose_MouseLeave);
            //PciMax
            PciMax.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            PciMax.Image = (Image)resources.GetObject("PciMax.Image");
            PciMax.Location = new Point(333, 0);
            PciMax.Margin = new Padding(3, 2, 3, 2);
            PciMax.Name = "PciMax";
            PciMax.Size = new Size(31, 32);
            PciMax.SizeMode = PictureBoxSizeMode.StretchImage;
            PciMax.TabIndex = 19;
            PciMax.TabStop = false;
            PciMax.Visible = false;
            PciMax.Click += new EventHandler(PciMax_Click);
            PciMax.MouseEnter += new EventHandler(PciMax_MouseEnter);
            PciMax.MouseLeave += new EventHandler(PciMax_MouseLeave);
            //PictureBoxLogo
            PictureBoxLogo.Location = new Point(73, -1);
            PictureBoxLogo.Margin = new Padding(4);
            PictureBoxLogo.Name = "PictureBoxLogo";
            PictureBoxLogo.Size = new Size(133, 32);
            PictureBoxLogo.TabIndex = 23;
            PictureBoxLogo.TabStop = false;
            PictureBoxLogo.Visible = false;
            PictureBoxLogo.DoubleClick += new EventHandler(PictureBoxLogo_DoubleClick);
            PictureBoxLogo.MouseDown += new MouseEventHandler(PictureBoxLogo_MouseDown);
            //PanelLineLeft
            PanelLineLeft.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            PanelLineLeft.BackColor = Color.FromArgb(255, 255, 192);
            PanelLineLeft.Location = new Point(0, 0);
            PanelLineLeft.Margin = new Padding(4);
            PanelLineLeft.Name = "PanelLineLeft";
            PanelLineLeft.Size = new Size(1, 600);
            PanelLineLeft.TabIndex = 22;
            PanelLineLeft.Visible = false;
            //PanelLineBottom
            PanelLineBottom.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PanelLineBottom.BackColor = Color.FromArgb(255, 255, 192);
            PanelLineBottom.Location = new Point(0, 298);
            PanelLineBottom.Margin = new Padding(4);
            PanelLineBottom.Name = "PanelLineBottom";
            PanelLineBottom.Size = new Size(400, 1);
            PanelLineBottom.TabIndex = 25;
            PanelLineBottom.Visible = false;
            //PanelLineRight
            PanelLineRight.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            PanelLineRight.BackColor = Color.FromArgb(255, 255, 192);
            PanelLineRight.Location = new Point(398, 0);
            PanelLineRight.Margin = new Padding(4);
            PanelLineRight.Name = "PanelLineRight";
            PanelLineRight.Size = new Size(1, 300);
            PanelLineRight.TabIndex = 24;
            //PanelLineTop
            PanelLineTop.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            PanelLineTop.BackColor = Color.FromArgb(255, 255, 192);
            PanelLineTop.Location = new Point(0, 0);
            PanelLineTop.Margin = new Padding(4);
            PanelLineTop.Name = "PanelLineTop";
            PanelLineTop.Size = new Size(800, 1);
            PanelLineTop.TabIndex = 23;
            PanelLineTop.Visible = false;
            //FWin
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(44, 173, 78);
            ClientSize = new Size(400, 300);
            Controls.Add(PanelLineLeft);
            Controls.Add(PanelLineTop);
            Controls.Add(PanelLineBottom);
            Controls.Add(PanelLineRight);
            Controls.Add(PanelTitle);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(3, 2, 3, 2);
            Name = "FWin";
            StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Windows";
            this.MouseDown += new MouseEventHandler(FWin_MouseDown);
            this.Resize += new EventHandler(FWin_Resize);
            PanelTitle.ResumeLayout(false);
            PanelTitle.PerformLayout();
            ((ISupportInitialize)PicMin).EndInit();
            RGroupBox.ResumeLayout(false);
            ((ISupportInitialize)PicCloseHover).EndInit();
            ((ISupportInitialize)PicMaxHover).EndInit();
            ((ISupportInitialize)PicMinHover).EndInit();
            ((ISupportInitialize)PicCloseNormal).EndInit();
            ((ISupportInitialize)PicMaxNormal).EndInit();
            ((ISupportInitialize)PicMinNormal).EndInit();
            ((ISupportInitialize)PicClose).EndInit();
            ((ISupportInitialize)PciMax).EndInit();
            ((ISupportInitialize)PictureBoxLogo).EndInit();
            ResumeLayout(false);
        }
    }
}
