/*
 * Turns FTP transfer progress reports into per-file progress records and a running byte total for
 * the current execution. A ProgressContext pairs the owning client with one FtpProgress. Its
 * update runs under a lock on the owner's ProgressByPath map: it adds only newly transferred bytes
 * to the total, and on completion moves the record into ProgressList. It then logs a Running
 * status at most once per DefaultTimeout milliseconds.
 */
namespace EvvaNex
{
    using System;
    using FluentFTP;
    using EvvaNex.Business;

    public partial class EvvaNexFtpClient : IDisposable
    {
        /// <summary>
        /// Because this method is async void, the caller cannot await the forwarded update.
        /// </summary>
        private async void ReportProgressAsync(FtpProgress ftpProgress)
        {
            await this.UpdateProgressAsync(ftpProgress);
        }

        private sealed class ProgressContext
        {
            public EvvaNexFtpClient Owner;

            public FtpProgress Progress;

            internal void UpdateTransferProgress()
            {
                lock (this.Owner.ProgressByPath)
                {
                    string filePath = string.Empty;
                    TransMode mode = this.Owner.BackupTask.Mode;
                    // In PULL mode entries are keyed by remote path, otherwise by local path.
                    if (mode.Equals(TransMode.PULL))
                    {
                        filePath = this.Progress.RemotePath;
                    }
                    else
                    {
                        filePath = this.Progress.LocalPath;
                    }

                    // Paths not in the map are skipped, so a repeated 100% report for a finished,
                    // already removed file adds nothing.
                    if (this.Owner.ProgressByPath.ContainsKey(filePath))
                    {
                        BackupStorageProgress progress = this.Owner.ProgressByPath[filePath];
                        // The report is clamped to the file size, and only the gain over Tans is
                        // counted. With Size 1000, Tans 300 and 450 reported, 150 is added; a
                        // stale report of 200 adds 0.
                        long transBytes = Math.Min(this.Progress.TransferredBytes, progress.Size);
                        long transBytesUpdate = Math.Max(0, transBytes - progress.Tans);
                        this.Owner.CurrentExecute.TransedSize = this.Owner.CurrentExecute.TransedSize + transBytesUpdate;
                        if (this.Progress.Progress == 100)
                        {
                            if (progress.Value < 100)
                            {
                                progress.Value = 100;
                                progress.Tans = progress.Size;
                                progress.Status = ProgressStatusOption.Downloaded;
                                progress.FinishTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                this.Owner.ProgressByPath.Remove(filePath);
                                this.Owner.ProgressList.Add(progress);
                            }
                        }
                        else
                        {
                            // Integer percent, so 450*100/1000 gives 45; a zero size yields 0
                            // instead of dividing by zero.
                            progress.Value = progress.Size > 0 ? (int)(transBytes * 100 / progress.Size) : 0;
                            // The Max keeps Tans from moving backwards on out-of-order reports.
                            progress.Tans = Math.Max(progress.Tans, transBytes);
                            progress.Status = ProgressStatusOption.Downloading;
                        }
                    }
                }

                // This runs outside the lock, and resetting StartTime below throttles the status
                // log.
                if (this.Owner.StartTime.AddMilliseconds(this.Owner.DefaultTimeout) < DateTime.Now)
                {
                    EvvaNexFtpClient.LogExecuteStatus(
                        this.Owner.BackupTask.ServerIp,
                        this.Owner.BackupTask.ServerPort,
                        this.Owner.BackupTask.TransPassword,
                        this.Owner.CurrentExecute,
                        ExecuteStatusOption.Running,
                        StringResources.Strings.GetString(676),
                        string.Empty);
                    this.Owner.StartTime = DateTime.Now;
                }
            }
        }
    }
}
