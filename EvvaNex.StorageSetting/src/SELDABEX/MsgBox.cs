/*
 * Shows a modal, top-most message window on the FWin base with a configurable set of buttons, and
 * maps whichever button is pressed to a DialogResult. The static Show helpers build a box,
 * register most of them in a shared list, and return what ShowDialog gives back. Each button
 * handler stores a value in result and closes; MsgBox_FormClosing then unregisters the box and
 * copies result into DialogResult, so that value is what the caller sees. A box can also lower its
 * opacity and close on its own after DisplayTime seconds, driven by a 200 ms timer started on
 * Load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace SELDABEX
{
    public class MsgBox : FWin
    {
         private Form ownerForm;
        /// <summary>
        /// Shared by every instance. Boxes are added by the Show helpers and removed in
        /// MsgBox_FormClosing.
        /// </summary>
        private static List<MsgBox> openBoxes = new List<MsgBox>();
        /// <summary>
        /// Button set passed to the constructor; the Yes and No handlers read it to choose a
        /// result. With the parameterless constructor it keeps its default, OK.
        /// </summary>
        private MessageBoxButtons buttons;
        /// <summary>
        /// Value handed to DialogResult on closing. The constructor seeds a default per button set,
        /// and each button click overwrites it.
        /// </summary>
        private DialogResult result;

        private Button btnNo;

        private Button btnYes;

        private Label lblTitle;

        private Button btnOverwrite;

        private TextBox txtHidden;

        private Button btnClose;

        private Button btnOverwriteAll;

        private RichTextBox rtbInfo;

        private Timer fadeTimer;
        /// <summary>
        /// Opacity at which the fade ends and the box closes; it is also the lower end used to size
        /// each fade step.
        /// </summary>
        private double minOpacity = 0.6;
        /// <summary>
        /// Seconds before the box closes itself. It must be set before Load, because the fade is
        /// only started there; zero or less turns the fade off.
        /// </summary>
        public int DisplayTime = 0;
        /// <summary>
        /// Amount taken off Opacity on each timer tick, computed in StartFade.
        /// </summary>
        private double opacityStep = 0;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds a box with no caption or message text; buttons stays OK and result stays None.
        /// </summary>
        public MsgBox()
        {

            InitializeComponent();

            // Turns minimize and maximize off again after InitializeComponent, which switches them
            // on.
            this.ShowMin = false;
            this.ShowMax = false;
            AttachResizeEnd();
        }

     

        /// <summary>
        /// A button set other than YesNo, OK or OKCancel keeps the designer labels and leaves
        /// result at None unless FileCopy is set.
        /// </summary>
        public MsgBox(string title, string Info, MessageBoxButtons btnS, bool FileCopy = false)
        {
            InitializeComponent();
            this.Text = title;
            ShowMin = false;
            ShowMax = false;
            lblTitle.Text = title;
            this.rtbInfo.Text = Info;
            buttons = btnS;
            if (btnS == MessageBoxButtons.YesNo)
            {
                btnYes.Text = "是(&Y)";
                btnNo.Text = ResourceStrings.Strings.GetString(7064);
                result = DialogResult.No;
            }

            if (btnS == MessageBoxButtons.OK)
            {
                // With OK only the No button is visible; pressing it gives Cancel through
                // btnNo_Click, while closing from the title bar gives the OK default set here.
                btnNo.Text = ResourceStrings.Strings.GetString(636);
                btnYes.Visible = false;
                result = DialogResult.OK;
            }

            if (btnS == MessageBoxButtons.OKCancel)
            {
                btnYes.Text = "确定(&O)";
                btnNo.Text = ResourceStrings.Strings.GetString(672);
                result = DialogResult.Cancel;
            }

            // The close-all button appears only when other boxes are already registered. ShowYesNo
            // never registers its box, so it is not counted or closed by this.
            if (openBoxes.Count > 0)
            {
                btnOverwrite.Visible = true;
            }

            // File-copy mode comes after the button-set branches and overrides their labels.
            // ShowFile passes OK, so Yes returns OK, No returns Cancel, Close returns Ignore and
            // Overwrite All returns Retry.
            if (FileCopy)
            {
                btnNo.Text = ResourceStrings.Strings.GetString(672);
                btnYes.Text = ResourceStrings.Strings.GetString(8310);
                btnClose.Text = "关闭(&C)";
                btnYes.Visible = true;
                btnNo.Visible = true;
                btnClose.Visible = true;
                btnOverwriteAll.Visible = true;
                result = DialogResult.Cancel;
            }

            // Both constructors hook ResizeEnd here, because InitializeComponent does not.
            AttachResizeEnd();
        }

        private void AttachResizeEnd()
        {
            this.ResizeEnd += new System.EventHandler(this.MsgBox_ResizeEnd);
        }

        /// <summary>
        /// The components container owns fadeTimer, so disposing it also disposes the timer before
        /// the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Buttons sit along the bottom edge; from the right they are No, Yes, Close and Overwrite
        /// All, with the close-all button at the left. Their anchors hold them to those edges when
        /// the box is resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnNo = new System.Windows.Forms.Button();
            this.btnYes = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnOverwrite = new System.Windows.Forms.Button();
            this.txtHidden = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOverwriteAll = new System.Windows.Forms.Button();
            this.rtbInfo = new System.Windows.Forms.RichTextBox();
            this.fadeTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // btnNo
            // 
            this.btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNo.BackColor = System.Drawing.Color.White;
            this.btnNo.ForeColor = System.Drawing.Color.FromArgb(87, 189, 113);
            this.btnNo.Location = new System.Drawing.Point(481, 322);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(78, 41);
            this.btnNo.TabIndex = 27;
            this.btnNo.Text = "否(&N)";
            this.btnNo.UseVisualStyleBackColor = false;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // btnYes
            // 
            this.btnYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnYes.BackColor = System.Drawing.Color.White;
            this.btnYes.ForeColor = System.Drawing.Color.FromArgb(87, 189, 113);
            this.btnYes.Location = new System.Drawing.Point(403, 322);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(78, 41);
            this.btnYes.TabIndex = 27;
            this.btnYes.Text = "是(&Y)";
            this.btnYes.UseVisualStyleBackColor = false;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft YaHei", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(12, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(42, 22);
            this.lblTitle.TabIndex = 28;
            this.lblTitle.Text = "Info";
            // 
            // btnOverwrite
            // 
            this.btnOverwrite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOverwrite.BackColor = System.Drawing.Color.White;
            this.btnOverwrite.ForeColor = System.Drawing.Color.FromArgb(87, 189, 113);
            this.btnOverwrite.Location = new System.Drawing.Point(1, 322);
            this.btnOverwrite.Name = "btnOverwrite";
            this.btnOverwrite.Size = new System.Drawing.Size(87, 41);
            this.btnOverwrite.TabIndex = 30;
            this.btnOverwrite.Text = "覆盖(&Y)";
            this.btnOverwrite.UseVisualStyleBackColor = false;
            this.btnOverwrite.Visible = false;
            this.btnOverwrite.Click += new System.EventHandler(this.btnOverwrite_Click);
            // 
            // txtHidden
            // 
            this.txtHidden.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.txtHidden.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtHidden.Font = new System.Drawing.Font("Microsoft YaHei", 12F);
            this.txtHidden.ForeColor = System.Drawing.Color.White;
            this.txtHidden.Location = new System.Drawing.Point(283, 49);
            this.txtHidden.Multiline = true;
            this.txtHidden.Name = "txtHidden";
            this.txtHidden.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtHidden.ShortcutsEnabled = false;
            this.txtHidden.Size = new System.Drawing.Size(52, 164);
            this.txtHidden.TabIndex = 32;
            this.txtHidden.Visible = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(87, 189, 113);
            this.btnClose.Location = new System.Drawing.Point(325, 322);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(78, 41);
            this.btnClose.TabIndex = 33;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Visible = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOverwriteAll
            // 
            this.btnOverwriteAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOverwriteAll.BackColor = System.Drawing.Color.White;
            this.btnOverwriteAll.ForeColor = System.Drawing.Color.FromArgb(87, 189, 113);
            this.btnOverwriteAll.Location = new System.Drawing.Point(247, 322);
            this.btnOverwriteAll.Name = "btnOverwriteAll";
            this.btnOverwriteAll.Size = new System.Drawing.Size(78, 41);
            this.btnOverwriteAll.TabIndex = 30;
            this.btnOverwriteAll.Text = "全部覆盖";
            this.btnOverwriteAll.UseVisualStyleBackColor = false;
            this.btnOverwriteAll.Visible = false;
            this.btnOverwriteAll.Click += new System.EventHandler(this.btnOverwriteAll_Click);
            // 
            // rtbInfo
            // 
            this.rtbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbInfo.BackColor = System.Drawing.Color.FromArgb(44, 173, 78);
            this.rtbInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbInfo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.rtbInfo.Font = new System.Drawing.Font("Microsoft YaHei", 14F);
            this.rtbInfo.ForeColor = System.Drawing.Color.White;
            this.rtbInfo.Location = new System.Drawing.Point(7, 43);
            this.rtbInfo.Name = "rtbInfo";
            this.rtbInfo.ReadOnly = true;
            this.rtbInfo.Size = new System.Drawing.Size(552, 273);
            this.rtbInfo.TabIndex = 34;
            this.rtbInfo.Text = "";
            // 
            // fadeTimer
            // 
            this.fadeTimer.Interval = 200;
            this.fadeTimer.Tick += new System.EventHandler(this.fadeTimer_Tick);
            // 
            // MsgBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(566, 365);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtHidden);
            this.Controls.Add(this.btnOverwriteAll);
            this.Controls.Add(this.btnOverwrite);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.rtbInfo);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 12F);
            this.Name = "MsgBox";
            this.ShowBorderLine = true;
            this.ShowClose = true;
            this.ShowMax = true;
            this.ShowMiddleLine = true;
            this.ShowMin = true;
            this.ShowTitle = true;
            this.ShowTitleHeight = 37;
            this.Text = "系统提示";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MsgBox_FormClosing);
            this.Load += new System.EventHandler(this.MsgBox_Load);
            this.Controls.SetChildIndex(this.rtbInfo, 0);
            this.Controls.SetChildIndex(this.btnNo, 0);
            this.Controls.SetChildIndex(this.btnYes, 0);
            this.Controls.SetChildIndex(this.btnOverwrite, 0);
            this.Controls.SetChildIndex(this.btnOverwriteAll, 0);
            this.Controls.SetChildIndex(this.txtHidden, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Brings the box to the front and makes it top-most when it is first shown.
        /// </summary>
        private void MsgBox_Load(object sender, EventArgs e)
        {
            base.ResetFont();
            this.BringToFront();
            this.TopMost = true;
            // The fade starts only when a display time in seconds was given. Otherwise the box
            // stays until a button closes it.
            if (DisplayTime > 0)
            {
                StartFade();
            }
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            result = DialogResult.Yes;
            // Yes maps to the caller's button set: OK and OKCancel give OK, YesNo gives Yes.
            if (buttons == MessageBoxButtons.OK)
            {
                result = DialogResult.OK;
                this.Close();
                return;
            }

            if (buttons == MessageBoxButtons.OKCancel)
            {
                result = DialogResult.OK;
                this.Close();
                return;
            }
            if (buttons == MessageBoxButtons.YesNo)
            {
                result = DialogResult.Yes;
                this.Close();
                return;
            }

            // Reached only for a button set other than the three handled above, and it closes with
            // Yes.
            this.Close();
        }

        private void btnOverwrite_Click(object sender, EventArgs e)
        {
            // Each Close fires MsgBox_FormClosing, which removes that box from openBoxes. Walking
            // from the last index down keeps the remaining indices valid while the list shrinks.
            int length = openBoxes.Count;
            int n = 0;
            while (n < length)
            {
                // Example with three registered boxes: n = 0, 1, 2 reads indices 2, 1, 0. The
                // count is taken before the loop, so the shrinking list does not change how many
                // boxes are closed.
                MsgBox form = openBoxes[length - n - 1];
                // A box may belong to another UI thread, so it has to be closed on its own thread.
                if (form.InvokeRequired)
                {
                    form.Invoke(new MethodInvoker(delegate
                    {
                        form.Close();
                    }));
                }
                else
                {
                    form.Close();
                }
                n++;
            }
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            result = DialogResult.Cancel;
            // No maps to Cancel except with YesNo, which gives No.
            if (buttons == MessageBoxButtons.OK)
            {
                result = DialogResult.Cancel;
                this.Close();
                return;
            }

            if (buttons == MessageBoxButtons.OKCancel)
            {
                result = DialogResult.Cancel;
                this.Close();
                return;
            }

            if (buttons == MessageBoxButtons.YesNo)
            {
                result = DialogResult.No;
                this.Close();
                return;
            }
            // Any other button set closes with Cancel.
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            result = DialogResult.Ignore;
            this.Close();
        }

        private void btnOverwriteAll_Click(object sender, EventArgs e)
        {
            result = DialogResult.Retry;
            this.Close();
        }

        /// <summary>
        /// Removing a box that is not in the list does nothing. Any exception from Remove is
        /// swallowed, so DialogResult is still set below.
        /// </summary>
        private void MsgBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                openBoxes.Remove(this);
            }
            catch
            {

            }
            // ShowDialog returns this value. Each button sets result before closing, and the
            // constructor sets a default for the title-bar close and for the fade timeout.
            this.DialogResult = result;
        }

        /// <summary>
        /// Closing from the title bar returns the No default. The using declaration disposes the
        /// box once ShowDialog returns.
        /// </summary>
        public static DialogResult ShowYesNo(string Title, string Info, Form FmParent = null)
        {
            using MsgBox ok = new MsgBox(Title, Info, MessageBoxButtons.YesNo);
            ok.TopMost = true;
            ok.BringToFront();
            DialogResult Result = ok.ShowDialog(FmParent);
            return Result;
        }

        /// <summary>
        /// A positive displaySecond makes the box fade and close itself after about that many
        /// seconds, and the call then returns the OK default.
        /// </summary>
        public static DialogResult ShowOk(string Title, string Info, Form FmParent = null,int displaySecond=0)
        {
            // When called off the owner's UI thread, the dialog is built and shown on that thread.
            // The result is passed out through the captured local.
            if (FmParent != null && FmParent.InvokeRequired)
            {
                // Starts as OK and is overwritten inside the delegate. Invoke waits for the
                // delegate to finish, so the value is set by the time it is returned.
                DialogResult invokeResult = DialogResult.OK;
                FmParent.Invoke(new MethodInvoker(delegate
                {
                    using MsgBox box = new MsgBox(Title, Info, MessageBoxButtons.OK);
                    box.TopMost = true;
                    box.DisplayTime = displaySecond;
                    openBoxes.Add(box);
                    invokeResult = box.ShowDialog(FmParent);
                }));
                return invokeResult;
            }
            using MsgBox ok = new MsgBox(Title, Info, MessageBoxButtons.OK);
            ok.TopMost = true;
            ok.DisplayTime = displaySecond;
            openBoxes.Add(ok);
            DialogResult result = ok.ShowDialog(FmParent);
            return result;
        }

        /// <summary>
        /// Closing from the title bar returns the Cancel default.
        /// </summary>
        public static DialogResult ShowOkCancel(string Title, string Info, Form FmParent = null)
        {
            using MsgBox ok = new MsgBox(Title, Info, MessageBoxButtons.OKCancel);
            ok.TopMost = true;
            openBoxes.Add(ok);
            DialogResult Result = ok.ShowDialog(FmParent);
            return Result;
        }

        /// <summary>
        /// Shows the file-copy button layout. Closing from the title bar returns Cancel.
        /// </summary>
        public static DialogResult ShowFile(string Title, string Info, Form FmParent = null)
        {
            using MsgBox ok = new MsgBox(Title, Info, MessageBoxButtons.OK, true);
            ok.TopMost = true;
            openBoxes.Add(ok);
            DialogResult Result = ok.ShowDialog(FmParent);
            return Result;
        }

        /// <summary>
        /// Closing here goes through MsgBox_FormClosing, so a box that fades out returns the
        /// default result its constructor set.
        /// </summary>
        private void fadeTimer_Tick(object sender, EventArgs e)
        {
            Opacity -= opacityStep;
            // The box closes once opacity falls below minOpacity rather than fading fully out.
            if (Opacity < minOpacity)
                Close();
        }

        private void StartFade()
        {
            // Worked example: DisplayTime 3 with the 200 ms interval gives 3000 / 200 = 15 ticks,
            // so each tick lowers opacity by (1 - 0.6) / 15 ≈ 0.027 and the box closes after about
            // 3 seconds. The tick count is integer division, and Load only calls this when
            // DisplayTime is positive, so the count is at least 5 and never zero.
            opacityStep = DisplayTime * 1000 / fadeTimer.Interval;
            opacityStep = (1 - minOpacity) / opacityStep;
            fadeTimer.Enabled = true;
        }

        /// <summary>
        /// Only the minimized state is passed on to ParentForm; other resizes leave it alone.
        /// </summary>
        private void MsgBox_ResizeEnd(object sender, EventArgs e)
        {
            // Minimizing this box also minimizes its parent form.
            if (ParentForm != null)
            {
                if (this.WindowState == FormWindowState.Minimized)
                {
                    ParentForm.WindowState = this.WindowState;
                }
              
            }
              
        }

    }
}
