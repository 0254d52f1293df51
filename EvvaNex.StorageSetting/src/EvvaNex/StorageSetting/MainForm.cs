/*
 * Lets the user manage storage backup tasks that a local service holds, and watches for a newer
 * client version. On load the form asks the service for its task list over a named pipe and binds
 * it to taskView. A 10-second timer then refreshes the task statuses. The add, edit, delete and
 * pause handlers each send one pipe message, and on success they update taskView through Invoke. A
 * separate timer starts a version check on a worker thread and reloads the upgrade web panel
 * docked at the bottom. The check re-arms that timer through BeginInvoke only when no newer
 * version exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Management;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Sockets;

using EvvaNex.Common;

using NLog;
using SELDABEX;
using System.Web;
using EvvaNex.Business;
using System.Threading.Tasks;
using Nancy.Json;
using System.Security.Cryptography;

using Microsoft.VisualBasic;
using System.Reflection;

using EvvaNex.Common.Controls;

namespace EvvaNex.StorageSetting
{
    /// <summary>
    /// Main window. Task changes go to the local backup service over a named pipe, and the list
    /// view is updated only after the service reports success.
    /// </summary>
    public class MainForm : EvvaNexMainFormBase
    {
        /// <summary>
        /// Shared by the whole class, but only the pause handler writes to it, when its pipe call
        /// throws.
        /// </summary>
        private static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();

        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tAdmin;
        private System.Windows.Forms.TabPage tMonitor;
        private System.Windows.Forms.TextBox txtInfo;
        private System.Windows.Forms.Button btnServiceInfo;
        /// <summary>
        /// The task list control. Its four events are wired in InitializeComponent to the taskView_
        /// handlers, and every change to it below runs inside Invoke after a reply from the
        /// service.
        /// </summary>
        private TaskViewList taskView;
        /// <summary>
        /// Interval is 10000 ms, set in InitializeComponent. It stays off until MainForm_Load has
        /// tried to bind the tasks.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tlPanelRemark;
        private System.Windows.Forms.Panel plUpgradeInfo;
        private System.Windows.Forms.WebBrowser webBrowserUpgrade;
        private System.Windows.Forms.Panel plTaskList;
        /// <summary>
        /// Enabled in InitializeComponent with a 601000 ms interval, so the first check fires 601
        /// seconds after the form is built. The Tick handler turns it off, and only the worker
        /// thread turns it back on.
        /// </summary>
        private System.Windows.Forms.Timer updateTimer;

        public MainForm()
        {
            // Must run before ConfigureNLog, because txtInfo is null until the designer code
            // creates it.
            InitializeComponent();
            ConfigureNLog(txtInfo);
            this.DoubleBuffered = true;
            this.ControlBox = true;
        }

        /// <summary>
        /// Looks up a text by numeric id in the shared resource table. The control names, captions,
        /// messages and the upgrade page address in this form all come through here.
        /// </summary>
        private static string GetResourceString(int id)
        {
            return ResourceStrings.Strings.GetString(id);
        }

        #region 窗口特效
        /// <summary>
        /// 为什么Winform会闪烁的终极解决方案
        /// </summary> 
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // WS_EX_COMPOSITED paints the window and all its child controls double-buffered in
                // one pass. This stops the flicker that DoubleBuffered alone does not prevent for
                // child controls.
                cp.ExStyle |= 0x02000000;    // Turn on WS_EX_COMPOSITED 
                return cp;
            } 
        }
        #endregion

        /// <summary>
        /// If the pipe reply is null, refreshTaskDisplay binds nothing, yet timer1 and the upgrade
        /// page still start below.
        /// </summary>
        private async void MainForm_Load(object sender, EventArgs e)
        {
            // Tasks are bound before timer1 starts, so the first status refresh runs against a
            // filled list.
            await refreshTaskDisplay();

            timer1.Enabled = true;
            // Starts loading the same address that updateTimer_Tick later checks for its marker
            // and reloads.
            webBrowserUpgrade.Url = new Uri(GetResourceString(1276));
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // A Windows Forms timer, so this runs on the UI thread every 10 seconds once
            // MainForm_Load enables it.
            taskView.refreshStatus();
        }

        private void updateTimer_Tick(object sender, EventArgs e)
        {
            // The timer stays off while a version check runs, so checks never overlap. The worker
            // thread turns it back on only when no newer version is found.
            updateTimer.Enabled = false;
            // The version lookup is a network call, so it runs off the UI thread.
            // _updateClientVersion sends its results back through BeginInvoke.
            new Thread(new ThreadStart(_updateClientVersion)).Start();
            // Reloads the current page before the marker check below reads DocumentText.
            webBrowserUpgrade.Refresh();
            try
            {
                // If the page lacks the expected marker text, it is reloaded from the URL. If it
                // still lacks the marker, the HTML is fetched directly and assigned as the
                // document text.
                if (!webBrowserUpgrade.DocumentText.Contains(GetResourceString(1262)))
                {
                    webBrowserUpgrade.Visible = false;
                    webBrowserUpgrade.Url = new Uri(GetResourceString(1276));
                    webBrowserUpgrade.Visible = true;
                    webBrowserUpgrade.Refresh();
                    if (!webBrowserUpgrade.DocumentText.Contains(GetResourceString(1262)))
                    {
                        // Last fallback: the HTML is fetched with NetHelper and set as
                        // DocumentText, so the browser's own navigation is skipped.
                        webBrowserUpgrade.DocumentText = NetHelper.HttpGetText(GetResourceString(1276));
                    }
                }
                else
                {
                    webBrowserUpgrade.Visible = true;
                    webBrowserUpgrade.Refresh();
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 更新客户端版本号
        /// </summary>
        private void _updateClientVersion() {
            try
            {
                string downloadUrl = "";
                string webVersion = NetHelper.GetWebAppVersion(SELDABEX.AppGlobals.AppName, ref downloadUrl);
                // Built on the worker thread and captured by the dialog lambda below, which writes
                // the updater to this path and starts it from there.
                string updateFile = (System.Windows.Forms.Application.StartupPath + GetResourceString(1684)).Replace(GetResourceString(1712), GetResourceString(1720));
                // When isNew is true, the else branch is skipped, so updateTimer is not re-enabled
                // whichever answer the user gives.
                bool isNew = SELDABEX.AppGlobals.IsNewVersion(webVersion, SELDABEX.AppGlobals.VerSion);

                if (isNew)
                {
                    string promptText = GetResourceString(1726) + SELDABEX.AppGlobals.VerSion + GetResourceString(1738) + webVersion + GetResourceString(1752);

                    // BeginInvoke does not block this worker thread while the Yes/No dialog is
                    // open.
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        // Runs on the UI thread through BeginInvoke, so the dialog can take this
                        // form as its owner.
                        bool bConfirm = SELDABEX.MsgBox.ShowYesNo(GetResourceString(8400), promptText + GetResourceString(14196), this) == DialogResult.Yes;

                        if (bConfirm)
                        {
                            // Read before the file is released, and passed to the updater as its
                            // command line.
                            string updateShellCmd = SELDABEX.AppGlobals.GetNetAppUpdatePar();
                            bool result = SELDABEX.AppGlobals.ReleaseFile(GetResourceString(14280), updateFile, GetResourceString(2236), true);
                            if (result)
                            {
                                // The updater is started only if the file was released
                                // successfully.
                                Process.Start(updateFile, updateShellCmd);
                            }
                            // Once the user confirms, the app exits whether or not the updater
                            // started.
                            SELDABEX.AppGlobals.ExitApp();
                        }
                    }));
                }
                else
                {
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        // Back on the UI thread, this re-arms the check for another 601000 ms
                        // interval.
                        updateTimer.Enabled = true;
                    }));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Requests the full task list with a null payload and rebinds the view with the reply.
        /// Only MainForm_Load calls it in this form.
        /// </summary>
        private async Task refreshTaskDisplay()
        {
            // The type arguments are the request type and the reply type. Here that is a
            // string-typed request and a task list reply.
            var tasks = await NamedPipeHelper.Instance.SendPipeMessageAsync<string, IList<BackupStorageTask>>(GetResourceString(14306), null);
            // A null reply leaves the current list as it is.
            if (tasks != null)
            {
                // Invoke lets this run whichever thread the await resumes on.
                taskView.Invoke(new Action(() =>
                {
                    taskView.bindStorageTasks(tasks);
                }));
            }
        }

        /// <summary>
        /// Add flow: the dialog, then saving the keep count, then the add over the pipe with one
        /// retry, then the task is mirrored into the list.
        /// </summary>
        private async void btnServiceInfo_Click(object sender, EventArgs e)
        {
            using (TaskDetail detail = new TaskDetail())
            {
                detail.StartPosition = FormStartPosition.CenterParent;
                // A cancelled dialog ends here, and the using block still disposes it.
                if (detail.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The keep count is saved before the task is sent to the service. If it fails, no
                // task is added.
                bool saved = await FtpClientHelper.UpdateTaskKeepCount(detail.transTask);
                if (!saved)
                {
                    MessageBox.Show(this, GetResourceString(14410), GetResourceString(82), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The reply is the id the service gave the new task.
                int id = await NamedPipeHelper.Instance.SendPipeMessageAsync<BackupStorageTask, int>(GetResourceString(14324), detail.transTask);
                // An id of 0 is treated as a failed add. The service is initialized and the add is
                // retried once; any id above 0 is success.
                if (id == 0)
                {
                    // The four resource texts are passed through as given. The result of this call
                    // is not checked, so only the retry below decides success.
                    ServiceHelper.Instance.InitializeService(GetResourceString(1758), GetResourceString(1776), GetResourceString(1830), GetResourceString(1916));
                    id = await NamedPipeHelper.Instance.SendPipeMessageAsync<BackupStorageTask, int>(GetResourceString(14324), detail.transTask);
                }

                if (id > 0)
                {
                    // Storing the id lets the later pause, edit and delete calls refer to this
                    // task. For example, if the first send returns 0 and the retry returns 7, the
                    // task gets Id 7 and is added. If the retry also returns 0, the failure
                    // message is shown.
                    detail.transTask.Id = id;
                    // Invoke throws when the control has no window handle yet, so the list update
                    // is skipped in that case.
                    if (taskView.IsHandleCreated)
                    {
                        taskView.Invoke(new Action(() =>
                        {
                            taskView.addTask(detail.transTask);
                        }));
                    }
                    MessageBox.Show(this, GetResourceString(14342), GetResourceString(188), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(this, GetResourceString(14358), GetResourceString(82), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private async void taskView_TaskDelete(object sender, TaskOperateEventArgs args)
        {
            // Nothing is sent to the service unless the user picks OK.
            if (MessageBox.Show(this, GetResourceString(14444), GetResourceString(14466), MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }

            // Only the task id is sent, and the reply says whether the service removed the task.
            bool result = await NamedPipeHelper.Instance.SendPipeMessageAsync<int, bool>(GetResourceString(14478), args.Task.Id);
            if (result)
            {
                if (taskView.IsHandleCreated)
                {
                    taskView.Invoke(new Action(() =>
                    {
                        // Goes through removeTask, which forwards the task to the view.
                        removeTask(args.Task);
                    }));
                }
                MessageBox.Show(this, GetResourceString(14496), GetResourceString(188), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(this, GetResourceString(14512), GetResourceString(82), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private async void taskView_TaskSetting(object sender, TaskOperateEventArgs args)
        {
            // Opens in edit mode on the existing task. detail.transTask is what gets sent, and on
            // success it replaces the entry through updateTask.
            using (TaskDetail detail = new TaskDetail(DisplayMode.Edit, args.Task))
            {
                detail.StartPosition = FormStartPosition.CenterParent;
                if (detail.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                bool result = await NamedPipeHelper.Instance.SendPipeMessageAsync<BackupStorageTask, bool>(GetResourceString(14714), detail.transTask);
                if (result)
                {
                    if (taskView.IsHandleCreated)
                    {
                        taskView.Invoke(new Action(() =>
                        {
                            taskView.updateTask(detail.transTask);
                        }));
                    }
                    MessageBox.Show(this, GetResourceString(14732), GetResourceString(188), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(this, GetResourceString(14748), GetResourceString(82), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private async void taskView_TaskPause(object sender, TaskOperateEventArgs args)
        {
            // The status is changed in place on args.Task before sending, so this copy lets the
            // failure and exception paths restore it.
            BTaskStatus previousStatus = args.Task.Status;
            // A task that is executing cannot be paused or resumed.
            if (previousStatus.Equals(BTaskStatus.Running))
            {
                MessageBox.Show(this, GetResourceString(14544), GetResourceString(82), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The label is chosen before the status flips, so it names the action the user asked
            // for. A paused task goes back to the default status; any other status becomes paused.
            string actionText = args.Task.Status.Equals(BTaskStatus.Stopped) ? GetResourceString(14580) : GetResourceString(14572);
            // For example, a Stopped task is sent as Waiting under the first label, and a Waiting
            // task is sent as Stopped under the second.
            if (args.Task.Status.Equals(BTaskStatus.Stopped))
            {
                args.Task.Status = BTaskStatus.Waiting;
            }
            else
            {
                args.Task.Status = BTaskStatus.Stopped;
            }

            try
            {
                // The whole task is sent with its new status. Because this call is inside the try,
                // a thrown pipe error also restores the status.
                bool result = await NamedPipeHelper.Instance.SendPipeMessageAsync<BackupStorageTask, bool>(GetResourceString(14588), args.Task);
                if (result)
                {
                    if (taskView.IsHandleCreated)
                    {
                        taskView.Invoke(new Action(() =>
                        {
                            // Receives the task object whose status has already been changed.
                            taskView.updateStatus(args.Task);
                        }));
                    }
                    MessageBox.Show(this, actionText + GetResourceString(14606), GetResourceString(188), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // The service did not change the task, so it keeps its status.
                    args.Task.Status = previousStatus;
                    MessageBox.Show(this, GetResourceString(14618), GetResourceString(82), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                args.Task.Status = previousStatus;
                // The exception goes to the log. The status was already restored on the line
                // above.
                logger.Error(ex, GetResourceString(14650));
                MessageBox.Show(this, GetResourceString(14668), GetResourceString(210), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Sends nothing to the service. It only opens the execution list for the clicked task.
        /// </summary>
        private void taskView_OpenExecute(object sender, TaskOperateEventArgs e)
        {
            if (taskView.IsHandleCreated)
            {
                taskView.Invoke(new Action(() =>
                {
                    // Shown modally, and disposed when it closes.
                    using (ExecList execList = new ExecList(e.Task))
                    {
                        execList.StartPosition = FormStartPosition.CenterParent;
                        // In the default transfer mode the title shows the server path; in the
                        // other mode it shows the client path.
                        if (e.Task.Mode == TransMode.PULL)
                        {
                            execList.Text = GetResourceString(14180) + e.Task.ServerPath + GetResourceString(14186) + e.Task.ServerIp;
                        }
                        else
                        {
                            execList.Text = GetResourceString(14180) + e.Task.ClientPath + GetResourceString(14186) + e.Task.ServerIp;
                        }
                        execList.ShowDialog();
                    }
                }));
            }
        }

        /// <summary>
        /// Its only caller is the delete handler, which calls it inside Invoke.
        /// </summary>
        private void removeTask(BackupStorageTask task)
        {
            taskView.removeTask(task);
        }

        /// <summary>
        /// The container owns both timers, because they were created with it, so disposing it stops
        /// them before the base disposal runs.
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
        /// Designer layout. Control names and texts come from the resource string table.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tAdmin = new System.Windows.Forms.TabPage();
            this.tlPanelRemark = new System.Windows.Forms.TableLayoutPanel();
            this.btnServiceInfo = new System.Windows.Forms.Button();
            this.taskView = new EvvaNex.Common.Controls.TaskViewList();
            this.tMonitor = new System.Windows.Forms.TabPage();
            this.txtInfo = new System.Windows.Forms.TextBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.plUpgradeInfo = new System.Windows.Forms.Panel();
            this.webBrowserUpgrade = new System.Windows.Forms.WebBrowser();
            this.plTaskList = new System.Windows.Forms.Panel();
            this.updateTimer = new System.Windows.Forms.Timer(this.components);
            this.tabControl.SuspendLayout();
            this.tAdmin.SuspendLayout();
            this.tlPanelRemark.SuspendLayout();
            this.tMonitor.SuspendLayout();
            this.plUpgradeInfo.SuspendLayout();
            this.plTaskList.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tAdmin);
            this.tabControl.Controls.Add(this.tMonitor);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Font = new System.Drawing.Font(GetResourceString(296), 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(35, 16, 35, 16);
            this.tabControl.Name = GetResourceString(1342);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(709, 494);
            this.tabControl.TabIndex = 0;
            // 
            // tAdmin
            // 
            this.tAdmin.Controls.Add(this.tlPanelRemark);
            this.tAdmin.Location = new System.Drawing.Point(4, 34);
            this.tAdmin.Margin = new System.Windows.Forms.Padding(0);
            this.tAdmin.Name = GetResourceString(1374);
            this.tAdmin.Size = new System.Drawing.Size(701, 456);
            this.tAdmin.TabIndex = 0;
            this.tAdmin.Text = GetResourceString(1254);
            this.tAdmin.UseVisualStyleBackColor = true;
            // 
            // tlPanelRemark
            // 
            this.tlPanelRemark.ColumnCount = 1;
            this.tlPanelRemark.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlPanelRemark.Controls.Add(this.btnServiceInfo, 0, 1);
            this.tlPanelRemark.Controls.Add(this.taskView, 0, 0);
            this.tlPanelRemark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlPanelRemark.Location = new System.Drawing.Point(0, 0);
            this.tlPanelRemark.Margin = new System.Windows.Forms.Padding(5);
            this.tlPanelRemark.Name = GetResourceString(1400);
            this.tlPanelRemark.RowCount = 2;
            this.tlPanelRemark.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlPanelRemark.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlPanelRemark.Size = new System.Drawing.Size(701, 456);
            this.tlPanelRemark.TabIndex = 6;
            // 
            // btnServiceInfo
            // 
            this.btnServiceInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnServiceInfo.AutoSize = true;
            this.btnServiceInfo.Font = new System.Drawing.Font(GetResourceString(296), 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnServiceInfo.Location = new System.Drawing.Point(319, 413);
            this.btnServiceInfo.Margin = new System.Windows.Forms.Padding(5);
            this.btnServiceInfo.Name = GetResourceString(1460);
            this.btnServiceInfo.Size = new System.Drawing.Size(62, 35);
            this.btnServiceInfo.TabIndex = 4;
            this.btnServiceInfo.Text = GetResourceString(1490);
            this.btnServiceInfo.UseVisualStyleBackColor = true;
            this.btnServiceInfo.Click += new System.EventHandler(this.btnServiceInfo_Click);
            // 
            // taskView
            // 
            this.taskView.AutoScroll = true;
            this.taskView.BackColor = System.Drawing.Color.White;
            this.taskView.Location = new System.Drawing.Point(0, 0);
            this.taskView.Margin = new System.Windows.Forms.Padding(0);
            this.taskView.Name = GetResourceString(1498);
            this.taskView.Size = new System.Drawing.Size(701, 406);
            this.taskView.TabIndex = 5;
            this.taskView.Tasks = null;
            this.taskView.TaskType = TaskType.Storage;
            this.taskView.TaskDelete += new EvvaNex.Common.Controls.TaskViewList.TaskDeleteEventHandler(this.taskView_TaskDelete);
            this.taskView.TaskSetting += new EvvaNex.Common.Controls.TaskViewList.TaskSettingEventHandler(this.taskView_TaskSetting);
            this.taskView.TaskPause += new EvvaNex.Common.Controls.TaskViewList.TaskPauseEventHandler(this.taskView_TaskPause);
            this.taskView.OpenExecute += new EvvaNex.Common.Controls.TaskViewList.OpenExecuteEventHandler(this.taskView_OpenExecute);
            // 
            // tMonitor
            // 
            this.tMonitor.Controls.Add(this.txtInfo);
            this.tMonitor.Location = new System.Drawing.Point(4, 34);
            this.tMonitor.Margin = new System.Windows.Forms.Padding(0);
            this.tMonitor.Name = GetResourceString(1526);
            this.tMonitor.Size = new System.Drawing.Size(701, 456);
            this.tMonitor.TabIndex = 1;
            this.tMonitor.Text = GetResourceString(1550);
            this.tMonitor.UseVisualStyleBackColor = true;
            // 
            // txtInfo
            // 
            this.txtInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtInfo.Location = new System.Drawing.Point(0, 0);
            this.txtInfo.Margin = new System.Windows.Forms.Padding(5);
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = GetResourceString(1558);
            this.txtInfo.ReadOnly = true;
            this.txtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtInfo.Size = new System.Drawing.Size(701, 456);
            this.txtInfo.TabIndex = 0;
            // 
            // timer1
            // 
            this.timer1.Interval = 10000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // plUpgradeInfo
            // 
            this.plUpgradeInfo.Controls.Add(this.webBrowserUpgrade);
            this.plUpgradeInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plUpgradeInfo.Location = new System.Drawing.Point(0, 494);
            this.plUpgradeInfo.Name = GetResourceString(1582);
            this.plUpgradeInfo.Size = new System.Drawing.Size(709, 69);
            this.plUpgradeInfo.TabIndex = 1;
            // 
            // webBrowserUpgrade
            // 
            this.webBrowserUpgrade.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserUpgrade.Location = new System.Drawing.Point(0, 0);
            this.webBrowserUpgrade.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserUpgrade.Name = GetResourceString(1598);
            this.webBrowserUpgrade.ScrollBarsEnabled = false;
            this.webBrowserUpgrade.Size = new System.Drawing.Size(709, 69);
            this.webBrowserUpgrade.TabIndex = 0;
            // 
            // plTaskList
            // 
            this.plTaskList.Controls.Add(this.tabControl);
            this.plTaskList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plTaskList.Location = new System.Drawing.Point(0, 0);
            this.plTaskList.Name = GetResourceString(1624);
            this.plTaskList.Size = new System.Drawing.Size(709, 494);
            this.plTaskList.TabIndex = 2;
            // 
            // updateTimer
            // 
            this.updateTimer.Enabled = true;
            this.updateTimer.Interval = 601000;
            this.updateTimer.Tick += new System.EventHandler(this.updateTimer_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(709, 563);
            this.Controls.Add(this.plTaskList);
            this.Controls.Add(this.plUpgradeInfo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(GetResourceString(1206))));
            this.Margin = new System.Windows.Forms.Padding(35, 16, 35, 16);
            this.MinimumSize = new System.Drawing.Size(725, 517);
            this.Name = GetResourceString(1640);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = GetResourceString(1660);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.tabControl.ResumeLayout(false);
            this.tAdmin.ResumeLayout(false);
            this.tlPanelRemark.ResumeLayout(false);
            this.tlPanelRemark.PerformLayout();
            this.tMonitor.ResumeLayout(false);
            this.tMonitor.PerformLayout();
            this.plUpgradeInfo.ResumeLayout(false);
            this.plTaskList.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
