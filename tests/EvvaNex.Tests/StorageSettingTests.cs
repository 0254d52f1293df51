using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EvvaNex.Business;
using EvvaNex.Common;
using EvvaNex.Common.Controls;
using EvvaNex.StorageSetting;
using Xunit;

namespace EvvaNex.Tests
{
    /// <summary>
    /// Runs a window of the storage settings program on its own STA thread with a message loop, as the program does,
    /// and answers the message boxes it opens (noting their text) as a user would.
    /// </summary>
    internal sealed class WindowRun : IDisposable
    {
        private readonly Thread ui;
        private readonly System.Threading.Timer answer;
        public readonly Form Form;
        public readonly System.Collections.Concurrent.ConcurrentQueue<string> Boxes = new System.Collections.Concurrent.ConcurrentQueue<string>();

        public WindowRun(Func<Form> build)
        {
            var shown = new ManualResetEventSlim();
            Form form = null;
            ui = new Thread(() =>
            {
                form = build();
                form.Shown += (s, e) => shown.Set();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(shown.Wait(20000));
            Form = form;
            answer = new System.Threading.Timer(_ => AnswerBoxes(), null, 200, 200);
        }

        private void AnswerBoxes()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().ToArray().Where(f => f.GetType().Name == "MessageBoxForm"))
            {
                var text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box);
                Boxes.Enqueue(text as string);
                box.BeginInvoke(new Action(box.Close));
            }
        }

        public T Get<T>(string field) => (T)Form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        /// <summary>
        /// Runs the action on the window's thread. Mono's WindowsFormsSynchronizationContext posts every await's
        /// continuation to the first thread of the process that made a control; the program has one UI thread, a
        /// test process several, so the action runs under a context that posts to this window's own thread.
        /// </summary>
        public void Do(Action action) => Form.Invoke(new Action(() =>
        {
            SynchronizationContext.SetSynchronizationContext(new WindowContext(Form));
            action();
        }));

        private sealed class WindowContext : SynchronizationContext
        {
            private readonly Control window;

            public WindowContext(Control window)
            {
                this.window = window;
            }

            public override void Post(SendOrPostCallback d, object state) => window.BeginInvoke(new Action(() =>
            {
                SetSynchronizationContext(this);
                d(state);
            }));
        }

        public void Click(string button) => Do(() => Get<Button>(button).PerformClick());

        /// <summary>Waits until the box count reaches <paramref name="count"/>, then lets the form settle.</summary>
        public void WaitForBoxes(int count)
        {
            for (int i = 0; i < 200 && Boxes.Count < count; i++)
            {
                Thread.Sleep(100);
            }
            Thread.Sleep(500);
        }

        public void Dispose()
        {
            answer.Dispose();
            if (ui.IsAlive)
            {
                Form.BeginInvoke(new Action(Form.Close));
            }
            ui.Join(10000);
        }
    }

    /// <summary>
    /// The storage settings program's dialog and task row against the endpoint of the backup service's task, which
    /// the service opens at its first pass.
    /// </summary>
    public class StorageSettingTests : IClassFixture<BackupServiceFixture>
    {
        private readonly BackupServiceFixture backup;

        public StorageSettingTests(BackupServiceFixture backup)
        {
            this.backup = backup;
            backup.AfterPasses(1).Wait();
        }

        private BackupStorageTask Stored() => DatabaseHelper.GetTask(backup.BackupTask.Id);

        private WindowRun ConnectedDetail(string password)
        {
            // The connect fills the dialog's controls; with this check on, a control touched off its thread throws.
            Control.CheckForIllegalCrossThreadCalls = true;
            var run = new WindowRun(() => new TaskDetail());
            run.Do(() =>
            {
                run.Get<TextBox>("TransIP").Text = backup.BackupTask.ServerIp + ":" + backup.BackupTask.ServerPort;
                run.Get<TextBox>("TransPassword").Text = password;
            });
            run.Click("ConnectButton");
            run.WaitForBoxes(1);
            return run;
        }

        [Fact]
        public void ConnectFillsTheDialogFromTheBackupSidesTaskAndRefusesAWrongPassword()
        {
            using (var run = ConnectedDetail(backup.BackupTask.TransPassword))
            {
                var task = ((TaskDetail)run.Form).transTask;
                Assert.Equal(backup.BackupTask.Id, task.Sid);
                Assert.Equal(backup.BackupTask.ServerPath, task.ServerPath);
                run.Do(() =>
                {
                    Assert.True(run.Get<CheckBox>("IncreamentCheck").Checked);
                    Assert.True(run.Get<Button>("SaveButton").Enabled);
                    Assert.Equal(100, run.Get<ProgressBar>("progressBar").Value);
                });
            }
            using (var run = ConnectedDetail("wrong"))
            {
                Assert.Null(((TaskDetail)run.Form).transTask);
                Assert.Contains(new System.Resources.ResourceManager("EvvaNex.StorageSetting.Properties.Resources", typeof(TaskDetail).Assembly).GetString("SpecifyDirectory"), run.Boxes);
                run.Do(() => Assert.False(run.Get<Button>("SaveButton").Enabled));
            }
        }

        [Fact]
        public void SaveRefusesAMissingLocalFolderAndSendsTheKeepCountToTheBackupSide()
        {
            using (var run = ConnectedDetail(backup.BackupTask.TransPassword))
            {
                run.Do(() =>
                {
                    run.Get<TextBox>("TransLocalPath").Text = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                    run.Get<NumericUpDown>("KeepNumber").Value = 7;
                });
                run.Click("SaveButton");
                run.WaitForBoxes(2);
                Assert.NotEqual(DialogResult.OK, run.Form.DialogResult);

                run.Do(() => run.Get<TextBox>("TransLocalPath").Text = Path.GetTempPath());
                run.Click("SaveButton");
                Assert.Equal(DialogResult.OK, run.Form.DialogResult);
                // What the settings window does with the saved dialog before it adds the task to the storage service.
                Assert.True(FtpClientHelper.UpdateTaskKeepCount(((TaskDetail)run.Form).transTask).Result);
            }
            Assert.Equal(7, Stored().KeepCount);
        }

        [Fact]
        public void RunNowOfATaskRowSetsTheBackupSidesTaskToRun()
        {
            BackupStorageTask task;
            using (var run = ConnectedDetail(backup.BackupTask.TransPassword))
            {
                task = ((TaskDetail)run.Form).transTask;
            }
            // The service has already taken the fixture's earlier run now.
            Assert.NotEmpty(Stored().ImmediatelyCode);
            using (var run = new WindowRun(() =>
            {
                var form = new Form();
                form.Controls.Add(new StorageTaskViewItem(task));
                return form;
            }))
            {
                var item = run.Form.Controls.OfType<StorageTaskViewItem>().Single();


                run.Do(() => typeof(StorageTaskViewItem).GetMethod("immediatelyLinkLabel_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, new object[] { null, null }));
                run.WaitForBoxes(1);
            }
            Assert.True(Stored().Immediately);
            Assert.Empty(Stored().ImmediatelyCode);
            Assert.True(task.Immediately);
        }

        /// <summary>The storage program's own SELDABEX classes (the backup program has classes of the same names).</summary>
        private static object New(string type) => Activator.CreateInstance(typeof(TaskDetail).Assembly.GetType("SELDABEX." + type));

        /// <summary>Calls a method of an object, or a static one of the storage program's class named by a string.</summary>
        private static object Call(object target, string method, params object[] args)
        {
            var type = target as string == null ? target.GetType() : typeof(TaskDetail).Assembly.GetType("SELDABEX." + target);
            return type.GetMethod(method, args.Select(a => a.GetType()).ToArray()).Invoke(target as string == null ? target : null, args);
        }

        [Fact]
        public void FileHelpersSaveToABareNameRecordAFailedCopyAndSetAStoredSetting()
        {
            var name = Guid.NewGuid().ToString("N") + ".txt";
            try
            {
                Call("AppGlobals", "SaveFile", name, "text", System.Text.Encoding.UTF8, false);
                Assert.Equal("text", File.ReadAllText(name));
                Call("AppGlobals", "SaveFile", name, new byte[] { 1, 2 });
                Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(name));
            }
            finally
            {
                File.Delete(name);
            }

            var progress = New("WebDownUpProgress");
            Call("AppGlobals", "CopyFile", name, name + ".copy", progress);
            Assert.NotEmpty((string)Call(progress, "get_Err"));

            var settings = New("ClsIIS7Data");
            Call(settings, "SaveNode", "Ftp", "one", true);
            Assert.True((bool)Call(settings, "SetNode", "Ftp", "Set", "two"));
            Assert.Equal("two", Call(settings, "GetNodeString", "Ftp"));
        }

        [Fact]
        public void ADoubleClickOnTheTitleOrLogoTogglesMaximiseOnceAndTheBannerTakesThePanelColour()
        {
            // What a double click raises on the title or logo, as the window opens and the state is read at once: with no
            // window manager here, only a window that is still opening takes a new state.
            foreach (var control in new[] { "PanelTitle", "PictureBoxLogo" })
            {
                var state = FormWindowState.Normal;
                using (new WindowRun(() =>
                {
                    var form = (Form)New("FWin");
                    form.Shown += (s, e) =>
                    {
                        Call(form, "set_ShowMax", true);
                        var target = (Control)form.GetType().GetField(control, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                        var raise = BindingFlags.NonPublic | BindingFlags.Instance;
                        typeof(Control).GetMethod("OnMouseDown", raise).Invoke(target, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) });
                        typeof(Control).GetMethod("OnDoubleClick", raise).Invoke(target, new object[] { EventArgs.Empty });
                        state = form.WindowState;
                    };
                    return form;
                }))
                {
                }
                Assert.Equal(FormWindowState.Maximized, state);
            }
            using (var run = new WindowRun(() =>
            {
                var form = new Form();
                form.Controls.Add((Control)New("UcRegState"));
                return form;
            }))
            {
                run.Do(() =>
                {
                    var banner = run.Form.Controls[0];
                    Control Part(string name) => (Control)banner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(banner);
                    Assert.Equal(Part("panel1").BackColor.ToArgb(), Part("lbTit").BackColor.ToArgb());
                });
            }
        }
    }
}
