/*
 * Splits the pending backup entries in ProgressByPath into ten slices and transfers the slices
 * concurrently over FTP, downloading when the task mode is PULL and uploading otherwise. Every
 * transfer shares one progress reporter. ProcessedCount goes up only once all slices finish. A
 * static helper writes an execution's final status to the local database and then sends it to the
 * server.
 */
using FluentFTP;
using EvvaNex.Business;
using EvvaNex.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvvaNex
{
    public partial class EvvaNexFtpClient : IDisposable
    {
        public async Task ProcessPendingAsync()
        {

            try
            {
                // One Progress instance is shared by all ten transfers, so every report from every
                // slice reaches ReportProgressAsync.
                Progress<FtpProgress> progress = new Progress<FtpProgress>(ReportProgressAsync);
                int threadsCount = 10;
                int amountPerThread = ProgressByPath.Count / threadsCount;
                List<BackupStorageProgress> allProgress = ProgressByPath.Values.ToList();

                var tasks = new List<Task>();
                for (int i = 0; i < threadsCount; i++)
                {
                    // Each slice gets Count/10 entries and the last slice also takes the
                    // remainder. With 25 entries, slices 0 to 8 take 2 each and slice 9 takes 7.
                    // With 5 entries, the first nine slices are empty and slice 9 takes all 5.
                    List<BackupStorageProgress> portionProgress = allProgress.GetRange(i * amountPerThread, i == (threadsCount - 1) ? ProgressByPath.Count - i * amountPerThread : amountPerThread);
                    if (BackupTask.Mode == TransMode.PULL)
                    {
                        tasks.Add(DownloadAsync(
                                   portionProgress,
                                   BackupTask.ServerIp,
                                   BackupTask.ServerPort,
                                   BackupTask.TransPassword,
                                   CurrentExecute.Folder,
                                   ClientConfig,
                                   FtpLog,
                                   progress
                                   ));
                    }
                    else
                    {
                        tasks.Add(UploadBackupStorageFilesAsync(
                                   portionProgress,
                                   BackupTask.ServerIp,
                                   BackupTask.ServerPort,
                                   BackupTask.TransPassword,
                                   CurrentExecute.Code,
                                   BackupTask.ClientPath,
                                   ClientConfig,
                                   FtpLog,
                                   progress
                                   ));
                    }
                }

                // If any slice throws, the exception goes to the catch below and ProcessedCount is
                // not incremented.
                await Task.WhenAll(tasks);
                tasks.Clear();
                ProcessedCount++;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "BackupWithOptionAsync");
                // The failure is logged before it is rethrown, wrapped with the original as its
                // inner exception.
                throw new Exception("BackupWithOptionAsync", ex);
            }

        }

        public static async void LogExecuteStatus(string ip, int port, string transPassword, BackupStorageExecutes execute, ExecuteStatusOption status, string detail, string finishTime)
        {
            // The passed execute object is changed in place before the local update and then the
            // remote update.
            execute.Status = status;
            execute.Detail = detail;
            execute.FinishTime = finishTime;
            DatabaseHelper.UpdateExecuteStatus(execute);
            await FtpClientHelper.UpdateExecuteStatus(ip, port, transPassword, execute);
        }



    }
}
