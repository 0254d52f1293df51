using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using EvvaNex.BackupSetting;
using EvvaNex.Business;
using EvvaNex.Common;
using EvvaNex.Common.Controls;
using Xunit;

namespace EvvaNex.Tests
{
    /// <summary>
    /// The backup settings window's jobs, behind its licence check: the window is built (its constructor does not run
    /// the check) and its handlers are driven as a user's clicks drive them, against the backup service of the fixture.
    /// Message boxes are answered with OK and the add-task dialog is filled and saved, as a user would.
    /// </summary>
    public class BackupSettingTests : IClassFixture<BackupServiceFixture>
    {
        private readonly BackupServiceFixture fixture;

        public BackupSettingTests(BackupServiceFixture fixture)
        {
            this.fixture = fixture;
            NamedPipeHelper.Init("EvvaNexBackupService.Pipe");
        }

        /// <summary>
        /// Only private instance fields; a renamed designer field gives null here and a
        /// NullReferenceException.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        private static void Call(object owner, string name, params object[] args) =>
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);

        /// <summary>
        /// Runs the job on this thread and then pumps messages until done holds for the boxes answered so far (at most 20 s); every message box shown
        /// meanwhile is answered with OK and its caption kept, and an open TaskDetail is handed to fill.
        /// </summary>
        private static List<string> AsUser(Action job, Func<List<string>, bool> done = null, Action<TaskDetail> fill = null)
        {
            var boxes = new List<string>();
            // A Windows Forms timer ticks only while this thread pumps messages: inside a modal
            // box's own loop, or in the DoEvents loop below.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            boxes.Add(form.Text);
                            // Setting DialogResult on a modal form closes it, so the call that
                            // showed the box returns OK.
                            form.DialogResult = DialogResult.OK;
                        }
                        else if (form is TaskDetail detail && fill != null && detail.Visible)
                        {
                            fill(detail);
                            // Fill once only: later ticks must not save again while the dialog is
                            // still visible.
                            fill = null;
                        }
                    }
                };
                timer.Start();
                job();
                // With no done test this returns as soon as the job does; otherwise it polls every
                // 20 ms for at most 20 s.
                for (var until = DateTime.Now.AddSeconds(20); done != null && !done(boxes) && DateTime.Now < until; Thread.Sleep(20))
                {
                    Application.DoEvents();
                }
            }
            return boxes;
        }

        private static void Save(TaskDetail detail, string folder, string ip, string password)
        {
            Field<TextBox>(detail, "txtbxStoragePath").Text = folder;
            Field<ComboBox>(detail, "cbxIp").Text = ip;
            Field<TextBox>(detail, "txtbxPassword").Text = password;
            // PerformClick raises Click only when the button can be selected, which needs the form
            // shown; every test shows the dialog first.
            Field<Button>(detail, "btnSave").PerformClick();
        }

        private static string NewFolder() =>
            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "evvanex-setting-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>Asks the service off this thread: the window's thread must not block on its own continuations.</summary>
        private static T Ask<T>(Func<System.Threading.Tasks.Task<T>> call) => System.Threading.Tasks.Task.Run(call).Result;

        private static IList<BackupStorageTask> ServiceTasks() =>
            Ask(() => NamedPipeHelper.Instance.SendPipeMessageAsync<string, IList<BackupStorageTask>>(MessageType.GetTask, null));

        [Fact]
        public void TaskDetailSaveRefusesABadIpAndAShortPasswordAndBuildsAGoodTask()
        {
            var folder = NewFolder();
            using (var detail = new TaskDetail())
            {
                detail.Show();
                // 300 is out of range for an IPv4 part, so one box and no save.
                Assert.Single(AsUser(() => Save(detail, folder, "300.1.1.1", "Abcdefg1")));
                // A four-character password is refused the same way.
                Assert.Single(AsUser(() => Save(detail, folder, "127.0.0.1", "Abc1")));
                Assert.NotEqual(DialogResult.OK, detail.DialogResult);
                // A refused save leaves transTask as it was.
                Assert.Equal(string.Empty, detail.transTask.ServerPath);

                Assert.Empty(AsUser(() => Save(detail, folder, "127.0.0.1", "Abcdefg1")));
                Assert.Equal(folder, detail.transTask.ServerPath);
                Assert.Equal("127.0.0.1", detail.transTask.ServerIp);
                Assert.Equal("Abcdefg1", detail.transTask.TransPassword);
            }
        }

        [Fact]
        public void TaskDetailSaveShowsItsMessageForANonNumericPortAndChecksThePreExecOfASingleTask()
        {
            var folder = NewFolder();
            using (var detail = new TaskDetail())
            {
                detail.Show();
                var serverPort = Field<TextBox>(detail, "txtbxServerPort");
                var port = serverPort.Text;
                // Each field is broken alone and restored at once, so every box comes from that
                // one field.
                serverPort.Text = "";
                Assert.Single(AsUser(() => Save(detail, folder, "127.0.0.1", "Abcdefg1")));
                serverPort.Text = port;
                var portStart = Field<TextBox>(detail, "txtbxPortStart");
                var start = portStart.Text;
                portStart.Text = "x";
                Assert.Single(AsUser(() => Save(detail, folder, "127.0.0.1", "Abcdefg1")));
                portStart.Text = start;

                Field<CheckBox>(detail, "chkSingleTask").Checked = true;
                Field<TextBox>(detail, "txtbxPreExec").Text = Path.Combine(folder, "missing.bat");
                // A single task whose pre-exec file does not exist is refused.
                Assert.Single(AsUser(() => Save(detail, folder, "127.0.0.1", "Abcdefg1")));
                Field<CheckBox>(detail, "chkTimeTask").Checked = true;
                // Once the timed option is ticked the missing file no longer blocks the save, and
                // PreExec comes out empty.
                Assert.Empty(AsUser(() => Save(detail, folder, "127.0.0.1", "Abcdefg1")));
                Assert.Equal(string.Empty, detail.transTask.PreExec);
            }
        }

        [Fact]
        public void TaskDetailEditKeepsTheTaskSavedPorts()
        {
            var task = (BackupStorageTask)fixture.BackupTask.Clone();
            using (var detail = new TaskDetail(DisplayMode.Edit, task))
            {
                detail.Show();
                // The task is a clone, so the fixture's ports stay as they are for the comparison
                // below.
                Assert.Empty(AsUser(() => Save(detail, task.ServerPath, task.ServerIp, "Abcdefg1")));
            }
            Assert.Equal(fixture.BackupTask.ServerPort, task.ServerPort);
            Assert.Equal(fixture.BackupTask.DataPortStart, task.DataPortStart);
            Assert.Equal(fixture.BackupTask.DataPortEnd, task.DataPortEnd);
        }

        [Fact]
        public void ScheduleSavedInTheWindowIsDueAtItsTimesAndLoadsBack()
        {
            // An interval ticked with the box left as it opens is a whole number of minutes, never 0.
            using (var detail = new TaskDetail())
            {
                detail.Show();
                Field<CheckBox>(detail, "chkEveryDay").Checked = true;
                Assert.Empty(AsUser(() => Save(detail, NewFolder(), "127.0.0.1", "Abcdefg1")));
                Assert.True(new BackupScheduleTests.Schedule().Check(DateTime.Today, detail.transTask.EveryMinutes, null, DateTime.Today.AddMinutes(3), out _));
            }
            using (var detail = new TaskDetail())
            {
                detail.Show();
                Field<CheckBox>(detail, "chkEveryWeek").Checked = true;
                Field<ComboBox>(detail, "cbxWeekday").SelectedItem = "星期一";
                Field<DateTimePicker>(detail, "dtpTime").Value = new DateTime(2026, 1, 1, 10, 30, 0);
                Assert.Empty(AsUser(() => Save(detail, NewFolder(), "127.0.0.1", "Abcdefg1")));

                // 2026-01-12 is a Monday.
                var monday = new DateTime(2026, 1, 12, 10, 30, 0);
                var schedule = new BackupScheduleTests.Schedule();
                Assert.True(schedule.Check(monday.AddDays(-30), null, detail.transTask.Weekly, monday, out string code));
                // A weekly hit's code is that day at 00:00, not the 10:30 start.
                Assert.Equal("202601120000", code);
                // The Sunday before at the same time is not due.
                Assert.False(schedule.Check(monday.AddDays(-30), null, detail.transTask.Weekly, monday.AddDays(-1), out _));
                using (var again = new TaskDetail(DisplayMode.Edit, detail.transTask))
                {
                    again.Show();
                    Assert.Equal("星期一", Field<ComboBox>(again, "cbxWeekday").Text);
                    Assert.Equal("10:30", Field<DateTimePicker>(again, "dtpTime").Text);
                }
            }
        }

        /// <summary>The settings window with its task list's handle made (as showing it makes it), the check not run.</summary>
        private static MainForm Window(out TaskViewList list)
        {
            var window = new MainForm();
            list = Field<TaskViewList>(window, "taskList");
            Assert.NotEqual(IntPtr.Zero, list.Handle);
            return window;
        }

        [Fact]
        public void TaskListIsBoundFromGetTaskAndAnAddedTaskComesBackWithItsId()
        {
            using (var window = Window(out var list))
            {
                // The task list is loaded asynchronously; the pumping in AsUser lets the
                // continuation run on this thread until Tasks is bound.
                AsUser(() => Call(window, "LoadTasksAsync"), b => list.Tasks != null);
                Assert.Contains(list.Tasks, t => t.Id == fixture.BackupTask.Id && t.ServerPath == fixture.BackupTask.ServerPath);

                var folder = NewFolder();
                // Wait for the first box after the dialog has been saved.
                var boxes = AsUser(() => Call(window, "addTaskButton_Click", null, EventArgs.Empty), b => b.Count > 0,
                    detail => Save(detail, folder, "127.0.0.1", "Abcdefg1"));
                var added = Assert.Single(list.Tasks, t => t.ServerPath == folder);
                Assert.True(added.Id > 0);
                Assert.Equal(folder, Assert.Single(ServiceTasks(), t => t.Id == added.Id).ServerPath);
                // Exactly one box came up during the add.
                Assert.Single(boxes);
                DatabaseHelper.DeleteTask(added.Id);
            }
        }

        [Fact]
        public void PauseAndDeleteReachTheService()
        {
            var task = (BackupStorageTask)fixture.BackupTask.Clone();
            // Id 0 lets the service hand out a new Id.
            task.Id = 0;
            task.ServerPath = NewFolder();
            task.ServerPort = 0;
            task.Id = Ask(() => NamedPipeHelper.Instance.SendPipeMessageAsync<BackupStorageTask, int>(MessageType.AddTask, task));
            using (var window = Window(out var list))
            {
                AsUser(() => Call(window, "LoadTasksAsync"), b => list.Tasks != null);
                var shown = list.Tasks.Single(t => t.Id == task.Id);

                // Wait for the box the pause shows.
                AsUser(() => Call(window, "taskList_TaskPause", list, new TaskOperateEventArgs { Task = shown }),
                    b => b.Count > 0);
                Assert.Equal(BTaskStatus.Stopped, ServiceTasks().Single(t => t.Id == task.Id).Status);

                // As after a refresh has replaced the list's tasks: the row's task is another instance.
                AsUser(() => Call(window, "taskList_TaskDelete", list, new TaskOperateEventArgs { Task = (BackupStorageTask)shown.Clone() }),
                    b => b.Count > 1);
                Assert.DoesNotContain(ServiceTasks(), t => t.Id == task.Id);
                // The row must go even though the deleted task is a clone, not the list's own
                // instance.
                Assert.DoesNotContain(list.Tasks, t => t.Id == task.Id);
            }
        }

        /// <summary>Calls a static method of the backup settings program's own copy of a class that the storage side has too.</summary>
        private static object Static(string type, string method, Type[] types, params object[] args) =>
            typeof(TaskDetail).Assembly.GetType(type).GetMethod(method, types).Invoke(null, args);

        [Fact]
        public void EncodingDetectionFallsBackOnTruncatedUtf8AndFindsUtf16ByItsMark()
        {
            Func<byte[], Encoding> detect = data => (Encoding)Static("SELDABEX.ClsSecurity", "GetByteEncoding", new[] { typeof(byte[]) }, data);
            // E4 starts a three-byte UTF-8 sequence, cut off here after two bytes.
            Assert.Equal(Encoding.Default, detect(new byte[] { 0x61, 0x62, 0xE4, 0xB8 }));
            // FF FE and FE FF are the UTF-16 little- and big-endian byte order marks.
            Assert.Equal(Encoding.Unicode, detect(new byte[] { 0xFF, 0xFE, 0x2D, 0x4E }));
            Assert.Equal(Encoding.BigEndianUnicode, detect(new byte[] { 0xFE, 0xFF, 0x4E, 0x2D }));
        }

        [Fact]
        public void AppGlobalsSavesToABareFileNameAndHashesAsStandardMd5Hex()
        {
            var name = "evvanex-bare-" + Guid.NewGuid().ToString("N") + ".txt";
            // A bare name has no folder part; the file lands in the current directory, which is
            // where File.Exists looks too.
            Static("SELDABEX.AppGlobals", "SaveFile", new[] { typeof(string), typeof(string), typeof(Encoding), typeof(bool) }, name, "x", null, false);
            Assert.True(File.Exists(name));
            File.Delete(name);
            // The well-known MD5 of "a", in lowercase hex.
            Assert.Equal("0cc175b9c0f1b6a831c399e269772661",
                Static("SELDABEX.AppGlobals", "ComputeMd5Hex", new[] { typeof(byte[]) }, Encoding.ASCII.GetBytes("a")));
        }

        [Fact]
        public void ConfigIsSavedInsideItsFolderAndAFailedWriteIsNoSuccess()
        {
            var type = typeof(TaskDetail).Assembly.GetType("SELDABEX.ClsIIS7Data");
            var config = Activator.CreateInstance(type);
            Func<bool> save = () => (bool)type.GetMethod("SaveFtpTask").Invoke(config, new object[] { Guid.NewGuid().ToString() });
            var file = Path.Combine(Field<string>(config, "_configPath"), "NodeGetSetconfig.xml");
            Assert.True(save());
            Assert.True(File.Exists(file));
            File.Delete(file);
            // A folder with the file's name makes the next write fail; Save must then return false
            // rather than throw.
            Directory.CreateDirectory(file);
            try
            {
                Assert.False(save());
            }
            finally
            {
                // Removed in finally, so a failed assertion does not leave the folder behind.
                Directory.Delete(file);
            }
        }

        [Fact]
        public void ConnectivityTestWithNoResolvableServerReportsNoConnection()
        {
            Assert.Equal("#15342", Static("Registration.NetSetting", "TryConnectNetServer", Type.EmptyTypes));
        }

        [Fact]
        public void RegStateShowsTheDetailsButtonForAPromptWithTheRecordNumber()
        {
            using (var form = new Form())
            {
                var state = (Control)Activator.CreateInstance(typeof(TaskDetail).Assembly.GetType("SELDABEX.UcRegState"));
                form.Controls.Add(state);
                // Visible reads true only while the parent chain is shown, hence the host form.
                form.Show();
                state.GetType().GetMethod("ReSet").Invoke(state, new object[] { "user", "站点备案号" });
                Assert.True(Field<Button>(state, "button1").Visible);
            }
        }

        [Fact]
        public void ExecListListsARunOfTheTask()
        {
            // Run off this thread for the same reason as Ask: its continuations must not wait for
            // this thread.
            System.Threading.Tasks.Task.Run(() => fixture.AfterPasses(1)).Wait();
            using (var execList = new ExecList(fixture.BackupTask))
            {
                var runs = Field<ExecViewList>(execList, "execViewList");
                // Show returns at once; the runs load asynchronously, so wait until at least one
                // is bound.
                AsUser(() => execList.Show(), b => runs.Execs != null && runs.Execs.Count > 0);
                Assert.Contains(runs.Execs, r => r.Tid == fixture.BackupTask.Id);

                var first = runs.Controls.OfType<ExecViewItem>().First();
                // Binding again replaces the item controls and disposes the old ones.
                runs.BindExecs(fixture.BackupTask, runs.Execs);
                Assert.True(first.IsDisposed);
            }
        }
    }
}
