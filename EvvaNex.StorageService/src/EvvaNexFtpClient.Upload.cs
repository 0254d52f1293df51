/*
 * Uploads a list of local backup files over FTP into a remote folder named by `code`, and passes
 * transfer progress to the caller. A second method runs a progress update on a worker thread. The
 * upload opens one connection for the whole list and sends each file in turn. When one file fails,
 * its entry is marked Failed and the loop moves on to the next file. Connection errors are logged
 * and not rethrown, and the client is disposed whether or not any step succeeds.
 */
using FluentFTP;
using NLog;
using EvvaNex.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace EvvaNex
{
    public partial class EvvaNexFtpClient : IDisposable
    {
        public async Task UploadBackupStorageFilesAsync(List<Business.BackupStorageProgress> progresses, string ip, int port, string ftpPassword, string code, string clientPath, FtpConfig ftpConfig, FtpNLog ftpNLog, IProgress<FtpProgress> progress)
        {
            // The outer finally disposes this client even when `Connect` throws.
            AsyncFtpClient ftpClient = new AsyncFtpClient(ip, port, ftpConfig, ftpNLog);
            try
            {
                // The user name is fixed, so only the password comes from the caller.
                ftpClient.Credentials = new NetworkCredential("EvvaNex", ftpPassword);

                // Errors caught here are logged only, so the returned task completes normally even
                // when the connection fails.
                try
                {
                    await ftpClient.Connect();

                    string remoteDir = null;
                    // Skips the client folder and the separator after it, so the remote path keeps
                    // only the relative part. For example, a clientPath of "C:\b" or "C:\b\" and a
                    // FullName of "C:\b\x\y.bak" give "x\y.bak". This assumes every FullName
                    // starts with clientPath.
                    int startIndex = clientPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Length + 1;
                    string targetFilePath = null;
                    foreach (var storageProgress in progresses)
                    {
                        // Every target sits under "/" + `code`. For example, a `code` of "A1" and
                        // a relative path of "x\y.bak" are joined by `Path.Combine`.
                        remoteDir = "/" + code;

                        targetFilePath = storageProgress.FullName.Substring(startIndex);

                        targetFilePath = Path.Combine(remoteDir, targetFilePath);

                        try
                        {
                            // The start time is stamped before the transfer, so failed files also
                            // carry it.
                            storageProgress.StartTime = DateTime.Now.ToString();

                            // An existing remote file is overwritten, and the `true` argument lets
                            // missing remote folders be created.
                            await ftpClient.UploadFile(storageProgress.FullName, targetFilePath, FtpRemoteExists.Overwrite, true,
                                progress: progress);
                        }
                        catch (Exception ex)
                        {
                            // A failed file is marked Failed with both counters at zero and the
                            // failure time.
                            SetProgressState(storageProgress, Business.ProgressStatusOption.Failed, 0, 0, DateTime.Now.ToString());

                            // Swallowing the error here keeps the loop running for the remaining
                            // files.
                            Logger.Trace(String.Format("{0} Error: {1}, {2}", storageProgress, ex.Message, ex.StackTrace));

                            if (ex.InnerException != null)
                            {
                                Logger.Error(ex.InnerException.Message + "{c5a3adc9-738c-44c2-86e5-274091d9c179}" + ex.InnerException.StackTrace);
                            }
                        }
                    }

                    // This is reached after the loop, since per-file errors never leave it.
                    await ftpClient.Disconnect();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message + "{c5a3adc9-738c-44c2-86e5-274091d9c179}" + ex.StackTrace);

                    if (ex.InnerException != null)
                    {
                        Logger.Error(ex.InnerException.Message + "{c5a3adc9-738c-44c2-86e5-274091d9c179}" + ex.InnerException.StackTrace);
                    }
                }
            }
            finally
            {
                ftpClient?.Dispose();
            }
        }

        /// <summary>
        /// Bundles this client and the report into a `ProgressContext` and awaits
        /// `UpdateTransferProgress` on the thread pool.
        /// </summary>
        public async Task UpdateProgressAsync(FtpProgress ftpProgress)
        {
            ProgressContext context = new ProgressContext();
            context.Owner = this;
            context.Progress = ftpProgress;
            await Task.Run(new Action(context.UpdateTransferProgress));
        }
    }
}
