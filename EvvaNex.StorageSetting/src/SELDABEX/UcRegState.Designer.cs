namespace SELDABEX
{
    partial class UcRegState
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbCloses = new System.Windows.Forms.Button();
            this.lbBarTit = new SELDABEX.RoundLabel(this.components);
            this.lbTit = new SELDABEX.RoundLabel(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbCloses);
            this.panel1.Controls.Add(this.lbBarTit);
            this.panel1.Controls.Add(this.lbTit);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(487, 55);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            // 
            // lbCloses
            // 
            this.lbCloses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbCloses.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lbCloses.FlatAppearance.BorderSize = 0;
            this.lbCloses.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.lbCloses.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCloses.Location = new System.Drawing.Point(402, 26);
            this.lbCloses.Name = "lbCloses";
            this.lbCloses.Size = new System.Drawing.Size(68, 19);
            this.lbCloses.TabIndex = 3;
            this.lbCloses.Text = "关闭";
            this.lbCloses.UseVisualStyleBackColor = false;
            this.lbCloses.Visible = false;
            this.lbCloses.Click += new System.EventHandler(this.lbCloses_Click);
            // 
            // lbBarTit
            // 
            this.lbBarTit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(108)))), ((int)(((byte)(216)))), ((int)(((byte)(97)))));
            this.lbBarTit.BorderColor = System.Drawing.Color.Empty;
            this.lbBarTit.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbBarTit.ForeColor = System.Drawing.Color.White;
            this.lbBarTit.Location = new System.Drawing.Point(0, 25);
            this.lbBarTit.Name = "lbBarTit";
            this.lbBarTit.Size = new System.Drawing.Size(478, 20);
            this.lbBarTit.TabIndex = 2;
            this.lbBarTit.Text = "欢迎您的到来！";
            this.lbBarTit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbBarTit.Radian = 20;
            this.lbBarTit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbBarTit_MouseDown);
            // 
            // lbTit
            // 
            this.lbTit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(108)))), ((int)(((byte)(216)))), ((int)(((byte)(97)))));
            this.lbTit.BorderColor = System.Drawing.Color.Empty;
            this.lbTit.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTit.ForeColor = System.Drawing.Color.White;
            this.lbTit.Location = new System.Drawing.Point(0, 3);
            this.lbTit.Name = "lbTit";
            this.lbTit.Size = new System.Drawing.Size(478, 20);
            this.lbTit.TabIndex = 1;
            this.lbTit.Text = "欢迎您的到来！";
            this.lbTit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbTit.Radian = 20;
            this.lbTit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbTit_MouseDown);
            // 
            // UcRegState
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panel1);
            this.Name = "UcRegState";
            this.Size = new System.Drawing.Size(487, 55);
            this.Load += new System.EventHandler(this.UcRegState_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private SELDABEX.RoundLabel lbBarTit;
        private SELDABEX.RoundLabel lbTit;
        private System.Windows.Forms.Button lbCloses;
    }
}
