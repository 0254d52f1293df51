using System;
using System.Collections.Generic;
using System.Linq;
using EvvaNex.Business;
using Xunit;

namespace EvvaNex.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test's tasks are listed here and removed
    /// by Dispose after that test.
    /// </summary>
    public class DatabaseHelperTests : IDisposable
    {
        private readonly List<int> taskIds = new List<int>();

        public DatabaseHelperTests()
        {
            TestDatabase.EnsureInitialized();
        }

        /// <summary>The tasks go again, so that no service started by a later test schedules or serves them.</summary>
        public void Dispose()
        {
            foreach (int tid in taskIds)
            {
                // A task's runs are deleted before the task, so no run row is left with the id of
                // a removed task.
                DatabaseHelper.DeleteExecuteByTid(tid);
                DatabaseHelper.DeleteTask(tid);
            }
        }

        private BackupStorageTask NewTask()
        {
            var task = (BackupStorageTask)BackupStorageTask.Default.Clone();
            task.ServerPath = "/srv/data";
            // A fresh password per task means GetTask(port, password) matches only this task, even
            // though every clone of Default has the same port.
            task.TransPassword = Guid.NewGuid().ToString("N");
            task.Mode = TransMode.PUSH;
            DatabaseHelper.InsertTask(task);
            // The id is recorded straight after the insert, so Dispose removes the task even when
            // an assertion later fails.
            taskIds.Add(task.Id);
            return task;
        }

        private static BackupStorageExecutes NewExec(int tid, string startTime, ExecuteStatusOption status = ExecuteStatusOption.Waiting)
        {
            // Code takes the start time, so each run made here has a different code.
            var exec = new BackupStorageExecutes
            {
                Tid = tid,
                Type = ExecutionType.Immediate,
                Code = startTime,
                Title = "run",
                Folder = "f",
                Status = status,
                Detail = string.Empty,
                TotalSize = 1000,
                TransedSize = 0,
                StartTime = startTime,
                FinishTime = string.Empty,
                CreateTime = startTime
            };
            DatabaseHelper.InsertExecute(exec);
            return exec;
        }

        [Fact]
        public void TaskIsInsertedUpdatedAndFoundByIdAndByPortAndPassword()
        {
            var task = NewTask();
            Assert.True(task.Id > 0);

            task.KeepCount = 9;
            task.Weekly = "Monday,08:30";
            DatabaseHelper.UpdateTask(task);

            var byId = DatabaseHelper.GetTask(task.Id);
            Assert.Equal(9, byId.KeepCount);
            Assert.Equal("Monday,08:30", byId.Weekly);
            Assert.Equal(TransMode.PUSH, byId.Mode);
            Assert.Equal(task.Id, DatabaseHelper.GetTask(task.ServerPort, task.TransPassword).Id);
            // A wrong password must give null, not some other task on the same port.
            Assert.Null(DatabaseHelper.GetTask(task.ServerPort, "wrong"));
        }

        [Fact]
        public void DisposingTheTasksReaderClosesItsConnection()
        {
            NewTask();
            // The count is read after NewTask has closed its own connection, so only a close made
            // by disposing the reader can raise it.
            long closed = System.Data.SQLite.SQLiteConnection.CloseCount;

            using (var reader = DatabaseHelper.GetTasks())
            {
                Assert.True(reader.Read());
            }

            Assert.True(System.Data.SQLite.SQLiteConnection.CloseCount > closed);
        }

        [Fact]
        public void NewRunStartsUntransferredAndItsStatusUpdateIsStored()
        {
            var exec = NewExec(NewTask().Id, "2026-01-01 10:00:00", ExecuteStatusOption.Running);
            Assert.Equal(0, DatabaseHelper.GetExecutes(exec.Id).TransedSize);

            exec.Status = ExecuteStatusOption.Finish;
            exec.TransedSize = 1000;
            exec.FinishTime = "2026-01-01 10:05:00";
            DatabaseHelper.UpdateExecuteStatus(exec);

            var read = DatabaseHelper.GetExecutes(exec.Id);
            Assert.Equal(ExecuteStatusOption.Finish, read.Status);
            Assert.Equal(1000, read.TransedSize);
            Assert.Equal("2026-01-01 10:05:00", read.FinishTime);
        }

        [Fact]
        public void UnfinishedRunsBecomeFailedWithPlainDetail()
        {
            var exec = NewExec(NewTask().Id, "2026-01-01 11:00:00", ExecuteStatusOption.Running);
            DatabaseHelper.UpdateUnfinishedExecuteStatus();

            var read = DatabaseHelper.GetExecutes(exec.Id);
            Assert.Equal(ExecuteStatusOption.Failed, read.Status);
            Assert.Equal("服务停止，任务未执行完成。", read.Detail);
        }

        [Fact]
        public void ExecutesListReturnsOnlyRunsStartedAfterTheGivenTime()
        {
            int tid = NewTask().Id;
            NewExec(tid, "2026-02-01 09:00:00");
            NewExec(tid, "2026-02-01 10:00:00");
            var later = NewExec(tid, "2026-02-01 11:00:00");

            // The bound is strict: the 10:00 run is left out along with the 09:00 run, and only
            // the 11:00 run comes back.
            var execs = DatabaseHelper.GetExecutesList(tid, new DateTime(2026, 2, 1, 10, 0, 0));

            Assert.Equal(new[] { later.Id }, execs.Select(e => e.Id).ToArray());
        }

        [Fact]
        public void TaskStatsCountRunsAndDeriveStatus()
        {
            // Status is derived from the runs: a running run makes busy Running, stopped stays
            // Stopped despite its running run, and idle has only a finished run, so it drops to
            // Waiting.
            var busy = new BackupStorageTask { Id = 1, Status = BTaskStatus.Waiting };
            var stopped = new BackupStorageTask { Id = 2, Status = BTaskStatus.Stopped };
            var idle = new BackupStorageTask { Id = 3, Status = BTaskStatus.Running };
            // 1000 bytes in about 10 seconds is about 100 bytes/s, which falls well inside the
            // range 1 to 1000.
            string started = DateTime.Now.AddSeconds(-10).ToString("yyyy-MM-dd HH:mm:ss");
            var execs = new List<BackupStorageExecutes>
            {
                new BackupStorageExecutes { Tid = 1, Status = ExecuteStatusOption.Running, StartTime = started, TransedSize = 1000 },
                new BackupStorageExecutes { Tid = 1, Status = ExecuteStatusOption.Failed },
                new BackupStorageExecutes { Tid = 1, Status = ExecuteStatusOption.Finish },
                new BackupStorageExecutes { Tid = 1, Status = ExecuteStatusOption.Finish },
                new BackupStorageExecutes { Tid = 2, Status = ExecuteStatusOption.Running, StartTime = started },
                new BackupStorageExecutes { Tid = 3, Status = ExecuteStatusOption.Finish }
            };

            DatabaseHelper.CalcTasksStatList(new List<BackupStorageTask> { busy, stopped, idle }, execs);

            Assert.Equal((1, 1, 2), (busy.RunningCount, busy.FailedCount, busy.SuccessCount));
            Assert.InRange(busy.AvgSpeed, 1, 1000);
            Assert.Equal(BTaskStatus.Running, busy.Status);
            Assert.Equal(BTaskStatus.Stopped, stopped.Status);
            Assert.Equal(BTaskStatus.Waiting, idle.Status);
            Assert.Equal(1, idle.SuccessCount);
        }
    }
}
