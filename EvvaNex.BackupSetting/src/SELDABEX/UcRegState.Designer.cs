using System.Drawing;
using System.Windows.Forms;
namespace SELDABEX
{
    partial class UcRegState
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new Panel();
            this.button1 = new Button();
            this.lblStatus = new RoundLabel(components);
            this.lblMemo = new RoundLabel(components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.lblStatus);
            this.panel1.Controls.Add(this.lblMemo);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(487, 55);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            // 
            // button1
            // 
            this.button1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.button1.BackColor = Color.WhiteSmoke;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = FlatStyle.Popup;
            this.button1.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.button1.Location = new Point(402, 26);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(68, 19);
            this.button1.TabIndex = 3;
            this.button1.Text = "了解详情";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = Color.FromArgb(108, 216, 97);
            this.lblStatus.BorderColor = Color.Empty;
            this.lblStatus.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblStatus.ForeColor = Color.White;
            this.lblStatus.Location = new System.Drawing.Point(0, 25);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Radian = 20;
            this.lblStatus.Size = new System.Drawing.Size(478, 20);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.Text = "操作成功。";
            this.lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            this.lblStatus.MouseDown += new MouseEventHandler(this.lblStatus_MouseDown);
            // 
            // lblMemo
            // 
            this.lblMemo.BackColor = Color.FromArgb(108, 216, 97);
            this.lblMemo.BorderColor = Color.Empty;
            this.lblMemo.Font = new Font("宋体", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblMemo.ForeColor = Color.White;
            this.lblMemo.Location = new System.Drawing.Point(0, 3);
            this.lblMemo.Name = "lblMemo";
            this.lblMemo.Radian = 20;
            this.lblMemo.Size = new System.Drawing.Size(478, 20);
            this.lblMemo.TabIndex = 1;
            this.lblMemo.Text = "操作成功。";
            this.lblMemo.TextAlign = ContentAlignment.MiddleLeft;
            this.lblMemo.MouseDown += new MouseEventHandler(this.lblMemo_MouseDown);
            // 
            // UcRegState
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.panel1);
            this.Name = "UcRegState";
            this.Size = new System.Drawing.Size(487, 55);
            this.Load += new System.EventHandler(this.UcRegState_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        private Panel panel1;
        private RoundLabel lblStatus;
        private RoundLabel lblMemo;
        private Button button1;
    }
}
