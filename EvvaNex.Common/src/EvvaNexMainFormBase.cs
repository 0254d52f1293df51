/*
 * A WinForms base form that shows service logs in a text box. ConfigureNLog wraps the given
 * TextBox in a TextBoxTarget and routes NLog Info events to it. When the form loads, it asks the
 * service over the named pipe for the latest few log records, formats them like the live layout
 * and fills the box. Append hands text straight to the same target. ConfigureNLog must run before
 * Load or Append, because both use textBoxTarget.
 */
using NLog;
using NLog.Config;
using EvvaNex.Business;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace EvvaNex.Common
{
    public class EvvaNexMainFormBase : EvvaNexFormBase, ILogView
    {
        /// <summary>
        /// Count of log records requested from the service when the form loads.
        /// </summary>
        private const int PreLogs = 5;

        private TextBoxTarget textBoxTarget;

        private IContainer components = null;

        public EvvaNexMainFormBase()
        {
            InitializeComponent();
        }

        protected void ConfigureNLog(TextBox textBox)
        {
            LoggingConfiguration config = LogManager.Configuration;
            textBoxTarget = new TextBoxTarget(textBox)
            {
                Layout = "${longdate} ${level:uppercase=true}${newline}${message} ${exception:format=toString}${newline}"
            };
            // Minimum and maximum are both Info, so Warn and Error events are not sent to the text
            // box by this rule.
            config.AddRule(LogLevel.Info, LogLevel.Info, textBoxTarget);
            // Assigning the configuration back makes NLog apply the rule just added.
            LogManager.Configuration = config;
        }

        public void Append(string log)
        {
            textBoxTarget.AppendLog(log);
        }

        /// <summary>
        /// Event handlers cannot return a Task, so this is async void; LoadLastLogs catches its own
        /// exceptions, so none escape here.
        /// </summary>
        private async void EvvaNexMainFormBase_Load(object sender, EventArgs e)
        {
            await LoadLastLogs();
        }

        /// <summary>
        /// 加载最后行日志
        /// </summary>
        public async Task LoadLastLogs()
        {
            try
            {
                //加载最后几条日志
                IList<Log> logs = await NamedPipeHelper.Instance.SendPipeMessageAsync<int, IList<Log>>(MessageType.GetLogs, PreLogs);
                if (logs != null)
                {
                    List<string> logMessages = new List<string>();
                    // Walks the reply from last to first, so with five records r0..r4 the box
                    // lists r4 first and r0 last.
                    for (int i = logs.Count - 1; i >= 0; i--)
                    {
                        Log log = logs[i];
                        // Mirrors the Layout set in ConfigureNLog, so preloaded lines look like
                        // lines logged live.
                        string logMessage = $"{log.Date} {log.Level.ToString().ToUpper()}{Environment.NewLine}{log.Message} {log.Exception}{Environment.NewLine}";
                        logMessages.Add(logMessage);
                    }

                    // LoadLastLogs is public and can be called off the UI thread, so the text box
                    // update is marshalled to the box's own thread when needed.
                    if (textBoxTarget.LogTextBox.InvokeRequired)
                    {
                        textBoxTarget.LogTextBox.Invoke(new Action(() =>
                        {
                            UpdateLogTextBox(logMessages);
                        }));
                    }
                    else
                    {
                        UpdateLogTextBox(logMessages);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a pipe error, ends in a message box rather than an
                // exception.
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void UpdateLogTextBox(List<string> logMessages)
        {
            textBoxTarget.LogTextBox.SuspendLayout();
            textBoxTarget.LogTextBox.Clear();
            foreach (var item in logMessages)
            {
                textBoxTarget.LogQueue.Enqueue(item);
            }
            // Lines is rebuilt from the target's whole queue, so entries already queued stay ahead
            // of the preloaded ones.
            textBoxTarget.LogTextBox.Lines = textBoxTarget.LogQueue.ToArray();
            // Moving the caret to the end before scrolling keeps the newest entry in view.
            textBoxTarget.LogTextBox.SelectionStart = textBoxTarget.LogTextBox.Text.Length;
            textBoxTarget.LogTextBox.ScrollToCaret();
            textBoxTarget.LogTextBox.ResumeLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(188, 61);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(227, 48, 227, 48);
            this.Name = "EvvaNexMainFormBase";
            this.Text = "EvvaNexMainFormBase";
            this.Load += new EventHandler(this.EvvaNexMainFormBase_Load);
            this.ResumeLayout(false);
        }
    }
}
