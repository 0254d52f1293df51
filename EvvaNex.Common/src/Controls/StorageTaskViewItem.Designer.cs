namespace EvvaNex.Common.Controls
{
    partial class StorageTaskViewItem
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
            this.taskOperateTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.immediatelyLinkLabel = new System.Windows.Forms.LinkLabel();
            this.taskPauselinkLabel = new System.Windows.Forms.LinkLabel();
            this.taskSettingLinkLabel = new System.Windows.Forms.LinkLabel();
            this.taskDeleteLinkLabel = new System.Windows.Forms.LinkLabel();
            this.taskStatusLabel = new System.Windows.Forms.Label();
            this.serverAddresslabel = new System.Windows.Forms.Label();
            this.backupTimeLabel = new System.Windows.Forms.Label();
            this.keepCountlabel = new System.Windows.Forms.Label();
            this.taskStatusTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.openExecuteLinkLabel = new System.Windows.Forms.LinkLabel();
            this.taskStatusSummary = new System.Windows.Forms.Label();
            this.keepCountValue = new System.Windows.Forms.Label();
            this.backupTimeValue = new System.Windows.Forms.Label();
            this.serverAddressValue = new System.Windows.Forms.Label();
            this.transModeValue = new System.Windows.Forms.Label();
            this.transModeLabel = new System.Windows.Forms.Label();
            this.clientPathlabel = new System.Windows.Forms.Label();
            this.clientPathTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.taskOpenLinkLabel = new System.Windows.Forms.LinkLabel();
            this.clientPathValue = new System.Windows.Forms.Label();
            this.pathToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.taskTableLayoutPanel.SuspendLayout();
            this.taskOperateTableLayoutPanel.SuspendLayout();
            this.taskStatusTableLayoutPanel.SuspendLayout();
            this.clientPathTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // taskTableLayoutPanel
            // 
            this.taskTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.taskTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.taskTableLayoutPanel.ColumnCount = 4;
            this.taskTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.taskTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 175F));
            this.taskTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.taskTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.taskTableLayoutPanel.Controls.Add(this.taskStatusLabel, 0, 3);
            this.taskTableLayoutPanel.Controls.Add(this.serverAddresslabel, 0, 0);
            this.taskTableLayoutPanel.Controls.Add(this.backupTimeLabel, 0, 2);
            this.taskTableLayoutPanel.Controls.Add(this.keepCountlabel, 2, 2);
            this.taskTableLayoutPanel.Controls.Add(this.taskStatusTableLayoutPanel, 1, 3);
            this.taskTableLayoutPanel.Controls.Add(this.keepCountValue, 3, 2);
            this.taskTableLayoutPanel.Controls.Add(this.backupTimeValue, 1, 2);
            this.taskTableLayoutPanel.Controls.Add(this.serverAddressValue, 1, 0);
            this.taskTableLayoutPanel.Controls.Add(this.transModeValue, 1, 1);
            this.taskTableLayoutPanel.Controls.Add(this.transModeLabel, 0, 1);
            this.taskTableLayoutPanel.Controls.Add(this.clientPathlabel, 2, 1);
            this.taskTableLayoutPanel.Controls.Add(this.clientPathTableLayoutPanel, 3, 1);
            this.taskTableLayoutPanel.Controls.Add(this.taskOperateTableLayoutPanel, 2, 0);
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
            // taskOperateTableLayoutPanel
            // 
            this.taskOperateTableLayoutPanel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.taskOperateTableLayoutPanel.ColumnCount = 4;
            this.taskTableLayoutPanel.SetColumnSpan(this.taskOperateTableLayoutPanel, 2);
            this.taskOperateTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.taskOperateTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.taskOperateTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.taskOperateTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.taskOperateTableLayoutPanel.Controls.Add(this.immediatelyLinkLabel, 3, 0);
            this.taskOperateTableLayoutPanel.Controls.Add(this.taskPauselinkLabel, 2, 0);
            this.taskOperateTableLayoutPanel.Controls.Add(this.taskSettingLinkLabel, 1, 0);
            this.taskOperateTableLayoutPanel.Controls.Add(this.taskDeleteLinkLabel, 0, 0);
            this.taskOperateTableLayoutPanel.Location = new System.Drawing.Point(288, 1);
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
            this.immediatelyLinkLabel.Margin = new System.Windows.Forms.Padding(0);
            this.immediatelyLinkLabel.Name = "immediatelyLinkLabel";
            this.immediatelyLinkLabel.Size = new System.Drawing.Size(73, 20);
            this.immediatelyLinkLabel.TabIndex = 24;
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
            // taskStatusLabel
            // 
            this.taskStatusLabel.AutoSize = true;
            this.taskStatusLabel.BackColor = System.Drawing.Color.LightGray;
            this.taskStatusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskStatusLabel.Location = new System.Drawing.Point(1, 88);
            this.taskStatusLabel.Margin = new System.Windows.Forms.Padding(0);
            this.taskStatusLabel.Name = "taskStatusLabel";
            this.taskStatusLabel.Size = new System.Drawing.Size(110, 31);
            this.taskStatusLabel.TabIndex = 7;
            this.taskStatusLabel.Text = "执行情况：";
            this.taskStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.serverAddresslabel.Size = new System.Drawing.Size(110, 28);
            this.serverAddresslabel.TabIndex = 2;
            this.serverAddresslabel.Text = "传输地址：";
            this.serverAddresslabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // backupTimeLabel
            // 
            this.backupTimeLabel.AutoSize = true;
            this.backupTimeLabel.BackColor = System.Drawing.Color.LightGray;
            this.backupTimeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backupTimeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.backupTimeLabel.Location = new System.Drawing.Point(1, 59);
            this.backupTimeLabel.Margin = new System.Windows.Forms.Padding(0);
            this.backupTimeLabel.Name = "backupTimeLabel";
            this.backupTimeLabel.Size = new System.Drawing.Size(110, 28);
            this.backupTimeLabel.TabIndex = 7;
            this.backupTimeLabel.Text = "备份时间：";
            this.backupTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // keepCountlabel
            // 
            this.keepCountlabel.AutoSize = true;
            this.keepCountlabel.BackColor = System.Drawing.Color.LightGray;
            this.keepCountlabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.keepCountlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.keepCountlabel.Location = new System.Drawing.Point(288, 59);
            this.keepCountlabel.Margin = new System.Windows.Forms.Padding(0);
            this.keepCountlabel.Name = "keepCountlabel";
            this.keepCountlabel.Size = new System.Drawing.Size(110, 28);
            this.keepCountlabel.TabIndex = 18;
            this.keepCountlabel.Text = "保存次数：";
            this.keepCountlabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.taskStatusTableLayoutPanel.Location = new System.Drawing.Point(112, 88);
            this.taskStatusTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.taskStatusTableLayoutPanel.Name = "taskStatusTableLayoutPanel";
            this.taskStatusTableLayoutPanel.RowCount = 1;
            this.taskStatusTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.taskStatusTableLayoutPanel.Size = new System.Drawing.Size(560, 31);
            this.taskStatusTableLayoutPanel.TabIndex = 23;
            // 
            // openExecuteLinkLabel
            // 
            this.openExecuteLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.openExecuteLinkLabel.AutoSize = true;
            this.openExecuteLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.openExecuteLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.openExecuteLinkLabel.LinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.openExecuteLinkLabel.Location = new System.Drawing.Point(483, 5);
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
            // keepCountValue
            // 
            this.keepCountValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.keepCountValue.AutoSize = true;
            this.keepCountValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.keepCountValue.Location = new System.Drawing.Point(399, 63);
            this.keepCountValue.Margin = new System.Windows.Forms.Padding(0);
            this.keepCountValue.Name = "keepCountValue";
            this.keepCountValue.Size = new System.Drawing.Size(18, 20);
            this.keepCountValue.TabIndex = 24;
            this.keepCountValue.Text = "3";
            this.keepCountValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // backupTimeValue
            // 
            this.backupTimeValue.AutoSize = true;
            this.backupTimeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backupTimeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.backupTimeValue.Location = new System.Drawing.Point(112, 59);
            this.backupTimeValue.Margin = new System.Windows.Forms.Padding(0);
            this.backupTimeValue.Name = "backupTimeValue";
            this.backupTimeValue.Size = new System.Drawing.Size(175, 28);
            this.backupTimeValue.TabIndex = 25;
            this.backupTimeValue.Text = "每隔XX分钟";
            this.backupTimeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // serverAddressValue
            // 
            this.serverAddressValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverAddressValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.serverAddressValue.Location = new System.Drawing.Point(112, 1);
            this.serverAddressValue.Margin = new System.Windows.Forms.Padding(0);
            this.serverAddressValue.Name = "serverAddressValue";
            this.serverAddressValue.Size = new System.Drawing.Size(175, 28);
            this.serverAddressValue.TabIndex = 26;
            this.serverAddressValue.Text = "222.222.222.222:6666";
            this.serverAddressValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // transModeValue
            // 
            this.transModeValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.transModeValue.AutoSize = true;
            this.transModeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.transModeValue.Location = new System.Drawing.Point(112, 34);
            this.transModeValue.Margin = new System.Windows.Forms.Padding(0);
            this.transModeValue.Name = "transModeValue";
            this.transModeValue.Size = new System.Drawing.Size(169, 20);
            this.transModeValue.TabIndex = 27;
            this.transModeValue.Text = "从管理端备份到客户端";
            this.transModeValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            this.transModeLabel.Size = new System.Drawing.Size(110, 28);
            this.transModeLabel.TabIndex = 28;
            this.transModeLabel.Text = "传输方式：";
            this.transModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // clientPathlabel
            // 
            this.clientPathlabel.AutoSize = true;
            this.clientPathlabel.BackColor = System.Drawing.Color.LightGray;
            this.clientPathlabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clientPathlabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clientPathlabel.Location = new System.Drawing.Point(288, 30);
            this.clientPathlabel.Margin = new System.Windows.Forms.Padding(0);
            this.clientPathlabel.Name = "clientPathlabel";
            this.clientPathlabel.Size = new System.Drawing.Size(110, 28);
            this.clientPathlabel.TabIndex = 3;
            this.clientPathlabel.Text = "存储路径：";
            this.clientPathlabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.clientPathTableLayoutPanel.Controls.Add(this.clientPathValue, 0, 0);
            this.clientPathTableLayoutPanel.Location = new System.Drawing.Point(399, 34);
            this.clientPathTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.clientPathTableLayoutPanel.Name = "clientPathTableLayoutPanel";
            this.clientPathTableLayoutPanel.RowCount = 1;
            this.clientPathTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.clientPathTableLayoutPanel.Size = new System.Drawing.Size(290, 20);
            this.clientPathTableLayoutPanel.TabIndex = 22;
            // 
            // taskOpenLinkLabel
            // 
            this.taskOpenLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.taskOpenLinkLabel.AutoSize = true;
            this.taskOpenLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.taskOpenLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.taskOpenLinkLabel.LinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.taskOpenLinkLabel.Location = new System.Drawing.Point(224, 0);
            this.taskOpenLinkLabel.Name = "taskOpenLinkLabel";
            this.taskOpenLinkLabel.Size = new System.Drawing.Size(41, 20);
            this.taskOpenLinkLabel.TabIndex = 0;
            this.taskOpenLinkLabel.TabStop = true;
            this.taskOpenLinkLabel.Text = "打开";
            this.taskOpenLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.taskOpenLinkLabel_LinkClicked);
            // 
            // clientPathValue
            // 
            this.clientPathValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.clientPathValue.AutoEllipsis = true;
            this.clientPathValue.AutoSize = true;
            this.clientPathValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.clientPathValue.Location = new System.Drawing.Point(0, 0);
            this.clientPathValue.Margin = new System.Windows.Forms.Padding(0);
            this.clientPathValue.Name = "clientPathValue";
            this.clientPathValue.Size = new System.Drawing.Size(92, 20);
            this.clientPathValue.TabIndex = 1;
            this.clientPathValue.Text = "C:\\存储目录";
            this.clientPathValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StorageTaskViewItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.taskTableLayoutPanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "StorageTaskViewItem";
            this.Size = new System.Drawing.Size(700, 130);
            this.taskTableLayoutPanel.ResumeLayout(false);
            this.taskTableLayoutPanel.PerformLayout();
            this.taskOperateTableLayoutPanel.ResumeLayout(false);
            this.taskOperateTableLayoutPanel.PerformLayout();
            this.taskStatusTableLayoutPanel.ResumeLayout(false);
            this.taskStatusTableLayoutPanel.PerformLayout();
            this.clientPathTableLayoutPanel.ResumeLayout(false);
            this.clientPathTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel taskTableLayoutPanel;
        private System.Windows.Forms.Label serverAddresslabel;
        private System.Windows.Forms.Label clientPathlabel;
        private System.Windows.Forms.Label backupTimeLabel;
        private System.Windows.Forms.TableLayoutPanel taskOperateTableLayoutPanel;
        private System.Windows.Forms.LinkLabel taskOpenLinkLabel;
        private System.Windows.Forms.LinkLabel taskPauselinkLabel;
        private System.Windows.Forms.LinkLabel taskSettingLinkLabel;
        private System.Windows.Forms.LinkLabel taskDeleteLinkLabel;
        private System.Windows.Forms.Label taskStatusLabel;
        private System.Windows.Forms.Label keepCountlabel;
        private System.Windows.Forms.TableLayoutPanel clientPathTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel taskStatusTableLayoutPanel;
        private System.Windows.Forms.LinkLabel openExecuteLinkLabel;
        private System.Windows.Forms.Label taskStatusSummary;
        private System.Windows.Forms.LinkLabel immediatelyLinkLabel;
        private System.Windows.Forms.Label keepCountValue;
        private System.Windows.Forms.Label clientPathValue;
        private System.Windows.Forms.Label backupTimeValue;
        private System.Windows.Forms.Label serverAddressValue;
        private System.Windows.Forms.Label transModeValue;
        private System.Windows.Forms.Label transModeLabel;
        private System.Windows.Forms.ToolTip pathToolTip;
    }
}
