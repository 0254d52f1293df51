using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvvaNex.Business;
using EvvaNex.Common;
using Xunit;

// The services keep their state in one data/ folder per process; tests that start one run alone.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvvaNex.Tests
{
    /// <summary>
    /// The backup service started as mono-service starts it (constructed, then OnStart), with one PULL task added
    /// over its pipe, a run now asked for, and an older finished run of that task on disk; a second task, set to
    /// every 0 minutes, makes each of the scheduler's passes fail after the first task.
    /// </summary>
    public class BackupServiceFixture : IDisposable
    {
        private class StartedBackupService : BackupService
        {
            public void Begin() => OnStart(null);

            public void End() => OnStop();
        }

        private readonly StartedBackupService service = new StartedBackupService();
        public readonly DateTime Started = DateTime.Now;
        public readonly BackupStorageTask BackupTask;
        public readonly BackupStorageExecutes OldRun;
        public readonly BackupStorageTask FailingTask;

        public BackupServiceFixture()
        {
            TestDatabase.EnsureInitialized();
            service.Begin();
            // OnStart opens the pipe on its own; poll up to 50 × 100 ms = 5 s so Init does not run
            // before the pipe exists.
            for (int i = 0; i < 50 && !NamedPipeHelper.IsNamedPipeAvailable("EvvaNexBackupService.Pipe"); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            NamedPipeHelper.Init("EvvaNexBackupService.Pipe");

            var port = FtpServiceTests.FreePort();
            BackupTask = (BackupStorageTask)BackupStorageTask.Default.Clone();
            BackupTask.ServerIp = "127.0.0.1";
            BackupTask.ServerPort = port;
            // A ten-port data range just above the control port: port + 1 to port + 10.
            BackupTask.DataPortStart = port + 1;
            BackupTask.DataPortEnd = port + 10;
            // A fresh password per run, so the "wrong" password in the endpoint test can never
            // match.
            BackupTask.TransPassword = Guid.NewGuid().ToString("N");
            BackupTask.ServerPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "evvanex-backup-" + Guid.NewGuid().ToString("N"))).FullName;
            // With CreateTime now, step 0 of the 60-minute interval lands on the scheduler's first
            // passes; more than one pass may hit it, yet one run per code is expected.
            BackupTask.EveryMinutes = "60";
            // Keeping one finished run means the old run below is removed once a newer run
            // finishes.
            BackupTask.KeepCount = 1;
            BackupTask.CreateTime = DateTime.Now;
            BackupTask.Id = NamedPipeHelper.Instance.SendPipeMessageAsync<BackupStorageTask, int>("AddTask", BackupTask).Result;

            // Dated 2000, this is the oldest finished run; its folder sits under ServerPath so its
            // removal can be seen on disk.
            OldRun = new BackupStorageExecutes
            {
                Tid = BackupTask.Id, Type = ExecutionType.Recurring, Code = "S200001010000", Title = "old",
                Folder = Directory.CreateDirectory(Path.Combine(BackupTask.ServerPath, "S200001010000")).FullName,
                Status = ExecuteStatusOption.Finish, Detail = string.Empty, StartTime = "2000-01-01 00:00:00",
                FinishTime = "2000-01-01 00:01:00", CreateTime = "2000-01-01 00:00:00"
            };
            DatabaseHelper.InsertExecute(OldRun);
            // The run-now request behind the single "I" run the tests look for.
            NamedPipeHelper.Instance.SendPipeMessageAsync<int, bool>("Immedia", BackupTask.Id).Wait();

            FailingTask = (BackupStorageTask)BackupTask.Clone();
            FailingTask.ServerPort = FtpServiceTests.FreePort();
            // A single data port: start and end are the same free port.
            FailingTask.DataPortStart = FailingTask.DataPortEnd = FtpServiceTests.FreePort();
            FailingTask.EveryMinutes = "0";
            FailingTask.Id = NamedPipeHelper.Instance.SendPipeMessageAsync<BackupStorageTask, int>("AddTask", FailingTask).Result;
        }

        /// <summary>The scheduler looks every 30 s; waits until it has looked the given number of times.</summary>
        public async Task AfterPasses(int passes)
        {
            // For 2 passes this waits until Started + 65 s, 5 s after the pass at 60 s; if that
            // time has gone by, it returns at once.
            var wait = Started.AddSeconds(30 * passes + 5) - DateTime.Now;
            if (wait > TimeSpan.Zero)
            {
                await System.Threading.Tasks.Task.Delay(wait);
            }
        }

        public IList<BackupStorageExecutes> Runs() => DatabaseHelper.GetExecutesList(BackupTask.Id);

        public void Dispose()
        {
            // Stop the service first, so the scheduler adds no runs while the rows are deleted.
            service.End();
            DatabaseHelper.DeleteExecuteByTid(BackupTask.Id);
            DatabaseHelper.DeleteTask(BackupTask.Id);
            DatabaseHelper.DeleteExecuteByTid(FailingTask.Id);
            DatabaseHelper.DeleteTask(FailingTask.Id);
        }
    }

    public class BackupServiceTests : IClassFixture<BackupServiceFixture>
    {
        private readonly BackupServiceFixture fixture;

        public BackupServiceTests(BackupServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public async Task AddedTaskComesBackFromGetTaskWithItsId()
        {
            Assert.True(fixture.BackupTask.Id > 0);
            var tasks = await NamedPipeHelper.Instance.SendPipeMessageAsync<string, List<BackupStorageTask>>("GetTask", string.Empty);
            Assert.Equal(fixture.BackupTask.ServerPath, tasks.Single(t => t.Id == fixture.BackupTask.Id).ServerPath);
        }

        [Fact]
        public async Task StorageSideGetsTheTaskOverTheTasksOwnEndpoint()
        {
            await fixture.AfterPasses(1);
            var task = await FtpClientHelper.GetTask(fixture.BackupTask);
            Assert.Equal(fixture.BackupTask.Id, task.Id);
            Assert.Null(await FtpClientHelper.GetTask(new BackupStorageTask { ServerIp = "127.0.0.1", ServerPort = fixture.BackupTask.ServerPort, TransPassword = "wrong" }));
        }

        [Fact]
        public async Task TaskDueNowGetsOneRunPerCodeAndRunNowOneImmediateRun()
        {
            await fixture.AfterPasses(2);
            var runs = fixture.Runs();
            // OldRun's code starts with "S" too, so it is left out by Id.
            var scheduled = Assert.Single(runs, r => r.Code.StartsWith("S") && r.Id != fixture.OldRun.Id);
            Assert.Equal(Path.Combine(fixture.BackupTask.ServerPath, scheduled.Code), scheduled.Folder);
            Assert.Equal(ExecutionType.Immediate, Assert.Single(runs, r => r.Code.StartsWith("I")).Type);
            Assert.Equal(DateTime.Now.Date, DateTime.ParseExact(scheduled.StartTime, "yyyy-MM-dd HH:mm:ss", null).Date);
        }

        [Fact]
        public async Task RunNowAskedOverFtpAfterAFailedPassRunsOnTheNextPass()
        {
            await fixture.AfterPasses(1);
            var failing = fixture.FailingTask;
            Assert.True(await FtpClientHelper.TaskImmediaExec(new BackupStorageTask { Sid = failing.Id, ServerIp = failing.ServerIp, ServerPort = failing.ServerPort, TransPassword = failing.TransPassword }));
            // If 40 s have gone by since Started, 40 / 30 = 1 and 1 + 1 = 2, so this waits until
            // Started + 65 s, past the first pass after the request.
            await fixture.AfterPasses((int)((DateTime.Now - fixture.Started).TotalSeconds / 30) + 1);
            Assert.Single(DatabaseHelper.GetExecutesList(failing.Id), r => r.Code.StartsWith("I"));
        }

        [Fact]
        public async Task FinishReportedOverFtpEndsTheRunAndKeepCountRemovesTheOldestFinishedRun()
        {
            await fixture.AfterPasses(1);
            var task = fixture.BackupTask;
            // A minute before Started, so the run made on the first pass falls in range.
            var found = await FtpClientHelper.GetExecutes(task.ServerIp, task.ServerPort, task.TransPassword, task.Id, fixture.Started.AddMinutes(-1));
            var run = found.Single(r => r.Code.StartsWith("S"));
            Assert.Equal(ExecuteStatusOption.Waiting, run.Status);

            // Sid carries the run's Id, which tells the service which run is reported.
            var finished = new BackupStorageExecutes { Sid = run.Id, Status = ExecuteStatusOption.Finish, Detail = "done", StartTime = run.StartTime, FinishTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), TransedSize = 5 };
            await FtpClientHelper.UpdateExecuteStatus(task.ServerIp, task.ServerPort, task.TransPassword, finished);
            Assert.Equal(ExecuteStatusOption.Finish, DatabaseHelper.GetExecutes(run.Id).Status);

            // The run's own thread looks again within 15 s and then keeps KeepCount (1) finished runs.
            for (int i = 0; i < 40 && Directory.Exists(fixture.OldRun.Folder); i++)
            {
                await System.Threading.Tasks.Task.Delay(500);
            }
            Assert.False(Directory.Exists(fixture.OldRun.Folder));
            Assert.DoesNotContain(fixture.Runs(), r => r.Id == fixture.OldRun.Id);
            Assert.Contains(fixture.Runs(), r => r.Id == run.Id);
        }

        [Fact]
        public void RunAbortedWhileItWaitsAsTheServiceStopsKeepsItsStoredStatus()
        {
            var task = new BackupStorageTask { Id = -1 };
            var run = new BackupStorageExecutes { Tid = task.Id, Code = "S200001020000", Status = ExecuteStatusOption.Waiting };
            DatabaseHelper.InsertExecute(run);
            var waiting = new System.Threading.Thread(new EvvaNexExecuteCommand(task, run, new Dictionary<int, BackupStorageExecutes>()).Execute);
            waiting.Start();
            // Wait up to 5 s until the run reaches its waiting step, shown by this Detail.
            for (int i = 0; i < 50 && DatabaseHelper.GetExecutes(run.Id).Detail != "Data Transferring."; i++)
            {
                System.Threading.Thread.Sleep(100);
            }

            // The storage side finishes the run, and the service stops before the run looks again.
            var finished = DatabaseHelper.GetExecutes(run.Id);
            finished.Status = ExecuteStatusOption.Finish;
            DatabaseHelper.UpdateExecuteStatus(finished);
            // The abort stands for the service stopping mid-wait; the run must not write its older
            // status over the stored Finish.
            waiting.Abort();
            waiting.Join();
            Assert.Equal(ExecuteStatusOption.Finish, DatabaseHelper.GetExecutes(run.Id).Status);
            DatabaseHelper.DeleteExecute(run.Id);
        }

        [Fact]
        public void PreExecProgramThatFillsStderrBeforeClosingStdoutIsWaitedForAndTheRunGoesOn()
        {
            string script = Path.Combine(Path.GetTempPath(), "evvanex-pre-" + Guid.NewGuid().ToString("N") + ".sh");
            // 100000 bytes to stderr exceeds the usual 64 KiB pipe buffer, so the script blocks
            // before "done" unless stderr is read while it runs.
            File.WriteAllText(script, "#!/bin/sh\nyes e | head -c 100000 >&2\necho done\n");
            // The run starts the script by its path, so it must be executable.
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            var task = new BackupStorageTask { Id = -1, PreExec = script, ServerPath = fixture.BackupTask.ServerPath };
            var run = new BackupStorageExecutes { Tid = task.Id, Code = "S200001030000", Status = ExecuteStatusOption.Waiting };
            DatabaseHelper.InsertExecute(run);
            // Background, so a run stuck on the program cannot keep the test process alive.
            var waiting = new System.Threading.Thread(new EvvaNexExecuteCommand(task, run, new Dictionary<int, BackupStorageExecutes>()).Execute) { IsBackground = true };
            waiting.Start();
            for (int i = 0; i < 100 && DatabaseHelper.GetExecutes(run.Id).Detail != "Data Transferring."; i++)
            {
                System.Threading.Thread.Sleep(100);
            }

            // Read before the abort and the delete, so the row is cleaned up even when the
            // assertion fails.
            string detail = DatabaseHelper.GetExecutes(run.Id).Detail;
            waiting.Abort();
            DatabaseHelper.DeleteExecute(run.Id);
            Assert.Equal("Data Transferring.", detail);
        }
    }
}
