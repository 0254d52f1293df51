/*
 * Shows one row control per task and forwards each row's delete, setting, pause and open events
 * through its own events. The bind methods pick the row type. addTask appends to Tasks and
 * rebuilds every row. removeTask, updateTask and updateStatus find one row by task Id and change
 * only that row. refreshStatus fetches current task states over a named pipe and pushes them into
 * the rows that already exist. Methods that change rows use Invoke to move onto the UI thread
 * before touching Controls.
 */
using EvvaNex.Business;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace EvvaNex.Common.Controls
{
    public partial class TaskViewList : UserControl
    {
        /// <summary>
        /// Shared task list; the bind methods and refreshStatus replace it, while addTask and
        /// removeTask edit it in place.
        /// </summary>
        public IList<BackupStorageTask> Tasks { get; set; }
        /// <summary>
        /// Chooses which bind method addTask rebuilds with; each bind method sets it.
        /// </summary>
        public TaskType TaskType { get; set; }

        /// <summary>
        /// All four events share this signature and are raised with the originating row as sender.
        /// </summary>
        public delegate void TaskDeleteEventHandler(object sender, TaskOperateEventArgs args);
        public event TaskDeleteEventHandler TaskDelete;
        public delegate void TaskSettingEventHandler(object sender, TaskOperateEventArgs args);
        public event TaskSettingEventHandler TaskSetting;
        public delegate void TaskPauseEventHandler(object sender, TaskOperateEventArgs args);
        public event TaskPauseEventHandler TaskPause;
        public delegate void OpenExecuteEventHandler(object sender, TaskOperateEventArgs args);
        public event OpenExecuteEventHandler OpenExecute;

        /// <summary>
        /// Creating the handle in the constructor ties the control to the constructing thread, so
        /// InvokeRequired and Invoke work for calls from other threads before the control is shown.
        /// </summary>
        public TaskViewList()
        {
            DoubleBuffered = true;
            InitializeComponent();
            // 强制控件创建句柄
            var handle = this.Handle;
        }

        public void addTask(BackupStorageTask task)
        {

            if (Tasks == null)
            {
                Tasks = new List<BackupStorageTask>();
            }

            // Each add discards and recreates all rows, so the cost grows with list length; since
            // TaskType defaults to Backup, an unset list builds backup rows.
            Tasks.Add(task);
            if (TaskType == TaskType.Backup)
            {
                this.bindBackupTasks(Tasks);
            }
            else if (TaskType == TaskType.Storage)
            {
                this.bindStorageTasks(Tasks);
            }

        }
        /// <summary>
        /// Marshals to the UI thread; the item and the list entry are both found by Id.
        /// </summary>
        public void removeTask(BackupStorageTask task)
        {
            if (Tasks == null)
                return;

            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run this same method, and the return keeps
                // the body from running a second time.
                this.Invoke(new Action<BackupStorageTask>(removeTask), task);

                return;
            }

            this.SuspendLayout();
            // Matching by Id rather than by reference lets callers pass a fresh copy of the task.
            var item = this.Controls.OfType<TaskViewItemBase>().FirstOrDefault(t=>t.Task.Id==task.Id);
            if (item!=null)
            {
                this.Controls.Remove(item);

                // Disposing frees the row's window handle; merely removing it would not.
                item.Dispose();
            }
            // If no entry matches, FirstOrDefault yields null and Remove does nothing.
            Tasks.Remove(Tasks.FirstOrDefault(t => t.Id == task.Id));
            this.ResumeLayout();
        }

        public void updateTask(BackupStorageTask task)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<BackupStorageTask>(updateTask), task);

                return;
            }

            this.SuspendLayout();
            // An unknown Id is ignored, and Tasks itself is not changed here.
            var item = this.Controls.OfType<TaskViewItemBase>().FirstOrDefault(t => t.Task.Id == task.Id);
            if (item!=null)
            {
                // Setting Task here as well keeps the row's Id current even if an override of
                // UpdateTask skips the base call.
                item.Task = task;
                item.UpdateTask(task);
            }

            this.ResumeLayout();
        }
        /// <summary>
        /// Same lookup as updateTask, but calls the row's UpdateStatus instead.
        /// </summary>
        public void updateStatus(BackupStorageTask task)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<BackupStorageTask>(updateStatus), task);

                return;
            }

            this.SuspendLayout();
            var item = this.Controls.OfType<TaskViewItemBase>().FirstOrDefault(t => t.Task.Id == task.Id);
            if (item!=null)
            {
                item.Task = task;
                item.UpdateStatus(task);
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// async void, so callers cannot await it or observe an exception from the pipe call.
        /// </summary>
        public async void refreshStatus()
        {
            // Sends a GetStau request with no payload and expects the full task list back; a null
            // reply leaves Tasks and every row untouched.
            var data = await NamedPipeHelper.Instance.SendPipeMessageAsync<string, IList<BackupStorageTask>>(MessageType.GetStau, null);
            if (data!=null)
            {
                Tasks = data;
                // Without a handle, Invoke cannot be used, so the update runs on the current
                // thread.
                if (this.IsHandleCreated && this.InvokeRequired)
                {
                    this.Invoke(new Action(() => UpdateTaskStatuses()));
                }
                else
                {
                    UpdateTaskStatuses();
                }
            }
        }

        /// <summary>
        /// Rows without a matching fetched task keep their old data, and fetched tasks without a
        /// row get no new row. Example: rows for Ids 1, 2 and 3 and a reply holding 1 and 3 update
        /// rows 1 and 3 only.
        /// </summary>
        private void UpdateTaskStatuses()
        {
            this.SuspendLayout();
            foreach (var taskViewItem in this.Controls.OfType<TaskViewItemBase>())
            {
                var task = Tasks?.FirstOrDefault(t => t.Id == taskViewItem.Task?.Id);
                if (task != null)
                {
                    taskViewItem.Task = task;
                    taskViewItem.UpdateStatus(task);
                }
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Replaces every row with one BackupTaskViewItem per task, in list order; a null list
        /// leaves the current rows alone.
        /// </summary>
        public void bindBackupTasks(IList<BackupStorageTask> tasks)
        {
            if (tasks == null)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new Action<IList<BackupStorageTask>>(bindBackupTasks), tasks);
                return;
            }

            this.SuspendLayout();
            // Keeps the caller's list object itself, so a later addTask appends into it.
            this.Tasks = tasks;
            this.TaskType =TaskType.Backup;

            ClearAndDisposeControls();

            // Top, Left and Width are set, but with DockStyle.Top the layout engine places and
            // stretches each row once layout resumes.
            int top = 0;
            foreach (BackupStorageTask item in Tasks)
            {
                BackupTaskViewItem taskViewItem = new BackupTaskViewItem(item);

                // Binding needs the list to already have a Parent.
                taskViewItem.Width = this.Parent.Width;
                taskViewItem.Left = 0;
                taskViewItem.Top = top;
                taskViewItem.Dock = DockStyle.Top;
                // The lambda reads the list's event when the row fires, so handlers subscribed
                // after binding still receive it.
                taskViewItem.TaskDelete += (object sender, TaskOperateEventArgs args) =>
                {
                    TaskDelete?.Invoke(sender, args);
                };
                taskViewItem.TaskSetting += (object sender, TaskOperateEventArgs args) =>
                {
                    TaskSetting?.Invoke(sender, args);

                };
                taskViewItem.TaskPause += (object sender, TaskOperateEventArgs args) =>
                {
                    TaskPause?.Invoke(sender, args);

                };
                taskViewItem.OpenExecute += (object sender, TaskOperateEventArgs args) =>
                {
                    OpenExecute?.Invoke(sender, args);
                };
                this.Controls.Add(taskViewItem);

                top += taskViewItem.Height;
            }

            this.ResumeLayout();
        }
        /// <summary>
        /// Same as bindBackupTasks, but builds StorageTaskViewItem rows and sets TaskType to
        /// Storage.
        /// </summary>
        public void bindStorageTasks(IList<BackupStorageTask> tasks)
        {
            if (tasks == null)
                return;

            if (this.InvokeRequired)
            {
                this.Invoke(new Action<IList<BackupStorageTask>>(bindStorageTasks), tasks);
                return;
            }

            this.SuspendLayout();
            this.Tasks = tasks;
            this.TaskType = TaskType.Storage;

            ClearAndDisposeControls();

            int top = 0;
            foreach (BackupStorageTask item in Tasks)
            {
                StorageTaskViewItem taskViewItem = new StorageTaskViewItem(item);

                taskViewItem.Width = this.Parent.Width;
                taskViewItem.Left = 0;
                taskViewItem.Top = top;
                taskViewItem.Dock = DockStyle.Top;
                taskViewItem.TaskDelete += (object sender, TaskOperateEventArgs args) =>
                {
                    TaskDelete?.Invoke(sender, args);
                };
                taskViewItem.TaskSetting += (object sender, TaskOperateEventArgs args) =>
                {
                    TaskSetting?.Invoke(sender, args);

                };
                taskViewItem.TaskPause += (object sender, TaskOperateEventArgs args) =>
                {
                    TaskPause?.Invoke(sender, args);

                };
                taskViewItem.OpenExecute += (object sender, TaskOperateEventArgs args) =>
                {
                    OpenExecute?.Invoke(sender, args);
                };
                this.Controls.Add(taskViewItem);

                top += taskViewItem.Height;
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// Disposes a snapshot of the children, because disposing a child removes it from Controls
        /// during the loop; Clear then empties anything left.
        /// </summary>
        private void ClearAndDisposeControls()
        {
            foreach (Control control in this.Controls.OfType<Control>().ToList())
            {
                control.Dispose();
            }
            this.Controls.Clear();
        }

        /// <summary>
        /// Children are disposed when the handle goes away (a copy is walked, since each disposed
        /// item leaves Controls), so a recreated handle shows no items until the next bind.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // 确保所有控件都被正确释放
            foreach (var control in this.Controls.OfType<Control>().ToList())
            {
                // Every Control implements IDisposable, so this check always passes.
                if (control is IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }
        }
    }
}
