/*
 * A modal dialog that creates, edits or displays a backup storage task. In Add mode the user types
 * a host:port address and a password. Connect asks FtpClientHelper.GetTask for the task, and a
 * non-null reply moves the form into the connected state. There the local folder, the keep count
 * and, for differential tasks, a pre-exec program can be set. Save checks the paths, writes them
 * into transTask in place and closes with DialogResult.OK, so the caller reads the result from
 * transTask after ShowDialog. SetConnected and SetDisconnected are the only writers of
 * _isConnected, which decides the enabled controls and what the Connect button does.
 */
using EvvaNex.Business;
using EvvaNex.Common;
using EvvaNex.StorageSetting.Properties;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EvvaNex.StorageSetting
{
    /// <summary>
    /// The task shown here lives in transTask. The two mode checkboxes mirror its Mode, and
    /// UpdateLayout sizes the form from DifferenceCheck.
    /// </summary>
    public class TaskDetail : EvvaNexFormBase
    {
        /// <summary>
        /// The full form height is used when the pre-exec row is visible; the compact layout
        /// subtracts 50.
        /// </summary>
        int MAX_HEIGHT = 500;
        private bool _isConnected = false;
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        #region 构造函数

        public TaskDetail()
        {
            // displayMode is stored before the controls exist; TaskDetail_Load reads it later to
            // title the form and lock controls.
            this.displayMode = DisplayMode.Add;

            InitializeComponent();

            // For a new task, the keep count starts from the last saved task. The control accepts
            // 1 to 10 and defaults to 3.
            var lastTask = DatabaseHelper.GetLastTask();
            if (lastTask != null)
            {
                this.KeepNumber.Text = lastTask.KeepCount.ToString();
            }

            // This must follow InitializeComponent because it sets properties on the controls it
            // creates; it leaves only the address and password editable.
            SetDisconnected();
        }

        public TaskDetail(DisplayMode displayMode, BackupStorageTask transTask)
        {
            this.displayMode = displayMode;
            // The caller's object is kept, not copied, so a successful Save changes the caller's
            // task directly.
            this.transTask = transTask;

            InitializeComponent();

            // Edit and Reset open in the connected state because the task is already known.
            SetConnected();
        }

        #endregion  构造函数

        #region 属性

        /// <summary>
        /// This is null in Add mode until a connect returns a task, and it is replaced on every
        /// connect attempt.
        /// </summary>
        public BackupStorageTask transTask { get; set; }
        private DisplayMode displayMode;


        #endregion 属性

        #region 事件
        /// <summary>
        /// 窗体初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TaskDetail_Load(object sender, EventArgs e)
        {
            // In Add mode transTask is null until a connect succeeds, so the fields keep their
            // designer values.
            if (transTask != null)
            {
                // This rebuilds the "host:port" text in the same form ConnectServer splits on ':'.
                this.TransIP.Text = string.Format("{0}:{1}", transTask.ServerIp, transTask.ServerPort);
                this.TransPassword.Text = transTask.TransPassword;
                this.TransLocalPath.Text = transTask.ClientPath;
                // NumericUpDown throws if the value is outside its Minimum..Maximum, so a stored
                // KeepCount must be in 1 to 10.
                this.KeepNumber.Value = transTask.KeepCount;
                // A Mode that is neither PULL nor PUSH leaves both boxes unchecked, so
                // UpdateLayout picks the compact layout.
                this.IncreamentCheck.Checked = transTask.Mode == TransMode.PULL;
                this.DifferenceCheck.Checked = transTask.Mode == TransMode.PUSH;
            }

            // The mode is only set here and in the constructors. Reset leaves every input and Save
            // disabled, so the dialog is read-only, and the mode checkboxes are disabled in every
            // mode because the mode comes from the server.
            switch (this.displayMode)
            {
                // The enabled state comes from SetDisconnected in the parameterless constructor,
                // so the connect fields stay editable here.
                case DisplayMode.Add:
                    this.Text = Resources.AddTask;
                    this.label4.Text = Resources.AddTask;
                    this.IncreamentCheck.Enabled = false;
                    this.DifferenceCheck.Enabled = false;
                    break;
                // Connection fields are locked, while SetConnected from the constructor keeps the
                // path, the keep count and Save usable.
                case DisplayMode.Edit:
                    this.Text = Resources.EditTask;
                    this.label4.Text = Resources.EditTask;
                    this.ConnectButton.Enabled = false;
                    this.TransIP.Enabled = false;
                    this.IncreamentCheck.Enabled = false;
                    this.DifferenceCheck.Enabled = false;
                    break;
                // The ResetTask title is used for View, and every input is switched off after
                // SetConnected enabled some of them.
                case DisplayMode.View:
                    this.Text = Resources.ResetTask;
                    this.label4.Text = Resources.ResetTask;
                    this.TransIP.Enabled = false;
                    this.PreExecPath.Enabled = false;
                    this.AdvanceConfigButton.Enabled = false;
                    this.IncreamentCheck.Enabled = false;
                    this.DifferenceCheck.Enabled = false;
                    this.TransPassword.Enabled = false;
                    this.TransLocalPath.Enabled = false;
                    this.KeepNumber.Enabled = false;
                    this.BrowseButton.Enabled = false;
                    this.SaveButton.Enabled = false;
                    this.ConnectButton.Enabled = false;
                    break;
            }

            // This runs after the checkboxes are set from transTask, so the height and pre-exec
            // row match the loaded mode.
            UpdateLayout();
        }

        /// <summary>
        /// 选取本地路径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrowseButtonClick(object sender, EventArgs e)
        {
            using var folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = Resources.SelectDirectory;
            // A cancelled dialog leaves the current path text unchanged.
            var result = folderBrowserDialog.ShowDialog() == DialogResult.OK;

            if (!result)
            {
                return;
            }

            this.TransLocalPath.Text = folderBrowserDialog.SelectedPath;
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveButtonClick(object sender, EventArgs e)
        {
            // The local folder must already exist. An empty path also fails this check.
            if (!Directory.Exists(TransLocalPath.Text))
            {
                // The warning text is a resource formatted with the label's current text, which
                // UpdateLayout switches between two wordings.
                MessageBox.Show(string.Format(Resources.SpecialCharacters, LocalPathLabel.Text), Resources.Dialog, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // In incremental mode the pre-exec path is never checked, because Save discards it
            // below.
            if (this.DifferenceCheck.Checked)
            {
                // An empty pre-exec path is allowed. Only a non-empty path to a missing file
                // blocks saving, and only in differential mode.
                var isMissingExec = !string.IsNullOrEmpty(PreExecPath.Text) && !File.Exists(PreExecPath.Text);
                if (isMissingExec)
                {
                    MessageBox.Show(this, Resources.NoCataloglog, Resources.Dialog, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // transTask is non-null here because Save is enabled only after a successful connect
            // or when a task was passed to the constructor.
            transTask.ClientPath = TransLocalPath.Text;
            // The control limits Value to 1 to 10, so the cast gives a count in that range.
            transTask.KeepCount = (int)KeepNumber.Value;
            // Incremental tasks always store an empty pre-exec program, whatever the hidden field
            // holds.
            transTask.PreExec = IncreamentCheck.Checked ? string.Empty : PreExecPath.Text;
            // Setting DialogResult before Close is what tells a ShowDialog caller that transTask
            // was updated.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButtonClick(object sender, EventArgs e)
        {
            // No DialogResult is set, so a modal caller gets Cancel, and transTask keeps whatever
            // a connect put there.
            this.Close();
        }

        /// <summary>
        /// 连接服务器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ConnectButton_Click(object sender, EventArgs e)
        {
            // The same button disconnects when already connected, and clears the connected state
            // without contacting the server.
            if (_isConnected)
            {
                // Disconnecting keeps transTask; a later connect replaces it.
                SetDisconnected();
                return;
            }

            // Connect and Close stay disabled while the request runs, which stops a second connect
            // or closing the form mid-request. They are enabled again after the await.
            ConnectButton.Enabled = false;
            CloseButton.Enabled = false;

            // ConnectServer catches every exception itself, so the buttons are always enabled
            // again afterwards.
            await this.ConnectServer();

            ConnectButton.Enabled = true;
            CloseButton.Enabled = true;
        }

        /// <summary>
        /// 选取执行前运行的程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdvanceConfigButton_Click(object sender, EventArgs e)
        {
            using OpenFileDialog openFileDialog = new OpenFileDialog();
            // The file filter comes from resources; the chosen path is checked only when Save
            // runs.
            openFileDialog.Filter = Resources.ExeFile;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                PreExecPath.Text = openFileDialog.FileName;
            }
        }
        #endregion 事件
        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released before the base form disposes its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 未连接状态
        /// </summary>
        private void SetDisconnected()
        {
            TransIP.Enabled = true;
            TransPassword.Enabled = true;
            TransLocalPath.Enabled = false;
            KeepNumber.Enabled = false;
            BrowseButton.Enabled = false;
            // Save stays off until SetConnected, which keeps Save from running while transTask may
            // be null or unconfirmed.
            SaveButton.Enabled = false;
            ConnectButton.Text = "连接";
            // This flag decides whether the connect button connects or disconnects.
            _isConnected = false;
        }

        /// <summary>
        /// 已连接状态
        /// </summary>
        private void SetConnected()
        {
            // The address and password are locked so they stay matched to the task the server
            // returned.
            TransIP.Enabled = false;
            TransPassword.Enabled = false;
            TransLocalPath.Enabled = true;
            KeepNumber.Enabled = true;
            BrowseButton.Enabled = true;
            SaveButton.Enabled = true;
            ConnectButton.Text = "断开";
            // The button label switches to disconnect, matching the toggle in ConnectButton_Click.
            _isConnected = true;
        }

        /// <summary>
        /// 根据差异备份选项调整界面
        /// </summary>
        private void UpdateLayout()
        {
            if (DifferenceCheck.Checked)
            {
                this.Label3.Visible = true;
                PreExecPath.Visible = true;
                AdvanceConfigButton.Visible = true;
                // Differential mode shows the pre-exec row at y=350, so the form is 500 high.
                // Other modes hide that row and shrink the form by 50 to 450.
                this.Height = MAX_HEIGHT;
                // The label text also feeds the Save warning for a missing folder.
                LocalPathLabel.Text = "本机备份路径";
            }
            else
            {
                this.Label3.Visible = false;
                PreExecPath.Visible = false;
                AdvanceConfigButton.Visible = false;
                this.Height = MAX_HEIGHT - 50;
                LocalPathLabel.Text = "本地路径";
            }
        }

        /// <summary>
        /// Validates the address and password, sends a fresh task holding only the connection
        /// fields, and on a non-null reply copies the server Id into Sid, restores the connection
        /// fields from the text boxes, sets the mode checkboxes and switches to the connected
        /// state. A null reply or any exception shows a message, resets the progress bar to 0 and
        /// leaves the form disconnected, with Save still disabled.
        /// </summary>
        private async Task ConnectServer()
        {
            try
            {
                // For example "backup:2121" gives ["backup", "2121"], and "backup" alone gives a
                // single element, which the check below rejects.
                string[] data = TransIP.Text.Split(':');
                var ip = data[0];
                int port = 0;
                // The address must be "host:port" with exactly one colon and a numeric port, so
                // "backup:2121" passes and a value with no port or with extra colons is rejected.
                if (data.Length != 2
                    || string.IsNullOrEmpty(data[0])
                    || !int.TryParse(data[1], out port))
                {
                    MessageBox.Show(this, Resources.NoValidURL, Resources.Dialog, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                string password = TransPassword.Text;
                // An empty password is refused before any request is sent.
                if (string.IsNullOrEmpty(password))
                {
                    // The message shown comes from a resource; nothing is sent while the password
                    // is empty.
                    MessageBox.Show(this, Resources.NoFolder, Resources.Dialog, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Progress moves 10, then 95, then 100 on success and returns to 0 on any failure,
                // so a bar left at 0 means the last attempt did not produce a task.
                progressBar.Value = 10;
                // If GetTask throws, transTask keeps this partly filled object, but Save stays
                // disabled because SetConnected is not reached.
                transTask = new BackupStorageTask();
                transTask.ServerIp = ip;
                transTask.ServerPort = port;
                transTask.TransPassword = password;
                // Awaited on the UI thread, so the window stays responsive and the controls below
                // are touched only there. The call returns a new object that replaces the one
                // built just above.
                transTask = await FtpClientHelper.GetTask(transTask);
                if (transTask == null)
                {
                    // transTask is now null and the form stays disconnected.
                    MessageBox.Show(this, Resources.SpecifyDirectory, Resources.Dialog, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    progressBar.Value = 0;
                }
                else
                {
                    // The text box was locked during the request, so this split gives the same two
                    // parts checked at the top.
                    var hostAndPort = TransIP.Text.Split(':');
                    // The server's Id is copied into Sid. This task came from the server, so the
                    // connection fields are filled in again below from the text boxes rather than
                    // taken from the reply.
                    transTask.Sid = transTask.Id;
                    transTask.ServerIp = hostAndPort[0];
                    // The host:port format was checked at the top of this method, so this parse
                    // does not see an unchecked port.
                    transTask.ServerPort = int.Parse(hostAndPort[1]);
                    transTask.ServerPath = transTask.ServerPath;
                    transTask.TransPassword = TransPassword.Text;
                    // These checkboxes were disabled in TaskDetail_Load, so the server's Mode is
                    // the only thing that sets them in Add mode.
                    IncreamentCheck.Checked = transTask.Mode == TransMode.PULL;
                    DifferenceCheck.Checked = transTask.Mode == TransMode.PUSH;
                    progressBar.Value = 95;
                    SetConnected();
                    progressBar.Value = 100;
                    // The success message is shown only after the form has switched to the
                    // connected state.
                    MessageBox.Show(this, "任务创建成功!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                // This runs on both success and a null reply, so the pre-exec row tracks whatever
                // mode the checkboxes show now.
                UpdateLayout();
            }
            catch (Exception ex)
            {
                // Any failure, including one from GetTask, ends here, and the connected state is
                // not entered.
                MessageBox.Show(this, "服务器连接失败：" + ex.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
                progressBar.Value = 0;
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskDetail));
            LocalPathLabel = new System.Windows.Forms.Label();
            Label1 = new System.Windows.Forms.Label();
            Label2 = new System.Windows.Forms.Label();
            KeepCountLabel = new System.Windows.Forms.Label();
            TransPassword = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            SaveButton = new System.Windows.Forms.Button();
            CloseButton = new System.Windows.Forms.Button();
            TransLocalPath = new System.Windows.Forms.TextBox();
            KeepNumber = new System.Windows.Forms.NumericUpDown();
            BrowseButton = new System.Windows.Forms.Button();
            ConnectButton = new System.Windows.Forms.Button();
            TransIP = new System.Windows.Forms.TextBox();
            progressBar = new System.Windows.Forms.ProgressBar();
            DifferenceCheck = new System.Windows.Forms.CheckBox();
            IncreamentCheck = new System.Windows.Forms.CheckBox();
            RemotePathLabel = new System.Windows.Forms.Label();
            AdvanceConfigButton = new System.Windows.Forms.Button();
            Label3 = new System.Windows.Forms.Label();
            PreExecPath = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(KeepNumber)).BeginInit();
            SuspendLayout();
            // 
            // LocalPathLabel
            // 
            LocalPathLabel.AutoSize = true;
            LocalPathLabel.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            LocalPathLabel.Location = new System.Drawing.Point(95, 250);
            LocalPathLabel.Name = "LocalPathLabel";
            LocalPathLabel.Size = new System.Drawing.Size(112, 25);
            LocalPathLabel.TabIndex = 1;
            LocalPathLabel.Text = "本地路径";
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            Label1.Location = new System.Drawing.Point(95, 100);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(112, 25);
            Label1.TabIndex = 1;
            Label1.Text = "任务名称";
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            Label2.Location = new System.Drawing.Point(95, 150);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(112, 25);
            Label2.TabIndex = 1;
            Label2.Text = "服务器密码";
            // 
            // KeepCountLabel
            // 
            KeepCountLabel.AutoSize = true;
            KeepCountLabel.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            KeepCountLabel.Location = new System.Drawing.Point(55, 300);
            KeepCountLabel.Name = "KeepCountLabel";
            KeepCountLabel.Size = new System.Drawing.Size(152, 25);
            KeepCountLabel.TabIndex = 1;
            KeepCountLabel.Text = "副本保存份数";
            // 
            // TransPassword
            // 
            TransPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            TransPassword.Font = new System.Drawing.Font("微软雅黑", 16F);
            TransPassword.Location = new System.Drawing.Point(210, 150);
            TransPassword.Name = "TransPassword";
            TransPassword.Size = new System.Drawing.Size(430, 32);
            TransPassword.TabIndex = 0;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("微软雅黑", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            label4.Location = new System.Drawing.Point(300, 25);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(126, 31);
            label4.TabIndex = 3;
            label4.Text = "备 份 站";
            // 
            // SaveButton
            // 
            SaveButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            SaveButton.AutoSize = true;
            SaveButton.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            SaveButton.Location = new System.Drawing.Point(302, 400);
            SaveButton.Name = "SaveButton";
            SaveButton.Size = new System.Drawing.Size(62, 35);
            SaveButton.TabIndex = 2;
            SaveButton.Text = "创建";
            SaveButton.UseVisualStyleBackColor = true;
            SaveButton.Click += new System.EventHandler(SaveButtonClick);
            // 
            // CloseButton
            // 
            CloseButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            CloseButton.AutoSize = true;
            CloseButton.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            CloseButton.Location = new System.Drawing.Point(377, 400);
            CloseButton.Name = "CloseButton";
            CloseButton.Size = new System.Drawing.Size(62, 35);
            CloseButton.TabIndex = 2;
            CloseButton.Text = "帮助";
            CloseButton.UseVisualStyleBackColor = true;
            CloseButton.Click += new System.EventHandler(CloseButtonClick);
            // 
            // TransLocalPath
            // 
            TransLocalPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            TransLocalPath.Font = new System.Drawing.Font("微软雅黑", 16F);
            TransLocalPath.Location = new System.Drawing.Point(210, 250);
            TransLocalPath.Name = "TransLocalPath";
            TransLocalPath.Size = new System.Drawing.Size(430, 32);
            TransLocalPath.TabIndex = 0;
            // 
            // KeepNumber
            // 
            KeepNumber.Font = new System.Drawing.Font("微软雅黑", 16F);
            KeepNumber.Location = new System.Drawing.Point(210, 300);
            KeepNumber.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            KeepNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            KeepNumber.Name = "KeepNumber";
            KeepNumber.Size = new System.Drawing.Size(430, 32);
            KeepNumber.TabIndex = 10;
            KeepNumber.Value = new decimal(new int[] { 3, 0, 0, 0 });
            // 
            // BrowseButton
            // 
            BrowseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            BrowseButton.AutoSize = true;
            BrowseButton.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            BrowseButton.Location = new System.Drawing.Point(645, 250);
            BrowseButton.Margin = new System.Windows.Forms.Padding(4);
            BrowseButton.Name = "BrowseButton";
            BrowseButton.Size = new System.Drawing.Size(62, 35);
            BrowseButton.TabIndex = 11;
            BrowseButton.Text = "浏览";
            BrowseButton.UseVisualStyleBackColor = true;
            BrowseButton.Click += new System.EventHandler(BrowseButtonClick);
            // 
            // ConnectButton
            // 
            ConnectButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            ConnectButton.AutoSize = true;
            ConnectButton.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            ConnectButton.Location = new System.Drawing.Point(645, 150);
            ConnectButton.Margin = new System.Windows.Forms.Padding(4);
            ConnectButton.Name = "ConnectButton";
            ConnectButton.Size = new System.Drawing.Size(62, 35);
            ConnectButton.TabIndex = 12;
            ConnectButton.Text = "连接";
            ConnectButton.UseVisualStyleBackColor = true;
            ConnectButton.Click += new System.EventHandler(ConnectButton_Click);
            // 
            // TransIP
            // 
            TransIP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            TransIP.Font = new System.Drawing.Font("微软雅黑", 16F);
            TransIP.Location = new System.Drawing.Point(210, 100);
            TransIP.Name = "TransIP";
            TransIP.Size = new System.Drawing.Size(430, 32);
            TransIP.TabIndex = 13;
            // 
            // progressBar
            // 
            progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            progressBar.Location = new System.Drawing.Point(0, 451);
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(734, 10);
            progressBar.TabIndex = 14;
            // 
            // DifferenceCheck
            // 
            DifferenceCheck.AutoSize = true;
            DifferenceCheck.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            DifferenceCheck.Location = new System.Drawing.Point(485, 200);
            DifferenceCheck.Margin = new System.Windows.Forms.Padding(4);
            DifferenceCheck.Name = "DifferenceCheck";
            DifferenceCheck.Size = new System.Drawing.Size(231, 29);
            DifferenceCheck.TabIndex = 19;
            DifferenceCheck.Text = "差异备份";
            DifferenceCheck.UseVisualStyleBackColor = true;
            // 
            // IncreamentCheck
            // 
            IncreamentCheck.AutoSize = true;
            IncreamentCheck.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            IncreamentCheck.Location = new System.Drawing.Point(210, 200);
            IncreamentCheck.Margin = new System.Windows.Forms.Padding(4);
            IncreamentCheck.Name = "IncreamentCheck";
            IncreamentCheck.Size = new System.Drawing.Size(231, 29);
            IncreamentCheck.TabIndex = 20;
            IncreamentCheck.Text = "增量备份";
            IncreamentCheck.UseVisualStyleBackColor = true;
            // 
            // RemotePathLabel
            // 
            RemotePathLabel.AutoSize = true;
            RemotePathLabel.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            RemotePathLabel.Location = new System.Drawing.Point(95, 200);
            RemotePathLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            RemotePathLabel.Name = "RemotePathLabel";
            RemotePathLabel.Size = new System.Drawing.Size(112, 25);
            RemotePathLabel.TabIndex = 18;
            RemotePathLabel.Text = "服务器URL";
            // 
            // AdvanceConfigButton
            // 
            AdvanceConfigButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            AdvanceConfigButton.AutoSize = true;
            AdvanceConfigButton.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            AdvanceConfigButton.Location = new System.Drawing.Point(645, 350);
            AdvanceConfigButton.Margin = new System.Windows.Forms.Padding(4);
            AdvanceConfigButton.Name = "AdvanceConfigButton";
            AdvanceConfigButton.Size = new System.Drawing.Size(62, 35);
            AdvanceConfigButton.TabIndex = 23;
            AdvanceConfigButton.Text = "浏览";
            AdvanceConfigButton.UseVisualStyleBackColor = true;
            AdvanceConfigButton.Click += new System.EventHandler(AdvanceConfigButton_Click);
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            Label3.Location = new System.Drawing.Point(75, 350);
            Label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Label3.Name = "Label3";
            Label3.Size = new System.Drawing.Size(132, 25);
            Label3.TabIndex = 22;
            Label3.Text = "服务器端口";
            // 
            // PreExecPath
            // 
            PreExecPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            PreExecPath.Font = new System.Drawing.Font("微软雅黑", 16F);
            PreExecPath.Location = new System.Drawing.Point(210, 350);
            PreExecPath.Margin = new System.Windows.Forms.Padding(4);
            PreExecPath.Name = "PreExecPath";
            PreExecPath.Size = new System.Drawing.Size(430, 32);
            PreExecPath.TabIndex = 21;
            // 
            // TaskDetail
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(734, 461);
            Controls.Add(AdvanceConfigButton);
            Controls.Add(Label3);
            Controls.Add(PreExecPath);
            Controls.Add(DifferenceCheck);
            Controls.Add(IncreamentCheck);
            Controls.Add(RemotePathLabel);
            Controls.Add(progressBar);
            Controls.Add(TransIP);
            Controls.Add(ConnectButton);
            Controls.Add(BrowseButton);
            Controls.Add(KeepNumber);
            Controls.Add(label4);
            Controls.Add(CloseButton);
            Controls.Add(SaveButton);
            Controls.Add(LocalPathLabel);
            Controls.Add(Label1);
            Controls.Add(Label2);
            Controls.Add(KeepCountLabel);
            Controls.Add(TransLocalPath);
            Controls.Add(TransPassword);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TaskDetail";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "备份任务";
            Load += new System.EventHandler(TaskDetail_Load);
            ((System.ComponentModel.ISupportInitialize)(KeepNumber)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Windows 窗体设计器生成的代码

        /// <summary>
        /// Only Dispose reads this container; it is null unless something assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LocalPathLabel;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.Label KeepCountLabel;
        private System.Windows.Forms.TextBox TransPassword;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button SaveButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.TextBox TransLocalPath;
        /// <summary>
        /// Limited to 1 through 10 with a default of 3, which bounds the KeepCount that Save
        /// writes.
        /// </summary>
        private System.Windows.Forms.NumericUpDown KeepNumber;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.Button ConnectButton;
        /// <summary>
        /// Holds the "host:port" text that ConnectServer parses and TaskDetail_Load rebuilds.
        /// </summary>
        private System.Windows.Forms.TextBox TransIP;
        private System.Windows.Forms.ProgressBar progressBar;
        /// <summary>
        /// DifferenceCheck alone decides whether the pre-exec row is shown and whether Save checks
        /// PreExecPath.
        /// </summary>
        private System.Windows.Forms.CheckBox DifferenceCheck;
        private System.Windows.Forms.CheckBox IncreamentCheck;
        private System.Windows.Forms.Label RemotePathLabel;
        private System.Windows.Forms.Button AdvanceConfigButton;
        private System.Windows.Forms.Label Label3;
        /// <summary>
        /// Its text is saved as PreExec only when IncreamentCheck is unchecked, and it is checked
        /// for existence only in differential mode.
        /// </summary>
        private System.Windows.Forms.TextBox PreExecPath;
    }
}
