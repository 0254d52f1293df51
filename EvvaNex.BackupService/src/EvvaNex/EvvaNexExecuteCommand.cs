/*
 * Runs one backup storage execution. It optionally runs a pre-execution batch file, marks the
 * execution record Waiting, then reloads that record every 15 seconds until its stored status is
 * neither Waiting nor Running. After the wait it clears the task's immediate flag for Immediate
 * runs and trims Finish executions beyond the task's KeepCount. Trimming removes their records,
 * their entries in the shared dictionary, and in PULL mode their folders. A failure at any step
 * stores Failed with a detail message and ends the run; this code only writes Waiting, so the loop
 * ends only when the status is changed outside this method.
 */
namespace EvvaNex
{
    using Business;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;

    public class EvvaNexExecuteCommand : IDisposable
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        private bool _disposed = false;

        private BackupStorageTask _task;
        /// <summary>
        /// The execution record being driven; during polling it is replaced by each freshly loaded
        /// copy, so later status writes go to the reloaded object.
        /// </summary>
        private BackupStorageExecutes _dbExec;
        /// <summary>
        /// Dictionary keyed by execution Id, held by reference, so entries removed during trimming
        /// disappear from the caller's dictionary too.
        /// </summary>
        private IDictionary<int, BackupStorageExecutes> _execDic;

        public EvvaNexExecuteCommand(BackupStorageTask transTask, BackupStorageExecutes transExec, IDictionary<int, BackupStorageExecutes> transExecDic)
        {
            _task = transTask;
            _dbExec = transExec;
            _execDic = transExecDic;
        }

        public void Execute()
        {
            Logger.Info(Strings.GetString(908) + _dbExec.Code + Strings.GetString(930));

            try
            {
                // A null or empty PreExec skips the batch step and goes straight to the Waiting
                // state.
                if (_task.PreExec != null && _task.PreExec.Length > 0)
                {
                    Logger.Info("Starting the Bat on " + _task.PreExec);
                    _dbExec.Detail = "Starting the Bat on " + _task.PreExec;

                    // A missing batch file ends the run as Failed before any transfer wait.
                    if (!File.Exists(_task.PreExec))
                    {
                        Logger.Error("Batch File not exists : " + _task.PreExec);
                        _dbExec.Status = ExecuteStatusOption.Failed;
                        _dbExec.Detail = "Bat File not exists Continue Process : " + _task.PreExec + Strings.GetString(1018);
                        DatabaseHelper.UpdateExecuteStatus(_dbExec);
                        return;
                    }

                    try
                    {
                        ProcessStartInfo info = new ProcessStartInfo();
                        info.FileName = _task.PreExec;
                        // The task's ServerPath is passed as the batch file's entire argument
                        // string.
                        info.Arguments = _task.ServerPath;
                        info.WindowStyle = ProcessWindowStyle.Hidden;
                        info.WorkingDirectory = Path.GetDirectoryName(_task.PreExec);
                        info.CreateNoWindow = true;
                        // Redirecting standard output and error requires UseShellExecute to be
                        // false.
                        info.UseShellExecute = false;
                        info.RedirectStandardOutput = true;
                        info.RedirectStandardError = true;

                        string output;
                        string error;
                        using (Process proc = new Process())
                        {
                            proc.StartInfo = info;
                            proc.Start();
                            // Both streams are redirected, so stderr is read in the background
                            // while stdout is read to the end; a script that fills either buffer
                            // first does not block the other read.
                            var errorRead = proc.StandardError.ReadToEndAsync();
                            output = proc.StandardOutput.ReadToEnd();
                            error = errorRead.Result;
                            proc.WaitForExit();

                            // Both conditions must hold to fail: exit code 1 with stderr "x"
                            // fails, exit code 1 with empty stderr continues, and exit code 0 with
                            // stderr text also continues.
                            if (proc.ExitCode != 0 && error != "")
                            {
                                Logger.Error("Starting Bat Output : " + error);
                                _dbExec.Status = ExecuteStatusOption.Failed;
                                _dbExec.Detail = "Starting Bat Output : " + error;
                                DatabaseHelper.UpdateExecuteStatus(_dbExec);
                                return;
                            }

                            Logger.Info("Start Bat Output : " + output);
                        }
                    }
                    catch (Exception exp)
                    {
                        // Any exception while starting or reading the process is stored as Failed
                        // and ends the run without a transfer wait.
                        Logger.Error(exp, "Bat File Start Error");
                        _dbExec.Status = ExecuteStatusOption.Failed;
                        _dbExec.Detail = "Starting Bat Error: " + exp.Message;
                        DatabaseHelper.UpdateExecuteStatus(_dbExec);
                        return;
                    }
                }

                _dbExec.Status = ExecuteStatusOption.Waiting;
                _dbExec.Detail = "Data Transferring.";
                DatabaseHelper.UpdateExecuteStatus(_dbExec);
                Logger.Trace("Transfer Task Execute.");

                // There is no timeout, so a record that never leaves Waiting or Running keeps this
                // thread in the loop.
                bool isWait = _dbExec.Status == ExecuteStatusOption.Waiting || _dbExec.Status == ExecuteStatusOption.Running;
                while (isWait)
                {
                    Thread.Sleep(15000);

                    _dbExec = DatabaseHelper.GetExecutes(_dbExec.Id);
                    isWait = _dbExec.Status == ExecuteStatusOption.Waiting || _dbExec.Status == ExecuteStatusOption.Running;
                }

                // For Immediate runs, the immediate flag and code are cleared both on the
                // in-memory task and in the database.
                if (_dbExec.Type == ExecutionType.Immediate)
                {
                    _task.Immediately = false;
                    _task.ImmediatelyCode = string.Empty;
                    DatabaseHelper.UpdateImmediately(_task.Id, false, string.Empty);
                }

                Logger.Trace("Transfer completed.");
                // Cleanup runs after any end of the wait, not only after Finish, because only Finish
                // records are counted and removed.
                RemoveOverKeepCount(_task, true);
                Logger.Info(Strings.GetString(1186) + _dbExec.Code + Strings.GetString(1200));
            }
            // A thread abort is the service stopping (its domain unloading), not a failed run: the run keeps its stored status.
            catch (Exception e) when (!(e is ThreadAbortException))
            {
                Logger.Error(e, "Transfer method Error: ");
                _dbExec.Status = ExecuteStatusOption.Failed;
                _dbExec.Detail = "Transfer Error : " + e.Message;
                DatabaseHelper.UpdateExecuteStatus(_dbExec);
            }
        }

        /// FILE 관리(보관수 초과시)
        private void RemoveOverKeepCount(BackupStorageTask task, bool isDeleteFolder = true)
        {
            Logger.Trace(Strings.GetString(1248) + task.Id.ToString());

            // Only entries with Finish status are counted toward KeepCount; all other statuses are
            // skipped and never deleted here.
            IList<BackupStorageExecutes> executeList = DatabaseHelper.GetExecutesList(task.Id);
            int cnt = 0;
            for (int i = 0; i < executeList.Count; i++)
            {
                BackupStorageExecutes exec = executeList[i];

                ///성공만 +1
                if (exec.Status == ExecuteStatusOption.Finish)
                {
                    cnt++;

                    // Successful runs are counted in list order, so the runs kept are the first
                    // KeepCount Finish entries returned by GetExecutesList. With KeepCount 3, the
                    // 4th and later Finish entries are removed.
                    if (cnt > task.KeepCount)
                    {
                        // Folders are deleted only in PULL mode. In other modes the record is
                        // still deleted, but its folder is left on disk.
                        if (isDeleteFolder && task.Mode.Equals(TransMode.PULL))
                        {
                            if (Directory.Exists(exec.Folder))
                            {
                                // This is a recursive delete. An exception here reaches Execute's
                                // catch and marks the finished run Failed, and later over-count
                                // entries are left untrimmed.
                                Directory.Delete(exec.Folder, true);
                            }
                        }

                        // The entry is removed from the shared dictionary before its database
                        // record is deleted.
                        _execDic.Remove(exec.Id);
                        DatabaseHelper.DeleteExecute(exec.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Disposal only sets a flag and releases nothing; repeated calls have no further effect.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing argument is not used; both paths just mark the instance disposed once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }
    }
}
