using EvvaNex.Business;
using System;
using System.Threading.Tasks;

namespace EvvaNex
{
    /// <summary>
    /// Kết nối với EvvaNex server để đồng bộ dữ liệu
    /// </summary>
    public partial class EvvaNexFtpClient : IDisposable
    {
        #region Các hàm public

        /// <summary>
        /// Đồng bộ dữ liệu với server
        /// Thao tác với đối tượng EvvaNex.Business.BackupStorageTask
        /// Nếu lỗi sẽ log và cập nhật trạng thái thực hiện
        /// </summary>
        /// <returns></returns>
        public async Task StorageDownloadAsync()
        {
            try
            {
                Logger.Info("EvvaNexFtpClient->StorageDownloadAsync->Bắt đầu đồng bộ dữ liệu " + this.CurrentExecute.Code + ".");
                Logger.Trace("EvvaNexFtpClient->StorageDownloadAsync->Thực hiện kết nối tới sever");
                // Upload jobs test the connection and prepare the upload (ExecuteBackup); download
                // jobs list the remote folder and prepare the local folders (ConnectAsync).
                if (this.BackupTask.Mode.Equals(TransMode.PUSH))
                {
                    if (!(await this.TestConnectionAsync() && await this.ExecuteBackup()))
                    {
                        // A failed connection returns without touching the job record, so its
                        // status stays as it was before this run.
                        return;
                    }
                }
                else
                {
                    if (!(await this.ConnectAsync()))
                    {
                        return;
                    }
                }
                Logger.Trace("EvvaNexFtpClient->StorageDownloadAsync->Kết nối tới server thành công");
                // The job is marked Running only after the connection succeeds.
                LogExecuteStatus(this.BackupTask.ServerIp, this.BackupTask.ServerPort, this.BackupTask.TransPassword, this.CurrentExecute, ExecuteStatusOption.Running, "Đang đồng bộ dữ liệu", string.Empty);
                // The loop ends after three passes even if items remain, or sooner once
                // ProgressByPath is empty; FinishBackup still runs in both cases.
                while (this.ProcessedCount < 3 && this.ProgressByPath.Count > 0)
                {
                    await this.ProcessPendingAsync();
                }
                //Hoàn thành
                Logger.Trace("EvvaNexFtpClient->StorageDownloadAsync->Hoàn thành việc đồng bộ dữ liệu");
                this.FinishBackup();
                Logger.Info("EvvaNexFtpClient->StorageDownloadAsync->Kết thúc đồng bộ " + this.CurrentExecute.Code + ".");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "EvvaNexFtpClient->StorageDownloadAsync");
                // Any exception, including one from FinishBackup, is logged and stored on the job
                // record instead of being rethrown to the caller.
                this.CurrentExecute.Status = ExecuteStatusOption.Failed;
                this.CurrentExecute.Detail = "Lỗi: " + ex.Message;
                DatabaseHelper.UpdateExecuteStatus(this.CurrentExecute);
            }
        }
        #endregion
    }
}
