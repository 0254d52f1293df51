/*
 * A hidden tray form that watches the background service over the named pipe. The constructor
 * registers autostart, starts a thread that polls service status and notifications every 15
 * seconds, and hides the window. Load turns the transferIcons images into tray icons, starts the
 * icon timer and opens the main window modally. trayStatus is written by the poller and the
 * service menu item, and read by the timer to pick or animate the icon. The static zt flag, set
 * through tszt, decides whether the poller restarts a stopped service or stops a running one.
 * Subclasses supply titleText, runName, serviceName, transferIcons and BuildMainForm.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace EvvaNex.Common
{
    public class EvvaNexTrayBase: EvvaNexFormBase
    {
        /// <summary>
        /// When true, the poller starts the service once it sees it stop; when false, the poller
        /// stops the service on every poll that gets an answer.
        /// </summary>
        private static bool zt = true;

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private Form mainForm;

        private Thread updateStatusThread;

        private NotifyIcon notifyIcon;

        private ContextMenuStrip contextMenu;

        private ToolStripMenuItem toolStripShowMainForm;

        private ToolStripMenuItem toolStripExitApplication;

        private ToolStripMenuItem toolStripServiceControl;

        private System.Windows.Forms.Timer updateIconTimer;

        private IContainer components = null;

        private int currentIconIndex = 0;

        private string trayStatus = TrayStatus.Stopped;

        /// <summary>
        /// Filled in Load from transferIcons: index 0 is shown for Waiting, 1 for Stopped, and 2
        /// onward are animation frames for Running.
        /// </summary>
        private IList<Icon> icons = new List<Icon>();

        private ILogView logView
        {
            get => mainForm as ILogView;
        }

        protected virtual string titleText { get => null; }

        protected virtual string runName { get => null; }

        protected virtual string serviceName { get => null; }

        protected virtual ImageList transferIcons { get => null; }

        private bool isRunning = true;

        public EvvaNexTrayBase()
        {
            InitializeComponent();
            // Skipped in the designer, so opening the form there neither writes the registry nor
            // starts the poller.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                SetAutoStart();
                StartUpdateStatusThread();
                Visible = false;
                // Set after InitializeComponent, which would otherwise leave the designer's
                // placeholder text.
                notifyIcon.Text = titleText;
            }
        }

        private void EvvaNexTrayBase_Load(object sender, EventArgs e)
        {
            try
            {
                if (transferIcons != null && transferIcons.Images.Count > 0)
                {
                    foreach (System.Drawing.Bitmap bitmap in transferIcons.Images)
                    {
                        icons.Add(System.Drawing.Icon.FromHandle(bitmap.GetHicon()));
                    }
                    notifyIcon.Icon = icons[0];
                }
            }
            catch (ExternalException ex)
            {
                logger.Error(ex, "设置托盘图标时出错");
                // GetHicon failures fall back to the standard application icon.
                notifyIcon.Icon = System.Drawing.SystemIcons.Application; // 使用默认图标作为后备
            }

            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                updateIconTimer.Start();
                // ShowMainForm shows the window with ShowDialog, so this handler does not return
                // until the main window closes; the modal loop keeps the tray responsive.
                ShowMainForm(null, null);
            }
        }

        public static void tszt(bool tt)
        {
            zt = tt;
        }

        private void StartUpdateStatusThread()
        {
            updateStatusThread = new Thread(UpdateStatus);
            updateStatusThread.Start();
        }

        /// <summary>
        /// The loop is stopped only by clearing isRunning. After the first await it continues
        /// without the UI thread's synchronisation context.
        /// </summary>
        private async void UpdateStatus()
        {
            while (isRunning)
            {
                try
                {
                    string status = await NamedPipeHelper.Instance.SendPipeMessageAsync<string, string>(MessageType.Status, null);
                    // No reply counts as the service being down. The notification and restart
                    // happen only on the change to Stopped, not on every failed poll.
                    if (status == null)
                    {
                        if (trayStatus != TrayStatus.Stopped)
                        {
                            trayStatus = TrayStatus.Stopped;
                            if (zt)
                            {
                                ShowNotification("服务停止 正在启动");
                                ServiceHelper.Instance.Start(serviceName);
                            }
                        }
                    }
                    else
                    {
                        if (!zt)
                        {
                            ServiceHelper.Instance.Stop(serviceName);
                        }
                        // The reply is stored as received; updateIconTimer_Tick compares it with
                        // the TrayStatus values.
                        if (trayStatus != status)
                        {
                            trayStatus = status;
                        }
                    }

                    // The Notify command empties the service's list, so each message is shown as a
                    // balloon once.
                    var notify = await NamedPipeHelper.Instance.SendPipeMessageAsync<string, IList<string>>(MessageType.Notify, null);
                    if (notify != null && notify.Count > 0)
                    {
                        foreach (var message in notify)
                        {
                            ShowNotification(message);
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "管道客户端出错");
                }

                Thread.Sleep(15000);
            }
        }

        protected void ShowMainForm(object sender, EventArgs e)
        {
            logger.Trace("打开管理页面");
            // If the window is already open it is restored and focused instead of a second one
            // being created.
            if (mainForm != null)
            {
                mainForm.WindowState = FormWindowState.Normal;
                mainForm.Activate();
            }
            else
            {
                // The using block disposes the window after the modal loop ends, and the field is
                // reset so the next call builds a new one.
                using (mainForm = BuildMainForm())
                {
                    mainForm.ShowDialog();
                }
                mainForm = null;
                if (!isRunning)
                {
                    // 退出 was chosen while the window was open: end the program from the tray's own loop
                    BeginInvoke(new Action(Application.Exit));
                }
            }
            logger.Trace("关闭管理页面");
        }

        protected virtual Form BuildMainForm()
        {
            return new Form();
        }

        private void ExitApplication(object sender, EventArgs e)
        {
            // Answering Yes also stops the service; either way the tray then shuts down.
            if(MessageBox.Show("是否同时停止后台服务？", "退出", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                ServiceHelper.Instance.Stop(serviceName);
            }
            isRunning = false;
            notifyIcon.Visible = false;
            if (mainForm != null)
            {
                // ShowMainForm disposes the window and ends the program once the window's loop has returned
                mainForm.Close();
            }
            else
            {
                Application.Exit();
            }
        }

        private void SetAutoStart()
        {
            // 设置为启动服务
            Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
            if (registryKey == null)
            {
                registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
            }
            // Registers the executable under the current user's Run key, so the tray starts at
            // logon.
            registryKey.SetValue(runName, Application.ExecutablePath);
            registryKey.Close();
        }

        private void ShowNotification(string message)
        {
            notifyIcon.BalloonTipTitle = "服务状态";
            notifyIcon.BalloonTipText = message;
            notifyIcon.ShowBalloonTip(3000);
        }

        /// <summary>
        /// Sets trayStatus right away; the next poll replaces it with the service's real answer.
        /// </summary>
        private void toolStripServiceControl_Click(object sender, EventArgs e)
        {
            if (trayStatus == TrayStatus.Stopped)
            {
                ServiceHelper.Instance.Start(serviceName);
                trayStatus = TrayStatus.Waiting;
            }
            else
            {
                ServiceHelper.Instance.Stop(serviceName);
                trayStatus = TrayStatus.Stopped;
            }
        }

        private void updateIconTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Needs more than two images, so that at least one animation frame exists after
                // the Waiting and Stopped icons.
                if (transferIcons != null && transferIcons.Images.Count > 2)
                {
                    switch (trayStatus)
                    {
                        case TrayStatus.Running:
                            // With 5 images, the index cycles 0, 1, 2 and the icon shown cycles
                            // icons[2], icons[3] and icons[4].
                            currentIconIndex = (currentIconIndex + 1) % (transferIcons.Images.Count - 2);
                            notifyIcon.Icon = icons[currentIconIndex + 2];
                            break;
                        case TrayStatus.Stopped:
                            notifyIcon.Icon = icons[1];
                            break;
                        case TrayStatus.Waiting:
                            notifyIcon.Icon = icons[0];
                            break;
                    }
                }
                
            }
            catch (Exception ex)
            {
                logger.Error(ex, "更新托盘图标失败");
            }
        }

        #region 非托管操作

        /// <summary>
        /// 释放正在使用的所有资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，则为true；否则为false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if(updateStatusThread != null) updateStatusThread.Abort();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the tray menu (open settings, service control hidden by default, exit),
        /// double-click to open the main window, and a 1-second icon timer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EvvaNexTrayBase));
            this.notifyIcon = new NotifyIcon(this.components);
            this.contextMenu = new ContextMenuStrip(this.components);
            this.toolStripShowMainForm = new ToolStripMenuItem();
            this.toolStripServiceControl = new ToolStripMenuItem();
            this.toolStripExitApplication = new ToolStripMenuItem();
            this.updateIconTimer = new System.Windows.Forms.Timer(this.components);
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.contextMenu;
            this.notifyIcon.Icon = ((Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "notifyIcon";
            this.notifyIcon.Visible = true;
            this.notifyIcon.DoubleClick += new EventHandler(this.ShowMainForm);
            // 
            // contextMenu
            // 
            this.contextMenu.Font = new Font("Segoe UI", 9F);
            this.contextMenu.ImageScalingSize = new Size(28, 28);
            this.contextMenu.Items.AddRange(new ToolStripItem[] {
            this.toolStripShowMainForm,
            this.toolStripServiceControl,
            this.toolStripExitApplication});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new Size(101, 70);
            // 
            // toolStripShowMainForm
            // 
            this.toolStripShowMainForm.Name = "toolStripShowMainForm";
            this.toolStripShowMainForm.Size = new Size(100, 22);
            this.toolStripShowMainForm.Text = "设置";
            this.toolStripShowMainForm.Click += new EventHandler(this.ShowMainForm);
            // 
            // toolStripServiceControl
            // 
            this.toolStripServiceControl.Name = "toolStripServiceControl";
            this.toolStripServiceControl.Size = new Size(100, 22);
            this.toolStripServiceControl.Text = "启动";
            this.toolStripServiceControl.Visible = false;
            this.toolStripServiceControl.Click += new EventHandler(this.toolStripServiceControl_Click);
            // 
            // toolStripExitApplication
            // 
            this.toolStripExitApplication.Name = "toolStripExitApplication";
            this.toolStripExitApplication.Size = new Size(100, 22);
            this.toolStripExitApplication.Text = "退出";
            this.toolStripExitApplication.Click += new EventHandler(this.ExitApplication);
            // 
            // updateIconTimer
            // 
            this.updateIconTimer.Interval = 1000;
            this.updateIconTimer.Tick += new EventHandler(this.updateIconTimer_Tick);
            // 
            // EvvaNexTrayBase
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(188, 61);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(35, 16, 35, 16);
            this.Name = "EvvaNexTrayBase";
            this.ShowInTaskbar = false;
            this.Text = "Tray";
            this.WindowState = FormWindowState.Minimized;
            this.Load += new EventHandler(this.EvvaNexTrayBase_Load);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion 非托管操作
    }
}
