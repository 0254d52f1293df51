/*
 * Dialog that lists the executions of one backup storage task, fetched from the background service
 * over the named pipe. On load it fetches the list into cachedExecs and binds it to execViewList,
 * then starts a 5-second timer that asks the view to refresh statuses. Delete and pause events
 * from the view are checked against the execution's status and sent to the service, and on success
 * are applied to both cachedExecs and the view. View updates go through Invoke when called off the
 * view's thread, and are skipped when the view has no handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using EvvaNex.Business;
using EvvaNex.Common.Controls;

namespace EvvaNex.Common
{
    public partial class ExecList : EvvaNexFormBase
    {
        /// <summary>
        /// Serves both as the timer interval and as the minimum gap between two status refreshes,
        /// in milliseconds.
        /// </summary>
        private const int MinRefreshInterval = 5000;
        /// <summary>
        /// Local copy of the executions last fetched, which delete and pause keep in step with the
        /// view; it is not null once the first load has finished.
        /// </summary>
        private IList<BackupStorageExecutes> cachedExecs;
        /// <summary>
        /// Starts at MinValue so the first tick always passes the gap check and refreshes at once.
        /// </summary>
        private DateTime lastRefreshTime = DateTime.MinValue;
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Task whose executions are shown; its Id selects them in the GetExec request.
        /// </summary>
        public BackupStorageTask transTask { get; set; }

        public ExecList(BackupStorageTask transTask)
        {
            this.transTask = transTask;
            InitializeComponent();
        }

        /// <summary>
        /// The timer only starts after the first load completes, so ticks never run against a null
        /// cachedExecs, and not at all once the window has gone meanwhile.
        /// </summary>
        private async void ExecList_Load(object sender, EventArgs e)
        {
            await LoadExecsAsync();
            if (IsDisposed) return;
            loadExecTimer.Interval = MinRefreshInterval;
            loadExecTimer.Enabled = true;
        }

        private async Task LoadExecsAsync()
        {
            // The pipe helper returns null for a reference type whenever the pipe is missing, the
            // connect times out or the call fails, so null is taken to mean the service is down.
            cachedExecs = await NamedPipeHelper.Instance.SendPipeMessageAsync<int, IList<BackupStorageExecutes>>(MessageType.GetExec, transTask.Id);

            if (cachedExecs == null)
            {
                MessageBox.Show(this, "后台服务未启动，获取任务执行列表失败", "异常", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // An empty list lets the binding and the later delete and pause lookups run with
                // nothing to show.
                cachedExecs = new List<BackupStorageExecutes>();
            }

            // When this continuation runs off the view's thread, the binding is marshalled through
            // Invoke; without a handle the binding is skipped entirely.
            if (execViewList.IsHandleCreated && execViewList.InvokeRequired)
            {
                execViewList.Invoke(new Action(() =>
                {
                    execViewList.BindExecs(transTask, cachedExecs);
                }));
            }
            else if (execViewList.IsHandleCreated)
            {
                execViewList.BindExecs(transTask, cachedExecs);
            }
        }

        private void loadExecTimer_Tick(object sender, EventArgs e)
        {
            // A tick that comes less than 5000 ms after the previous refresh does nothing, e.g.
            // with lastRefreshTime at 10:00:00.000 a tick at 10:00:04.990 is skipped and one at
            // 10:00:05.010 refreshes.
            if ((DateTime.Now - lastRefreshTime).TotalMilliseconds >= MinRefreshInterval)
            {
                lastRefreshTime = DateTime.Now;
                execViewList.refreshStatus();
            }
        }

        private async void execViewList_ExecDelete(object sender, ExecOperateEventArgs args)
        {
            // A running execution is refused before the user is asked to confirm.
            if (args.Exec.Status == ExecuteStatusOption.Running)
            {
                MessageBox.Show(this, "任务正在运行中，不能删除", "异常", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MessageBox.Show(this, "确定要删除执行记录吗？", "删除任务", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // False comes back both when the service reports failure and when the pipe call
                // fails, because the helper returns false on any error.
                var result = await NamedPipeHelper.Instance.SendPipeMessageAsync<int, bool>(MessageType.DelExec, args.Exec.Id);
                if (result)
                {
                    // Rebuilds the cache as a new list without the deleted Id, so later pause
                    // lookups no longer find it.
                    cachedExecs = cachedExecs.Where(x => x.Id != args.Exec.Id).ToList();
                    if (execViewList.IsHandleCreated && execViewList.InvokeRequired)
                    {
                        execViewList.Invoke(new Action(() =>
                        {
                            execViewList.removeExec(args.Exec);
                        }));
                    }
                    else if (execViewList.IsHandleCreated)
                    {
                        execViewList.removeExec(args.Exec);
                    }

                }
                else
                {
                    MessageBox.Show(this, "后台服务未启动，删除任务失败", "异常", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Only a Pause execution has its fields changed here, to Running with a new create time;
        /// any other status not rejected above is sent to the service unchanged.
        /// </summary>
        private async void execViewList_ExecPause(object sender, ExecOperateEventArgs args)
        {
            // Running, Finish and Failed executions are each refused with their own message before
            // anything is sent.
            if (args.Exec.Status.Equals(ExecuteStatusOption.Running))
            {
                MessageBox.Show(this, "任务正在运行中，无法暂停", "异常", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (args.Exec.Status.Equals(ExecuteStatusOption.Finish))
            {
                MessageBox.Show(this, "任务已完成，无法暂停", "异常", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (args.Exec.Status.Equals(ExecuteStatusOption.Failed))
            {
                MessageBox.Show(this, "任务已失败，无法继续", "异常", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (args.Exec.Status.Equals(ExecuteStatusOption.Pause))
            {
                args.Exec.CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                args.Exec.Status = ExecuteStatusOption.Running;
                args.Exec.Detail = "正在下载";
            }
            try
            {

                // The service receives the execution as changed above; the cache and view are
                // changed only after it reports success.
                var result = await NamedPipeHelper.Instance.SendPipeMessageAsync<BackupStorageExecutes, bool>(MessageType.UpdEStu, args.Exec);
                if (result)
                {
                    // First throws when the Id is absent from cachedExecs; the catch below then
                    // logs the error and shows it to the user.
                    var exec = cachedExecs.First(x => x.Id == args.Exec.Id);
                    exec.Status = args.Exec.Status;
                    exec.CreateTime = args.Exec.CreateTime;
                    exec.Detail = args.Exec.Detail;
                    if (execViewList.IsHandleCreated && execViewList.InvokeRequired)
                    {
                        execViewList.Invoke(new Action(() =>
                        {
                            execViewList.updateStatus(args.Exec);
                        }));
                    }
                    else if (execViewList.IsHandleCreated)
                    {
                        execViewList.updateStatus(args.Exec);
                    }
                }
                else
                {
                    MessageBox.Show(this, "后台服务未启动，暂停任务失败", "异常", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "暂停任务时出错");
                MessageBox.Show(this, $"暂停任务时出错，请检查日志以获取详细信息。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Disposing the timer after the form closes stops further ticks from calling into the
            // closed view.
            loadExecTimer.Dispose();
        }

    }
}
