using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using EvvaNex.Business;
using EvvaNex.Common;
using Xunit;

namespace EvvaNex.Tests
{
    /// <summary>
    /// The backup side as its own process (out/backup copied to a temp folder: its own data/, its pipe in its own temp
    /// folder) with a PULL and a PUSH task that each get a run; the storage service started here as mono-service starts
    /// it (constructed, then OnStart), with a task pointing at each (the PUSH task's client path written with a trailing
    /// separator), and an older finished run of the PULL task on disk.
    /// </summary>
    public class StorageServiceFixture : IDisposable
    {
        /// <summary>
        /// The subclass only exposes the protected OnStart and OnStop.
        /// </summary>
        private class StartedStorageService : StorageService
        {
            public void Begin() => OnStart(null);

            public void End() => OnStop();
        }

        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "evvanex-storage-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly Process backupSide;
        public readonly StorageService Service = new StartedStorageService();
        public readonly BackupStorageTask PullTask, PushTask;
        public readonly BackupStorageExecutes PullRun, PushRun, OldRun;
        public readonly string Served;

        public StorageServiceFixture()
        {
            TestDatabase.EnsureInitialized();
            // The repository root lies four levels above the test binaries' folder.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
            string backupDir = Path.Combine(dir, "backup");
            foreach (var file in Directory.GetFiles(Path.Combine(root, "out", "backup")))
            {
                File.Copy(file, Path.Combine(Directory.CreateDirectory(backupDir).FullName, Path.GetFileName(file)));
            }
            // --no-daemon keeps mono-service in the foreground, so backupSide is the service
            // process itself and Kill stops it; the lock file and the working folder both sit
            // under dir.
            var start = new ProcessStartInfo("mono-service", string.Format("--no-daemon -l:{0}/backup.lock -d:{1} {1}/EvvaNex.BackupService.exe", dir, backupDir)) { UseShellExecute = false };
            // stubs/bin comes first in PATH, so commands placed there take the place of the system
            // ones for the backup side.
            start.EnvironmentVariables["PATH"] = Path.Combine(root, "stubs", "bin") + ":" + Environment.GetEnvironmentVariable("PATH");
            // With TMPDIR set to dir, the backup side's pipe cannot collide with the one used by
            // this process.
            start.EnvironmentVariables["TMPDIR"] = dir;
            backupSide = Process.Start(start);

            Served = Path.Combine(dir, "served");
            // The served files add up to 5 + 300000 = 300005 bytes, the size the pull test
            // expects.
            Write(Path.Combine(Served, "#954", "a.txt"), 5);
            Write(Path.Combine(Served, "#954", "sub", "b.bin"), 300000);
            Write(Path.Combine(dir, "push", "x.txt"), 7);
            Write(Path.Combine(dir, "push", "d", "y.bin"), 200000);
            var remotePull = BackupSideTask(Path.Combine(backupDir, "data", "task.db"));
            var remotePush = BackupSideTask(Path.Combine(backupDir, "data", "task.db"));
            // Both runs must exist on the backup side before the storage-side tasks point at them.
            PullRun = WaitingRun(remotePull);
            PushRun = WaitingRun(remotePush);

            PullTask = StorageSideTask(remotePull, TransMode.PULL, Path.Combine(dir, "store"));
            PushTask = StorageSideTask(remotePush, TransMode.PUSH, Path.Combine(dir, "push") + Path.DirectorySeparatorChar);
            OldRun = new BackupStorageExecutes
            {
                Tid = PullTask.Id, Type = ExecutionType.Recurring, Code = "S200001010000", Title = "old",
                Folder = Path.Combine(PullTask.ClientPath, "S200001010000"), Status = ExecuteStatusOption.Finish, Detail = string.Empty,
                StartTime = "2000-01-01 00:00:00", FinishTime = "2000-01-01 00:01:00", CreateTime = "2000-01-01 00:00:00"
            };
            // A file in the folder lets the test see that the folder itself was removed.
            Write(Path.Combine(OldRun.Folder, "old.txt"), 3);
            DatabaseHelper.InsertExecute(OldRun);

            // The service asks the backup side 30 s after its start; both runs then end within a minute. The end is
            // reported to the backup side and the older run removed just after the run's own row says Finish.
            ((StartedStorageService)Service).Begin();
            // This waits up to 60 s for both new runs to reach Finish; the extra 2 s covers the
            // report and the removal that follow the Finish row.
            for (int i = 0; i < 60 && Runs(PullTask).Concat(Runs(PushTask)).Count(r => r.Status == ExecuteStatusOption.Finish && r.Id != OldRun.Id) < 2; i++)
            {
                Thread.Sleep(1000);
            }
            Thread.Sleep(2000);
        }

        private static void Write(string path, int size)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var bytes = new byte[size];
            // Seeding with the size gives the same bytes for the same size on every run.
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>A task of the backup side, due now; written into the backup side's task.db as a row of this side's.</summary>
        private BackupStorageTask BackupSideTask(string taskDb)
        {
            int port = FtpServiceTests.FreePort();
            var task = (BackupStorageTask)BackupStorageTask.Default.Clone();
            task.ServerIp = "127.0.0.1";
            task.ServerPort = port;
            // The data ports are the ten ports after the control port.
            task.DataPortStart = port + 1;
            task.DataPortEnd = port + 10;
            task.TransPassword = Guid.NewGuid().ToString("N");
            task.ServerPath = Served;
            task.EveryMinutes = "60";
            DatabaseHelper.InsertTask(task);
            // Up to 100 retries of 100 ms each, about 10 s; on the 101st failure the filter is
            // false and the exception propagates.
            for (int i = 0; ; i++)
            {
                try
                {
                    // The row is copied from this side's task.db with its id unchanged, so the
                    // backup side's task has the same id as task.Id.
                    using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "task.db")))
                    using (var command = new SQLiteCommand("ATTACH DATABASE @db AS b; INSERT INTO b.task SELECT * FROM task WHERE id = @id", connection))
                    {
                        connection.Open();
                        command.Parameters.AddWithValue("@db", taskDb);
                        command.Parameters.AddWithValue("@id", task.Id);
                        command.ExecuteNonQuery();
                        break;
                    }
                }
                catch (SQLiteException) when (i < 100)
                {
                    Thread.Sleep(100); // the backup side has not made its task table yet
                }
            }
            // Only the backup side keeps the row; the returned object still carries the id that
            // becomes Sid.
            DatabaseHelper.DeleteTask(task.Id);
            return task;
        }

        /// <summary>The run the backup side makes on its first look (30 s after its start), as GEXC hands it on.</summary>
        private static BackupStorageExecutes WaitingRun(BackupStorageTask task)
        {
            // Up to 60 checks, one second apart.
            for (int i = 0; i < 60; i++)
            {
                var run = BackupSideRuns(task).FirstOrDefault(r => r.Status == ExecuteStatusOption.Waiting);
                if (run != null)
                {
                    return run;
                }
                Thread.Sleep(1000);
            }
            throw new TimeoutException("no run on the backup side");
        }

        private BackupStorageTask StorageSideTask(BackupStorageTask remote, TransMode mode, string clientPath)
        {
            var task = (BackupStorageTask)BackupStorageTask.Default.Clone();
            task.ServerIp = remote.ServerIp;
            task.ServerPort = remote.ServerPort;
            task.TransPassword = remote.TransPassword;
            // Sid links this task to the backup side's task; BackupSideRuns asks by Sid whenever
            // it is above 0.
            task.Sid = remote.Id;
            task.ClientPath = clientPath;
            task.Mode = mode;
            task.KeepCount = 1;
            DatabaseHelper.InsertTask(task);
            return task;
        }

        public static IList<BackupStorageExecutes> BackupSideRuns(BackupStorageTask task) =>
            FtpClientHelper.GetExecutes(task.ServerIp, task.ServerPort, task.TransPassword, task.Sid > 0 ? task.Sid : task.Id, DateTime.Now.AddHours(-1)).Result;

        public IList<BackupStorageExecutes> Runs(BackupStorageTask task) => DatabaseHelper.GetExecutesList(task.Id);

        public void Dispose()
        {
            ((StartedStorageService)Service).End();
            backupSide.Kill();
            foreach (var task in new[] { PullTask, PushTask })
            {
                DatabaseHelper.DeleteExecuteByTid(task.Id);
                DatabaseHelper.DeleteTask(task.Id);
            }
            Directory.Delete(dir, true);
        }
    }

    /// <summary>
    /// The fixture is built once and shared by all tests in the class, so they check the outcome of
    /// one service start.
    /// </summary>
    public class StorageServiceTests : IClassFixture<StorageServiceFixture>
    {
        private readonly StorageServiceFixture fixture;

        public StorageServiceTests(StorageServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void WaitingRunOnTheBackupSideBecomesOneLocalRunOnce()
        {
            var run = Assert.Single(fixture.Runs(fixture.PullTask));
            Assert.Equal(fixture.PullRun.Code, run.Code);
            Assert.Equal(fixture.PullRun.Id, run.Sid);
            Assert.Equal(Path.Combine(fixture.PullTask.ClientPath, run.Code), run.Folder);

            // The same run handed on again, as a later look at the backup side does.
            fixture.Service.generateExecute(fixture.PullTask, StorageServiceFixture.BackupSideRuns(fixture.PullTask).Single(r => r.Id == run.Sid));
            // Handing on the same run again must not add a second local run.
            Assert.Single(fixture.Runs(fixture.PullTask));
        }

        [Fact]
        public void PullRunDownloadsTheListedFilesAndReportsFinishAndTotalSizeBack()
        {
            var run = fixture.Runs(fixture.PullTask).Single(r => r.Code == fixture.PullRun.Code);
            foreach (var name in new[] { "a.txt", Path.Combine("sub", "b.bin") })
            {
                Assert.Equal(File.ReadAllBytes(Path.Combine(fixture.Served, "#954", name)), File.ReadAllBytes(Path.Combine(run.Folder, "#954", name)));
            }
            Assert.Equal(ExecuteStatusOption.Finish, run.Status);
            // 5 + 300000 bytes: both served files.
            Assert.Equal(300005, run.TotalSize);
            Assert.Equal(300005, run.TransedSize);

            var reported = StorageServiceFixture.BackupSideRuns(fixture.PullTask).Single(r => r.Id == fixture.PullRun.Id);
            Assert.Equal(ExecuteStatusOption.Finish, reported.Status);
            Assert.Equal(300005, reported.TotalSize);
            Assert.Equal(300005, reported.TransedSize);
        }

        [Fact]
        public void PushRunUploadsTheClientPathIntoTheServedFolder()
        {
            foreach (var name in new[] { "x.txt", Path.Combine("d", "y.bin") })
            {
                Assert.Equal(File.ReadAllBytes(Path.Combine(fixture.PushTask.ClientPath, name)), File.ReadAllBytes(Path.Combine(fixture.Served, fixture.PushRun.Code, name)));
            }
            // The client folders made ahead of the upload, under the hidden folder name and the code.
            Assert.True(Directory.Exists(Path.Combine(fixture.Served, "#954" + fixture.PushRun.Code, "d")));
            Assert.Equal(ExecuteStatusOption.Finish, Assert.Single(fixture.Runs(fixture.PushTask)).Status);
        }

        [Fact]
        public async Task PreExecThatFailsAfterMuchOnStandardErrorFailsTheRun()
        {
            string script = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sh");
            // The script writes 200000 bytes to standard error before exiting with 1; the time
            // limit below catches a run that never ends while this output is pending.
            File.WriteAllText(script, "#!/bin/sh\nyes | head -c 200000 >&2\nexit 1\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            var task = (BackupStorageTask)fixture.PushTask.Clone();
            task.PreExec = script;
            // The run is never stored; only its in-memory status is checked.
            var run = new BackupStorageExecutes { Code = "S200001010000" };

            var backup = Task.Run(() => new EvvaNexFtpClient(task, run, new Dictionary<int, BackupStorageExecutes>()).ExecuteBackup());
            // The 30 s delay turns a hang into a test failure instead of a stalled test run.
            Assert.Same(backup, await Task.WhenAny(backup, Task.Delay(30000)));
            File.Delete(script);
            Assert.False(await backup);
            Assert.Equal(ExecuteStatusOption.Failed, run.Status);
        }

        [Fact]
        public void SyncLoopStaysOnItsThreadSoThatStopWaitsForIt()
        {
            // The fixture has waited past the first pass's request to the backup side.
            var loop = (Thread)typeof(StorageService).GetField("syncThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fixture.Service);
            Assert.True(loop.IsAlive);
        }

        [Fact]
        public void KeepCountRemovesTheOldestFinishedRunAndItsFolder()
        {
            Assert.DoesNotContain(fixture.Runs(fixture.PullTask), r => r.Id == fixture.OldRun.Id);
            Assert.False(Directory.Exists(fixture.OldRun.Folder));
        }
    }
}
