/*
 * Shows one ExecViewItem per execution of a backup task in a scrolling list, and passes each
 * item's delete and pause events on to this list's own subscribers. BindExecs and refreshStatus
 * replace Execs on the UI thread and rebuild every item from Task and Execs, so Task must be set
 * before either runs. refreshStatus fetches the current executions over a named pipe. When the set
 * of ids is unchanged, it only updates each item's status in place. removeExec and updateStatus
 * act on a single item, matched by Id.
 */
using EvvaNex.Business;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EvvaNex.Common.Controls
{
    public partial class ExecViewList : UserControl
    {
        public delegate void ExecDeleteEventHandler(object sender, ExecOperateEventArgs args);
        public event ExecDeleteEventHandler ExecDelete;
        public delegate void ExecPauseEventHandler(object sender, ExecOperateEventArgs args);
        public event ExecPauseEventHandler ExecPause;

        public BackupStorageTask Task { get; set; }
        public IList<BackupStorageExecutes> Execs { get; set; }

        public ExecViewList()
        {
            InitializeComponent();
        }

        public void BindExecs(BackupStorageTask task, IList<BackupStorageExecutes> execs)
        {
            if (task != null)
            {
                // Invoke runs the assignment and rebuild on the UI thread and blocks the caller
                // until they finish. It needs the control's handle to exist. A null task leaves
                // the current list as it is.
                this.Invoke(new Action(() =>
                {
                    Task = task;
                    Execs = execs;
                    bindExecs();
                }));
            }
        }

        public void removeExec(BackupStorageExecutes exec)
        {
            this.SuspendLayout();

            if(Execs != null)
            {
                // Items are matched by Id rather than by reference, so a different instance of the
                // same execution still finds its item.
                var item = Controls.OfType<ExecViewItem>().FirstOrDefault(t => t.Exec.Id == exec.Id);
                if(item != null)
                {
                    Controls.Remove(item);
                    item.Dispose();
                }

                Execs.Remove(exec);
            }

            this.ResumeLayout();
        }

        public void updateStatus(BackupStorageExecutes exec)
        {
            this.SuspendLayout();

            var item = Controls.OfType<ExecViewItem>().FirstOrDefault(t => t.Exec.Id == exec.Id);
            if (item != null)
            {
                // The item keeps the new instance, so later Id lookups and status refreshes see
                // the latest data.
                item.Exec = exec;
                item.UpdateStatus(exec);
            }

            this.ResumeLayout();
        }

        public async void refreshStatus()
        {
            // Asks for the executions of Task.Id. A null reply leaves the list untouched.
            var execs = await NamedPipeHelper.Instance.SendPipeMessageAsync<int, IList<BackupStorageExecutes>>(MessageType.GetExec, Task.Id);
            if(execs != null)
            {
                // Example: with Execs ids {1,2} and a reply of {2,3}, the deleted list is [1] and
                // the new list is [3], so a full rebuild follows. The same ids on both sides only
                // update statuses.
                var deletedExecs = Execs?.Where(t => !execs.Any(e => e.Id == t.Id))?.ToList();
                var newExecs = execs?.Where(t => !Execs.Any(e => e.Id == t.Id))?.ToList();

                // Without a handle, Invoke cannot run, so the reply is dropped.
                if (this.IsHandleCreated)
                {
                    if (deletedExecs.Count() > 0 || newExecs.Count() > 0)
                    {
                        this.Invoke(new Action(() =>
                        {
                            Execs = execs;
                            bindExecs();
                        }));
                    }
                    else
                    {
                        this.Invoke(new Action(() =>
                        {
                            this.SuspendLayout();

                            foreach (var item in Controls.OfType<ExecViewItem>())
                            {
                                // An item whose execution is missing from the reply keeps its old
                                // status.
                                var exec = execs?.FirstOrDefault(t => t.Id == item.Exec?.Id);
                                if(exec != null)
                                {
                                    item.UpdateStatus(exec);
                                }
                            }

                            this.ResumeLayout();
                        }));
                    }
                }
            }
        }

        private void bindExecs()
        {
            this.SuspendLayout();

            // The old entries are disposed, which also removes them, so their handles and handlers
            // go with them.
            foreach (var old in Controls.OfType<Control>().ToList())
            {
                old.Dispose();
            }
            Controls.Clear();
            int top = 0;
            foreach (var exec in Execs)
            {
                // The width comes from Parent, so the list must already sit in a container.
                var item = new ExecViewItem(exec, Task.Mode)
                {
                    Width = this.Parent.Width,
                    Left = 0,
                    Top = top,
                    Dock = DockStyle.Top
                };
                // Each item's events are re-raised unchanged, so callers subscribe once on the
                // list instead of on each item.
                item.ExecDelete += (object sender, ExecOperateEventArgs args) =>
                {
                    ExecDelete?.Invoke(sender, args);
                };
                item.ExecPause += (object sender, ExecOperateEventArgs args) =>
                {
                    ExecPause?.Invoke(sender, args);
                };
                Controls.Add(item);

                // Tops accumulate. For example, items 40 pixels high get tops of 0, 40 and 80.
                top += item.Height;
            }

            this.ResumeLayout();
        }
    }
}
