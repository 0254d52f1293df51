namespace EvvaNex.Common.Controls
{
    partial class BackupTaskViewItem
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.taskTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.clientPathTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.taskOpenLinkLabel = new System.Windows.Forms.LinkLabel();
            this.serverPathValue = new System.Windows.Forms.Label();
            this.taskStatusTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.openExecuteLinkLabel = new System.Windows.Forms.LinkLabel();
            this.taskStatusSummary = new System.Windows.Forms.Label();
            this.taskStatusLabel = new System.Windows.Forms.Label();
            this.serverAddressLableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.serverAddressValue = new System.Windows.Forms.Label();
            this.copyServerAddressLinkLabel = new System.Windows.Forms.LinkLabel();
            this.serverAddresslabel = new System.Windows.Forms.Label();
            this.backupTimelabel = new System.Windows.Forms.Label();
            this.transPasswordlabel = new System.Windows.Forms.Label();
            this.transPasswordTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.copyPassWordlinkLabel = new System.Windows.Forms.LinkLabel();
            this.transPassworkLabel = new System.Windows.Forms.Label();
            this.backupTimeValue = new System.Windows.Forms.Label();
            this.serverPathlabel = new System.Windows.Forms.Label();
            this.transModeLabel = new System.Windows.Forms.Label();
            this.transModeValue = new System.Windows.Forms.Label();
            this.taskOperateTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.immediatelyLinkLabel = new System.Windows.Forms.LinkLabel();
            this.taskPauselinkLabel = new System.Windows.Forms.LinkLabel();
            this.taskSettingLinkLabel = new System.Windows.Forms.LinkLabel();
            this.taskDeleteLinkLabel = new System.Windows.Forms.LinkLabel();
            this.pathToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.taskTableLayoutPanel.SuspendLayout();
            this.clientPathTableLayoutPanel.SuspendLayout();
            this.taskStatusTableLayoutPanel.SuspendLayout();
            this.serverAddressLableLayoutPanel.SuspendLayout();
            this.transPasswordTableLayoutPanel.SuspendLayout();
            this.taskOperateTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // taskTableLayoutPanel
            // 
            this.taskTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.taskTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.taskTableLayoutPanel.ColumnCount = 4;
            this.taskTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.taskTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.taskTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.taskTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.taskTableLayoutPanel.Controls.Add(this.clientPathTableLayoutPanel, 3, 1);
            this.taskTableLayoutPanel.Controls.Add(this.taskStatusTableLayoutPanel, 1, 3);
            this.taskTableLayoutPanel.Controls.Add(this.taskStatusLabel, 0, 3);
            this.taskTableLayoutPanel.Controls.Add(this.serverAddressLableLayoutPanel, 1, 0);
            this.taskTableLayoutPanel.Controls.Add(this.serverAddresslabel, 0, 0);
            this.taskTableLayoutPanel.Controls.Add(this.backupTimelabel, 0, 2);
            this.taskTableLayoutPanel.Controls.Add(this.transPasswordlabel, 2, 2);
            this.taskTableLayoutPanel.Controls.Add(this.transPasswordTableLayoutPanel, 3, 2);
            this.taskTableLayoutPanel.Controls.Add(this.backupTimeValue, 1, 2);
            this.taskTableLayoutPanel.Controls.Add(this.serverPathlabel, 2, 1);
            this.taskTableLayoutPanel.Controls.Add(this.transModeLabel, 0, 1);
            this.taskTableLayoutPanel.Controls.Add(this.transModeValue, 1, 1);
            this.taskTableLayoutPanel.Controls.Add(this.taskOperateTableLayoutPanel, 3, 0);
            this.taskTableLayoutPanel.Location = new System.Drawing.Point(5, 5);
            this.taskTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.taskTableLayoutPanel.Name = "taskTableLayoutPanel";
            this.taskTableLayoutPanel.RowCount = 4;
            this.taskTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.taskTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.taskTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.taskTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.taskTableLayoutPanel.Size = new System.Drawing.Size(690, 120);
            this.taskTableLayoutPanel.TabIndex = 19;
            // 
            // clientPathTableLayoutPanel
            // 
            this.clientPathTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.clientPathTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.clientPathTableLayoutPanel.ColumnCount = 3;
            this.clientPathTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.clientPathTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.clientPathTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.clientPathTableLayoutPanel.Controls.Add(this.taskOpenLinkLabel, 1, 0);
            this.clientPathTableLayoutPanel.Controls.Add(this.serverPathValue, 0, 0);
            this.clientPathTableLayoutPanel.Location = new System.Drawing.Point(414, 34);
            this.clientPathTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.clientPathTableLayoutPanel.Name = "clientPathTableLayoutPanel";
            this.clientPathTableLayoutPanel.RowCount = 1;
            this.clientPathTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.clientPathTableLayoutPanel.Size = new System.Drawing.Size(275, 20);
            this.clientPathTableLayoutPanel.TabIndex = 31;
            // 
            // taskOpenLinkLabel
            // 
            this.taskOpenLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.taskOpenLinkLabel.AutoSize = true;
            this.taskOpenLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.taskOpenLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.taskOpenLinkLabel.LinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.taskOpenLinkLabel.Location = new System.Drawing.Point(209, 0);
            this.taskOpenLinkLabel.Name = "taskOpenLinkLabel";
            this.taskOpenLinkLabel.Size = new System.Drawing.Size(41, 20);
            this.taskOpenLinkLabel.TabIndex = 0;
            this.taskOpenLinkLabel.TabStop = true;
            this.taskOpenLinkLabel.Text = "打开";
            this.taskOpenLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.taskOpenLinkLabel_LinkClicked);
            // 
            // serverPathValue
            // 
            this.serverPathValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.serverPathValue.AutoEllipsis = true;
            this.serverPathValue.AutoSize = true;
            this.serverPathValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.serverPathValue.Location = new System.Drawing.Point(0, 0);
            this.serverPathValue.Margin = new System.Windows.Forms.Padding(0);
            this.serverPathValue.Name = "serverPathValue";
            this.serverPathValue.Size = new System.Drawing.Size(92, 20);
            this.serverPathValue.TabIndex = 1;
            this.serverPathValue.Text = "C:\\备份目录";
            this.serverPathValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // taskStatusTableLayoutPanel
            // 
            this.taskStatusTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.taskStatusTableLayoutPanel.ColumnCount = 2;
            this.taskTableLayoutPanel.SetColumnSpan(this.taskStatusTableLayoutPanel, 3);
            this.taskStatusTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.taskStatusTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.taskStatusTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.taskStatusTableLayoutPanel.Controls.Add(this.openExecuteLinkLabel, 1, 0);
            this.taskStatusTableLayoutPanel.Controls.Add(this.taskStatusSummary, 0, 0);
            this.taskStatusTableLayoutPanel.Location = new System.Drawing.Point(107, 88);
            this.taskStatusTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.taskStatusTableLayoutPanel.Name = "taskStatusTableLayoutPanel";
            this.taskStatusTableLayoutPanel.RowCount = 1;
            this.taskStatusTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.taskStatusTableLayoutPanel.Size = new System.Drawing.Size(565, 31);
            this.taskStatusTableLayoutPanel.TabIndex = 30;
            // 
            // openExecuteLinkLabel
            // 
            this.openExecuteLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.openExecuteLinkLabel.AutoSize = true;
            this.openExecuteLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.openExecuteLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.openExecuteLinkLabel.LinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.openExecuteLinkLabel.Location = new System.Drawing.Point(488, 5);
            this.openExecuteLinkLabel.Margin = new System.Windows.Forms.Padding(0);
            this.openExecuteLinkLabel.Name = "openExecuteLinkLabel";
            this.openExecuteLinkLabel.Size = new System.Drawing.Size(73, 20);
            this.openExecuteLinkLabel.TabIndex = 0;
            this.openExecuteLinkLabel.TabStop = true;
            this.openExecuteLinkLabel.Text = "执行记录";
            this.openExecuteLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.openExecuteLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.openExecuteLinkLabel_LinkClicked);
            // 
            // taskStatusSummary
            // 
            this.taskStatusSummary.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.taskStatusSummary.AutoSize = true;
            this.taskStatusSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskStatusSummary.Location = new System.Drawing.Point(0, 5);
            this.taskStatusSummary.Margin = new System.Windows.Forms.Padding(0);
            this.taskStatusSummary.Name = "taskStatusSummary";
            this.taskStatusSummary.Size = new System.Drawing.Size(73, 20);
            this.taskStatusSummary.TabIndex = 22;
            this.taskStatusSummary.Text = "等待备份";
            this.taskStatusSummary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // taskStatusLabel
            // 
            this.taskStatusLabel.AutoSize = true;
            this.taskStatusLabel.BackColor = System.Drawing.Color.LightGray;
            this.taskStatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskStatusLabel.Location = new System.Drawing.Point(1, 88);
            this.taskStatusLabel.Margin = new System.Windows.Forms.Padding(0);
            this.taskStatusLabel.Name = "taskStatusLabel";
            this.taskStatusLabel.Size = new System.Drawing.Size(105, 31);
            this.taskStatusLabel.TabIndex = 7;
            this.taskStatusLabel.Text = "执行情况：";
            this.taskStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // serverAddressLableLayoutPanel
            // 
            this.serverAddressLableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.serverAddressLableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.serverAddressLableLayoutPanel.ColumnCount = 2;
            this.taskTableLayoutPanel.SetColumnSpan(this.serverAddressLableLayoutPanel, 2);
            this.serverAddressLableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.serverAddressLableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.serverAddressLableLayoutPanel.Controls.Add(this.serverAddressValue, 0, 0);
            this.serverAddressLableLayoutPanel.Controls.Add(this.copyServerAddressLinkLabel, 1, 0);
            this.serverAddressLableLayoutPanel.Location = new System.Drawing.Point(107, 1);
            this.serverAddressLableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.serverAddressLableLayoutPanel.Name = "serverAddressLableLayoutPanel";
            this.serverAddressLableLayoutPanel.RowCount = 1;
            this.serverAddressLableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.serverAddressLableLayoutPanel.Size = new System.Drawing.Size(220, 28);
            this.serverAddressLableLayoutPanel.TabIndex = 21;
            // 
            // serverAddressValue
            // 
            this.serverAddressValue.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.serverAddressValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.serverAddressValue.Location = new System.Drawing.Point(0, 4);
            this.serverAddressValue.Margin = new System.Windows.Forms.Padding(0);
            this.serverAddressValue.Name = "serverAddressValue";
            this.serverAddressValue.Size = new System.Drawing.Size(170, 20);
            this.serverAddressValue.TabIndex = 26;
            this.serverAddressValue.Text = "203.0.113.222:6666";
            this.serverAddressValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // copyServerAddressLinkLabel
            // 
            this.copyServerAddressLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.copyServerAddressLinkLabel.AutoSize = true;
            this.copyServerAddressLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.copyServerAddressLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.copyServerAddressLinkLabel.LinkColor = System.Drawing.Color.Red;
            this.copyServerAddressLinkLabel.Location = new System.Drawing.Point(174, 4);
            this.copyServerAddressLinkLabel.Name = "copyServerAddressLinkLabel";
            this.copyServerAddressLinkLabel.Size = new System.Drawing.Size(41, 20);
            this.copyServerAddressLinkLabel.TabIndex = 0;
            this.copyServerAddressLinkLabel.TabStop = true;
            this.copyServerAddressLinkLabel.Text = "复制";
            this.copyServerAddressLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.copyServerAddressLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.copyServerAddressLinkLabel_LinkClicked);
            // 
            // serverAddresslabel
            // 
            this.serverAddresslabel.AutoSize = true;
            this.serverAddresslabel.BackColor = System.Drawing.Color.LightGray;
            this.serverAddresslabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverAddresslabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.serverAddresslabel.Location = new System.Drawing.Point(1, 1);
            this.serverAddresslabel.Margin = new System.Windows.Forms.Padding(0);
            this.serverAddresslabel.Name = "serverAddresslabel";
            this.serverAddresslabel.Size = new System.Drawing.Size(105, 28);
            this.serverAddresslabel.TabIndex = 2;
            this.serverAddresslabel.Text = "传输地址：";
            this.serverAddresslabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // backupTimelabel
            // 
            this.backupTimelabel.AutoSize = true;
            this.backupTimelabel.BackColor = System.Drawing.Color.LightGray;
            this.backupTimelabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backupTimelabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.backupTimelabel.Location = new System.Drawing.Point(1, 59);
            this.backupTimelabel.Margin = new System.Windows.Forms.Padding(0);
            this.backupTimelabel.Name = "backupTimelabel";
            this.backupTimelabel.Size = new System.Drawing.Size(105, 28);
            this.backupTimelabel.TabIndex = 7;
            this.backupTimelabel.Text = "备份时间：";
            this.backupTimelabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // transPasswordlabel
            // 
            this.transPasswordlabel.AutoSize = true;
            this.transPasswordlabel.BackColor = System.Drawing.Color.LightGray;
            this.transPasswordlabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.transPasswordlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transPasswordlabel.Location = new System.Drawing.Point(308, 59);
            this.transPasswordlabel.Margin = new System.Windows.Forms.Padding(0);
            this.transPasswordlabel.Name = "transPasswordlabel";
            this.transPasswordlabel.Size = new System.Drawing.Size(105, 28);
            this.transPasswordlabel.TabIndex = 18;
            this.transPasswordlabel.Text = "传输密码：";
            this.transPasswordlabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // transPasswordTableLayoutPanel
            // 
            this.transPasswordTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.transPasswordTableLayoutPanel.ColumnCount = 2;
            this.transPasswordTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.transPasswordTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.transPasswordTableLayoutPanel.Controls.Add(this.copyPassWordlinkLabel, 1, 0);
            this.transPasswordTableLayoutPanel.Controls.Add(this.transPassworkLabel, 0, 0);
            this.transPasswordTableLayoutPanel.Location = new System.Drawing.Point(414, 63);
            this.transPasswordTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.transPasswordTableLayoutPanel.Name = "transPasswordTableLayoutPanel";
            this.transPasswordTableLayoutPanel.RowCount = 1;
            this.transPasswordTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.transPasswordTableLayoutPanel.Size = new System.Drawing.Size(150, 20);
            this.transPasswordTableLayoutPanel.TabIndex = 20;
            // 
            // copyPassWordlinkLabel
            // 
            this.copyPassWordlinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.copyPassWordlinkLabel.AutoSize = true;
            this.copyPassWordlinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.copyPassWordlinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.copyPassWordlinkLabel.LinkColor = System.Drawing.Color.Red;
            this.copyPassWordlinkLabel.Location = new System.Drawing.Point(104, 0);
            this.copyPassWordlinkLabel.Name = "copyPassWordlinkLabel";
            this.copyPassWordlinkLabel.Size = new System.Drawing.Size(41, 20);
            this.copyPassWordlinkLabel.TabIndex = 0;
            this.copyPassWordlinkLabel.TabStop = true;
            this.copyPassWordlinkLabel.Text = "复制";
            this.copyPassWordlinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.copyPassWordlinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.copyPassWordlinkLabel_LinkClicked);
            // 
            // transPassworkLabel
            // 
            this.transPassworkLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.transPassworkLabel.AutoSize = true;
            this.transPassworkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.transPassworkLabel.Location = new System.Drawing.Point(0, 0);
            this.transPassworkLabel.Margin = new System.Windows.Forms.Padding(0);
            this.transPassworkLabel.Name = "transPassworkLabel";
            this.transPassworkLabel.Size = new System.Drawing.Size(57, 20);
            this.transPassworkLabel.TabIndex = 1;
            this.transPassworkLabel.Text = "********";
            this.transPassworkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // backupTimeValue
            // 
            this.backupTimeValue.AutoSize = true;
            this.backupTimeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backupTimeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.backupTimeValue.Location = new System.Drawing.Point(107, 59);
            this.backupTimeValue.Margin = new System.Windows.Forms.Padding(0);
            this.backupTimeValue.Name = "backupTimeValue";
            this.backupTimeValue.Size = new System.Drawing.Size(200, 28);
            this.backupTimeValue.TabIndex = 22;
            this.backupTimeValue.Text = "每隔XX分钟";
            this.backupTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // serverPathlabel
            // 
            this.serverPathlabel.AutoSize = true;
            this.serverPathlabel.BackColor = System.Drawing.Color.LightGray;
            this.serverPathlabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverPathlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.serverPathlabel.Location = new System.Drawing.Point(308, 30);
            this.serverPathlabel.Margin = new System.Windows.Forms.Padding(0);
            this.serverPathlabel.Name = "serverPathlabel";
            this.serverPathlabel.Size = new System.Drawing.Size(105, 28);
            this.serverPathlabel.TabIndex = 3;
            this.serverPathlabel.Text = "备份路径：";
            this.serverPathlabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // transModeLabel
            // 
            this.transModeLabel.AutoSize = true;
            this.transModeLabel.BackColor = System.Drawing.Color.LightGray;
            this.transModeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.transModeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transModeLabel.Location = new System.Drawing.Point(1, 30);
            this.transModeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.transModeLabel.Name = "transModeLabel";
            this.transModeLabel.Size = new System.Drawing.Size(105, 28);
            this.transModeLabel.TabIndex = 29;
            this.transModeLabel.Text = "传输方式：";
            this.transModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // transModeValue
            // 
            this.transModeValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.transModeValue.AutoSize = true;
            this.transModeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.transModeValue.Location = new System.Drawing.Point(107, 34);
            this.transModeValue.Margin = new System.Windows.Forms.Padding(0);
            this.transModeValue.Name = "transModeValue";
            this.transModeValue.Size = new System.Drawing.Size(169, 20);
            this.transModeValue.TabIndex = 24;
            this.transModeValue.Text = "从管理端备份到客户端";
            this.transModeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // taskOperateTableLayoutPanel
            // 
            this.taskOperateTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.taskOperateTableLayoutPanel.ColumnCount = 4;
            this.taskOperateTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.taskOperateTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.taskOperateTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.taskOperateTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.taskOperateTableLayoutPanel.Controls.Add(this.immediatelyLinkLabel, 3, 0);
            this.taskOperateTableLayoutPanel.Controls.Add(this.taskPauselinkLabel, 2, 0);
            this.taskOperateTableLayoutPanel.Controls.Add(this.taskSettingLinkLabel, 1, 0);
            this.taskOperateTableLayoutPanel.Controls.Add(this.taskDeleteLinkLabel, 0, 0);
            this.taskOperateTableLayoutPanel.Location = new System.Drawing.Point(414, 1);
            this.taskOperateTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.taskOperateTableLayoutPanel.Name = "taskOperateTableLayoutPanel";
            this.taskOperateTableLayoutPanel.RowCount = 1;
            this.taskOperateTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.taskOperateTableLayoutPanel.Size = new System.Drawing.Size(232, 28);
            this.taskOperateTableLayoutPanel.TabIndex = 20;
            // 
            // immediatelyLinkLabel
            // 
            this.immediatelyLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.immediatelyLinkLabel.AutoSize = true;
            this.immediatelyLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.immediatelyLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.immediatelyLinkLabel.LinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.immediatelyLinkLabel.Location = new System.Drawing.Point(154, 4);
            this.immediatelyLinkLabel.Name = "immediatelyLinkLabel";
            this.immediatelyLinkLabel.Size = new System.Drawing.Size(73, 20);
            this.immediatelyLinkLabel.TabIndex = 0;
            this.immediatelyLinkLabel.TabStop = true;
            this.immediatelyLinkLabel.Text = "立即执行";
            this.immediatelyLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.immediatelyLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.immediatelyLinkLabel_LinkClicked);
            // 
            // taskPauselinkLabel
            // 
            this.taskPauselinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.taskPauselinkLabel.AutoSize = true;
            this.taskPauselinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.taskPauselinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.taskPauselinkLabel.LinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.taskPauselinkLabel.Location = new System.Drawing.Point(104, 4);
            this.taskPauselinkLabel.Name = "taskPauselinkLabel";
            this.taskPauselinkLabel.Size = new System.Drawing.Size(41, 20);
            this.taskPauselinkLabel.TabIndex = 0;
            this.taskPauselinkLabel.TabStop = true;
            this.taskPauselinkLabel.Text = "暂停";
            this.taskPauselinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.taskPauselinkLabel_LinkClicked);
            // 
            // taskSettingLinkLabel
            // 
            this.taskSettingLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.taskSettingLinkLabel.AutoSize = true;
            this.taskSettingLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskSettingLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.taskSettingLinkLabel.LinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.taskSettingLinkLabel.Location = new System.Drawing.Point(54, 4);
            this.taskSettingLinkLabel.Name = "taskSettingLinkLabel";
            this.taskSettingLinkLabel.Size = new System.Drawing.Size(41, 20);
            this.taskSettingLinkLabel.TabIndex = 0;
            this.taskSettingLinkLabel.TabStop = true;
            this.taskSettingLinkLabel.Text = "设置";
            this.taskSettingLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.taskSettingLinkLabel_LinkClicked);
            // 
            // taskDeleteLinkLabel
            // 
            this.taskDeleteLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.taskDeleteLinkLabel.AutoSize = true;
            this.taskDeleteLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskDeleteLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.taskDeleteLinkLabel.LinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.taskDeleteLinkLabel.Location = new System.Drawing.Point(4, 4);
            this.taskDeleteLinkLabel.Name = "taskDeleteLinkLabel";
            this.taskDeleteLinkLabel.Size = new System.Drawing.Size(41, 20);
            this.taskDeleteLinkLabel.TabIndex = 0;
            this.taskDeleteLinkLabel.TabStop = true;
            this.taskDeleteLinkLabel.Text = "删除";
            this.taskDeleteLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.taskDeleteLinkLabel_LinkClicked);
            // 
            // BackupTaskViewItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.taskTableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "BackupTaskViewItem";
            this.Size = new System.Drawing.Size(700, 130);
            this.taskTableLayoutPanel.ResumeLayout(false);
            this.taskTableLayoutPanel.PerformLayout();
            this.clientPathTableLayoutPanel.ResumeLayout(false);
            this.clientPathTableLayoutPanel.PerformLayout();
            this.taskStatusTableLayoutPanel.ResumeLayout(false);
            this.taskStatusTableLayoutPanel.PerformLayout();
            this.serverAddressLableLayoutPanel.ResumeLayout(false);
            this.serverAddressLableLayoutPanel.PerformLayout();
            this.transPasswordTableLayoutPanel.ResumeLayout(false);
            this.transPasswordTableLayoutPanel.PerformLayout();
            this.taskOperateTableLayoutPanel.ResumeLayout(false);
            this.taskOperateTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel taskTableLayoutPanel;
        private System.Windows.Forms.Label serverAddresslabel;
        private System.Windows.Forms.Label transPasswordlabel;
        private System.Windows.Forms.Label serverPathlabel;
        private System.Windows.Forms.Label backupTimelabel;
        private System.Windows.Forms.TableLayoutPanel taskOperateTableLayoutPanel;
        private System.Windows.Forms.LinkLabel taskPauselinkLabel;
        private System.Windows.Forms.LinkLabel taskSettingLinkLabel;
        private System.Windows.Forms.LinkLabel taskDeleteLinkLabel;
        private System.Windows.Forms.Label taskStatusLabel;
        private System.Windows.Forms.TableLayoutPanel transPasswordTableLayoutPanel;
        private System.Windows.Forms.LinkLabel copyPassWordlinkLabel;
        private System.Windows.Forms.LinkLabel immediatelyLinkLabel;
        private System.Windows.Forms.Label backupTimeValue;
        private System.Windows.Forms.Label transPassworkLabel;
        private System.Windows.Forms.Label transModeValue;
        private System.Windows.Forms.Label transModeLabel;
        private System.Windows.Forms.ToolTip pathToolTip;
        private System.Windows.Forms.TableLayoutPanel serverAddressLableLayoutPanel;
        private System.Windows.Forms.LinkLabel copyServerAddressLinkLabel;
        private System.Windows.Forms.Label serverAddressValue;
        private System.Windows.Forms.TableLayoutPanel clientPathTableLayoutPanel;
        private System.Windows.Forms.LinkLabel taskOpenLinkLabel;
        private System.Windows.Forms.Label serverPathValue;
        private System.Windows.Forms.TableLayoutPanel taskStatusTableLayoutPanel;
        private System.Windows.Forms.LinkLabel openExecuteLinkLabel;
        private System.Windows.Forms.Label taskStatusSummary;
    }
}
