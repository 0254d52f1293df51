/*
 * A WinForms authorization dialog that checks a code typed by the user against a server reply. On
 * load it shows the registration GUID from clsRDHReg. On authorize it builds a random 8-character
 * key, posts a request to a Register.asmx endpoint, decrypts the reply with that same key and
 * deserializes it as JSON into VirtualMachineInfo. If the reply's Timestamp equals the typed code,
 * the code is saved to 127146.DAT under the startup folder, statusText is set and the form closes.
 * Two hidden controls open external targets through the shell.
 */
using HyperVManager;
using SELDABEX;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace Registration
{
    public class RegistrationForm : SELDABEX.FWin
    {
        private Label machineCodeLabel;
        private TextBox machineCodeTextBox;
        private Label getCodeLabel;
        private Label authCodeLabel;
        private TextBox authCodeTextBox;
        private Button authorizeButton;
        private Button getCodeButton;

        private static Random random = new Random();

        public string statusText = "";
        public int Leftx = 0;
        public int Topx = 0;
        public int windowStateCode = 0;

        private System.ComponentModel.IContainer components = null;

        public RegistrationForm()
        {
            InitializeComponent();
        }

        private void RegistrationForm_Load(object sender, EventArgs e)
        {
            // Load runs after InitializeComponent, so turning ShowMax and ShowMin off here
            // overrides the true values set there.
            this.TopMost = true;
            this.ShowMax = false;
            this.ShowMin = false;
            this.machineCodeTextBox.Text = (string)clsRDHReg.LoadRegGuid();
        }

        private void authorizeButton_Click(object sender, EventArgs e)
        {
            string text = (string)"";
            string s = "AD34563F22201AB9FB0EFE00F4615BB6B7C2A676E00C23815424DEEE2B9A3EE3C7BBC96E739F4FD0F78F82E1A81D4A4A0690EE6B65DD1AC500BAE93E6613197E4004D3E72F12C68FF335B116824F2854";
            string data;
            string response;

            if (this.authCodeTextBox.Text == "")
            {
                MessageBox.Show("授权码为空.");
                return;
            }

            // The key must stay in `text` until the decrypt call below, because the reply can only
            // be read with the key sent in this request.
            text = RegistrationForm.CreatNewChar(8);
            data = string.Format(s, text, clsRDHReg.LoadRegGuid(), SELDABEX.AppGlobals.Product_ID);
            response = SELDABEX.NetHelper.HttpPostText(NetHelper.get_FastUrl(10) + "Register.asmx/FwOSUwTRExEU9vOfUT", data);

            // An empty reply ends the click silently, with no message to the user.
            if (response == "")
            {
                return;
            }

            response = ClsSecurity.Decrypt(response, text, null);

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            VirtualMachineInfo registrationResult = serializer.Deserialize<VirtualMachineInfo>(response);

            // The match is an exact, case-sensitive string comparison with the typed code.
            if (registrationResult.Timestamp == this.authCodeTextBox.Text)
            {
                // 写入本地文件
                File.WriteAllText(
                    Application.StartupPath + "/127146.DAT",
                    this.authCodeTextBox.Text,
                    Encoding.GetEncoding("UTF-8")
                );

                MessageBox.Show("授权成功！如需使用，请重新启动进入。");
                this.statusText = StringTable.StringTable.dVhNE0iC6y(15664);
                this.Close(); // 退出登录界面
            }
            else
            {
                MessageBox.Show("服务器验证错误.");
            }

        }


        /// <summary>
        /// Appends N/2 letter-digit pairs, so N=8 gives four pairs such as "K3B0Q7M2". An odd N
        /// drops one character (7 gives 6), and N below 2 gives "".
        /// </summary>
        public static string CreatNewChar(int N)
        {
            string text = "";
            for (int i = 0; i < N / 2; i++)
            {
                text = string.Concat(new string[]
                {
                    text,
                    RegistrationForm.GetRandomLetter(),
                    RegistrationForm.GetRandomDigit()
                });
            }
            return text;
        }

        private static string GetRandomLetter()
        {
            // The upper bound is exclusive, so values 65 to 90 map to 'A' through 'Z'.
            int value = RegistrationForm.NextRandomInt(65, 91);
            return Convert.ToChar(value).ToString();
        }

        private static string GetRandomDigit()
        {
            // With the exclusive upper bound, this yields 0 through 8.
            return RegistrationForm.NextRandomInt(0, 9).ToString();
        }

        /// <summary>
        /// Returns a value in [minValue, maxValue) and requires maxValue &gt; minValue; equal
        /// bounds make range zero and the modulo throws. Draws above the largest multiple of range
        /// are rejected, so every residue is equally likely. For range 26, uint.MaxValue % 26 is
        /// 21, so limit is 4294967274.
        /// </summary>
        private static int NextRandomInt(int minValue, int maxValue)
        {
            uint range = (uint)(maxValue - minValue);
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            byte[] buffer = new byte[4];
            uint value;
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                do
                {
                    rng.GetBytes(buffer);
                    value = BitConverter.ToUInt32(buffer, 0);
                } while (value >= limit);
            }
            return minValue + (int)(value % range);
        }

        private void getCodeLabel_Click(object sender, EventArgs e)
        {
            Process.Start(StringTable.StringTable.dVhNE0iC6y(15700));
        }

        private void getCodeButton_Click(object sender, EventArgs e)
        {
            // Builds one shell target from table strings, the product ID and the registration
            // GUID; UseShellExecute lets the system choose the handler.
            ProcessStartInfo processStartInfo = new ProcessStartInfo(string.Concat(new string[]
            {
                StringTable.StringTable.dVhNE0iC6y(15758),
                AppGlobals.Product_ID.ToString(),
                StringTable.StringTable.dVhNE0iC6y(15548),
                (string)clsRDHReg.LoadRegGuid()
            }));
            processStartInfo.UseShellExecute = true;
            Process.Start(processStartInfo);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Each SetChildIndex(…, 0) call moves that control to the front, so getCodeButton, set
        /// last, ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationForm));
            machineCodeLabel = new System.Windows.Forms.Label();
            machineCodeTextBox = new System.Windows.Forms.TextBox();
            getCodeLabel = new System.Windows.Forms.Label();
            authCodeLabel = new System.Windows.Forms.Label();
            this.authCodeTextBox = new System.Windows.Forms.TextBox();
            authorizeButton = new System.Windows.Forms.Button();
            getCodeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // machineCodeLabel
            // 
            machineCodeLabel.AutoSize = true;
            machineCodeLabel.Location = new System.Drawing.Point(37, 56);
            machineCodeLabel.Name = "label1";
            machineCodeLabel.Size = new System.Drawing.Size(65, 12);
            machineCodeLabel.TabIndex = 27;
            machineCodeLabel.Text = "机器授权码：";
            // 
            // machineCodeTextBox
            // 
            machineCodeTextBox.Location = new System.Drawing.Point(108, 51);
            machineCodeTextBox.Name = "lgjbzUhW";
            machineCodeTextBox.Size = new System.Drawing.Size(236, 21);
            machineCodeTextBox.TabIndex = 28;
            // 
            // getCodeLabel
            // 
            getCodeLabel.AutoSize = true;
            getCodeLabel.ForeColor = System.Drawing.Color.White;
            getCodeLabel.Location = new System.Drawing.Point(37, 92);
            getCodeLabel.Name = "label3";
            getCodeLabel.Size = new System.Drawing.Size(293, 12);
            getCodeLabel.TabIndex = 29;
            getCodeLabel.Text = "授权码：";
            getCodeLabel.Visible = false;
            getCodeLabel.Click += new EventHandler(getCodeLabel_Click);
            // 
            // authCodeLabel
            // 
            authCodeLabel.AutoSize = true;
            authCodeLabel.Location = new System.Drawing.Point(37, 88);
            authCodeLabel.Name = "label2";
            authCodeLabel.Size = new System.Drawing.Size(41, 12);
            authCodeLabel.TabIndex = 30;
            authCodeLabel.Text = "机器码:";
            // 
            // authCodeTextBox
            // 
            this.authCodeTextBox.Location = new System.Drawing.Point(108, 85);
            this.authCodeTextBox.Name = "ichs2rieG0H3RdgAJrI";
            this.authCodeTextBox.Size = new System.Drawing.Size(236, 21);
            this.authCodeTextBox.TabIndex = 31;
            // 
            // authorizeButton
            // 
            authorizeButton.Location = new System.Drawing.Point(279, 112);
            authorizeButton.Name = "deau3uODdIL0YlRg2Si";
            authorizeButton.Size = new System.Drawing.Size(65, 29);
            authorizeButton.TabIndex = 32;
            authorizeButton.Text = "授权";
            authorizeButton.UseVisualStyleBackColor = true;
            authorizeButton.Click += new EventHandler(authorizeButton_Click);
            // 
            // getCodeButton
            // 
            getCodeButton.Location = new System.Drawing.Point(0, 189);
            getCodeButton.Name = "button6";
            getCodeButton.Size = new System.Drawing.Size(159, 29);
            getCodeButton.TabIndex = 33;
            getCodeButton.Text = "授权码获取";
            getCodeButton.UseVisualStyleBackColor = true;
            getCodeButton.Visible = false;
            getCodeButton.Click += new EventHandler(getCodeButton_Click);
            // 
            // RegistrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 159);
            this.Controls.Add(this.getCodeButton);
            this.Controls.Add(authorizeButton);
            this.Controls.Add(this.authCodeTextBox);
            this.Controls.Add(authCodeLabel);
            this.Controls.Add(getCodeLabel);
            this.Controls.Add(machineCodeTextBox);
            this.Controls.Add(machineCodeLabel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "account_reg";
            this.ShowBorderLine = true;
            this.ShowClose = true;
            this.ShowMax = true;
            this.ShowMiddleLine = true;
            this.ShowMin = true;
            this.ShowTitle = true;
            this.Text = "授权";
            this.Load += new System.EventHandler(RegistrationForm_Load);
            this.Controls.SetChildIndex(machineCodeLabel, 0);
            this.Controls.SetChildIndex(machineCodeTextBox, 0);
            this.Controls.SetChildIndex(getCodeLabel, 0);
            this.Controls.SetChildIndex(authCodeLabel, 0);
            this.Controls.SetChildIndex(this.authCodeTextBox, 0);
            this.Controls.SetChildIndex(authorizeButton, 0);
            this.Controls.SetChildIndex(getCodeButton, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
