/*
 * Shows one backup storage task as a row of labels and links, filled from a BackupStorageTask, and
 * raises events when the user clicks task actions. The task constructor and UpdateTask both store
 * the task in the Task property and call updateTask, which rewrites every field. UpdateStatus
 * rewrites only the progress summary and the pause/immediate-run state. The settings, delete,
 * pause and execution-record links pass the current Task to subscribers through
 * TaskOperateEventArgs. The open and immediate-run links act directly instead, launching Explorer
 * on the client path or asking the FTP helper to run the task now.
 */
using EvvaNex.Business;
using EvvaNex.FtpService;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EvvaNex.Common.Controls
{
    public partial class StorageTaskViewItem : TaskViewItemBase
    {
        /// <summary>
        /// Each handler type here shares this signature, and subscribers read the clicked task from
        /// args.Task.
        /// </summary>
        public delegate void TaskSettingEventHandler(object sender, TaskOperateEventArgs args);

        public event TaskSettingEventHandler TaskSetting;

        public delegate void OpenExecuteEventHandler(object sender, TaskOperateEventArgs args);

        public event OpenExecuteEventHandler OpenExecute;

        public delegate void TaskDeleteEventHandler(object sender, TaskOperateEventArgs args);

        public event TaskDeleteEventHandler TaskDelete;

        public delegate void TaskPauseEventHandler(object sender, TaskOperateEventArgs args);

        public event TaskPauseEventHandler TaskPause;

        /// <summary>
        /// Leaves Task unset and skips updateTask, so the labels keep their designer placeholder
        /// text until UpdateTask is called.
        /// </summary>
        public StorageTaskViewItem()
        {
            InitializeComponent();
        }

        public StorageTaskViewItem(BackupStorageTask task)
        {
            Task = task;
            // updateTask writes into the controls, so InitializeComponent must create them first;
            // Task can be assigned earlier because the designer code never reads it.
            InitializeComponent();
            updateTask();
        }

        public override void UpdateTask(BackupStorageTask task)
        {
            Task = task;
            updateTask();
        }

        /// <summary>
        /// This is a lighter refresh than UpdateTask: the address, mode, path, schedule and keep
        /// count stay as last set by updateTask.
        /// </summary>
        public override void UpdateStatus(BackupStorageTask task)
        {
            Task = task;
            taskStatusSummary.Text = string.Format("正在备份：{0}，备份完成：{1}，平均速度：{2}", Task.RunningCount, Task.SuccessCount, UtilsHelper.GetFriendlySpeedText(Task.AvgSpeed));

            // Stopped tasks offer "继续" (resume) and cannot be started immediately; this must stay
            // in step with the same branch in updateTask.
            if (Task.Status.Equals(BTaskStatus.Stopped))
            {
                taskPauselinkLabel.Text = "继续";
                immediatelyLinkLabel.Enabled = false;
            }
            else
            {
                taskPauselinkLabel.Text = "暂停";
                immediatelyLinkLabel.Enabled = true;
            }
        }

        private void updateTask()
        {
            if (Task.Status.Equals(BTaskStatus.Stopped))
            {
                taskPauselinkLabel.Text = "继续";
                immediatelyLinkLabel.Enabled = false;
            }
            else
            {
                taskPauselinkLabel.Text = "暂停";
                immediatelyLinkLabel.Enabled = true;
            }

            // Any mode other than PUSH is shown as a client-to-manager backup, and the path
            // caption switches from storage path to backup path to match.
            if (Task.Mode.Equals(TransMode.PUSH))
            {
                clientPathlabel.Text = "存储路径：";
                transModeValue.Text = "从管理端备份到客户端";
            }
            else
            {
                clientPathlabel.Text = "备份路径：";
                transModeValue.Text = "从客户端备份到管理端";
            }

            serverAddressValue.Text = string.Format("{0}:{1}", Task.ServerIp, Task.ServerPort);
            clientPathValue.Text = Task.ClientPath;
            pathToolTip.SetToolTip(clientPathValue, Task.ClientPath);
            // Joins the interval part and the weekly part with no separator. For example,
            // EveryMinutes "30" with an empty Weekly gives 每间隔30分钟, and both empty leaves the cell
            // blank.
            backupTimeValue.Text = (string.IsNullOrEmpty(Task.EveryMinutes) ? string.Empty : "每间隔" + Task.EveryMinutes + "分钟") + (string.IsNullOrEmpty(Task.Weekly) ? string.Empty : "每周" + Task.Weekly + "备份");
            keepCountValue.Text = Task.KeepCount.ToString();
            taskStatusSummary.Text = string.Format("正在备份：{0}，备份完成：{1}，平均速度：{2}", Task.RunningCount, Task.SuccessCount, UtilsHelper.GetFriendlySpeedText(Task.AvgSpeed));
        }

        private void transPasswordCopyLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Clipboard.SetText(Task.TransPassword);
        }

        private async void taskSettingLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // With no subscribers the click does nothing; otherwise a new args object carrying the
            // current Task is built for each click.
            if (TaskSetting != null)
            {
                await TaskSetting.InvokeAsync(this, new TaskOperateEventArgs
                {
                    Task = this.Task
                });
            }
        }

        private async void openExecuteLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (OpenExecute != null)
            {
                await OpenExecute.InvokeAsync(this, new TaskOperateEventArgs
                {
                    Task = this.Task
                });
            }
        }

        private async void taskDeleteLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (TaskDelete != null)
            {
                await TaskDelete.InvokeAsync(this, new TaskOperateEventArgs
                {
                    Task = this.Task
                });
            }
        }

        private async void taskPauselinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (TaskPause != null)
            {
                await TaskPause.InvokeAsync(this, new TaskOperateEventArgs
                {
                    Task = this.Task
                });
            }
        }

        private void taskOpenLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Passes the client path as Explorer's argument, so Explorer opens that folder.
            Process.Start("explorer.exe", Task.ClientPath);
        }

        private async void immediatelyLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // On success the task is flagged for an immediate run and its ImmediatelyCode is
            // cleared on this local object; a false result is reported to the user as a connection
            // failure.
            if (await FtpClientHelper.TaskImmediaExec(Task))
            {
                Task.Immediately = true;
                Task.ImmediatelyCode = string.Empty;

                MessageBox.Show(this, "立即执行成功，任务将于1分钟内开始。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, "无法连接到服务器，无法立即执行。", "异常", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
