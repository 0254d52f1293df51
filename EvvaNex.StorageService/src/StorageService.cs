/*
 * Runs as a Windows service that copies backup runs from remote servers to local folders. On start
 * it loads the stored tasks and run records into the inherited Tasks and Execs maps, then starts
 * one thread that polls each task's server at a fixed interval for runs created since that task's
 * last sync time. Each new Waiting run is recorded in the database and downloaded by an FTP client
 * on the thread pool. Progress is announced through LastNotifys entries. OnStop clears the running
 * flag and waits for the polling thread to exit.
 */
using NLog;
using EvvaNex.Business;
using EvvaNex.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.ServiceProcess;
using System.Threading;

namespace EvvaNex
{
    public class StorageService : EvvaNexServiceBase
    {
        /// <summary>
        /// The polling thread that runs syncLoop; OnStop joins it.
        /// </summary>
        private Thread syncThread;

        private bool running = false;

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Maps run id to its active download. Pool threads remove entries, so it must be
        /// concurrent. Add throws on a duplicate id, which ends that task's pass in syncLoop.
        /// </summary>
        private readonly IDictionary<int, EvvaNexFtpClient> runningClients = new ConcurrentDictionary<int, EvvaNexFtpClient>();
        /// <summary>
        /// Only the polling thread touches this map, so a plain Dictionary is enough. It lives only
        /// in memory, so after a restart each task starts again from one hour before now.
        /// </summary>
        private Dictionary<int, DateTime> LastSyncTimes = new Dictionary<int, DateTime>();

        private IContainer components = null;

        protected override string pipeName { get { return "EvvaNexStoragePipe"; } }

        public StorageService()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unfinished runs are marked before the records are loaded, so Execs holds their updated
        /// status. Add throws on a duplicate id. Any failure before the thread starts is only
        /// logged, which leaves the service running without a polling loop.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                logger.Info("Service Starting");

                base.OnStart(args);

                // 未完成的备份执行列表
                DatabaseHelper.UpdateUnfinishedExecuteStatus();

                // 获取备份任务列表
                IList<BackupStorageTask> tasks = DatabaseHelper.GetTasksList();
                foreach (var task in tasks)
                {
                    Tasks.Add(task.Id, task);
                }

                // 备份执行情况列表
                IList<BackupStorageExecutes> history_execute = DatabaseHelper.GetExecutesList();
                // 添加到执行情况
                foreach (var exec in history_execute)
                {
                    Execs.Add(exec.Id, exec);
                }

                // This flag means "keep running": the loop in syncLoop runs only while it is
                // true, and OnStop clears it.
                this.running = true;
                this.syncThread = new Thread(new ThreadStart(this.syncLoop));
                this.syncThread.Start();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "服务启动");
            }
        }

        /// <summary>
        /// The flag is only checked at the top of the loop. The join can therefore wait out one
        /// sleep plus one full pass over all tasks.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                logger.Info("OnStop Start.");

                bool is_started = this.running;
                this.running = false;

                if (is_started)
                {
                    if (null != syncThread)
                        syncThread.Join();
                }
                base.OnStop();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "OnStop");
            }
        }

        private void syncLoop()
        {
            while (this.running)
            {
                // 等待30秒
                Thread.Sleep(interval);

                logger.Trace("[Sync] --- check tasks");

                // 获取备份任务列表
                IList<BackupStorageTask> tasks = DatabaseHelper.GetTasksList();

                foreach (var task in tasks)
                {
                    try
                    {
                        // 添加到任务
                        this.Tasks[task.Id] = task;

                        // A stopped task still has its entry in Tasks refreshed, but it is not
                        // polled. Its sync time stays as it was.
                        if (task.Status.Equals(BTaskStatus.Stopped))
                        {
                            logger.Trace(string.Format("[Sync] --- task {0} is off", task.Id));
                            continue;
                        }

                        // With no stored time, a first poll at 14:00 asks for runs created since
                        // 13:00.
                        DateTime lastSyncTime = this.LastSyncTimes.ContainsKey(task.Id) ? this.LastSyncTimes[task.Id] : DateTime.Now.AddHours(-1);

                        // Waited for on this thread, so the loop stays on it and OnStop's join waits for the loop.
                        IList<BackupStorageExecutes> filtered_executes = FtpClientHelper.GetExecutes(task.ServerIp, task.ServerPort, task.TransPassword, task.Sid, lastSyncTime).GetAwaiter().GetResult();
                        foreach (var exec in filtered_executes)
                        {
                            if (exec.Status.Equals(ExecuteStatusOption.Waiting))
                            {
                                generateExecute(task, exec);
                                // The sync time moves to the CreateTime of the last Waiting run in
                                // the order returned. If runs arrive as 10:00 then 09:50, 09:50 is
                                // the time stored.
                                lastSyncTime = DateTime.Parse(exec.CreateTime);
                            }
                        }

                        // This is written even when no run was Waiting. In that case the one-hour
                        // default becomes fixed: a pass at 14:00 with no runs stores 13:00, and
                        // later passes keep asking from 13:00.
                        this.LastSyncTimes[task.Id] = lastSyncTime;
                    }
                    catch (Exception e)
                    {
                        // A failure skips only this task. Its sync time is left unchanged, so the
                        // next pass asks again from the same point.
                        logger.Error(e, "Get Client Execute");
                    }
                }
            }
        }

        public void generateExecute(BackupStorageTask task, BackupStorageExecutes exec)
        {
            int tid = task.Id;
            string code = exec.Code;
            string createtime = exec.CreateTime;
            exec.Tid = tid;
            exec.Sid = exec.Id;
            // Runs are matched by task id and code. A run returned again by an overlapping cutoff
            // is ignored.
            if (!DatabaseHelper.ExistExecute(tid, code))
            {
                logger.Trace(string.Format("[Execute] --- generate {0}", task.Id));

                string clientDir;
                // PUSH runs write into ClientPath itself. Any other mode gets a subfolder named
                // after the run code.
                if (task.Mode == TransMode.PUSH)
                {
                    clientDir = task.ClientPath;
                }
                else
                {
                    clientDir = Path.Combine(task.ClientPath, code);
                    // Path.Combine returns the code itself when the code is rooted. A code such as
                    // "..\x" or an absolute path therefore lands outside ClientPath, and the run
                    // is dropped. An empty code is dropped too, because the combined path equals
                    // the base path.
                    if (!IsInsideFolder(task.ClientPath, clientDir))
                    {
                        logger.Warn(string.Format("[Execute] --- task {0} execute code {1} does not resolve to a folder below the client path", task.Id, code));
                        return;
                    }
                }

                string title;
                if (task.Mode == TransMode.PULL)
                {
                    title = string.Format("ftp://{0}:{1}{2}", task.ServerIp, task.ServerPort, clientDir);
                }
                else
                {
                    title = string.Format("{0}:{1} {2}", task.ServerIp, task.ServerPort, clientDir);
                }

                exec.Title = title;
                exec.Status = ExecuteStatusOption.Waiting;
                exec.Detail = "已就绪";
                exec.StartTime = createtime;
                exec.Folder = clientDir;
                // Pool threads also add to this list, so every access takes the lock.
                lock (LastNotifys) LastNotifys.Add(exec.Title + "#notready");

                // With any other handling option, the run keeps the Waiting status and the default
                // detail set above.
                if (DatabaseHelper.HasUnfinishedExecute(task.Id))
                {
                    logger.Trace("[Execute] --- unfinished execute, handling: " + task.UnfinishedHandling.ToString());

                    if (task.UnfinishedHandling == UnfinishedHandlingOption.ContinusBackup)
                    {
                        exec.Status = ExecuteStatusOption.Waiting;
                        exec.Detail = "等待未完成的执行";
                        exec.StartTime = createtime;
                    }
                    else if (task.UnfinishedHandling == UnfinishedHandlingOption.PauseAndPrompt)
                    {
                        // 如果某任务有执行中的execute且选择挂起选项，则变为Pause
                        exec.Status = ExecuteStatusOption.Pause;
                        exec.Detail = "未完成的执行中";
                        // A paused run has not started, so its start time is cleared.
                        exec.StartTime = string.Empty;
                    }
                }

                DatabaseHelper.InsertExecute(exec);
                Execs[exec.Id] = exec;

                EvvaNexFtpClient client = new EvvaNexFtpClient(task, exec, Execs);

                runningClients.Add(exec.Id, client);
                // The lambda runs as async void, so every exception must be caught inside it.
                // Removing the entry again in finally is harmless when it is already gone. The
                // "#ready" notice is sent only after a successful download.
                ThreadPool.QueueUserWorkItem(async (state) => {
                    try
                    {
                        await client.StorageDownloadAsync();
                        runningClients.Remove(exec.Id);
                        lock (LastNotifys) LastNotifys.Add(exec.Title + "#ready");
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "Get Client Execute");
                    }
                    finally
                    {
                        runningClients.Remove(exec.Id);
                    }
                    logger.Trace(string.Format("[Execute] --- running executes: {0}", runningClients.Count));
                });
            }
        }

        /// <summary>
        /// For a base of C:\data, the path C:\data\..\x resolves to C:\x and fails the test.
        /// C:\data2\a also fails, because the root carries a trailing separator. The base path
        /// itself fails as well. Case is ignored. An empty base means the current directory.
        /// </summary>
        internal static bool IsInsideFolder(string baseDir, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Only PULL runs own a per-run folder. A PUSH run's folder is the task's ClientPath, so it
        /// is never deleted here. The recursive delete runs on the pool, so this method returns
        /// before the files are gone.
        /// </summary>
        protected override void delExecFile(BackupStorageTask task, BackupStorageExecutes exec)
        {
            try
            {
                if (task.Mode == TransMode.PULL)
                {
                    ThreadPool.QueueUserWorkItem((state) => {
                        try
                        {
                            if (Directory.Exists(exec.Folder))
                            {
                                Directory.Delete(exec.Folder, true);
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex, "delExecFile");
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "delExecFile");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the name that the service is registered under.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            //
            // StorageService
            // 
            this.ServiceName = "StorageService"; //数据存储服务
        }
    }
}
