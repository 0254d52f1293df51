/*
 * Runs one FTP execution: it marks the execution record as running, connects and scans the remote
 * tree, then mirrors each entry of PendingPaths as a local folder under CurrentExecute.Folder. It
 * then resets the progress figures and writes the progress rows. Any connection or scan exception
 * returns false before local work starts. TestConnectionAsync only logs in and out, reporting
 * success as a bool.
 */
using FluentFTP;
using System;
using System.Threading.Tasks;
using System.IO;
using EvvaNex.Business;
using System.Linq;
using System.Net;
using EvvaNex.Common;

namespace EvvaNex
{
    /// <summary>
    /// EvvaNex FTP客户端
    /// </summary>
    public partial class EvvaNexFtpClient : IDisposable
    {
        /// <summary>
        /// FTP任务具体工作内容
        /// </summary>
        /// <returns></returns>
        private async Task<bool> ConnectAsync()
        {
            Logger.Trace(StringResources.Strings.GetString(850));
            // The Running status is saved before connecting, so the record shows the attempt even
            // if the connection fails.
            CurrentExecute.Status = ExecuteStatusOption.Running;
            CurrentExecute.Detail = StringResources.Strings.GetString(676);
            //写执行记录表
            DatabaseHelper.UpdateExecuteStatus(CurrentExecute);
            //创建FTP客户端实例
            using (FtpClient ftpClient = new FtpClient(BackupTask.ServerIp, BackupTask.ServerPort, ClientConfig, FtpLog))
            {
                try
                {
                    ftpClient.Credentials = new NetworkCredential(StringResources.Strings.GetString(880), BackupTask.TransPassword);
                    Logger.Trace(StringResources.Strings.GetString(900));
                    ftpClient.Connect();
                    Logger.Trace("已建立与存储服务器的连接。");
                    // The scan must run while the client is still connected; the loop below reads
                    // PendingPaths after the client is gone.
                    ScanFtpDirectory(ftpClient, StringResources.Strings.GetString(954));
                    Logger.Trace(StringResources.Strings.GetString(960));
                    ftpClient.Disconnect();
                }
                catch (Exception ex)
                {
                    // 发生异常则退出
                    Logger.Error("连接FTP服务器或传输过程中发生异常 => " + ex.Message + "详细 :" + ex.StackTrace);
                    // Returning false before any local folder or progress row is written leaves
                    // the record in the Running status set above.
                    return false;
                }
            }
            //创建目标
            Logger.Trace("FTP传输之前检查目标文件夹是否存在。");
            Directory.CreateDirectory(CurrentExecute.Folder);
            string baseFullPath = Path.GetFullPath(CurrentExecute.Folder);
            // The trailing separator keeps a sibling folder from passing the check, e.g. base
            // "D:\bak" must not accept "D:\bak2\x".
            string basePrefix = baseFullPath.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? baseFullPath
                : baseFullPath + Path.DirectorySeparatorChar;
            foreach (string path in PendingPaths)
            {
                // Dropping the leading character turns "/a/b" into "a/b", so Path.Combine does not
                // treat it as rooted and discard the target folder.
                string relativePath = path.Substring(1);
                // GetFullPath resolves ".." segments, so "/../x" yields a path outside the base
                // that the check below rejects.
                string targetPath = Path.GetFullPath(Path.Combine(CurrentExecute.Folder, relativePath));
                // The comparison ignores case; an exact match with the base covers a path of "/",
                // whose relative part is empty.
                if (!targetPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(targetPath, baseFullPath, StringComparison.OrdinalIgnoreCase))
                {
                    Logger.Warn("远程目录路径超出目标文件夹范围，已跳过 => " + path);
                    continue;
                }
                Directory.CreateDirectory(targetPath);
            }
            // Progress is reset and the start time stamped before the total-size row is written.
            CurrentExecute.TransedSize = 0;
            CurrentExecute.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            DatabaseHelper.UpdateExecuteTotalSize(CurrentExecute);
            // The progress store is initialised before one row per ProgressByPath value is
            // inserted.
            DatabaseHelper.InitializeProgressDatabase(BackupTask.Id, CurrentExecute.Id);
            DatabaseHelper.InsertProgress(BackupTask.Id, CurrentExecute.Id, ProgressByPath.Values.ToList());
            await FtpClientHelper.UpdateExecuteTotalSize(BackupTask.ServerIp, BackupTask.ServerPort, BackupTask.TransPassword, CurrentExecute);
            // 更新最后执行时间戳
            StartTime = DateTime.Now;
            return true;
        }

        /// <summary>
        /// 测试与FTP服务器的连接：连接、登录后断开
        /// </summary>
        private async Task<bool> TestConnectionAsync()
        {
            // Any exception, including a failed login, becomes false, and only its message is
            // logged.
            using (AsyncFtpClient ftpClient = new AsyncFtpClient(BackupTask.ServerIp, BackupTask.ServerPort, ClientConfig, FtpLog))
            {
                try
                {
                    ftpClient.Credentials = new NetworkCredential(StringResources.Strings.GetString(880), BackupTask.TransPassword);
                    await ftpClient.Connect();
                    await ftpClient.Disconnect();
                    // True is returned only after both connect and disconnect succeed.
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Error("连接FTP服务器失败 => " + ex.Message);
                    return false;
                }
            }
        }
    }
}
