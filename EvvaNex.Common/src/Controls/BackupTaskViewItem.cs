/*
 * Shows one backup storage task as a row of labels and action links, and passes user actions back
 * to the host form. The constructor that takes a task sets Task before building the child controls
 * and then fills them with updateTask. UpdateTask rewrites every field, while UpdateStatus only
 * rewrites the status summary and the pause and immediate-run links. The settings, records, delete
 * and pause links raise events carrying a TaskOperateEventArgs; the other links act here directly,
 * through the clipboard, Explorer or a named pipe message.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;
using EvvaNex.Business;

namespace EvvaNex.Common.Controls
{
    public partial class BackupTaskViewItem : TaskViewItemBase
    {
        /// <summary>
        /// No task is bound here, so the labels keep the designer's placeholder text until
        /// UpdateTask is called.
        /// </summary>
        public BackupTaskViewItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// updateTask writes to child labels, so it must run after InitializeComponent has created
        /// them; Task is assigned first so it is ready by then.
        /// </summary>
        public BackupTaskViewItem(BackupStorageTask task)
        {
            Task = task;
            InitializeComponent();
            updateTask();
        }

        #region 自定义属性

        /// <summary>
        /// 编辑任务
        /// </summary>
        public event TaskSettingEventHandler TaskSetting;

        /// <summary>
        /// 打开执行记录
        /// </summary>
        public event OpenExecuteEventHandler OpenExecute;

        /// <summary>
        /// 删除任务
        /// </summary>
        public event TaskDeleteEventHandler TaskDelete;

        /// <summary>
        /// 暂停/继续任务
        /// </summary>
        public event TaskPauseEventHandler TaskPause;


        /// <summary>
        /// All four handlers share one signature, and each receives the task the row held when its
        /// link was clicked.
        /// </summary>
        public delegate void TaskSettingEventHandler(object sender, TaskOperateEventArgs args);

        public delegate void OpenExecuteEventHandler(object sender, TaskOperateEventArgs args);

        public delegate void TaskDeleteEventHandler(object sender, TaskOperateEventArgs args);

        public delegate void TaskPauseEventHandler(object sender, TaskOperateEventArgs args);

        #endregion

        #region 自定义方法

        /// <summary>
        /// Full refresh: replaces the bound task and rewrites every field, where UpdateStatus
        /// leaves the configuration labels as they were.
        /// </summary>
        public override void UpdateTask(BackupStorageTask task)
        {
            Task = task;
            updateTask();
        }
        /// <summary>
        /// 刷新备份状态，不刷新任务配置
        /// </summary>
        public override void UpdateStatus(BackupStorageTask task)
        {
            Task = task;
            // Uses the same summary format as updateTask, with RunningCount and SuccessCount
            // printed as they are and only AvgSpeed formatted.
            taskStatusSummary.Text = string.Format("正在备份：{0}，备份完成：{1}，平均速度：{2}", Task.RunningCount, Task.SuccessCount, UtilsHelper.GetFriendlySpeedText(Task.AvgSpeed));
            // A stopped task shows 继续 and disables 立即执行, so immediate run is offered only while
            // the task is not stopped; updateTask repeats this block, and the two must stay in
            // step.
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
        /// <summary>
        /// 刷新配置及备份状态
        /// </summary>
        private void updateTask()
        {
            // 是否暂停/继续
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

            // 传输模式
            if (Task.Mode.Equals(TransMode.PUSH))
            {
                serverPathlabel.Text = "备份路径：";
                transModeValue.Text = "从管理端备份到客户端";
            }
            else
            {
                serverPathlabel.Text = "存储路径：";
                transModeValue.Text = "从客户端备份到管理端";
            }
            // 服务器地址
            serverAddressValue.Text = string.Format("{0}:{1}", Task.ServerIp, Task.ServerPort);
            // 服务器路径
            serverPathValue.Text = Task.ServerPath;
            // The path label uses AutoEllipsis and may be cut short, so the tooltip carries the
            // full path.
            pathToolTip.SetToolTip(serverPathValue, Task.ServerPath);

            // 备份时间
            backupTimeValue.Text = (string.IsNullOrEmpty(Task.EveryMinutes) ? string.Empty : "每间隔" + Task.EveryMinutes + "分钟")
                + (string.IsNullOrEmpty(Task.Weekly) ? string.Empty : "每周" + Task.Weekly + "备份");
            // 备份状态
            taskStatusSummary.Text = string.Format("正在备份：{0}，备份完成：{1}，平均速度：{2}", Task.RunningCount, Task.SuccessCount, UtilsHelper.GetFriendlySpeedText(Task.AvgSpeed));
        }
        #endregion
        #region 自定义事件处理

        private void transPasswordCopyLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // 复制密码到剪切板
            Clipboard.SetText(Task.TransPassword);
        }

        /// <summary>
        /// The event is raised only when it has subscribers, and the handlers are awaited through
        /// InvokeAsync with a new argument object that wraps the current Task.
        /// </summary>
        private async void taskSettingLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (TaskSetting != null)
            {
                await TaskSetting.InvokeAsync(this, new TaskOperateEventArgs { Task = Task });
            }
        }

        private async void openExecuteLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (OpenExecute != null)
            {
                await OpenExecute.InvokeAsync(this, new TaskOperateEventArgs { Task = Task });
            }
        }

        private async void taskDeleteLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (TaskDelete != null)
            {
                await TaskDelete.InvokeAsync(this, new TaskOperateEventArgs { Task = Task });
            }
        }

        private async void taskPauselinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (TaskPause != null)
            {
                await TaskPause.InvokeAsync(this, new TaskOperateEventArgs { Task = Task });
            }
        }

        /// <summary>
        /// Quoting the path keeps a path that contains spaces as a single argument to Explorer.
        /// </summary>
        private void taskOpenLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // 打开备份目录
            System.Diagnostics.Process.Start("explorer.exe", "\"" + Task.ServerPath + "\"");
        }

        private async void immediatelyLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Sends the task Id over the named pipe with MessageType.Immedia and waits for a bool
            // reply.
            var result = await NamedPipeHelper.Instance.SendPipeMessageAsync<int, bool>(MessageType.Immedia, Task.Id);
            if (result)
            {
                // On success the local task is marked for immediate run and its ImmediatelyCode is
                // cleared, so the row's copy matches the request just sent.
                Task.Immediately = true;
                Task.ImmediatelyCode = string.Empty;
                MessageBox.Show(this, "立即执行成功，任务将于一分钟内开始。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // A false reply is shown to the user as the background service not running.
                MessageBox.Show(this, "后台服务未启动，无法立即执行。", "异常", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Copies the task's transfer password, not the masked text shown in the label, and then
        /// confirms with a message box.
        /// </summary>
        private void copyPassWordlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Clipboard.SetText(Task.TransPassword);
            MessageBox.Show(this, "密码已复制到剪贴板。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void copyServerAddressLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Clipboard.SetText($"{Task.ServerIp}:{Task.ServerPort}");
            MessageBox.Show(this, "服务器地址已复制到剪贴板。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

    }
}
