using FluentFTP;
using NLog;
using EvvaNex.Business;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace EvvaNex {

    /// <summary>
    /// Represents an FTP client for EvvaNex that wraps methods from the FluentFTP Library.
    /// </summary>
    public partial class EvvaNexFtpClient : IDisposable 
    {
        /// <summary>
        /// Asynchronously executes the current backup task: runs the pre-execution program, creates the remote directory structure and records the progress.
        /// </summary>
        /// <returns>A Task containing a boolean value indicating whether the backup was successful or not.</returns>
        public async Task<bool> ExecuteBackup()
        {
            // Step 1.PreExec before backup task.
            if (!string.IsNullOrEmpty(BackupTask.PreExec))
            {
                Logger.Info("预执行：" + BackupTask.PreExec);
                this.CurrentExecute.Detail = string.Concat(StringResources.Strings.GetString(1058), BackupTask.PreExec);
                // A missing pre-execution file stops the backup before any process is started. The
                // reason is stored on the execute record and written to the database.
                if (!File.Exists(BackupTask.PreExec))
                {
                    Logger.Error("找不到执行计划的预执行文件：" + BackupTask.PreExec);
                    this.CurrentExecute.Status = ExecuteStatusOption.Failed;
                    this.CurrentExecute.Detail = string.Concat("找不到执行计划的预执行文件：", BackupTask.PreExec, ".  ");
                    DatabaseHelper.UpdateExecuteStatus(this.CurrentExecute);
                    return false;
                }

                try
                {
                    var processStartInfo = new ProcessStartInfo
                    {
                        FileName = BackupTask.PreExec,
                        Arguments = BackupTask.ClientPath,
                        WorkingDirectory = Path.GetDirectoryName(BackupTask.PreExec),
                        CreateNoWindow = true,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        UseShellExecute = false,
                        RedirectStandardError = true,
                        RedirectStandardOutput = true
                    };
                    // The process is disposed in the inner finally on every path, including the
                    // early return on failure. The outer catch then only records the exception on
                    // the execute record.
                    Process process = null;
                    try
                    {
                        process = new Process();
                        process.StartInfo = processStartInfo;
                        process.Start();
                        // Both streams are read to the end before WaitForExit, standard error in
                        // the background while standard output is drained, so the child is not
                        // left blocked on a full pipe while this side waits on it.
                        Task<string> standardErrorRead = process.StandardError.ReadToEndAsync();
                        string standardOutput = process.StandardOutput.ReadToEnd();
                        string standardError = await standardErrorRead;
                        process.WaitForExit();
                        // A non-zero exit code counts as failure only when the program also wrote
                        // to standard error. A program that fails silently falls through and the
                        // backup goes on.
                        if (process.ExitCode != 0 && standardError != "")
                        {
                            Logger.Error("预执行返回失败：" + standardError);
                            this.CurrentExecute.Status = ExecuteStatusOption.Failed;
                            this.CurrentExecute.Detail = "预执行返回失败：" + standardError;
                            DatabaseHelper.UpdateExecuteStatus(this.CurrentExecute);
                            return false;
                        }
                        Logger.Info(string.Concat(StringResources.Strings.GetString(1156), standardOutput));
                    }
                    finally
                    {
                        process?.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, StringResources.Strings.GetString(1180));
                    this.CurrentExecute.Status = ExecuteStatusOption.Failed;
                    this.CurrentExecute.Detail = string.Concat("发生异常：", ex.Message);
                    DatabaseHelper.UpdateExecuteStatus(this.CurrentExecute);
                    return false;
                }
            }

            // Step 2.scan the local directory.
            Logger.Trace(StringResources.Strings.GetString(850));
            // The status and detail are saved before scanning, so the record shows the transfer
            // state while the directory walk runs.
            this.CurrentExecute.Status = ExecuteStatusOption.Running;
            this.CurrentExecute.Detail = StringResources.Strings.GetString(676);
            DatabaseHelper.UpdateExecuteStatus(this.CurrentExecute);
            StartTime = DateTime.Now;
            Logger.Trace(StringResources.Strings.GetString(1202));
            ScanDirectory(BackupTask.ClientPath);

            // Step 3.create the directory structure on the FTP server.
            using (FtpClient ftp = new FtpClient(BackupTask.ServerIp, BackupTask.ServerPort, ClientConfig, FtpLog))
            {
                try
                {
                    ftp.Credentials = new NetworkCredential("anonymous", BackupTask.TransPassword);
                    Logger.Trace("连接FTP服务器");
                    ftp.Connect();
                    Logger.Trace("FTP连接成功!");

                    var remoteRoot = string.Concat(StringResources.Strings.GetString(954), this.CurrentExecute.Code);
                    ftp.CreateDirectory(remoteRoot);

                    // The extra 1 skips the separator after the client path, with or without a
                    // trailing one. For example, a client path "C:\data" or "C:\data\" gives 8, and
                    // "C:\data\a\b" becomes "a\b".
                    var clientPathLength = BackupTask.ClientPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Length + 1;
                    foreach (string path in PendingPaths)
                    {
                        // This assumes every pending path starts with the client path followed by
                        // a separator. A path no longer than the prefix would throw here, and the
                        // catch below would end the backup.
                        var relativePath = path.Substring(clientPathLength);
                        // Path.Combine uses the local separator, so the remote paths carry
                        // backslashes on Windows.
                        var remotePath = Path.Combine(remoteRoot, relativePath);
                        ftp.CreateDirectory(remotePath);
                    }

                    Logger.Trace("创建FTP客户端目录结构！");
                    ftp.Disconnect();
                }
                catch (Exception ex)
                {
                    // Unlike the pre-execution failures, this logs the error but leaves the
                    // execute status unchanged in the database.
                    Logger.Error(string.Concat("发生异常：", ex.Message, StringResources.Strings.GetString(1014), ex.StackTrace));
                    return false;
                }
            }

            // Step 4.reset the execute record and the progress.
            this.CurrentExecute.TransedSize = 0;
            this.CurrentExecute.StartTime = DateTime.Now.ToString(StringResources.Strings.GetString(126));
            DatabaseHelper.UpdateExecuteTotalSize(this.CurrentExecute);
            DatabaseHelper.InitializeProgressDatabase(BackupTask.Id, this.CurrentExecute.Id);
            DatabaseHelper.InsertProgress(BackupTask.Id, this.CurrentExecute.Id, ProgressByPath.Values.ToList());

            await Common.FtpClientHelper.UpdateExecuteTotalSize(BackupTask.ServerIp, BackupTask.ServerPort, BackupTask.TransPassword, this.CurrentExecute);
            // StartTime is set again here, after the size and progress updates, and stays at that
            // value when the method returns.
            StartTime = DateTime.Now;
            return true;
        }
    }
}
