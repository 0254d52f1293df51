/*
 * Base row control for one task: it holds the BackupStorageTask it shows, and subclasses override
 * UpdateTask and UpdateStatus to redraw from it.
 */
using EvvaNex.Business;
using System;
using System.Windows.Forms;

namespace EvvaNex.Common.Controls
{
    public partial class TaskViewItemBase : UserControl
    {
        public BackupStorageTask Task { get; set; }

        public TaskViewItemBase()
        {
            InitializeComponent();
        }

        public virtual void UpdateTask(BackupStorageTask task)
        {
            Task = task;
        }

        public virtual void UpdateStatus(BackupStorageTask task)
        {
            Task = task;
        }
    }

    /// <summary>
    /// Carries the task that a row operation refers to.
    /// </summary>
    public class TaskOperateEventArgs : EventArgs
    {
        public BackupStorageTask Task { get; set; }
    }
}
