using EvvaNex.Business;
using System;
using System.Windows.Forms;

namespace EvvaNex.Common.Controls
{
    /// <summary>
    /// One run of a task in ExecViewList: title, status, detail, sizes and times, with delete and
    /// pause/resume links.
    /// </summary>
    public partial class ExecViewItem : UserControl
    {
        public delegate void ExecDeleteEventHandler(object sender, ExecOperateEventArgs args);

        public event ExecDeleteEventHandler ExecDelete;

        public delegate void ExecPauseEventHandler(object sender, ExecOperateEventArgs args);

        public event ExecPauseEventHandler ExecPause;

        public BackupStorageExecutes Exec { get; set; }

        public TransMode Mode { get; set; }

        public ExecViewItem(BackupStorageExecutes exec, TransMode mode)
        {
            Exec = exec;
            Mode = mode;
            InitializeComponent();
            UpdateStatus(exec);
        }

        public void UpdateStatus(BackupStorageExecutes exec)
        {
            Exec = exec;
            titleValue.Text = string.Format("{0}（{1}）", Exec.Title, Mode.Equals(TransMode.PUSH) ? "从管理端备份到客户端" : "从客户端备份到管理端");
            statusValue.Text = GetStatusText(Exec.Status);
            detailValue.Text = Exec.Detail;
            sizeValue.Text = string.Format("{0} / {1}", UtilsHelper.GetFriendlySizeText(Exec.TransedSize), UtilsHelper.GetFriendlySizeText(Exec.TotalSize));
            timeValue.Text = string.Format("{0} - {1}", Exec.StartTime, Exec.FinishTime);
            // A paused run offers "继续" (resume); every other state offers "暂停".
            execPauseLinkLabel.Text = Exec.Status.Equals(ExecuteStatusOption.Pause) ? "继续" : "暂停";
        }

        private static string GetStatusText(ExecuteStatusOption status)
        {
            switch (status)
            {
                case ExecuteStatusOption.Running: return "正在执行";
                case ExecuteStatusOption.Finish: return "已完成";
                case ExecuteStatusOption.Pause: return "已暂停";
                case ExecuteStatusOption.Failed: return "失败";
                default: return "等待中";
            }
        }

        private void execDeleteLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ExecDelete?.Invoke(this, new ExecOperateEventArgs { Exec = this.Exec });
        }

        private void execPauseLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ExecPause?.Invoke(this, new ExecOperateEventArgs { Exec = this.Exec });
        }
    }

    public class ExecOperateEventArgs : EventArgs
    {
        public BackupStorageExecutes Exec { get; set; }
    }
}
