/*
 * Drives the desktop window for scheduled backup tasks, a log tab, a bottom bar with license
 * status and a strip showing a remote web page. Task add, edit, delete and pause go to a
 * background service over NamedPipeHelper, and the on-screen TaskViewList changes only after the
 * service reports success. panduanzjuce sets IsLicensed from the local registration file if it
 * exists, and otherwise from a server check. It runs at load, after the license dialog closes and
 * on every update-timer tick. The update timer also hands CheckForUpdate to a worker thread, which
 * marshals its outcome back to the UI thread with BeginInvoke.
 */
using SELDABEX;

using NLog;

using Registration;

using EvvaNex.Business;
using EvvaNex.Common;
using EvvaNex.Common.Controls;
using Nancy.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using HyperVManager;
using WebScraping;

namespace EvvaNex.BackupSetting
{
	public class MainForm : EvvaNexMainFormBase
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// One shared cryptographic generator, read only through NextRandom, so every request key
		/// in CreatNewChar comes from it.
		/// </summary>
		private static readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

		/// <summary>
		/// Set by every branch of panduanzjuce and passed to EvvaNexTrayBase.tszt; ShowLicenseKey
		/// reads it to decide whether to show the status text.
		/// </summary>
		public bool IsLicensed = false;
		/// <summary>
		/// Copied from IsLicensed only when the registration file exists; the server-only branch
		/// leaves it unchanged.
		/// </summary>
		public bool WasLicensed = false;
		/// <summary>
		/// Holds the part of the server's Expiry before its first space, which also appears in
		/// licenseLabel.
		/// </summary>
		public string DisplayName;

		private Color addTaskButtonBackColor;

		private System.ComponentModel.IContainer components;
		private TabControl tabControl;
		private TabPage tasksTabPage;
		private TabPage logTabPage;
		private TextBox logTextBox;
		private Button addTaskButton;
		private TaskViewList taskList;
		private System.Windows.Forms.Timer refreshTimer;
		private TableLayoutPanel tasksLayoutPanel;
		private Panel bottomPanel;
		private Panel browserPanel;
		private WebBrowser browser;
		private Panel contentPanel;
		private System.Windows.Forms.Timer updateTimer;
		private Button licenseButton;
		private Label licenseLabel;

		public MainForm()
		{
			// The controls must exist before ConfigureNLog receives logTextBox as its log target.
			this.InitializeComponent();
			this.ConfigureNLog(this.logTextBox);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				// Adds the extended-style bit known in Win32 as WS_EX_COMPOSITED, so the form and
				// its child controls are painted with double buffering.
				createParams.ExStyle |= 0x02000000;
				return createParams;
			}
		}

		/// <summary>
		/// All UI text, URLs and request templates in this form are looked up by numeric id through
		/// this single call.
		/// </summary>
		private static string GetResourceString(int id)
		{
			return global::StringTable.StringTable.dVhNE0iC6y(id);
		}

		/// <summary>
		/// Whether this file exists next to the executable decides which license path panduanzjuce
		/// takes; CheckServerLicense creates it.
		/// </summary>
		private static string RegistrationFilePath
		{
			get { return Path.Combine(Application.StartupPath, "registration.FTdat.str"); }
		}

		/// <summary>
		/// The license is checked before tasks load, and the 10-second refresh timer starts only
		/// after the task list is bound, so refreshStatus never runs on an unbound list.
		/// </summary>
		private async void MainForm_Load(object sender, EventArgs e)
		{
			this.panduanzjuce();
			this.addTaskButtonBackColor = this.addTaskButton.BackColor;
			this.browser.Url = new Uri(GetResourceString(2170));
			await this.LoadTasksAsync();
			this.refreshTimer.Enabled = true;
		}

		/// <summary>
		/// A null reply, meaning no task list came back, leaves the task view unchanged.
		/// </summary>
		private async System.Threading.Tasks.Task LoadTasksAsync()
		{
			IList<BackupStorageTask> tasks = await NamedPipeHelper.Instance.SendPipeMessageAsync<string, IList<BackupStorageTask>>(MessageType.GetTask, null);
			if (tasks != null)
			{
				this.taskList.Invoke(new Action(() => this.taskList.bindBackupTasks(tasks)));
			}
		}

		/// <summary>
		/// An id of 0 from the service triggers one service initialization and one retry; only a
		/// positive id counts as success and is written back into the task before it is added to
		/// the list.
		/// </summary>
		private async void addTaskButton_Click(object sender, EventArgs e)
		{
			using (TaskDetail detail = new TaskDetail())
			{
				detail.StartPosition = FormStartPosition.CenterParent;
				if (detail.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				int id = await NamedPipeHelper.Instance.SendPipeMessageAsync<BackupStorageTask, int>(MessageType.AddTask, detail.transTask);
				if (id == 0)
				{
					ServiceHelper.Instance.InitializeService(GetResourceString(3164), GetResourceString(3182), GetResourceString(3234), GetResourceString(3304));
					id = await NamedPipeHelper.Instance.SendPipeMessageAsync<BackupStorageTask, int>(MessageType.AddTask, detail.transTask);
				}
				if (id > 0)
				{
					detail.transTask.Id = id;
					if (this.taskList.IsHandleCreated)
					{
						this.taskList.Invoke(new Action(() => this.taskList.addTask(detail.transTask)));
					}
					MessageBox.Show(this, GetResourceString(16196), GetResourceString(3604), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					MessageBox.Show(this, GetResourceString(16212), GetResourceString(16264), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Asks for confirmation first; the row is removed only when the service returns true.
		/// </summary>
		private async void taskList_TaskDelete(object sender, TaskOperateEventArgs args)
		{
			if (MessageBox.Show(this, GetResourceString(16272), GetResourceString(16294), MessageBoxButtons.OKCancel) != DialogResult.OK)
			{
				return;
			}
			bool deleted = await NamedPipeHelper.Instance.SendPipeMessageAsync<int, bool>(MessageType.DelTask, args.Task.Id);
			if (deleted)
			{
				if (this.taskList.IsHandleCreated)
				{
					this.taskList.Invoke(new Action(() => this.taskList.removeTask(args.Task)));
				}
				MessageBox.Show(this, GetResourceString(16324), GetResourceString(3604), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				MessageBox.Show(this, GetResourceString(16340), GetResourceString(16264), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Edits a task in a TaskDetail dialog and replaces the row only if the service accepts the
		/// update.
		/// </summary>
		private async void taskList_TaskSetting(object sender, TaskOperateEventArgs args)
		{
			using (TaskDetail detail = new TaskDetail(DisplayMode.Edit, args.Task))
			{
				detail.StartPosition = FormStartPosition.CenterParent;
				if (detail.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				bool updated = await NamedPipeHelper.Instance.SendPipeMessageAsync<BackupStorageTask, bool>(MessageType.UpdTask, detail.transTask);
				if (updated)
				{
					if (this.taskList.IsHandleCreated)
					{
						this.taskList.Invoke(new Action(() => this.taskList.updateTask(detail.transTask)));
					}
					MessageBox.Show(this, GetResourceString(16560), GetResourceString(3604), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					MessageBox.Show(this, GetResourceString(16576), GetResourceString(16264), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// A running task cannot be paused or resumed here and is refused before anything changes.
		/// </summary>
		private async void taskList_TaskPause(object sender, TaskOperateEventArgs args)
		{
			if (args.Task.Status == BTaskStatus.Running)
			{
				MessageBox.Show(this, GetResourceString(16372), GetResourceString(16264), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// The action word is chosen from the status before it is flipped below, so it names
			// the transition being made.
			string action = args.Task.Status == BTaskStatus.Stopped ? GetResourceString(16408) : GetResourceString(16400);
			// Stopped goes to Waiting, and any other non-running status goes to Stopped. The shared
			// task object is changed before the call, and a false result or an exception leaves it
			// changed.
			if (args.Task.Status == BTaskStatus.Stopped)
			{
				args.Task.Status = BTaskStatus.Waiting;
			}
			else
			{
				args.Task.Status = BTaskStatus.Stopped;
			}
			try
			{
				bool result = await NamedPipeHelper.Instance.SendPipeMessageAsync<BackupStorageTask, bool>(MessageType.UpdTStu, args.Task);
				if (result)
				{
					if (this.taskList.IsHandleCreated)
					{
						this.taskList.Invoke(new Action(() => this.taskList.updateStatus(args.Task)));
					}
					MessageBox.Show(this, action + GetResourceString(16434), GetResourceString(3604), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					MessageBox.Show(this, GetResourceString(16446), GetResourceString(16264), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch (Exception ex)
			{
				logger.Error(ex, GetResourceString(16478));
				MessageBox.Show(this, GetResourceString(16496), GetResourceString(340), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Shows the execution list modally on the task list's thread; PUSH-mode tasks get one
		/// title prefix plus a resource suffix, and all other modes get a different prefix.
		/// </summary>
		private void taskList_OpenExecute(object sender, TaskOperateEventArgs args)
		{
			if (this.taskList.IsHandleCreated)
			{
				this.taskList.Invoke(new Action(() =>
				{
					using (ExecList execList = new ExecList(args.Task))
					{
						execList.StartPosition = FormStartPosition.CenterParent;
						execList.Text = (args.Task.Mode == TransMode.PUSH)
							? "正在执行还原任务：" + args.Task.ServerPath + GetResourceString(16034)
							: "正在执行备份任务：" + args.Task.ServerPath;
						execList.ShowDialog();
					}
				}));
			}
		}

		private void refreshTimer_Tick(object sender, EventArgs e)
		{
			this.taskList.refreshStatus();
		}

		/// <summary>
		/// The timer stays off while CheckForUpdate runs, and only EnableUpdateTimer turns it back
		/// on, which happens only when no newer version is found.
		/// </summary>
		private void updateTimer_Tick(object sender, EventArgs e)
		{
			this.updateTimer.Enabled = false;
			Thread thread = new Thread(new ThreadStart(this.CheckForUpdate));
			thread.Start();
			this.browser.Refresh();
			try
			{
				// A document without "<body>" is treated as a failed load. The URL is set again,
				// and if that still fails, the HTML is fetched directly and assigned as text.
				if (!this.browser.DocumentText.Contains("<body>"))
				{
					this.browser.Visible = false;
					this.browser.Url = new Uri(GetResourceString(2170));
					this.browser.Visible = true;
					this.browser.Refresh();
					if (!this.browser.DocumentText.Contains("<body>"))
					{
						this.browser.DocumentText = NetHelper.HttpGetText(GetResourceString(2170));
					}
				}
				else
				{
					this.browser.Visible = true;
					this.browser.Refresh();
				}
			}
			catch (Exception)
			{
			}
			// Re-checks the license on every tick, about every ten minutes given the 601000 ms
			// interval.
			this.panduanzjuce();
		}

		private void licenseButton_Click(object sender, EventArgs e)
		{
			LicenseForm licenseForm = new LicenseForm();
			// The form's current width is passed in through Status.
			licenseForm.Status = this.Width;
			licenseForm.StartPosition = FormStartPosition.CenterParent;
			licenseForm.ShowDialog();
			// Re-reads license state after the dialog closes, so activation done there shows up at
			// once.
			this.panduanzjuce();
		}

		/// <summary>
		/// Any exception is swallowed, and tszt is still called with whatever IsLicensed holds at
		/// that point.
		/// </summary>
		public void panduanzjuce()
		{
			try
			{
				if (File.Exists(RegistrationFilePath))
				{
					string mm = File.ReadAllText(RegistrationFilePath, Encoding.GetEncoding("GBK"));
					IsLicensed = ParseLicense(mm);
					WasLicensed = IsLicensed;
					if (!IsLicensed)
					{
						licenseLabel.ForeColor = Color.Red;
					}
					else
					{
						licenseLabel.ForeColor = Color.Black;
					}
				}
				else if (!CheckServerLicense())
				{
					licenseLabel.Text = "未激活,请联系客服";
					IsLicensed = false;
					licenseLabel.ForeColor = Color.Red;
				}
				else
				{
					IsLicensed = true;
					licenseLabel.ForeColor = Color.Black;
				}
			}
			catch (Exception)
			{
			}
			EvvaNexTrayBase.tszt(IsLicensed);
		}

		/// <summary>
		/// Posts the file text with a fresh key and the machine's registration id, then decrypts
		/// the reply with that same key. A state of 0 means unlicensed, and certain Timestamp
		/// values choose the label text; anything else counts as licensed. Any exception, an empty
		/// reply or null input returns false.
		/// </summary>
		public bool ParseLicense(string mm)
		{
			try
			{
				if (mm != null)
				{
					// A new 8-character key per request, sent in the post body and used to decrypt
					// the reply.
					string key = CreatNewChar(8);
					string postData = string.Format(GetResourceString(2316), key, mm, PageScraper.ScrapeEntry().Key, clsRDHReg.LoadRegGuid(), AppGlobals.Product_ID);
					string response = NetHelper.HttpPostText(NetHelper.get_FastUrl(10) + GetResourceString(2404), postData);
					if (response == "")
					{
						return false;
					}
					response = ClsSecurity.Decrypt(response, key, null);
					JavaScriptSerializer serializer = new JavaScriptSerializer();
					VirtualMachineInfo info = serializer.Deserialize<VirtualMachineInfo>(response);
					if (info.state == 0)
					{
						if (info.Timestamp == GetResourceString(2486))
						{
							licenseLabel.Text = GetResourceString(2494);
						}
						if (info.Timestamp == GetResourceString(2512))
						{
							licenseLabel.Text = GetResourceString(2526);
						}
						return false;
					}
					// For an Expiry of "abc 12:00", DisplayName becomes "abc".
					DisplayName = info.Expiry.Split(' ')[0];
					licenseLabel.Text = string.Concat("到期时间:", DisplayName);
					return true;
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Retries the whole request once a second for as long as an exception occurs, so the
		/// calling thread waits until some path returns. Only an empty reply returns false without
		/// a decoded answer.
		/// </summary>
		public bool CheckServerLicense()
		{
			while (true)
			{
				try
				{
					string key = CreatNewChar(8);
					string postData = string.Format(GetResourceString(2552), key, clsRDHReg.LoadRegGuid(), AppGlobals.Product_ID);
					string response = NetHelper.HttpPostText(NetHelper.get_FastUrl(10) + GetResourceString(2608), postData);
					if (response == "")
					{
						return false;
					}
					response = ClsSecurity.Decrypt(response, key, null);
					JavaScriptSerializer serializer = new JavaScriptSerializer();
					VirtualMachineInfo info = serializer.Deserialize<VirtualMachineInfo>(response);
					// If the registration file exists, an empty Timestamp means unlicensed;
					// otherwise the expiry is shown and the file is left as it is.
					if (File.Exists(RegistrationFilePath))
					{
						if (info.Timestamp == "")
						{
							return false;
						}
						File.ReadAllText(RegistrationFilePath);
						DisplayName = info.Expiry.Split(' ')[0];
						licenseLabel.Text = string.Concat("到期时间:", DisplayName);
						return true;
					}
					// Without a file or a Timestamp, the result is true only when Other is
					// non-empty and differs from resource 2666.
					if (info.Timestamp == "")
					{
						return info.Other != GetResourceString(2666) && info.Other != "";
					}
					DisplayName = info.Expiry.Split(' ')[0];
					// Saving the Timestamp creates the registration file, so later calls to
					// panduanzjuce go through ParseLicense instead.
					File.WriteAllText(RegistrationFilePath, info.Timestamp, Encoding.GetEncoding("GBK"));
					licenseLabel.Text = string.Concat("到期时间:", DisplayName);
					return true;
				}
				catch (Exception)
				{
					Thread.Sleep(1000);
				}
			}
		}

		/// <summary>
		/// Builds N/2 letter-digit pairs, so N = 8 gives a string shaped like "A1B2C3D4".
		/// </summary>
		public static string CreatNewChar(int N)
		{
			string text = "";
			for (int i = 0; i < N / 2; i++)
			{
				text += GetRandomLetter();
				text += GetRandomDigit();
			}
			return text;
		}

		/// <summary>
		/// Takes four random bytes as an unsigned integer and reduces it modulo the width, giving a
		/// value from minValue up to but not including maxValue.
		/// </summary>
		private static int NextRandom(int minValue, int maxValue)
		{
			byte[] buffer = new byte[4];
			random.GetBytes(buffer);
			return minValue + (int)(BitConverter.ToUInt32(buffer, 0) % (uint)(maxValue - minValue));
		}

		private static string GetRandomLetter()
		{
			// 65 to 90 are the code points of 'A' to 'Z'.
			int charValue = NextRandom(65, 91);
			char c = Convert.ToChar(charValue);
			return c.ToString();
		}

		private static string GetRandomDigit()
		{
			int num = NextRandom(0, 9);
			return num.ToString();
		}

		/// <summary>
		/// Shows the status text only while unlicensed; when licensed it does nothing.
		/// </summary>
		public void ShowLicenseKey()
		{
			if (this.IsLicensed)
			{
				return;
			}
			MessageBox.Show(this.licenseLabel.Text);
		}

		private void contentPanel_Paint(object sender, PaintEventArgs e)
		{
		}

		/// <summary>
		/// Runs on a worker thread, so it touches the form only through BeginInvoke. If an
		/// exception occurs, neither branch runs and the update timer stays disabled.
		/// </summary>
		private void CheckForUpdate()
		{
			try
			{
				string versionOut = "";
				string latestVersion = NetHelper.GetWebAppVersion(AppGlobals.AppName, ref versionOut);
				string updaterPath = (Application.StartupPath + GetResourceString(3090)).Replace(GetResourceString(3118), GetResourceString(3126));
				if (AppGlobals.IsNewVersion(latestVersion, AppGlobals.VerSion))
				{
					string versionInfo = string.Concat(GetResourceString(3132), AppGlobals.VerSion, GetResourceString(3144), latestVersion, GetResourceString(3158));
					// The updater path and version text are captured here and used on the UI
					// thread when the prompt is shown.
					this.BeginInvoke(new MethodInvoker(() => this.DownloadAndRestart(updaterPath, versionInfo)));
				}
				else
				{
					this.BeginInvoke(new MethodInvoker(this.EnableUpdateTimer));
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Answering No returns without re-enabling the update timer.
		/// </summary>
		private void DownloadAndRestart(string updaterPath, string versionInfo)
		{
			if (MsgBox.ShowYesNo("启动新版本", versionInfo + "是否需要客户端自动跟新", this) == DialogResult.Yes)
			{
				string strPar = AppGlobals.GetNetAppUpdatePar();
				if (AppGlobals.ReleaseFile("/BackupUpdate.exe", updaterPath, "ok", true))
				{
					Process.Start(updaterPath, strPar);
				}
				// Exits after a Yes whether or not the updater was extracted and started.
				AppGlobals.ExitApp();
			}
		}

		private void EnableUpdateTimer()
		{
			this.updateTimer.Enabled = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resourcesOfThisForm = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tasksTabPage = new System.Windows.Forms.TabPage();
			this.tasksLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.taskList = new EvvaNex.Common.Controls.TaskViewList();
			this.addTaskButton = new System.Windows.Forms.Button();
			this.logTabPage = new System.Windows.Forms.TabPage();
			this.logTextBox = new System.Windows.Forms.TextBox();
			this.refreshTimer = new System.Windows.Forms.Timer(this.components);
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.licenseLabel = new System.Windows.Forms.Label();
			this.licenseButton = new System.Windows.Forms.Button();
			this.browserPanel = new System.Windows.Forms.Panel();
			this.browser = new System.Windows.Forms.WebBrowser();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.updateTimer = new System.Windows.Forms.Timer(this.components);
			this.tabControl.SuspendLayout();
			this.tasksTabPage.SuspendLayout();
			this.tasksLayoutPanel.SuspendLayout();
			this.logTabPage.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.browserPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tasksTabPage);
			this.tabControl.Controls.Add(this.logTabPage);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Margin = new System.Windows.Forms.Padding(35, 16, 35, 16);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(709, 496);
			this.tabControl.TabIndex = 0;
			// 
			// tasksTabPage
			// 
			this.tasksTabPage.Controls.Add(this.tasksLayoutPanel);
			this.tasksTabPage.Location = new System.Drawing.Point(4, 34);
			this.tasksTabPage.Margin = new System.Windows.Forms.Padding(0);
			this.tasksTabPage.Name = "tasksTabPage";
			this.tasksTabPage.Size = new System.Drawing.Size(701, 458);
			this.tasksTabPage.TabIndex = 0;
			this.tasksTabPage.Text = "计划任务";
			this.tasksTabPage.UseVisualStyleBackColor = true;
			// 
			// tasksLayoutPanel
			// 
			this.tasksLayoutPanel.ColumnCount = 1;
			this.tasksLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tasksLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tasksLayoutPanel.Controls.Add(this.taskList, 0, 0);
			this.tasksLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tasksLayoutPanel.Margin = new System.Windows.Forms.Padding(5);
			this.tasksLayoutPanel.Name = "tasksLayoutPanel";
			this.tasksLayoutPanel.RowCount = 1;
			this.tasksLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tasksLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
			this.tasksLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tasksLayoutPanel.Size = new System.Drawing.Size(701, 458);
			this.tasksLayoutPanel.TabIndex = 6;
			// 
			// taskList
			// 
			this.taskList.AutoScroll = true;
			this.taskList.BackColor = System.Drawing.Color.White;
			this.taskList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.taskList.Location = new System.Drawing.Point(0, 0);
			this.taskList.Margin = new System.Windows.Forms.Padding(0);
			this.taskList.Name = "taskList";
			this.taskList.Size = new System.Drawing.Size(701, 458);
			this.taskList.TabIndex = 5;
			this.taskList.Tasks = null;
			this.taskList.TaskType = EvvaNex.Common.Controls.TaskType.Backup;
			this.taskList.TaskDelete += new EvvaNex.Common.Controls.TaskViewList.TaskDeleteEventHandler(this.taskList_TaskDelete);
			this.taskList.TaskSetting += new EvvaNex.Common.Controls.TaskViewList.TaskSettingEventHandler(this.taskList_TaskSetting);
			this.taskList.TaskPause += new EvvaNex.Common.Controls.TaskViewList.TaskPauseEventHandler(this.taskList_TaskPause);
			this.taskList.OpenExecute += new EvvaNex.Common.Controls.TaskViewList.OpenExecuteEventHandler(this.taskList_OpenExecute);
			// 
			// addTaskButton
			// 
			this.addTaskButton.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.addTaskButton.AutoSize = true;
			this.addTaskButton.FlatAppearance.BorderSize = 0;
			this.addTaskButton.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.addTaskButton.Location = new System.Drawing.Point(338, 1);
			this.addTaskButton.Margin = new System.Windows.Forms.Padding(5);
			this.addTaskButton.Name = "addTaskButton";
			this.addTaskButton.Size = new System.Drawing.Size(62, 35);
			this.addTaskButton.TabIndex = 4;
			this.addTaskButton.Text = GetResourceString(2848);
			this.addTaskButton.UseVisualStyleBackColor = true;
			this.addTaskButton.Click += new System.EventHandler(this.addTaskButton_Click);
			// 
			// logTabPage
			// 
			this.logTabPage.Controls.Add(this.logTextBox);
			this.logTabPage.Location = new System.Drawing.Point(4, 34);
			this.logTabPage.Margin = new System.Windows.Forms.Padding(0);
			this.logTabPage.Name = "logTabPage";
			this.logTabPage.Size = new System.Drawing.Size(701, 458);
			this.logTabPage.TabIndex = 1;
			this.logTabPage.Text = "日志";
			this.logTabPage.UseVisualStyleBackColor = true;
			// 
			// logTextBox
			// 
			this.logTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logTextBox.Location = new System.Drawing.Point(0, 0);
			this.logTextBox.Margin = new System.Windows.Forms.Padding(5);
			this.logTextBox.Multiline = true;
			this.logTextBox.Name = "logTextBox";
			this.logTextBox.ReadOnly = true;
			this.logTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.logTextBox.Size = new System.Drawing.Size(701, 458);
			this.logTextBox.TabIndex = 0;
			// 
			// refreshTimer
			// 
			this.refreshTimer.Interval = 10000;
			this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
			// 
			// bottomPanel
			// 
			this.bottomPanel.BackColor = System.Drawing.Color.Transparent;
			this.bottomPanel.Controls.Add(this.licenseLabel);
			this.bottomPanel.Controls.Add(this.addTaskButton);
			this.bottomPanel.Controls.Add(this.licenseButton);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 496);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(709, 37);
			this.bottomPanel.TabIndex = 1;
			// 
			// licenseLabel
			// 
			this.licenseLabel.AutoSize = true;
			this.licenseLabel.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.licenseLabel.Location = new System.Drawing.Point(7, 6);
			this.licenseLabel.Name = "licenseLabel";
			this.licenseLabel.Size = new System.Drawing.Size(33, 28);
			this.licenseLabel.TabIndex = 18;
			this.licenseLabel.Text = GetResourceString(2956);
			// 
			// licenseButton
			// 
			this.licenseButton.Font = new System.Drawing.Font("微软雅黑", 15F);
			this.licenseButton.Location = new System.Drawing.Point(237, 1);
			this.licenseButton.Margin = new System.Windows.Forms.Padding(5);
			this.licenseButton.Name = "licenseButton";
			this.licenseButton.Size = new System.Drawing.Size(62, 35);
			this.licenseButton.TabIndex = 19;
			this.licenseButton.Text = GetResourceString(2980);
			this.licenseButton.UseVisualStyleBackColor = true;
			this.licenseButton.Click += new System.EventHandler(this.licenseButton_Click);
			// 
			// browserPanel
			// 
			this.browserPanel.Controls.Add(this.browser);
			this.browserPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.browserPanel.Location = new System.Drawing.Point(0, 533);
			this.browserPanel.Name = "browserPanel";
			this.browserPanel.Size = new System.Drawing.Size(709, 69);
			this.browserPanel.TabIndex = 2;
			// 
			// browser
			// 
			this.browser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browser.Location = new System.Drawing.Point(0, 0);
			this.browser.MinimumSize = new System.Drawing.Size(20, 20);
			this.browser.Name = "browser";
			this.browser.ScrollBarsEnabled = false;
			this.browser.Size = new System.Drawing.Size(709, 69);
			this.browser.TabIndex = 0;
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.tabControl);
			this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentPanel.Location = new System.Drawing.Point(0, 0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(709, 496);
			this.contentPanel.TabIndex = 3;
			this.contentPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.contentPanel_Paint);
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
			this.ClientSize = new System.Drawing.Size(709, 602);
			this.Controls.Add(this.contentPanel);
			this.Controls.Add(this.bottomPanel);
			this.Controls.Add(this.browserPanel);
			this.Icon = ((System.Drawing.Icon)(resourcesOfThisForm.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(35, 16, 35, 16);
			this.MinimumSize = new System.Drawing.Size(725, 517);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "管理台";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.tabControl.ResumeLayout(false);
			this.tasksTabPage.ResumeLayout(false);
			this.tasksLayoutPanel.ResumeLayout(false);
			this.logTabPage.ResumeLayout(false);
			this.logTabPage.PerformLayout();
			this.bottomPanel.ResumeLayout(false);
			this.bottomPanel.PerformLayout();
			this.browserPanel.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
