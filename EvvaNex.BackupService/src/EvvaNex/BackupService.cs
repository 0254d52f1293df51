/*
 * Runs as a service that schedules backup executions and answers task and execution requests
 * through one FTP server per task. OnStart loads tasks and execution records from the database
 * into the Tasks and Execs caches, opens the servers, and starts a background thread running Run.
 * Each Run pass rereads the tasks, closes the servers of stopped tasks, and hands immediate or
 * scheduled runs to ExecuteTask. ExecuteTask writes an execution record and queues an ExecuteJob
 * on the thread pool. FTP sessions call ExecuteCommand, which dispatches six text commands that
 * read or update the database and keep the caches in step.
 */
using Mapster;
using NLog;
using EvvaNex.Business;
using EvvaNex.Common;
using EvvaNex.FtpService;
using EvvaNex.FtpService.Arguments;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Protocol;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace EvvaNex
{
    public partial class BackupService : EvvaNexServiceBase
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private Thread _thread;
        /// <summary>
        /// Keeps Run looping while true; OnStop also reads it to tell whether the worker thread was
        /// started and must be aborted.
        /// </summary>
        private bool _needBackup = false;

        /// <summary>
        /// One FTP server per task, keyed by task Id; ResolveTaskFtpServer adds entries, and
        /// StopTaskFtpServer and stopTask remove them.
        /// </summary>
        private readonly IDictionary<int, EvvaNexFtpServer> _ftpServers = new Dictionary<int, EvvaNexFtpServer>();
        /// <summary>
        /// Commands queued by ExecuteTask, keyed by execution record Id; each ExecuteJob removes
        /// its own entry when it ends.
        /// </summary>
        private readonly IDictionary<int, EvvaNexExecuteCommand> _commands = new Dictionary<int, EvvaNexExecuteCommand>();

        protected override string pipeName { get { return "EvvaNexBackupService.Pipe"; } }


        public BackupService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                _logger.Info("服务已启动");
                base.OnStart(args);

                // This runs before the caches are filled, so Execs is loaded with the statuses as
                // they stand after this update.
                DatabaseHelper.UpdateUnfinishedExecuteStatus();

                foreach (var task in DatabaseHelper.GetTasksList())
                {
                    Tasks.Add(task.Id, task);
                    // Opens this task's FTP server before the first pass of the Run thread.
                    ResolveTaskFtpServer(task);
                }

                foreach (var exec in DatabaseHelper.GetExecutesList())
                {
                    Execs.Add(exec.Id, exec);
                }

                // Set before the thread starts, so the loop condition in Run is already true when
                // it begins.
                _needBackup = true;
                _thread = new Thread(new ThreadStart(Run));
                _thread.Start();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "OnStart 遇到错误：");
            }
        }

        private void ResolveTaskFtpServer(BackupStorageTask task)
        {
            try
            {
                // A server is created only when none exists for the task Id, so Run can call this
                // on every pass without opening duplicates.
                if (!_ftpServers.ContainsKey(task.Id))
                {
                    _logger.Info(string.Format("打开远程备份任务：地址 {0}，端口：{1}", task.ServerIp, task.ServerPort));
                    var server = new EvvaNexFtpServer(task, this);
                    _ftpServers.Add(task.Id, server);
                    server.Start();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "ResolveTaskFtpServer 方法出现问题：");
            }
        }

        private void StopTaskFtpServer(BackupStorageTask task)
        {
            try
            {
                if (_ftpServers.ContainsKey(task.Id))
                {
                    _logger.Info(string.Format("关闭远程备份任务：地址 {0}，端口：{1}", task.ServerIp, task.ServerPort));
                    var server = _ftpServers[task.Id];
                    server.Stop();
                    _ftpServers.Remove(task.Id);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "ResolveTaskFtpServer 方法出现问题：");
            }
        }

        protected override void stopTask(int tid)
        {
            base.stopTask(tid);

            // After the base handling, this stops and forgets the task's FTP server; a task
            // without one is left alone.
            if (_ftpServers.ContainsKey(tid))
            {
                var server = _ftpServers[tid];
                server.Stop();
                _ftpServers.Remove(tid);
            }
        }

        protected override void OnStop()
        {
            try
            {
                _logger.Info("服务将要停止");
                // Aborts only when OnStart reached the thread start; clearing the flag first also
                // ends the loop.
                if (_needBackup)
                {
                    _needBackup = false;
                    _thread.Abort();
                }
                foreach (var server in _ftpServers.Values)
                {
                    server.Stop();
                }
                base.OnStop();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "OnStop 遇到错误：");
            }
        }

        private void Run()
        {
            DateTime now;
            string code;
            while (this._needBackup)
            {
                try
                {
                    // The loop sleeps first, so the first check comes one interval after start.
                    Thread.Sleep(interval);
                    _logger.Trace("检查时间：");
                    now = DateTime.Now;

                    // Tasks are reread on every pass, so database changes such as a stop or the
                    // reset made by ETSK take effect on the next pass.
                    foreach (var task in DatabaseHelper.GetTasksList())
                    {
                        if (Tasks.ContainsKey(task.Id))
                            Tasks[task.Id] = task;
                        else
                            Tasks.Add(task.Id, task);

                        // A stopped task loses its FTP server and is not scheduled; a later pass
                        // that finds another status reopens the server.
                        if (task.Status == BTaskStatus.Stopped)
                        {
                            StopTaskFtpServer(task);
                            continue;
                        }

                        ResolveTaskFtpServer(task);

                        code = string.Empty;
                        if (task.Immediately && string.IsNullOrEmpty(task.ImmediatelyCode))
                        {
                            code = "I" + now.ToString("yyyyMMddHHmmss");
                            ExecuteTask(task, ExecutionType.Immediate, code, now);
                            task.ImmediatelyCode = code;
                            DatabaseHelper.UpdateImmediately(task.Id, true, code);
                        }

                        // IsBackupTime can fill code through ref; when it returns true, the code
                        // gets an S prefix, so scheduled codes and immediate codes start with
                        // different letters.
                        if (IsBackupTime(task.CreateTime, task.EveryMinutes, task.Weekly, now, ref code))
                        {
                            code = "S" + code;
                            ExecuteTask(task, ExecutionType.Recurring, code, now);
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Run 遇到错误：");
                }
            }
        }

        private void ExecuteTask(BackupStorageTask task, ExecutionType exeType, string code, DateTime now)
        {
            var job = new ExecuteJob
            {
                Owner = this
            };
            var tid = task.Id;
            var timeStr = now.ToString("yyyy-MM-dd HH:mm:ss");

            // A record with this task Id and code already exists, so the same run is not queued a
            // second time when the same code comes up on a later pass.
            if (DatabaseHelper.ExistExecute(tid, code))
                return;

            _logger.Trace($"任务 ID {task.Id} 仍处于执行中，不能执行新的任务。");

            var status = ExecuteStatusOption.Waiting;
            var detail = "等待执行";
            var startTime = timeStr;
            var createTime = timeStr;

            // When an earlier run of this task is unfinished, UnfinishedHandling decides the
            // outcome. ContinusBackup keeps Waiting with a different detail, and PauseAndPrompt
            // records Pause with an empty start time. Any other value keeps the defaults. The job
            // is queued in every case, and its status travels in the record.
            if (DatabaseHelper.HasUnfinishedExecute(task.Id))
            {
                _logger.Trace("任务中设置的遗漏处理方式为：" + task.UnfinishedHandling.ToString());

                if (task.UnfinishedHandling == UnfinishedHandlingOption.ContinusBackup)
                {
                    status = ExecuteStatusOption.Waiting;
                    detail = "上次执行未完成，继续执行新任务";
                    startTime = timeStr;
                }
                else if (task.UnfinishedHandling == UnfinishedHandlingOption.PauseAndPrompt)
                {
                    status = ExecuteStatusOption.Pause;
                    detail = "上次执行未完成，按设置不处理";
                    startTime = string.Empty;
                }
            }

            // Each PULL run gets a subfolder named after its code; for example, ServerPath backup
            // and code S1 give backup\S1 on Windows. PUSH runs use ServerPath itself. The title
            // joins the mode, server address, port and this folder.
            var folder = task.Mode == TransMode.PULL ? Path.Combine(task.ServerPath, code) : task.ServerPath;
            var title = string.Format(task.Mode == TransMode.PULL ? "Pull{0}_{1}_{2}" : "Push{0}_{1}_{2}", task.ServerIp, task.ServerPort, folder);
            job.ExecuteRecord = new BackupStorageExecutes
            {
                Tid = tid,
                Type = exeType,
                Code = code,
                Title = title,
                Folder = folder,
                Status = status,
                Detail = detail,
                StartTime = startTime,
                CreateTime = createTime
            };

            // 流水
            DatabaseHelper.InsertExecute(job.ExecuteRecord);

            // The record's Id keys both Execs and _commands, and it is read only after
            // InsertExecute.
            Execs[job.ExecuteRecord.Id] = job.ExecuteRecord;

            job.Command = new EvvaNexExecuteCommand(task, job.ExecuteRecord, Execs);

            // Registered before queueing so that RunCommand's Remove finds the entry; Add throws
            // if the Id is already present.
            _commands.Add(job.ExecuteRecord.Id, job.Command);

            ThreadPool.QueueUserWorkItem(new WaitCallback(job.RunCommand));
        }

        protected override void delExecFile(BackupStorageTask task, BackupStorageExecutes exec)
        {
            try
            {
                var isPull = task.Mode == TransMode.PULL;

                var cleaner = new FolderCleaner
                {
                    ExecuteRecord = exec
                };

                // Only PULL folders are deleted, because they are subfolders made for one
                // execution, while a PUSH record's Folder is the task's ServerPath used by all its
                // runs. Deletion runs on the thread pool, so the caller does not wait for it.
                if (isPull)
                    ThreadPool.QueueUserWorkItem(new WaitCallback(cleaner.DeleteFolder));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "DelExecutingFile 方法出现问题：");
            }
        }

        /// <summary>
        /// Dispatches on the request key, and an unknown key gets no reply. Each handler answers
        /// 501 to an empty body and 200 otherwise, with a JSON body for the two query commands.
        /// </summary>
        public void ExecuteCommand(FtpSession session, StringRequestInfo requestInfo)
        {
            switch (requestInfo.Key)
            {
                case "GTSK":
                    GTSK(session, requestInfo);
                    break;
                case "UTSK":
                    UTSK(session, requestInfo);
                    break;
                case "ETSK":
                    ETSK(session, requestInfo);
                    break;
                case "GEXC":
                    GEXC(session, requestInfo);
                    break;
                case "UEST":
                    UEST(session, requestInfo);
                    break;
                case "UETS":
                    UETS(session, requestInfo);
                    break;
                default:
                    break;
            }
        }

        private void GTSK(FtpSession session, StringRequestInfo requestInfo)
        {
            var bodyStr = requestInfo.Body;
            if (string.IsNullOrEmpty(bodyStr))
            {
                session.Send(FtpCoreResource.InvalidArguments_501);
                return;
            }

            var args = Newtonsoft.Json.JsonConvert.DeserializeObject<GetTaskCommandArguments>(bodyStr);

            // Looks up the task by server port and transfer password, and the result is sent back
            // serialized as JSON.
            var task = DatabaseHelper.GetTask(args.ServerPort, args.TransPassword);
            string retStr = Newtonsoft.Json.JsonConvert.SerializeObject(task);

            session.Send(FtpCoreResource.ExecuteOk_200, retStr);
        }

        private void UTSK(FtpSession session, StringRequestInfo requestInfo)
        {
            string bodyStr = requestInfo.Body;
            if (string.IsNullOrEmpty(bodyStr))
            {
                session.Send(FtpCoreResource.InvalidArguments_501);
                return;
            }

            var args = Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateTaskCommandArguments>(bodyStr);

            var task = Mapster.TypeAdapter.Adapt<BackupStorageTask>(args);

            // Only KeepCount is written to the database and copied onto a cached task; a task that
            // is not yet cached is added whole from the mapped arguments.
            DatabaseHelper.UpdateTaskKeepCount(task);

            if (Tasks.ContainsKey(task.Id))
                Tasks[task.Id].KeepCount = task.KeepCount;
            else
                Tasks.Add(task.Id, task);

            // no body need
            session.Send(FtpCoreResource.ExecuteOk_200, "200");
        }

        private void ETSK(FtpSession session, StringRequestInfo requestInfo)
        {
            string bodyStr = requestInfo.Body;
            if (string.IsNullOrEmpty(bodyStr))
            {
                session.Send(FtpCoreResource.InvalidArguments_501);
                return;
            }

            var args = Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateTaskCommandArguments>(bodyStr);

            // Marks the task as immediate with an empty code, which the next Run pass treats as a
            // new immediate run.
            DatabaseHelper.UpdateImmediately(args.Id, true, string.Empty);

            // no body need
            session.Send(FtpCoreResource.ExecuteOk_200, "200");
        }

        private void GEXC(FtpSession session, StringRequestInfo requestInfo)
        {
            string bodyStr = requestInfo.Body;
            if (string.IsNullOrEmpty(bodyStr))
            {
                session.Send(FtpCoreResource.InvalidArguments_501);
                return;
            }

            var args = Newtonsoft.Json.JsonConvert.DeserializeObject<GetExecutesCommandArguments>(bodyStr);

            // Records returned by GetExecutesList for the given Tid and LastStartTime are sent
            // back as JSON.
            var executes = DatabaseHelper.GetExecutesList(args.Tid, args.LastStartTime);

            string retStr = Newtonsoft.Json.JsonConvert.SerializeObject(executes);

            session.Send(FtpCoreResource.ExecuteOk_200, retStr);
        }

        private void UEST(FtpSession session, StringRequestInfo requestInfo)
        {
            string bodyStr = requestInfo.Body;
            if (string.IsNullOrEmpty(bodyStr))
            {
                session.Send(FtpCoreResource.InvalidArguments_501);
                return;
            }

            var args = Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateExecuteStatusCommandArguments>(bodyStr);

            var execute = Mapster.TypeAdapter.Adapt<BackupStorageExecutes>(args);

            DatabaseHelper.UpdateExecuteStatus(execute);

            var executeKey = execute.Id;
            // A cached record receives just the five status fields, and an unknown Id is cached
            // from the mapped arguments.
            if (Execs.ContainsKey(executeKey))
            {
                Execs[executeKey].Status = execute.Status;
                Execs[executeKey].Detail = execute.Detail;
                Execs[executeKey].StartTime = execute.StartTime;
                Execs[executeKey].FinishTime = execute.FinishTime;
                Execs[executeKey].TransedSize = execute.TransedSize;
            }
            else
            {
                Execs.Add(executeKey, execute);
            }

            // no body need
            session.Send(FtpCoreResource.ExecuteOk_200, "200");
        }

        private void UETS(FtpSession session, StringRequestInfo requestInfo)
        {
            string bodyStr = requestInfo.Body;
            if (string.IsNullOrEmpty(bodyStr))
            {
                session.Send(FtpCoreResource.InvalidArguments_501);
                return;
            }

            var args = Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateExecuteTotalSizeCommandArguments>(bodyStr);

            var execute = Mapster.TypeAdapter.Adapt<BackupStorageExecutes>(args);

            DatabaseHelper.UpdateExecuteTotalSize(execute);

            var executeKey = execute.Id;
            // Only StartTime and TotalSize are refreshed on a cached record, and an unknown Id is
            // added from the mapped arguments.
            if (Execs.ContainsKey(executeKey))
            {
                Execs[executeKey].StartTime = execute.StartTime;
                Execs[executeKey].TotalSize = execute.TotalSize;
            }
            else
            {
                Execs.Add(executeKey, execute);
            }

            // no body need
            session.Send(FtpCoreResource.ExecuteOk_200, "200");
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, if one was created, before the base disposal.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
