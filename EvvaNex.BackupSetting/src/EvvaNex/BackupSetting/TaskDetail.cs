/*
 * A modal dialog adds, edits or shows one backup task in Add, Edit or View mode. The constructor
 * fixes the mode and the task object. The Load handler copies the task into the controls, disables
 * controls by mode and lays out the pre-exec row. Paired checkboxes act as radio pairs through
 * their CheckedChanged handlers. In Add mode, server-port and thread-count changes recompute the
 * ports through AdjustPorts, which checks the active TCP listeners. Save validates the inputs in a
 * fixed order and writes them back into the same task object, then closes with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using NLog;
using EvvaNex.Business;
using EvvaNex.Common;

namespace EvvaNex.BackupSetting
{
    /// <summary>
    /// Dialog that adds, edits or shows one BackupStorageTask. Save writes the inputs into
    /// transTask and closes with DialogResult.OK, and the caller reads the result from that same
    /// object.
    /// </summary>
    public class TaskDetail : EvvaNexFormBase
    {

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Load reads this object to fill the controls, and Save writes the inputs back into it. In
        /// Edit mode it is the caller's own object, so a saved edit changes that object in place.
        /// </summary>
        public BackupStorageTask transTask { get; set; }
        /// <summary>
        /// Set once by the constructor. Load uses it to pick the title and the disabled controls,
        /// Save uses it to choose which port checks run, and AdjustPorts returns at once unless it
        /// is Add.
        /// </summary>
        private DisplayMode displayMode;
        /// <summary>
        /// Form height when the pre-exec row is shown. Without that row the form is 50 smaller.
        /// </summary>
        private int formHeight = 600;
        private System.ComponentModel.IContainer components = null;

        private Label lblPreExec;
        private Label lblServerPath;
        private Label lblSchedule;
        private Label lblServerIp;
        private Label lblPassword;
        private Label lblThreadCount;
        private TextBox txtbxPreExec;
        private TextBox txtbxStoragePath;
        private TextBox txtbxPassword;
        private Button btnSelectPreExec;
        private Label lblTitle;
        private Button btnSave;
        private CheckBox chkCover;
        private CheckBox chkKeep;
        private Label lblUnfinished;
        private Button btnCancel;
        private Button btnSelectStoragePath;
        private TextBox txtbxServerPort;
        private Label lblServerPort;
        private ComboBox cbxIp;
        private CheckBox chkEveryDay;
        private CheckBox chkEveryWeek;
        private Label lblMinutes;
        private ComboBox cbxWeekday;
        private DateTimePicker dtpTime;
        private Label lblTimeSuffix;
        /// <summary>
        /// The designer gives it a minimum of 1 and a value of 10. AdjustPorts uses its value to
        /// set the width of the data port range, 4 ports per thread.
        /// </summary>
        private NumericUpDown nudThreadCount;
        private Label lblMode;
        private CheckBox chkTimeTask;
        private CheckBox chkSingleTask;
        private Button btnGeneratePassword;
        private Label lblDataPort;
        private TextBox txtbxPortStart;
        private TextBox txtbxPortEnd;
        private Label lblPortSeparator;
        /// <summary>
        /// Holds 1 to 999999 minutes. Its Value is saved as EveryMinutes only while the interval
        /// checkbox is checked.
        /// </summary>
        private NumericUpDown nudEveryMinutes;

        /// <summary>
        /// Add mode. A new task starts from the last saved task, or from BackupStorageTask.Default
        /// when there is none. The storage path is cleared so the user must pick one.
        /// </summary>
        public TaskDetail()
        {
            // A null result passes through the cast and falls back to BackupStorageTask.Default on
            // the next assignment but one.
            BackupStorageTask lastTask = (BackupStorageTask)DatabaseHelper.GetLastTask();
            displayMode = DisplayMode.Add;
            this.transTask = lastTask ?? BackupStorageTask.Default;
            this.transTask.ServerPath = string.Empty;
            // CreateTime is stamped when the dialog opens, not when Save runs.
            this.transTask.CreateTime = DateTime.Now;

            // InitializeComponent only builds the controls, and Load copies the task values into
            // them later.
            InitializeComponent();
        }
        /// <summary>
        /// Used for Edit and View. The task is stored as given, so Save writes into the caller's
        /// object.
        /// </summary>
        public TaskDetail(DisplayMode displayMode, BackupStorageTask transTask)
        {
            this.displayMode = displayMode;
            this.transTask = transTask;
            InitializeComponent();
        }
        /// <summary>
        /// Order matters here. The IP list is filled first so that Add mode can select index 0. The
        /// schedule, handling and mode pairs come next, then the ports, password and thread count,
        /// and last the mode-specific disabling and layout.
        /// </summary>
        private void TaskDetail_Load(object sender, EventArgs e)
        {
            // Only IPv4 addresses of this host are offered.
            IPAddress[] addresses = Dns.GetHostAddresses(Dns.GetHostName());
            for (int i = 0; i < addresses.Length; i++)
            {
                IPAddress address = addresses[i];
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    this.cbxIp.Items.Add(address.ToString());
                }
            }
            // A null PreExec or ServerPath shows as an empty box.
            this.txtbxPreExec.Text = this.transTask.PreExec;
            this.txtbxStoragePath.Text = this.transTask.ServerPath;
            // If both EveryMinutes and Weekly are set, the weekly assignment two lines down wins.
            // Ticking chkEveryWeek runs its handler, which clears chkEveryDay. If both are empty,
            // neither box changes, and both stay unchecked.
            this.chkEveryDay.Checked = !string.IsNullOrEmpty(this.transTask.EveryMinutes);
            // The interval box shows its least value, 1, when the task has no interval schedule.
            this.nudEveryMinutes.Text = this.chkEveryDay.Checked ? this.transTask.EveryMinutes : "0";
            this.chkEveryWeek.Checked = !string.IsNullOrEmpty(this.transTask.Weekly);
            // Weekly is stored as "weekday,HH:mm", the format Save writes, so Split(',') gives the
            // day at [0] (its DayOfWeek number, the combo's index) and the time at [1].
            this.cbxWeekday.SelectedIndex = this.chkEveryWeek.Checked ? int.Parse(this.transTask.Weekly.Split(',')[0]) : 0;
            // Without a weekly schedule the picker starts at the current time, so a weekly box
            // ticked later defaults to now.
            this.dtpTime.Text = this.chkEveryWeek.Checked ? this.transTask.Weekly.Split(',')[1] : DateTime.Now.ToString("HH:mm");
            // Each checkbox pair acts as a radio pair. Its CheckedChanged handlers set the partner
            // to the opposite state, and they fire only on a real change, so the pair settles.
            this.chkCover.Checked = this.transTask.UnfinishedHandling == UnfinishedHandlingOption.ContinusBackup;
            // An UnfinishedHandling that matches neither option leaves both boxes unchecked.
            this.chkKeep.Checked = this.transTask.UnfinishedHandling == UnfinishedHandlingOption.PauseAndPrompt;
            // PUSH ticks the single-task box and PULL ticks the timed one. Each change also calls
            // UpdatePreExecRow, which resizes the form.
            this.chkSingleTask.Checked = this.transTask.Mode == TransMode.PUSH;
            this.chkTimeTask.Checked = this.transTask.Mode == TransMode.PULL;
            // The saved IP is shown even if it is not among this host's addresses. Add mode
            // replaces it below.
            this.cbxIp.Text = this.transTask.ServerIp;
            this.txtbxPortStart.Text = this.transTask.DataPortStart.ToString();
            this.txtbxPortEnd.Text = this.transTask.DataPortEnd.ToString();
            // Assigning Text raises TextChanged, which runs AdjustPorts in Add mode only. That can
            // move a busy port, and it refills the data port boxes just loaded. A thread count
            // other than the designer's 10 at the next line runs AdjustPorts again. Edit and View
            // keep the task's saved ports.
            this.txtbxServerPort.Text = this.transTask.ServerPort.ToString();
            this.txtbxPassword.Text = this.transTask.TransPassword;
            // NumericUpDown throws ArgumentOutOfRangeException for a value outside its range,
            // which is a minimum of 1 here and the default maximum of 100.
            this.nudThreadCount.Value = Convert.ToDecimal(this.transTask.ThreadCount);
            // Edit locks the fields that define the connection and storage: mode, path, threads,
            // IP and ports. It leaves the schedule, unfinished handling, pre-exec and password
            // editable. View also disables Save. Any other mode keeps the designer's titles and
            // enables everything.
            switch (displayMode)
            {
                case DisplayMode.Add:
                    this.Text = "添加任务";
                    this.lblTitle.Text = "添加任务";
                    // Add mode replaces the task's IP with the first listed address. This needs at
                    // least one IPv4 address in the list.
                    this.cbxIp.SelectedIndex = 0;
                    break;
                case DisplayMode.Edit:
                    this.Text = "编辑任务";
                    this.lblTitle.Text = "编辑任务";
                    this.chkSingleTask.Enabled = false;
                    this.chkTimeTask.Enabled = false;
                    this.txtbxStoragePath.Enabled = false;
                    this.btnSelectStoragePath.Enabled = false;
                    this.nudThreadCount.Enabled = false;
                    this.txtbxPortStart.Enabled = false;
                    this.txtbxPortEnd.Enabled = false;
                    this.cbxIp.Enabled = false;
                    this.txtbxServerPort.Enabled = false;
                    break;
                case DisplayMode.View:
                    this.Text = "任务查看";
                    this.lblTitle.Text = "任务查看";
                    this.cbxIp.Enabled = false;
                    this.txtbxServerPort.Enabled = false;
                    this.txtbxPreExec.Enabled = false;
                    this.txtbxStoragePath.Enabled = false;
                    this.chkEveryDay.Enabled = false;
                    this.nudEveryMinutes.Enabled = false;
                    this.chkEveryWeek.Enabled = false;
                    this.cbxWeekday.Enabled = false;
                    this.dtpTime.Enabled = false;
                    this.chkCover.Enabled = false;
                    this.chkKeep.Enabled = false;
                    this.chkSingleTask.Enabled = false;
                    this.chkTimeTask.Enabled = false;
                    this.txtbxPassword.Enabled = false;
                    this.nudThreadCount.Enabled = false;
                    // With Save disabled, View can only be closed, and transTask is not written.
                    this.btnSave.Enabled = false;
                    break;
            }
            // Runs explicitly so the layout matches the mode even when neither mode checkbox
            // changed state during loading.
            UpdatePreExecRow();
        }


        /// <summary>
        /// The checks run in this order, and each failure shows a message and returns: storage
        /// folder, IP, server port, data ports (Add only), busy server port, busy data ports,
        /// password and pre-exec file. Only after all of them pass are the fields copied into
        /// transTask.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Directory.Exists returns false for an empty path, so a new task with no chosen
            // folder stops here.
            if (!Directory.Exists(this.txtbxStoragePath.Text))
            {
                MessageBox.Show(string.Format("备份路径有误", this.lblServerPath), "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Accepts any text that IPAddress.TryParse can parse, whether typed or picked from the
            // list.
            if (!IPAddress.TryParse(this.cbxIp.Text, out _))
            {
                MessageBox.Show(this, "IP地址有误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            int serverPort;
            // Port 0 passes this range check.
            if (!int.TryParse(this.txtbxServerPort.Text, out serverPort) || serverPort < 0 || serverPort > 65535)
            {
                MessageBox.Show(this, "服务端口有误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Data ports are range-checked only when adding, because Edit and View disable
            // those boxes.
            if (this.displayMode == DisplayMode.Add)
            {
                int portStart;
                // The end box is parsed only when the start box is valid, so one message covers a
                // failure in either.
                bool invalidDataPort = !int.TryParse(this.txtbxPortStart.Text, out portStart) || portStart < 0 || portStart > 65535;
                if (!invalidDataPort)
                {
                    int portEnd;
                    invalidDataPort = !int.TryParse(this.txtbxPortEnd.Text, out portEnd) || portEnd < 0 || portEnd > 65535;
                }
                if (invalidDataPort)
                {
                    MessageBox.Show(this, "请输入有效的数据端口起始（0 - 65535）", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            // The text was already validated above, so this parse succeeds.
            int port = int.Parse(this.txtbxServerPort.Text);
            bool checkServerPort;
            if (this.displayMode == DisplayMode.Add)
            {
                checkServerPort = true;
            }
            else if (this.displayMode == DisplayMode.Edit)
            {
                // In Edit the check runs only when the port differs from the saved one. An
                // unchanged port is accepted even if something is listening on it.
                checkServerPort = this.transTask.ServerPort != port;
            }
            else
            {
                checkServerPort = false;
            }
            // GetActiveTcpListeners lists every listening TCP endpoint on this machine. A port
            // bound on any local address counts as busy.
            if (checkServerPort
                && Enumerable.Any(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners(), (p) => p.Port == port))
            {
                if (DialogResult.Yes != MessageBox.Show(this, "您输入的端口正在使用，无法备份", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation))
                {
                    return;
                }
                // On Yes, free ports are chosen and the save goes on with them without showing
                // them to the user first.
                AdjustPorts();
            }

            // These are read after any AdjustPorts call above, so they hold the adjusted values.
            int dataStart = int.Parse(this.txtbxPortStart.Text);
            int dataEnd = int.Parse(this.txtbxPortEnd.Text);
            bool checkDataPorts;
            if (this.displayMode == DisplayMode.Add)
            {
                checkDataPorts = true;
            }
            else if (this.displayMode == DisplayMode.Edit)
            {
                // Only a changed start or end triggers the busy check. Both values are loaded
                // from the saved task.
                checkDataPorts = this.transTask.DataPortStart != dataStart || this.transTask.DataPortEnd != dataEnd;
            }
            else
            {
                checkDataPorts = false;
            }
            if (checkDataPorts
                && Enumerable.Any(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners(), (p) => p.Port >= dataStart && p.Port <= dataEnd))
            {
                // This prompt uses OK/Cancel rather than Yes/No. OK moves the ports and continues.
                if (DialogResult.OK != MessageBox.Show(this, "您输入的数据端口开始端口正在使用，无法备份", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation))
                {
                    return;
                }
                // AdjustPorts can move both the server port and the data range. The writes below
                // parse the boxes again, so the moved values are the ones saved.
                AdjustPorts();
            }

            // Needs at least 8 characters with an upper-case letter, a lower-case letter and a
            // digit. "Abcdefg1" passes and "abcdefg1" fails.
            if (!(this.txtbxPassword.Text.Length >= 8
                && Enumerable.Any<char>(this.txtbxPassword.Text, char.IsUpper)
                && Enumerable.Any<char>(this.txtbxPassword.Text, char.IsLower)
                && Enumerable.Any<char>(this.txtbxPassword.Text, char.IsDigit)))
            {
                MessageBox.Show(this, "密码格式错误必须包含大小写字母和数字且长度不可低于8位", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The file check applies only when the single-task box is checked and the path is not
            // empty.
            if (this.chkSingleTask.Checked
                && !string.IsNullOrEmpty(this.txtbxPreExec.Text)
                && !File.Exists(this.txtbxPreExec.Text))
            {
                MessageBox.Show(this, "执行文件不存在", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Every check runs before this point, so a rejected save leaves transTask untouched.
            this.transTask.ServerPath = this.txtbxStoragePath.Text;
            // Value holds the box's text kept within its range, so no interval of 0 minutes is saved.
            this.transTask.EveryMinutes = this.chkEveryDay.Checked ? this.nudEveryMinutes.Value.ToString() : "";
            // Written as "weekday,HH:mm", which TaskDetail_Load splits at the comma; the weekday is the
            // combo's index, which is the DayOfWeek number that the scheduler parses.
            this.transTask.Weekly = this.chkEveryWeek.Checked ? this.cbxWeekday.SelectedIndex + "," + this.dtpTime.Text : "";
            // Anything other than a checked chkCover is saved as PauseAndPrompt.
            this.transTask.UnfinishedHandling = this.chkCover.Checked ? UnfinishedHandlingOption.ContinusBackup : UnfinishedHandlingOption.PauseAndPrompt;
            // Mode is PUSH only when the single-task box is checked. Otherwise it is PULL, even
            // when neither box is checked.
            this.transTask.Mode = this.chkSingleTask.Checked ? TransMode.PUSH : TransMode.PULL;
            // PreExec is kept only for single tasks. Timed tasks store an empty string.
            this.transTask.PreExec = this.chkSingleTask.Checked ? this.txtbxPreExec.Text : string.Empty;
            this.transTask.ServerIp = this.cbxIp.Text;
            // This parses the box again instead of reusing port, which was read before AdjustPorts
            // could move it.
            this.transTask.ServerPort = int.Parse(this.txtbxServerPort.Text);
            this.transTask.DataPortStart = int.Parse(this.txtbxPortStart.Text);
            this.transTask.DataPortEnd = int.Parse(this.txtbxPortEnd.Text);
            this.transTask.TransPassword = this.txtbxPassword.Text;
            this.transTask.ThreadCount = (int)this.nudThreadCount.Value;
            // For a modal form, this result is what ShowDialog returns to the caller, which checks
            // for OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing a modal dialog without setting DialogResult makes ShowDialog return Cancel,
            // so the caller skips the update.
            this.Close();
        }

        private void chkCover_CheckedChanged(object sender, EventArgs e)
        {
            // Unticking chkCover ticks chkKeep, and the reverse, so a click can never leave both
            // boxes clear.
            this.chkKeep.Checked = !this.chkCover.Checked;
        }

        private void chkKeep_CheckedChanged(object sender, EventArgs e)
        {
            this.chkCover.Checked = !this.chkKeep.Checked;
        }

        private void btnSelectPreExec_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = "可执行文件(*.exe;*.bat;*.cmd)|*.exe;*.bat;*.cmd|所有文件(*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Only the path text is set here. Save checks that the file exists, and only for
                // single tasks.
                this.txtbxPreExec.Text = dialog.FileName;
            }
        }

        private void btnSelectStoragePath_Click(object sender, EventArgs e)
        {
            var dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Save checks the folder again, because it can be removed before saving.
                this.txtbxStoragePath.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// Enables only the inputs of the checked schedule: the minute box for the interval
        /// schedule, or the weekday and time for the weekly one.
        /// </summary>
        private void UpdateScheduleInputs()
        {
            this.nudEveryMinutes.Enabled = this.chkEveryDay.Checked;
            this.cbxWeekday.Enabled = this.chkEveryWeek.Checked;
            this.dtpTime.Enabled = this.chkEveryWeek.Checked;
        }
        private void chkEveryDay_CheckedChanged(object sender, EventArgs e)
        {
            // After any user click exactly one schedule is checked. Only loading can leave both
            // unchecked.
            this.chkEveryWeek.Checked = !this.chkEveryDay.Checked;
            UpdateScheduleInputs();
        }
        private void chkEveryWeek_CheckedChanged(object sender, EventArgs e)
        {
            this.chkEveryDay.Checked = !this.chkEveryWeek.Checked;
            UpdateScheduleInputs();
        }

        /// <summary>
        /// Shows the pre-exec row only for single tasks and resizes the form to match.
        /// </summary>
        private void UpdatePreExecRow()
        {
            if (this.chkSingleTask.Checked)
            {
                this.lblPreExec.Visible = true;
                this.txtbxPreExec.Visible = true;
                this.btnSelectPreExec.Visible = true;
                // Height includes the title bar and borders, so it differs from the designer's
                // ClientSize of 561.
                base.Height = formHeight;
                this.lblServerPath.Text = "本机格式：C:\\Test";
            }
            else
            {
                this.lblPreExec.Visible = false;
                this.txtbxPreExec.Visible = false;
                this.btnSelectPreExec.Visible = false;
                base.Height = formHeight - 50;
                this.lblServerPath.Text = "上传文件备份：上传文件必须填写远程路径";
            }
        }
        private void chkSingleTask_CheckedChanged(object sender, EventArgs e)
        {
            // The partner's handler also calls UpdatePreExecRow, so the layout runs twice per
            // click with the same final result.
            this.chkTimeTask.Checked = !this.chkSingleTask.Checked;
            UpdatePreExecRow();
        }

        private void chkTimeTask_CheckedChanged(object sender, EventArgs e)
        {
            this.chkSingleTask.Checked = !this.chkTimeTask.Checked;
            UpdatePreExecRow();
        }

        private void btnGeneratePassword_Click(object sender, EventArgs e)
        {
            // The generated text is still checked by Save's password rule.
            this.txtbxPassword.Text = EvvaNex.Business.AuthHelper.GeneratePassword();
        }

        private void txtbxServerPort_TextChanged(object sender, EventArgs e)
        {
            // This fires on every keystroke. For example, typing 8080 checks 8, 80, 808 and 8080
            // in turn, and a busy 80 is replaced by the next free port while the user is still
            // typing.
            AdjustPorts();
        }

        private void nudThreadCount_ValueChanged(object sender, EventArgs e)
        {
            // Changing the thread count widens or narrows the data range by 4 ports per thread.
            AdjustPorts();
        }

        /// <summary>
        /// Moves the server port to a free one, then derives a data range just above it and shifts
        /// that range until no TCP listener falls inside it. It is called from TextChanged and
        /// ValueChanged, so it also runs while the form loads; only in Add mode, since Edit and
        /// View keep the task's saved ports.
        /// </summary>
        private void AdjustPorts()
        {
            if (this.displayMode != DisplayMode.Add)
            {
                return;
            }
            int serverPort;
            // Empty or non-numeric text, such as text still being typed, leaves everything as it
            // is.
            if (!int.TryParse(this.txtbxServerPort.Text, out serverPort))
            {
                return;
            }
            if (serverPort < 0 || serverPort > 65535)
            {
                MessageBox.Show(this, "服务端口有误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (Enumerable.Any(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners(), (p) => p.Port == int.Parse(this.txtbxServerPort.Text)))
            {
                int candidate = int.Parse(this.txtbxServerPort.Text) + 1;
                // The search stops before 65535. If no free port is found, the text stays
                // unchanged.
                while (candidate < 65535)
                {
                    if (!Enumerable.Any(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners(), (p) => p.Port == candidate))
                    {
                        // Setting Text raises TextChanged, so AdjustPorts runs again with the new
                        // port before this call goes on.
                        this.txtbxServerPort.Text = candidate.ToString();
                        break;
                    }
                    candidate = candidate + 1;
                }
            }

            int threadCount = (int)this.nudThreadCount.Value;
            if (threadCount > 0)
            {
                // The box is read again after the possible move above, so the range follows the
                // adjusted server port. The nested call from TextChanged has already set a range,
                // and this outer call recomputes it from the same port.
                this.txtbxPortStart.Text = (int.Parse(this.txtbxServerPort.Text) + 1).ToString();
                // The range spans 10 + 4 ports per thread after its start. For example, server
                // port 8000 with 10 threads gives 8001 to 8051.
                this.txtbxPortEnd.Text = (int.Parse(this.txtbxServerPort.Text) + 1 + 10 + threadCount * 4).ToString();
            }

            // The range is kept when no active listener falls inside it.
            if (!Enumerable.Any(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners(),
                (p) => p.Port >= int.Parse(this.txtbxPortStart.Text) && p.Port <= int.Parse(this.txtbxPortEnd.Text)))
            {
                return;
            }

            // The search starts just past the current end and slides by one port, keeping the same
            // width. For example, after 8051 it tries 8052 to 8102, then 8053 to 8103. If nothing
            // fits below 65535, the boxes keep the first range.
            int start = int.Parse(this.txtbxPortEnd.Text) + 1;
            while (start < 65535)
            {
                int rangeStart = start;
                if (!Enumerable.Any(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners(),
                    (p) => p.Port >= rangeStart && p.Port <= rangeStart + 10 + threadCount * 4))
                {
                    this.txtbxPortStart.Text = rangeStart.ToString();
                    this.txtbxPortEnd.Text = (rangeStart + 10 + threadCount * 4).ToString();
                    return;
                }
                start = start + 1;
            }
        }


        /// <summary>
        /// 释放ui资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The thread count's Value is set before its ValueChanged handler is attached, so the
        /// designer default of 10 does not call AdjustPorts. Assignments made later in Load do call
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskDetail));
            this.lblPreExec = new Label();
            this.lblServerPath = new Label();
            this.lblSchedule = new Label();
            this.lblServerIp = new Label();
            this.lblPassword = new Label();
            this.lblThreadCount = new Label();
            this.txtbxPreExec = new TextBox();
            this.txtbxStoragePath = new TextBox();
            this.txtbxPassword = new TextBox();
            this.btnSelectPreExec = new Button();
            this.lblTitle = new Label();
            this.btnSave = new Button();
            this.chkCover = new CheckBox();
            this.chkKeep = new CheckBox();
            this.lblUnfinished = new Label();
            this.btnCancel = new Button();
            this.btnSelectStoragePath = new Button();
            this.txtbxServerPort = new TextBox();
            this.lblServerPort = new Label();
            this.cbxIp = new ComboBox();
            this.chkEveryDay = new CheckBox();
            this.chkEveryWeek = new CheckBox();
            this.lblMinutes = new Label();
            this.cbxWeekday = new ComboBox();
            this.dtpTime = new DateTimePicker();
            this.lblTimeSuffix = new Label();
            this.nudThreadCount = new NumericUpDown();
            this.lblMode = new Label();
            this.chkTimeTask = new CheckBox();
            this.chkSingleTask = new CheckBox();
            this.btnGeneratePassword = new Button();
            this.lblDataPort = new Label();
            this.txtbxPortStart = new TextBox();
            this.txtbxPortEnd = new TextBox();
            this.lblPortSeparator = new Label();
            this.nudEveryMinutes = new NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nudThreadCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEveryMinutes)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPreExec
            // 
            this.lblPreExec.AutoSize = true;
            this.lblPreExec.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblPreExec.Location = new Point(75, 450);
            this.lblPreExec.Margin = new Padding(4, 0, 4, 0);
            this.lblPreExec.Name = "lblPreExec";
            this.lblPreExec.Size = new Size(132, 25);
            this.lblPreExec.TabIndex = 1;
            this.lblPreExec.Text = "计划备份时间";
            // 
            // lblServerPath
            // 
            this.lblServerPath.AutoSize = true;
            this.lblServerPath.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblServerPath.Location = new Point(95, 150);
            this.lblServerPath.Margin = new Padding(4, 0, 4, 0);
            this.lblServerPath.Name = "lblServerPath";
            this.lblServerPath.Size = new Size(112, 25);
            this.lblServerPath.TabIndex = 1;
            this.lblServerPath.Text = "本机格式：C:\\Test";
            // 
            // lblSchedule
            // 
            this.lblSchedule.AutoSize = true;
            this.lblSchedule.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblSchedule.Location = new Point(95, 400);
            this.lblSchedule.Margin = new Padding(4, 0, 4, 0);
            this.lblSchedule.Name = "lblSchedule";
            this.lblSchedule.Size = new Size(112, 25);
            this.lblSchedule.TabIndex = 1;
            this.lblSchedule.Text = "备份计划:";
            // 
            // lblServerIp
            // 
            this.lblServerIp.AutoSize = true;
            this.lblServerIp.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblServerIp.Location = new Point(95, 200);
            this.lblServerIp.Margin = new Padding(4, 0, 4, 0);
            this.lblServerIp.Name = "lblServerIp";
            this.lblServerIp.Size = new Size(112, 25);
            this.lblServerIp.TabIndex = 1;
            this.lblServerIp.Text = "FTP共享:\r\n";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblPassword.Location = new Point(95, 300);
            this.lblPassword.Margin = new Padding(4, 0, 4, 0);
            this.lblPassword.Name = "lblStoragePath";
            this.lblPassword.Size = new Size(112, 25);
            this.lblPassword.TabIndex = 1;
            this.lblPassword.Text = "间隔";
            // 
            // lblThreadCount
            // 
            this.lblThreadCount.AutoSize = true;
            this.lblThreadCount.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblThreadCount.Location = new Point(95, 250);
            this.lblThreadCount.Margin = new Padding(4, 0, 4, 0);
            this.lblThreadCount.Name = "lblClientPath";
            this.lblThreadCount.Size = new Size(112, 25);
            this.lblThreadCount.TabIndex = 1;
            this.lblThreadCount.Text = "线程数:";
            // 
            // txtbxPreExec
            // 
            this.txtbxPreExec.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtbxPreExec.Font = new Font("宋体", 16F);
            this.txtbxPreExec.Location = new Point(210, 450);
            this.txtbxPreExec.Margin = new Padding(4);
            this.txtbxPreExec.Name = "txtbxPreExec";
            this.txtbxPreExec.Size = new Size(430, 32);
            this.txtbxPreExec.TabIndex = 0;
            // 
            // txtbxStoragePath
            // 
            this.txtbxStoragePath.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtbxStoragePath.Font = new Font("宋体", 16F);
            this.txtbxStoragePath.Location = new Point(210, 150);
            this.txtbxStoragePath.Margin = new Padding(4);
            this.txtbxStoragePath.Name = "txtbxStoragePath";
            this.txtbxStoragePath.Size = new Size(430, 32);
            this.txtbxStoragePath.TabIndex = 0;
            // 
            // txtbxPassword
            // 
            this.txtbxPassword.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtbxPassword.Font = new Font("宋体", 16F);
            this.txtbxPassword.Location = new Point(210, 300);
            this.txtbxPassword.Margin = new Padding(4);
            this.txtbxPassword.Name = "txtbxServerPath";
            this.txtbxPassword.Size = new Size(430, 32);
            this.txtbxPassword.TabIndex = 0;
            // 
            // btnSelectPreExec
            // 
            this.btnSelectPreExec.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnSelectPreExec.AutoSize = true;
            this.btnSelectPreExec.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnSelectPreExec.Location = new Point(645, 450);
            this.btnSelectPreExec.Margin = new Padding(4);
            this.btnSelectPreExec.Name = "btnSelectPreExec";
            this.btnSelectPreExec.Size = new Size(62, 35);
            this.btnSelectPreExec.TabIndex = 2;
            this.btnSelectPreExec.Text = "浏览...";
            this.btnSelectPreExec.UseVisualStyleBackColor = true;
            this.btnSelectPreExec.Click += new EventHandler(this.btnSelectPreExec_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = AnchorStyles.Top;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("宋体", 20F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.lblTitle.Location = new Point(300, 25);
            this.lblTitle.Margin = new Padding(4, 0, 4, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(182, 31);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "任务编辑";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom;
            this.btnSave.AutoSize = true;
            this.btnSave.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnSave.Location = new Point(310, 500);
            this.btnSave.Margin = new Padding(4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(62, 35);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // chkCover
            // 
            this.chkCover.AutoSize = true;
            this.chkCover.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.chkCover.Location = new Point(210, 350);
            this.chkCover.Margin = new Padding(4);
            this.chkCover.Name = "chkCover";
            this.chkCover.Size = new Size(111, 29);
            this.chkCover.TabIndex = 4;
            this.chkCover.Text = "覆盖";
            this.chkCover.UseVisualStyleBackColor = true;
            this.chkCover.CheckedChanged += new EventHandler(this.chkCover_CheckedChanged);
            // 
            // chkKeep
            // 
            this.chkKeep.AutoSize = true;
            this.chkKeep.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.chkKeep.Location = new Point(320, 350);
            this.chkKeep.Margin = new Padding(4);
            this.chkKeep.Name = "rbtEveryDay";
            this.chkKeep.Size = new Size(131, 29);
            this.chkKeep.TabIndex = 4;
            this.chkKeep.Text = "保留上一次失败或未完成的文件";
            this.chkKeep.UseVisualStyleBackColor = true;
            this.chkKeep.CheckedChanged += new EventHandler(this.chkKeep_CheckedChanged);
            // 
            // lblUnfinished
            // 
            this.lblUnfinished.AutoSize = true;
            this.lblUnfinished.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblUnfinished.Location = new Point(15, 350);
            this.lblUnfinished.Margin = new Padding(4, 0, 4, 0);
            this.lblUnfinished.Name = "lblUnfinished";
            this.lblUnfinished.Size = new Size(192, 25);
            this.lblUnfinished.TabIndex = 1;
            this.lblUnfinished.Text = "未完成文件处理:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom;
            this.btnCancel.AutoSize = true;
            this.btnCancel.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.Location = new Point(385, 500);
            this.btnCancel.Margin = new Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(62, 35);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "300";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnSelectStoragePath
            // 
            this.btnSelectStoragePath.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnSelectStoragePath.AutoSize = true;
            this.btnSelectStoragePath.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnSelectStoragePath.Location = new Point(645, 150);
            this.btnSelectStoragePath.Margin = new Padding(4);
            this.btnSelectStoragePath.Name = "btnSelectStoragePath";
            this.btnSelectStoragePath.Size = new Size(62, 35);
            this.btnSelectStoragePath.TabIndex = 5;
            this.btnSelectStoragePath.Text = "浏览...";
            this.btnSelectStoragePath.UseVisualStyleBackColor = true;
            this.btnSelectStoragePath.Click += new EventHandler(this.btnSelectStoragePath_Click);
            // 
            // txtbxServerPort
            // 
            this.txtbxServerPort.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtbxServerPort.Font = new Font("宋体", 16F);
            this.txtbxServerPort.Location = new Point(560, 200);
            this.txtbxServerPort.Margin = new Padding(4);
            this.txtbxServerPort.Name = "txtbxServerPort";
            this.txtbxServerPort.Size = new Size(80, 32);
            this.txtbxServerPort.TabIndex = 0;
            this.txtbxServerPort.TextChanged += new EventHandler(this.txtbxServerPort_TextChanged);
            // 
            // lblServerPort
            // 
            this.lblServerPort.AutoSize = true;
            this.lblServerPort.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblServerPort.Location = new Point(520, 200);
            this.lblServerPort.Margin = new Padding(4, 0, 4, 0);
            this.lblServerPort.Name = "lblServerPort";
            this.lblServerPort.Size = new Size(32, 25);
            this.lblServerPort.TabIndex = 1;
            this.lblServerPort.Text = "作业端口:";
            // 
            // cbxIp
            // 
            this.cbxIp.Font = new Font("宋体", 16F);
            this.cbxIp.FormattingEnabled = true;
            this.cbxIp.Location = new Point(210, 200);
            this.cbxIp.Name = "cbxIp";
            this.cbxIp.Size = new Size(305, 33);
            this.cbxIp.TabIndex = 6;
            // 
            // chkEveryDay
            // 
            this.chkEveryDay.AutoSize = true;
            this.chkEveryDay.Font = new Font("宋体", 14F);
            this.chkEveryDay.Location = new Point(210, 400);
            this.chkEveryDay.Margin = new Padding(4);
            this.chkEveryDay.Name = "chkEveryDay";
            this.chkEveryDay.Size = new Size(86, 28);
            this.chkEveryDay.TabIndex = 7;
            this.chkEveryDay.Text = "每隔";
            this.chkEveryDay.UseVisualStyleBackColor = true;
            this.chkEveryDay.CheckedChanged += new EventHandler(this.chkEveryDay_CheckedChanged);
            // 
            // chkEveryWeek
            // 
            this.chkEveryWeek.AutoSize = true;
            this.chkEveryWeek.Font = new Font("宋体", 14F);
            this.chkEveryWeek.Location = new Point(445, 400);
            this.chkEveryWeek.Margin = new Padding(4);
            this.chkEveryWeek.Name = "chkEveryWeek";
            this.chkEveryWeek.Size = new Size(67, 28);
            this.chkEveryWeek.TabIndex = 8;
            this.chkEveryWeek.Text = "每周";
            this.chkEveryWeek.UseVisualStyleBackColor = true;
            this.chkEveryWeek.CheckedChanged += new EventHandler(this.chkEveryWeek_CheckedChanged);
            // 
            // lblMinutes
            // 
            this.lblMinutes.AutoSize = true;
            this.lblMinutes.Font = new Font("宋体", 14F);
            this.lblMinutes.Location = new Point(375, 400);
            this.lblMinutes.Margin = new Padding(4, 0, 4, 0);
            this.lblMinutes.Name = "lblMinutes";
            this.lblMinutes.Size = new Size(48, 24);
            this.lblMinutes.TabIndex = 10;
            this.lblMinutes.Text = "分钟";
            // 
            // cbxWeekday
            // 
            this.cbxWeekday.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxWeekday.Font = new Font("宋体", 12F);
            this.cbxWeekday.FormattingEnabled = true;
            this.cbxWeekday.Items.AddRange(new object[] {
            "星期天",
            "星期一",
            "星期二",
            "星期三",
            "星期四",
            "星期五",
            "星期六"});
            this.cbxWeekday.Location = new Point(515, 400);
            this.cbxWeekday.Name = "cbxWeekday";
            this.cbxWeekday.Size = new Size(50, 28);
            this.cbxWeekday.TabIndex = 11;
            // 
            // dtpTime
            // 
            this.dtpTime.CustomFormat = "HH:mm";
            this.dtpTime.Font = new Font("宋体", 12F);
            this.dtpTime.Format = DateTimePickerFormat.Custom;
            this.dtpTime.Location = new Point(570, 400);
            this.dtpTime.Name = "dtpTime";
            this.dtpTime.ShowUpDown = true;
            this.dtpTime.Size = new Size(70, 26);
            this.dtpTime.TabIndex = 12;
            // 
            // lblTimeSuffix
            // 
            this.lblTimeSuffix.AutoSize = true;
            this.lblTimeSuffix.Font = new Font("宋体", 14F);
            this.lblTimeSuffix.Location = new Point(645, 400);
            this.lblTimeSuffix.Margin = new Padding(4, 0, 4, 0);
            this.lblTimeSuffix.Name = "lblTimeSuffix";
            this.lblTimeSuffix.Size = new Size(48, 24);
            this.lblTimeSuffix.TabIndex = 13;
            this.lblTimeSuffix.Text = "同时进行的备份最多个数：    最多2台计算机";
            // 
            // nudThreadCount
            // 
            this.nudThreadCount.Font = new Font("宋体", 16F);
            this.nudThreadCount.Location = new Point(210, 250);
            this.nudThreadCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudThreadCount.Name = "nudThreadCount";
            this.nudThreadCount.Size = new Size(80, 32);
            this.nudThreadCount.TabIndex = 14;
            this.nudThreadCount.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudThreadCount.ValueChanged += new EventHandler(this.nudThreadCount_ValueChanged);
            // 
            // lblMode
            // 
            this.lblMode.AutoSize = true;
            this.lblMode.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblMode.Location = new Point(95, 100);
            this.lblMode.Margin = new Padding(4, 0, 4, 0);
            this.lblMode.Name = "chkSingleTask";
            this.lblMode.Size = new Size(112, 25);
            this.lblMode.TabIndex = 15;
            this.lblMode.Text = "存储天数:";
            // 
            // chkTimeTask
            // 
            this.chkTimeTask.AutoSize = true;
            this.chkTimeTask.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.chkTimeTask.Location = new Point(485, 100);
            this.chkTimeTask.Margin = new Padding(4);
            this.chkTimeTask.Name = "chkTimeTask";
            this.chkTimeTask.Size = new Size(231, 29);
            this.chkTimeTask.TabIndex = 16;
            this.chkTimeTask.Text = "定时任务";
            this.chkTimeTask.UseVisualStyleBackColor = true;
            this.chkTimeTask.CheckedChanged += new EventHandler(this.chkTimeTask_CheckedChanged);
            // 
            // chkSingleTask
            // 
            this.chkSingleTask.AutoSize = true;
            this.chkSingleTask.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.chkSingleTask.Location = new Point(210, 100);
            this.chkSingleTask.Margin = new Padding(4);
            this.chkSingleTask.Name = "chkSingleMode";
            this.chkSingleTask.Size = new Size(231, 29);
            this.chkSingleTask.TabIndex = 17;
            this.chkSingleTask.Text = "单次任务";
            this.chkSingleTask.UseVisualStyleBackColor = true;
            this.chkSingleTask.CheckedChanged += new EventHandler(this.chkSingleTask_CheckedChanged);
            // 
            // btnGeneratePassword
            // 
            this.btnGeneratePassword.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnGeneratePassword.AutoSize = true;
            this.btnGeneratePassword.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.btnGeneratePassword.Location = new Point(645, 300);
            this.btnGeneratePassword.Margin = new Padding(4);
            this.btnGeneratePassword.Name = "btnGeneratePassword";
            this.btnGeneratePassword.Size = new Size(62, 35);
            this.btnGeneratePassword.TabIndex = 18;
            this.btnGeneratePassword.Text = "生成";
            this.btnGeneratePassword.UseVisualStyleBackColor = true;
            this.btnGeneratePassword.Click += new EventHandler(this.btnGeneratePassword_Click);
            // 
            // lblDataPort
            // 
            this.lblDataPort.AutoSize = true;
            this.lblDataPort.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblDataPort.Location = new Point(320, 250);
            this.lblDataPort.Margin = new Padding(4, 0, 4, 0);
            this.lblDataPort.Name = "lblDataPort";
            this.lblDataPort.Size = new Size(112, 25);
            this.lblDataPort.TabIndex = 1;
            this.lblDataPort.Text = "数据端口:";
            // 
            // txtbxPortStart
            // 
            this.txtbxPortStart.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtbxPortStart.Font = new Font("宋体", 16F);
            this.txtbxPortStart.Location = new Point(435, 250);
            this.txtbxPortStart.Margin = new Padding(4);
            this.txtbxPortStart.Name = "txtbxPortStart";
            this.txtbxPortStart.Size = new Size(80, 32);
            this.txtbxPortStart.TabIndex = 19;
            // 
            // txtbxPortEnd
            // 
            this.txtbxPortEnd.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtbxPortEnd.Font = new Font("宋体", 16F);
            this.txtbxPortEnd.Location = new Point(560, 250);
            this.txtbxPortEnd.Margin = new Padding(4);
            this.txtbxPortEnd.Name = "txbxPortEnd";
            this.txtbxPortEnd.Size = new Size(80, 32);
            this.txtbxPortEnd.TabIndex = 19;
            // 
            // lblPortSeparator
            // 
            this.lblPortSeparator.AutoSize = true;
            this.lblPortSeparator.Font = new Font("宋体", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblPortSeparator.Location = new Point(520, 250);
            this.lblPortSeparator.Margin = new Padding(4, 0, 4, 0);
            this.lblPortSeparator.Name = "lblPortSeparator";
            this.lblPortSeparator.Size = new Size(19, 25);
            this.lblPortSeparator.TabIndex = 1;
            this.lblPortSeparator.Text = "~";
            // 
            // nudEveryMinutes
            // 
            this.nudEveryMinutes.Font = new Font("宋体", 12F);
            this.nudEveryMinutes.Location = new Point(300, 400);
            this.nudEveryMinutes.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.nudEveryMinutes.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudEveryMinutes.Name = "nudEveryMinutes";
            this.nudEveryMinutes.Size = new Size(75, 26);
            this.nudEveryMinutes.TabIndex = 20;
            this.nudEveryMinutes.TextAlign = HorizontalAlignment.Right;
            // 
            // TaskDetail
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(734, 561);
            this.Controls.Add(this.nudEveryMinutes);
            this.Controls.Add(this.txtbxPortEnd);
            this.Controls.Add(this.txtbxPortStart);
            this.Controls.Add(this.btnGeneratePassword);
            this.Controls.Add(this.chkTimeTask);
            this.Controls.Add(this.chkSingleTask);
            this.Controls.Add(this.lblMode);
            this.Controls.Add(this.nudThreadCount);
            this.Controls.Add(this.lblTimeSuffix);
            this.Controls.Add(this.dtpTime);
            this.Controls.Add(this.cbxWeekday);
            this.Controls.Add(this.lblMinutes);
            this.Controls.Add(this.chkEveryWeek);
            this.Controls.Add(this.chkEveryDay);
            this.Controls.Add(this.cbxIp);
            this.Controls.Add(this.btnSelectStoragePath);
            this.Controls.Add(this.chkKeep);
            this.Controls.Add(this.chkCover);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnSelectPreExec);
            this.Controls.Add(this.lblPreExec);
            this.Controls.Add(this.lblServerPath);
            this.Controls.Add(this.lblUnfinished);
            this.Controls.Add(this.lblSchedule);
            this.Controls.Add(this.lblPortSeparator);
            this.Controls.Add(this.lblServerPort);
            this.Controls.Add(this.lblServerIp);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblDataPort);
            this.Controls.Add(this.lblThreadCount);
            this.Controls.Add(this.txtbxPreExec);
            this.Controls.Add(this.txtbxStoragePath);
            this.Controls.Add(this.txtbxServerPort);
            this.Controls.Add(this.txtbxPassword);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTransTask";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "任务编辑";
            this.Load += new EventHandler(this.TaskDetail_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudThreadCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEveryMinutes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
