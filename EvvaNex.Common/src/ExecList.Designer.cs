using System;
using System.ComponentModel;
using System.Drawing;
using EvvaNex.Business;
using System.Threading.Tasks;
using System.Windows.Forms;
using EvvaNex.Common.Controls;

namespace EvvaNex.Common
{
    partial class ExecList
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ExecViewList execViewList;
        private System.Windows.Forms.Timer loadExecTimer;
        private System.Windows.Forms.TableLayoutPanel execTableLayoutPanel;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExecList));
            this.execViewList = new ExecViewList();
            this.loadExecTimer = new System.Windows.Forms.Timer(this.components);
            this.execTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.execTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // execViewList
            // 
            this.execViewList.AutoScroll = true;
            this.execViewList.AutoSize = true;
            this.execViewList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.execViewList.Execs = null;
            this.execViewList.Location = new System.Drawing.Point(3, 3);
            this.execViewList.Name = "execViewList";
            this.execViewList.Size = new System.Drawing.Size(703, 395);
            this.execViewList.TabIndex = 0;
            this.execViewList.Task = null;
            this.execViewList.ExecDelete += new ExecViewList.ExecDeleteEventHandler(this.execViewList_ExecDelete);
            this.execViewList.ExecPause += new ExecViewList.ExecPauseEventHandler(this.execViewList_ExecPause);
            // 
            // loadExecTimer
            // 
            this.loadExecTimer.Interval = 1000;
            this.loadExecTimer.Tick += new System.EventHandler(this.loadExecTimer_Tick);
            // 
            // execTableLayoutPanel
            // 
            this.execTableLayoutPanel.ColumnCount = 1;
            this.execTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.execTableLayoutPanel.Controls.Add(this.execViewList, 0, 0);
            this.execTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.execTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.execTableLayoutPanel.Name = "execTableLayoutPanel";
            this.execTableLayoutPanel.RowCount = 1;
            this.execTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.execTableLayoutPanel.Size = new System.Drawing.Size(709, 401);
            this.execTableLayoutPanel.TabIndex = 1;
            // 
            // ExecList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(709, 401);
            this.Controls.Add(this.execTableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExecList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "执行记录";
            this.Load += new System.EventHandler(this.ExecList_Load);
            this.execTableLayoutPanel.ResumeLayout(false);
            this.execTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
