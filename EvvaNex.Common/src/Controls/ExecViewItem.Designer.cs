namespace EvvaNex.Common.Controls
{
    partial class ExecViewItem
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.execTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.titleValue = new System.Windows.Forms.Label();
            this.statusValue = new System.Windows.Forms.Label();
            this.detailValue = new System.Windows.Forms.Label();
            this.sizeValue = new System.Windows.Forms.Label();
            this.timeValue = new System.Windows.Forms.Label();
            this.execPauseLinkLabel = new System.Windows.Forms.LinkLabel();
            this.execDeleteLinkLabel = new System.Windows.Forms.LinkLabel();
            this.execTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // execTableLayoutPanel
            // 
            this.execTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.execTableLayoutPanel.ColumnCount = 4;
            this.execTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.execTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.execTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.execTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.execTableLayoutPanel.Controls.Add(this.titleValue, 0, 0);
            this.execTableLayoutPanel.Controls.Add(this.statusValue, 1, 0);
            this.execTableLayoutPanel.Controls.Add(this.execPauseLinkLabel, 2, 0);
            this.execTableLayoutPanel.Controls.Add(this.execDeleteLinkLabel, 3, 0);
            this.execTableLayoutPanel.Controls.Add(this.detailValue, 0, 1);
            this.execTableLayoutPanel.Controls.Add(this.sizeValue, 1, 1);
            this.execTableLayoutPanel.Controls.Add(this.timeValue, 0, 2);
            this.execTableLayoutPanel.SetColumnSpan(this.sizeValue, 3);
            this.execTableLayoutPanel.SetColumnSpan(this.timeValue, 4);
            this.execTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.execTableLayoutPanel.Name = "execTableLayoutPanel";
            this.execTableLayoutPanel.RowCount = 3;
            this.execTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.execTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.execTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            // 
            // labels
            // 
            this.titleValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.titleValue.AutoEllipsis = true;
            this.titleValue.AutoSize = true;
            this.titleValue.Name = "titleValue";
            this.statusValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.statusValue.AutoSize = true;
            this.statusValue.Name = "statusValue";
            this.detailValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.detailValue.AutoEllipsis = true;
            this.detailValue.AutoSize = true;
            this.detailValue.Name = "detailValue";
            this.sizeValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.sizeValue.AutoSize = true;
            this.sizeValue.Name = "sizeValue";
            this.timeValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.timeValue.AutoSize = true;
            this.timeValue.Name = "timeValue";
            // 
            // execPauseLinkLabel
            // 
            this.execPauseLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.execPauseLinkLabel.AutoSize = true;
            this.execPauseLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.execPauseLinkLabel.LinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.execPauseLinkLabel.Name = "execPauseLinkLabel";
            this.execPauseLinkLabel.TabStop = true;
            this.execPauseLinkLabel.Text = "暂停";
            this.execPauseLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.execPauseLinkLabel_LinkClicked);
            // 
            // execDeleteLinkLabel
            // 
            this.execDeleteLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.execDeleteLinkLabel.AutoSize = true;
            this.execDeleteLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.execDeleteLinkLabel.LinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.execDeleteLinkLabel.Name = "execDeleteLinkLabel";
            this.execDeleteLinkLabel.TabStop = true;
            this.execDeleteLinkLabel.Text = "删除";
            this.execDeleteLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.execDeleteLinkLabel_LinkClicked);
            // 
            // ExecViewItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.execTableLayoutPanel);
            this.Name = "ExecViewItem";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(685, 98);
            this.execTableLayoutPanel.ResumeLayout(false);
            this.execTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel execTableLayoutPanel;
        private System.Windows.Forms.Label titleValue;
        private System.Windows.Forms.Label statusValue;
        private System.Windows.Forms.Label detailValue;
        private System.Windows.Forms.Label sizeValue;
        private System.Windows.Forms.Label timeValue;
        private System.Windows.Forms.LinkLabel execPauseLinkLabel;
        private System.Windows.Forms.LinkLabel execDeleteLinkLabel;
    }
}
