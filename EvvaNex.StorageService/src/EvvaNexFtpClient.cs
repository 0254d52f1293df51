/*
 * Builds a backup run's per-file progress records and finishes the run. It walks a local folder,
 * or an FTP listing, depth first and collects one Ready record per file, keyed by full path in
 * ProgressByPath; each file's size is added to CurrentExecute.TotalSize. Execute then saves those
 * records and marks the run finished. It then prunes older successful runs of the task from the
 * database and from the dictionary given to the constructor. Static helpers download or upload a
 * batch of progress entries over one FTP connection per call, built from ClientConfig-style
 * settings.
 */
using FluentFTP;
using NLog;
using EvvaNex.Business;
using EvvaNex.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace EvvaNex
{
    public partial class EvvaNexFtpClient : IDisposable
    {
        #region Variables
        /// <summary>
        /// Shared by all instances; created once per class through NLog.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private BackupStorageTask BackupTask;
        private BackupStorageExecutes CurrentExecute;
        private IDictionary<int, BackupStorageExecutes> ExecutesById;

        /// <summary>
        /// Filled only by the two scan methods, and never cleared. Scanning the same path twice on
        /// one instance makes Dictionary.Add throw on the first repeated key.
        /// </summary>
        private Dictionary<string, BackupStorageProgress> ProgressByPath;
        private IList<BackupStorageProgress> ProgressList;

        /// <summary>
        /// Collects every subfolder met during a scan, each parent before its own children.
        /// </summary>
        List<string> PendingPaths = new List<string>();

        /// <summary>
        /// Passive data connections, a Windows-style listing parser, three retries, 4 MiB transfer
        /// chunks (4 × 1024 × 1024), and timeouts in milliseconds: 10 s to connect and 60 s per
        /// read.
        /// </summary>
        private FtpConfig ClientConfig = new FtpConfig()
        {
            SocketKeepAlive = true,
            RetryAttempts = 3,
            TransferChunkSize = 4194304,
            ConnectTimeout = 10000,
            ReadTimeout = 60000,
            DataConnectionType = FtpDataConnectionType.PASV,
            ListingParser = FtpParser.Windows
        };
        private DateTime StartTime = DateTime.Now;
        private int DefaultTimeout = 15000;

        private FtpNLog FtpLog;
        private int ProcessedCount = 0;

        private bool Disposed = false;

        #endregion

        /// <summary>
        /// Stores references without copying. The execs dictionary stays shared with the caller, so
        /// when CleanupExecutes prunes a run, the caller sees it gone.
        /// </summary>
        public EvvaNexFtpClient(BackupStorageTask transTask, BackupStorageExecutes transExec, IDictionary<int, BackupStorageExecutes> execs)
        {
            BackupTask = transTask;
            CurrentExecute = transExec;
            ExecutesById = execs;

            ProgressByPath = new Dictionary<string, BackupStorageProgress>();
            ProgressList = new List<BackupStorageProgress>();

            StartTime = DateTime.Now;
            FtpLog = new FtpNLog();
            ProcessedCount = 0; //default setting
        }

        /// <summary>
        /// The synchronous file and database work runs on the thread pool, so awaiting callers are
        /// not blocked.
        /// </summary>
        public async Task Execute()
        {
            await Task.Run(() =>
            {
                if (BackupTask.BackupSourcePath.Type == PathTypeOption.Directory)
                {
                    ScanDirectory(BackupTask.ClientPath);
                    // All collected records are written in one call after the whole tree is
                    // scanned, not as each file is found.
                    DatabaseHelper.UpdateProgressStatus(BackupTask.Id, CurrentExecute.Id, ProgressByPath.Values.ToList());

                    // The finish time is passed as local time in "yyyy-MM-dd HH:mm:ss" form.
                    LogExecuteStatus(BackupTask.ServerIp, BackupTask.ServerPort, BackupTask.TransPassword, CurrentExecute, ExecuteStatusOption.Finish, "成功执行", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                else
                {
                    // A source that is not a directory produces no progress records and no finish
                    // status, only this log line.
                    Logger.Info($"{BackupTask.ServerIp} {BackupTask.ServerPath} {BackupTask.ClientPath} [值为空]非文件夹路径");
                }

                // Pruning runs in both branches, so old runs are trimmed even when nothing was
                // scanned.
                CleanupExecutes(BackupTask, true);

            });
        }

        /// <summary>
        /// Does the same finishing steps as the directory branch of Execute, but writes the finish
        /// status before the progress list. It brackets them with trace messages taken from
        /// resource ids 84 and 168.
        /// </summary>
        private void FinishBackup()
        {
            Logger.Trace(GetResourceString(84));
            LogExecuteStatus(BackupTask.ServerIp, BackupTask.ServerPort, BackupTask.TransPassword, CurrentExecute, ExecuteStatusOption.Finish, "成功执行", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            DatabaseHelper.UpdateProgressStatus(BackupTask.Id, CurrentExecute.Id, ProgressByPath.Values.ToList());
            Logger.Trace(GetResourceString(168));
            CleanupExecutes(BackupTask, true);
        }

        /// <summary>
        /// 清理执行的操作
        /// </summary>
        /// <param name="task"></param>
        /// <param name="isPackage">是否存在打包，存在则删除本地打包</param>
        private void CleanupExecutes(BackupStorageTask task, bool isPackage = true)
        {
            var executes = DatabaseHelper.GetExecutesList(task.Id);

            int sum = 0;

            foreach (var exec in executes)
            {
                var isFinished = exec.Status == ExecuteStatusOption.Finish;
                // Only successful runs are counted. Because of the short-circuit, sum grows only
                // for them, so failed runs are never removed here. For example, with
                // KeepCount 3 and five successful runs in the list, the 4th and 5th are
                // removed. Which runs count as the first ones depends on the order GetExecutesList
                // returns.
                if (isFinished && ++sum > task.KeepCount)
                {
                    // The local storage folder is deleted only in PULL mode and when the caller
                    // asks for it. Other modes keep their folders and drop only the records.
                    if (isPackage && task.Mode == TransMode.PULL)
                    {
                        // The whole folder tree is deleted recursively. The Exists check lets runs
                        // whose folder is already gone be pruned without an exception.
                        var path = exec.Folder;

                        if (Directory.Exists(path))
                        {
                            Directory.Delete(path, true);
                        }
                    }

                    // Remove returns false rather than throwing when the id is not in the
                    // dictionary.
                    ExecutesById.Remove(exec.Id);
                    DatabaseHelper.DeleteExecute(exec.Id);
                    DatabaseHelper.DeleteProgress(exec.Tid, exec.Id);
                }
            }
        }

        private static async Task DownloadFilesAsync(List<BackupStorageProgress> progresses, string ip, int port, string ftpPassword, string localDownloadPath, FtpConfig ftpConfig, FtpNLog ftpNLog, IProgress<FtpProgress> progress)
        {
            await Task.Run(() =>
            {
                //连接远程ftp主机
                using FtpClient ftpClient = new FtpClient(ip, StringResources.Strings.GetString(880), ftpPassword, port, ftpConfig);
                // One connection serves the whole batch and is closed when the using scope ends.
                ftpClient.Connect();
                //开始下载
                // Only this batch's files are downloaded, each under its remote path inside the
                // target folder, as DownloadAsync does.
                foreach (var item in progresses)
                {
                    // The first character of the remote path is dropped so that Path.Combine does
                    // not treat it as rooted and discard the target folder. For example,
                    // "/a/b.txt" under "D:\\bk" becomes "D:\\bk\\a/b.txt" instead of just
                    // "/a/b.txt".
                    string localFilePath = Path.Combine(localDownloadPath, item.FullName.Substring(1));
                    if (!StorageService.IsInsideFolder(localDownloadPath, localFilePath))
                    {
                        Logger.Warn("远程文件路径超出目标文件夹范围，已跳过 => " + item.FullName);
                        continue;
                    }
                    // A null progress sink is allowed; reports are then simply dropped.
                    ftpClient.DownloadFile(localFilePath, item.FullName, progress: p => progress?.Report(p));
                }
            });
        }

        private static async Task UploadFilesAsync(List<BackupStorageProgress> progresses, string ip, int port, string ftpPassword, string code, string clientPath, FtpConfig ftpConfig, FtpNLog ftpNLog, IProgress<FtpProgress> progress)
        {
            await Task.Run(async () =>
            {
                //连接远程ftp主机
                using FtpClient ftpClient = new FtpClient(ip, "mySignal", ftpPassword, port, ftpConfig);
                // Each call, including each recursive one below, opens and closes its own
                // connection.
                ftpClient.Connect();

                //判斷是否目錄
                if (IsFTPDirectory(clientPath))
                {
                    //目錄先在Server端建立
                    ftpClient.CreateDirectory(code);
                }
                // The working directory is the remote directory named by code, created just above.
                ftpClient.SetWorkingDirectory(code);

                if (!IsFTPDirectory(clientPath))
                {
                    // Overwrites any remote file of the same name. A failed verification is
                    // retried, and if it still fails it raises an exception.
                    ftpClient.UploadFile(clientPath, Path.GetFileName(clientPath), createRemoteDir: false, existsMode: FtpRemoteExists.Overwrite, verifyOptions: FtpVerify.Throw | FtpVerify.Retry, progress: p => progress?.Report(p));
                }
                else
                {
                    foreach (var item in progresses)
                    {
                        // Each entry's Name is joined to clientPath. When the result is a file,
                        // the recursive call takes the single-file branch above.
                        var localPath = Path.Combine(clientPath, item.Name);

                        await UploadFilesAsync(progresses, ip, port, ftpPassword, code, localPath, ftpConfig, ftpNLog, progress);
                    }
                }
            });
        }

        /// <summary>
        /// Changes four fields and persists only this record. progress.Execute must be set, because
        /// its Tid and Id locate the record. Tans holds the transferred byte count.
        /// </summary>
        private static void SetProgressState(BackupStorageProgress progress, ProgressStatusOption status, int value, long transSize, string message)
        {
            progress.Status = status;
            progress.Value = value;
            progress.Tans = transSize;
            progress.Message = message;
            DatabaseHelper.UpdateProgressStatus(progress.Execute.Tid, progress.Execute.Id, progress);
        }

        void ScanDirectory(string path)
        {
            // Entries that vanish between enumeration and the checks below pass both tests as
            // false and are skipped.
            foreach (var entry in Directory.EnumerateFileSystemEntries(path))
            {
                var isFileExists = File.Exists(entry);
                var isDirectoryExists = Directory.Exists(entry);

                if (isFileExists)
                {
                    var fi = new FileInfo(entry);

                    // The running total grows across all recursive calls, so it ends as the size
                    // of every file in the tree.
                    CurrentExecute.TotalSize += fi.Length;

                    BackupStorageProgress progress = new BackupStorageProgress();
                    progress.Eid = CurrentExecute.Id;
                    progress.Type = FtpItemTypeOption.File;
                    progress.Name = fi.Name;
                    progress.FullName = entry;
                    progress.Status = ProgressStatusOption.Ready;
                    progress.Value = 0;
                    progress.Size = fi.Length;
                    progress.Tans = 0;
                    progress.Detail = string.Empty;
                    progress.Message = string.Empty;
                    progress.CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    progress.Execute = CurrentExecute;

                    // Keyed by the full local path, so the same file found twice throws here.
                    ProgressByPath.Add(entry, progress);
                }
                else if (isDirectoryExists)
                {
                    PendingPaths.Add(entry);
                    // Recursion depth follows folder depth, so the first subfolder is fully
                    // scanned before its siblings.
                    ScanDirectory(entry);
                }
            }
        }

        /// <summary>
        /// <para>该方法激活过程如下</para>
        /// <para>1.通过 <see cref="FtpClient.GetListing(string)"/> 得到一个 <see cref="FtpListItem"/> 数组</para>
        /// <para>2.通过 <see cref="FtpListItem"/> 数组中的每一个元素的 <see cref="FtpListItem.Type"/> 属性来确定下一步动作 <see cref="FtpObjectType.File"/> 添加到 Progresses 列表以及 <see cref="FtpObjectType.Directory"/> 添加到 PendingPaths 列表并递归调用 本方法</para>
        /// </summary>
        /// <param name="ftpClient">FtpClient 对象</param>
        /// <param name="remoteDirPath">FTP文件夹目录路径</param>
        void ScanFtpDirectory(FtpClient ftpClient, string remoteDirPath)
        {
            //get the object listing
            foreach (var fsInfo in ftpClient.GetListing(remoteDirPath))
            {
                // Listing entries of other types, such as links, match neither flag and are
                // ignored.
                var isFileExists = fsInfo.Type == FtpObjectType.File;
                var isDirectoryExists = fsInfo.Type == FtpObjectType.Directory;

                if (isFileExists)
                {
                    CurrentExecute.TotalSize += fsInfo.Size;
                    BackupStorageProgress progress = new BackupStorageProgress()
                    {
                        Eid = CurrentExecute.Id,
                        Type = FtpItemTypeOption.File,
                        Name = fsInfo.Name,
                        FullName = fsInfo.FullName,
                        Status = ProgressStatusOption.Ready,
                        Value = 0,
                        Size = fsInfo.Size,
                        Tans = 0,
                        Detail = string.Empty,
                        Message = string.Empty,
                        CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        Execute = CurrentExecute
                    };

                    // Keyed by the full remote path reported by the listing.
                    ProgressByPath.Add(fsInfo.FullName, progress);
                }
                else if (isDirectoryExists)
                {
                    PendingPaths.Add(fsInfo.FullName);
                    ScanFtpDirectory(ftpClient, fsInfo.FullName);
                }
            }
        }

        #region Util

        /// <summary>
        /// 判断是否为FTP文件路径.
        /// </summary>
        /// <param name="ftpPath">ftpPath</param>
        /// <returns></returns>
        private static bool IsFTPDirectory(string ftpPath)
        {
            // Checks the local file system, not the server. A missing path also returns false, so
            // it is handled as a file.
            return Directory.Exists(ftpPath);
        }

        private static string GetResourceString(int id)
        {
            return StringResources.Strings.GetString(id);
        }
        #endregion

        #region IDisposable Support
        public void Dispose()
        {
            // Finalization is suppressed, though the class declares no finalizer.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only drops references; no connection is held in a field. The Disposed flag makes
        /// repeated calls do nothing. Calling Execute afterwards fails on the nulled fields.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                    BackupTask = null;
                    CurrentExecute = null;
                    ExecutesById = null;
                    ProgressByPath = null;
                    ProgressList = null;
                    PendingPaths = null;
                    ClientConfig = null;
                    FtpLog = null;
                }

                Disposed = true;
            }
        }
        #endregion
    }
}
