/*
 * An NLog target that renders each event with its Layout and shows the latest 50 lines in a
 * WinForms TextBox. Write moves calls from other threads onto the UI thread before appending.
 */
namespace EvvaNex.Common
{
    using NLog;
    using NLog.Targets;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    [Target("TextBox")]
    public sealed class TextBoxTarget : TargetWithLayout, IDisposable
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly TextBox _textBox;
        private readonly Queue<string> _logQueue;
        private readonly int _maxLogs;

        public TextBox LogTextBox => _textBox;

        public Queue<string> LogQueue => _logQueue;
        
        private bool disposed = false;

        public TextBoxTarget(TextBox textBox)
        {
            _textBox = textBox;
            _logQueue = new Queue<string>();
            _maxLogs = 50; // 限制日志条目数量
        }
        /// <summary>
        /// Calls appendLog with no thread marshalling, so callers must already be on the TextBox's
        /// UI thread.
        /// </summary>
        public void AppendLog(string logMessage)
        {
            appendLog(logMessage);
        }
        protected override void Write(LogEventInfo logEvent)
        {
            var logMessage = this.Layout.Render(logEvent);
            if (_textBox != null)
            {
                if (_textBox.InvokeRequired)
                {
                    // Invoke blocks the logging thread until the UI thread has run the append.
                    _textBox.Invoke(new Action(() => appendLog(logMessage)));
                }
                else
                {
                    appendLog(logMessage);
                }

            }
        }
        private void appendLog(string logMessage)
        {
            try
            {
                if (_textBox.IsDisposed) return;

                _logQueue.Enqueue(logMessage);
                // Enqueueing first and then dropping the oldest means the 51st message pushes the
                // first one out, leaving 50 lines.
                if (_logQueue.Count > _maxLogs)
                {
                    _logQueue.Dequeue();
                }

                // The whole box is rebuilt from the queue each time, then the caret moves to the
                // end, the view scrolls there and a newline follows the last line.
                _textBox.Lines = _logQueue.ToArray();
                _textBox.SelectionStart = _textBox.Text.Length;
                _textBox.ScrollToCaret();
                _textBox.AppendText(Environment.NewLine);

                // 触发垃圾回收以释放不再使用的内存
                GC.Collect();
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error appending log message to TextBox");
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (_textBox != null && !_textBox.IsDisposed)
                    {
                        // The target disposes the TextBox it was given.
                        _textBox.Dispose();
                    }
                }
                base.Dispose(disposing);
                disposed = true;
            }
        }
    }
}
