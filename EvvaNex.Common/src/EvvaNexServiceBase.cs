/*
 * A Windows service base that answers a line-based command protocol on a named pipe. OnStart runs
 * StartPipeServer on its own thread. That loop creates a pipe instance, waits for a client and
 * calls HandleClient once per request. HandleClient parses "command:payload", updates the shared
 * Tasks and Execs dictionaries and the database through DatabaseHelper, and writes a single reply
 * line. Subclasses name the pipe, can override stopTask and delExecFile, and can use IsBackupTime
 * to decide whether a schedule is due. OnStop clears isRunning and closes the current instance, so
 * the loop can see the flag and end.
 */
using NLog;
using EvvaNex.Business;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Threading;

namespace EvvaNex.Common
{
    public class EvvaNexServiceBase : ServiceBase
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        protected const int interval = 30000;

        /// <summary>
        /// The instance currently listening or connected; replaced on each round of the loop and
        /// closed by OnStop.
        /// </summary>
        private NamedPipeServerStream _pipeServer;
        private Thread pipeServerThread;
        /// <summary>
        /// HandleClient holds this lock for the whole of one request.
        /// </summary>
        private readonly object _pipeLock = new object();

        /// <summary>
        /// Cleared by OnStop; both loops in StartPipeServer test it.
        /// </summary>
        private bool isRunning = true;

        /// <summary>
        /// Set after the first GetTask has merged the database tasks into Tasks; later GetTask
        /// requests answer from memory only.
        /// </summary>
        private bool tasksLoaded = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 定时任务ID集合
        /// </summary>
        protected readonly IDictionary<int, BackupStorageTask> Tasks = new ConcurrentDictionary<int, BackupStorageTask>();

        /// <summary>
        /// 定时任务执行ID集合
        /// </summary>
        protected readonly IDictionary<int, BackupStorageExecutes> Execs = new ConcurrentDictionary<int, BackupStorageExecutes>();

        /// <summary>
        /// Pending notification texts; the Notify command sends them and empties the list, and any
        /// writer must lock the list.
        /// </summary>
        protected readonly IList<string> LastNotifys = new List<string>();

        protected readonly IList<string> LastLogs = new List<string>();

        /// <summary>
        /// Subclasses override this to give the pipe name that clients connect to.
        /// </summary>
        protected virtual string pipeName { get => null; }

        public EvvaNexServiceBase()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            // WaitForConnection blocks, so the server loop runs on its own thread and OnStart
            // returns at once.
            pipeServerThread = new Thread(StartPipeServer);
            pipeServerThread.Start();
        }

        private void StartPipeServer()
        {
            try
            {
                // Full control is granted to LocalSystem and to the built-in Administrators group.
                PipeSecurity pipeSecurity = new PipeSecurity();
                pipeSecurity.AddAccessRule(new PipeAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.LocalSystemSid, null), PipeAccessRights.FullControl, System.Security.AccessControl.AccessControlType.Allow));
                pipeSecurity.AddAccessRule(new PipeAccessRule(new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.BuiltinAdministratorsSid, null), PipeAccessRights.FullControl, System.Security.AccessControl.AccessControlType.Allow));
                // Mono serves named pipes only in Byte mode and without PipeSecurity.
                bool mono = Type.GetType("Mono.Runtime") != null;

                while (isRunning)
                {
                    try
                    {
                        // The previous instance is closed only once the next one is listening, so a client that
                        // connects in between is not dropped (under Mono, closing the last instance drops it).
                        var previous = _pipeServer;
                        // Allows the maximum number of server instances and uses asynchronous
                        // options; message mode is used except under Mono.
                        _pipeServer = new NamedPipeServerStream(pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances, mono ? PipeTransmissionMode.Byte : PipeTransmissionMode.Message, PipeOptions.Asynchronous, 0, 0, mono ? null : pipeSecurity);
                        previous?.Dispose();

                        logger.Trace("Named pipe server {0} is waiting for a client...", pipeName);
                        // Blocks until a client connects, or throws once OnStop has closed the
                        // instance.
                        _pipeServer.WaitForConnection();

                        // One connection can carry several requests, one line each, until
                        // HandleClient calls Disconnect or the client goes away.
                        while (isRunning && _pipeServer.IsConnected)
                        {
                            HandleClient(_pipeServer);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed round is logged, and the outer loop starts again with a fresh
                        // instance.
                        logger.Error("Error: " + ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
            catch(Exception ex)
            {
                logger.Error("Error: " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        private void HandleClient(NamedPipeServerStream pipeServer)
        {
            lock (_pipeLock)
            {
                StreamReader reader = null;
                StreamWriter writer = null;
                try
                {
                    // leaveOpen keeps the pipe open when the reader and writer are closed, so the
                    // next request on the same connection can still be read.
                    reader = new StreamReader(pipeServer, Encoding.UTF8, true, 4096, leaveOpen: true);
                    writer = new StreamWriter(pipeServer, Encoding.UTF8, 4096, leaveOpen: true);
                    string messageLine = reader.ReadLine();
                    // A null line means the client closed its end; Disconnect makes IsConnected
                    // false and ends the caller's inner loop.
                    if (messageLine == null)
                    {
                        pipeServer.Disconnect();
                        return;
                    }

                    // The command is the text before the first colon and the payload is the rest,
                    // so "X:12:3" gives command "X" and payload "12:3". A line with no colon makes
                    // IndexOf return -1, Substring throws, the error is logged and no reply is
                    // written.
                    var command = messageLine.Substring(0, messageLine.IndexOf(':'));
                    var message = messageLine.Substring(command.Length + 1);
                    logger.Trace("收到管道消息：{0}", messageLine);

                    switch (command)
                    {
                        case MessageType.Notify:
                            // 返回数据给客户端
                            // Runs add to the list from their own threads, so it is read and cleared under its lock.
                            lock (LastNotifys)
                            {
                                // Serialising the list and then clearing it under one lock means
                                // each notification is sent once.
                                writer.WriteLine(Newtonsoft.Json.JsonConvert.SerializeObject(LastNotifys));
                                LastNotifys.Clear();
                            }
                            break;
                        // Replies with the JSON string "Running" if any known execution has
                        // Running status, and "Waiting" otherwise.
                        case MessageType.Status:
                            // 返回数据给客户端
                            writer.WriteLine(Execs.Values.Any(e => e.Status == ExecuteStatusOption.Running) ? "\"Running\"" : "\"Waiting\"");
                            break;
                        case MessageType.AddTask:
                            BackupStorageTask task = Newtonsoft.Json.JsonConvert.DeserializeObject<BackupStorageTask>(message);
                            DatabaseHelper.InsertTask(task);
                            // IDictionary.Add throws if the id is already present; the error is
                            // logged below and no reply line is written, although the database
                            // insert has already run.
                            Tasks.Add(task.Id, task);
                            writer.WriteLine(task.Id.ToString());
                            break;
                        case MessageType.GetLogs:
                            // A payload that is not an integer makes int.Parse throw, and no reply
                            // is written.
                            var size = int.Parse(message);
                            var logs = DatabaseHelper.GetLogsList(size);
                            writer.WriteLine(Newtonsoft.Json.JsonConvert.SerializeObject(logs));
                            break;
                        case MessageType.DelTask:
                            var id = int.Parse(message);
                            DatabaseHelper.DeleteTask(id);
                            DatabaseHelper.DeleteExecuteByTid(id);
                            // The base implementation only drops the task from Tasks; overrides
                            // run on the pipe thread inside _pipeLock.
                            stopTask(id);
                            writer.WriteLine("true");
                            break;
                        case MessageType.UpdTask:
                            BackupStorageTask updTask = Newtonsoft.Json.JsonConvert.DeserializeObject<BackupStorageTask>(message);
                            DatabaseHelper.UpdateTask(updTask);
                            // The indexer adds the task if its id is missing and replaces it
                            // otherwise.
                            Tasks[updTask.Id] = updTask;
                            writer.WriteLine("true");
                            break;
                        case MessageType.UpdTStu:
                            BackupStorageTask statusTask = Newtonsoft.Json.JsonConvert.DeserializeObject<BackupStorageTask>(message);
                            DatabaseHelper.UpdateTaskStatus(statusTask);
                            // The database is updated in every case; the cached status changes
                            // only if the task is already in memory.
                            if(Tasks.ContainsKey(statusTask.Id))Tasks[statusTask.Id].Status = statusTask.Status;
                            writer.WriteLine("true");
                            break;
                        case MessageType.GetTask:
                            // Lazy one-time load: database rows overwrite cached tasks that have
                            // the same id, and tasks known only in memory are kept. The reply is
                            // every cached task as a JSON array.
                            if (!tasksLoaded)
                            {
                                IList<BackupStorageTask> taskList = DatabaseHelper.GetTasksList();
                                foreach (var t in taskList)
                                {
                                    Tasks[t.Id] = t;
                                }
                                tasksLoaded = true;
                            }
                            // 返回数据给客户端
                            writer.WriteLine(Newtonsoft.Json.JsonConvert.SerializeObject(Tasks.Values.ToList()));
                            break;
                        case MessageType.DelExec:
                            var execId = int.Parse(message);
                            DatabaseHelper.DeleteExecute(execId);
                            // The database row is deleted whatever happens next; delExecFile runs
                            // only when both the execution and its owner task are in memory.
                            if (Execs.ContainsKey(execId))
                            {
                                BackupStorageExecutes deletedExec = Execs[execId];
                                Execs.Remove(execId);
                                if (Tasks.ContainsKey(deletedExec.Tid))
                                {
                                    BackupStorageTask ownerTask = Tasks[deletedExec.Tid];
                                    delExecFile(ownerTask, deletedExec);
                                }
                            }
                            writer.WriteLine("true");
                            break;
                        case MessageType.UpdEStu:
                            BackupStorageExecutes statusExec = Newtonsoft.Json.JsonConvert.DeserializeObject<BackupStorageExecutes>(message);
                            DatabaseHelper.UpdateExecuteStatus(statusExec);
                            if (Execs.ContainsKey(statusExec.Id))Execs[statusExec.Id].Status = statusExec.Status;
                            writer.WriteLine("true");
                            break;
                        case MessageType.GetExec:
                        case MessageType.GetEstu:
                            // int.Parse runs inside the filter for each execution, so an empty
                            // Execs returns "[]" even for a malformed payload. Results are ordered
                            // by Id.
                            IEnumerable<BackupStorageExecutes> execList = Execs.Values.Where(e => e.Tid == int.Parse(message)).OrderBy(e => e.Id);
                            writer.WriteLine(Newtonsoft.Json.JsonConvert.SerializeObject(execList.ToList()));
                            break;
                        case MessageType.GetStau:
                            // Statistics are computed from snapshot lists of the two dictionaries.
                            var stat = DatabaseHelper.CalcTasksStatList(Tasks.Values.ToList(), Execs.Values.ToList());
                            writer.WriteLine(Newtonsoft.Json.JsonConvert.SerializeObject(stat));
                            break;
                        case MessageType.Immedia:
                            // Passes the task id, true and an empty string to
                            // DatabaseHelper.UpdateImmediately; Tasks is left unchanged.
                            DatabaseHelper.UpdateImmediately(int.Parse(message), true, string.Empty);
                            writer.WriteLine("true");
                            break;
                        default:
                            // An unknown command gets no reply line, but the flush below still
                            // runs.
                            logger.Error("Unknown command: {0}", command);
                            break;
                    }

                    // 确保数据已经发送
                    if (pipeServer.IsConnected)
                    {
                        // Flushing pushes the reply out; because leaveOpen was set, closing the
                        // reader and writer leaves the pipe connected.
                        writer.Flush();
                        writer.Close();
                        writer.Dispose();
                        reader.Close();
                        reader.Dispose();
                        pipeServer.Flush();
                    }
                }
                catch (IOException ex)
                {
                    // A "Pipe is broken" message is treated as the client disconnecting and is
                    // logged without the stack trace.
                    if (ex.Message.Contains("Pipe is broken"))
                    {
                        logger.Error("客户端断开连接，处理结束。");
                    }
                    else
                    {
                        logger.Error("Pipe IO error: " + ex.Message + "\n" + ex.StackTrace);
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("Error handling client: " + ex.Message + "\n" + ex.StackTrace);
                }
            }
        }

        protected virtual void stopTask(int tid)
        {
            if (Tasks.ContainsKey(tid))
            {
                Tasks.Remove(tid);
            }
        }

        protected override void OnStop()
        {
            isRunning = false;

            if (_pipeServer != null)
            {
                _pipeServer.Close();
                _pipeServer.Dispose();
            }
        }

        /// <summary>
        /// Hook for subclasses to remove the files of a deleted execution; the base does nothing.
        /// </summary>
        protected virtual void delExecFile(BackupStorageTask task, BackupStorageExecutes exec) { }

        /// <summary>
        /// 判断是否到达备份时间
        /// </summary>
        /// <param name="everyMinutes">定时分钟</param>
        /// <param name="weekly">每周备份</param>
        /// <param name="createTime">创建日期</param>
        /// <param name="now">当前日期</param>
        /// <param name="code">返回编码</param>
        protected bool IsBackupTime(DateTime createTime, string everyMinutes, string weekly, DateTime now, ref string code)
        {
            // With neither a minute interval nor a weekly slot, the schedule is never due.
            if (string.IsNullOrEmpty( everyMinutes) && string.IsNullOrEmpty(weekly))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(everyMinutes))
            {
                int intervalMinutes = int.Parse(everyMinutes);
                // Whole minutes from creation to now, with seconds dropped from both. An interval
                // of 0 makes the modulo below throw DivideByZeroException.
                int elapsedMinutes = (int)(now.Date.AddHours(now.Hour).AddMinutes(now.Minute) - createTime.Date.AddHours(createTime.Hour).AddMinutes(createTime.Minute)).TotalMinutes;
                int minutesPastMark = elapsedMinutes % intervalMinutes;
                // A remainder of 0 or 1 counts as due. With creation at 10:00, a 30-minute
                // interval and now at 10:31, elapsed is 31 and the remainder is 1, so it is due
                // and code is the yyyyMMddHHmm of 10:30. At 10:32 the remainder is 2, so it is not
                // due. Both 10:30 and 10:31 give the same code.
                if (minutesPastMark <= 1)
                {
                    code = now.AddMinutes(-minutesPastMark).ToString("yyyyMMddHHmm");
                    return true;
                }
            }
            if (!string.IsNullOrEmpty(weekly))
            {
                // Expects "Day,HH:mm", for example "Monday,02:00". It is due only in that exact
                // minute, and code is that day's date followed by 0000. Enum.TryParse also accepts
                // numeric days.
                string[] weeklyArray = weekly.Split(',');
                if (weeklyArray.Length == 2)
                {
                    if (Enum.TryParse(weeklyArray[0], out DayOfWeek targetDay))
                    {
                        if (now.DayOfWeek == targetDay && now.ToString("HH:mm") == weeklyArray[1])
                        {
                            code = now.ToString("yyyyMMdd0000");
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #region 非托管操作

        /// <summary>
        /// 释放此服务正在使用的所有资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "BackupService";
        }

        #endregion 非托管操作
    }
}
