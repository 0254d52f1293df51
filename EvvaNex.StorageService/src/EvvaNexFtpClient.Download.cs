/*
 * Downloads a list of remote files into one local folder over a single FTP connection, reporting
 * byte progress through the shared progress sink. Each entry's remote path is mapped under the
 * local folder and checked to stay inside it. A failure on one file marks that entry failed and
 * the loop moves on to the next file. Errors outside the per-file handler, such as a failed
 * connect, end the whole batch. They are only logged; nothing is rethrown to the caller.
 */
using FluentFTP;
using FluentFTP.Client.BaseClient;
using FluentFTP.Client.Modules;
using EvvaNex.Business;
using EvvaNex.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace EvvaNex
{
    public partial class EvvaNexFtpClient : IDisposable
    {
        public static async Task DownloadAsync(List<BackupStorageProgress> progresses, string ip, int port, string ftpPassword, string localDownloadPath, FtpConfig ftpConfig, FtpNLog ftpNLog, IProgress<FtpProgress> progress)
        {
            // The client is disposed when this block exits, including after an error that the
            // outer handler has logged.
            using (AsyncFtpClient ftpClient = new AsyncFtpClient(ip, port, ftpConfig, ftpNLog))
            {
                ftpClient.Credentials = new NetworkCredential(StringResources.Strings.GetString(880), ftpPassword);
                try
                {
                    await ftpClient.Connect();
                    foreach (BackupStorageProgress storageProgress in progresses)
                    {
                        // Dropping the first character, e.g. "/a/b.txt" to "a/b.txt", makes the
                        // path relative. Path.Combine would discard the local folder if given a
                        // rooted path. An empty FullName throws here, outside the per-file
                        // handler, and stops the remaining downloads.
                        string relativePath = storageProgress.FullName.Substring(1);
                        string localFilePath = Path.Combine(localDownloadPath, relativePath);
                        // A remote name whose ".." segments resolve outside the restore folder is
                        // not downloaded; its entry is marked failed.
                        if (!StorageService.IsInsideFolder(localDownloadPath, localFilePath))
                        {
                            SetProgressState(storageProgress, ProgressStatusOption.Failed, 0, 0L, DateTime.Now.ToString(StringResources.Strings.GetString(126)));
                            Logger.Warn("远程文件路径超出目标文件夹范围，已跳过 => " + storageProgress.FullName);
                            continue;
                        }
                        try
                        {
                            storageProgress.StartTime = DateTime.Now.ToString(StringResources.Strings.GetString(126));
                            // Existing local files are overwritten without verification. This
                            // method sets no success state on the entry.
                            await ftpClient.DownloadFile(localFilePath, storageProgress.FullName, FtpLocalExists.Overwrite, FtpVerify.None, progress);
                        }
                        catch (Exception ex)
                        {
                            SetProgressState(storageProgress, ProgressStatusOption.Failed, 0, 0L, DateTime.Now.ToString(StringResources.Strings.GetString(126)));
                            Logger.Trace(string.Format(StringResources.Strings.GetString(1258), storageProgress, ex.Message, ex.StackTrace));
                            if (ex.InnerException != null)
                            {
                                Logger.Error(StringResources.Strings.GetString(1302) + ex.InnerException.Message + StringResources.Strings.GetString(1014) + ex.InnerException.StackTrace);
                            }
                        }
                    }
                    // Reached only when the loop finishes, because per-file errors are caught
                    // inside it.
                    await ftpClient.Disconnect();
                }
                catch (Exception ex)
                {
                    // An error caught here leaves the unprocessed entries untouched.
                    Logger.Error(StringResources.Strings.GetString(988) + ex.Message + StringResources.Strings.GetString(1014) + ex.StackTrace);
                    if (ex.InnerException != null)
                    {
                        Logger.Error(StringResources.Strings.GetString(1302) + ex.InnerException.Message + StringResources.Strings.GetString(1014) + ex.InnerException.StackTrace);
                    }
                }
            }
        }
    }
}
