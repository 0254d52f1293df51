/*
 * Shows a small always-on-top license window with two buttons: one opens a web page built from the
 * product ID and registration GUID, and one opens the registration dialog. On load it starts a
 * background VerifyWorker. The worker posts a request to a server every 3 seconds and decrypts the
 * reply with that request's random value. It compares the reply's timestamp and expiry with a file
 * under the startup folder. When they call for it, the worker updates the file, shows a message,
 * sets Message, stops polling and closes the form through guanbi. The isRunning flag is shared by
 * the UI thread and the worker, and either side clearing it ends the polling loop.
 */
using System;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Runtime;
using System.Reflection;
using System.Resources;
using System.Configuration.Assemblies;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using SELDABEX;
using HyperVManager;

namespace Registration
{
	public class LicenseForm : SELDABEX.FWin
	{
		public int Leftx;
		public int Topx;
		public int Status;
		/// <summary>
		/// Set by the worker thread to a string-table text just before it closes the form.
		/// </summary>
		public string Message;

		public LicenseForm()
		{
			this.Leftx = 0;
			this.Topx = 0;
			this.Status = 0;
			this.Message = "";
			this.isRunning = true;
			this.InitializeComponent();
		}


		private void LicenseForm_Load(object sender, EventArgs e)
		{
			// An empty Expiry means no server expiry has been recorded yet.
			VerifyWorker worker = new VerifyWorker();
			worker.Owner = this;
			worker.Expiry = "";
			Thread thread = new Thread(worker.RunVerification);
			// Background, so it cannot keep the process alive.
			thread.IsBackground = true;
			thread.Start();
			// Runs after InitializeComponent, so it overrides the true values set there.
			this.ShowMin = false;
			this.ShowMax = false;
			this.TopMost = true;
		}

		/// <summary>
		/// Invoke runs Close on the UI thread and blocks the calling worker thread until it has
		/// run.
		/// </summary>
		public void guanbi()
		{
			MethodInvoker mi= delegate()
			{
				this.Close();
			};
			this.Invoke(mi);
		}

		private void registerLabel_Click(object sender, EventArgs e)
		{
			RegistrationForm registrationForm = new RegistrationForm();
			registrationForm.StartPosition = FormStartPosition.CenterParent;
			// ShowDialog blocks until the registration dialog closes, and then this form closes
			// whatever the dialog's result.
			registrationForm.ShowDialog();
			this.Close();
		}

		private void upgradeLabel_Click(object sender, EventArgs e)
		{
			ProcessStartInfo processStartInfo = new ProcessStartInfo(StringTable.StringTable.GetString(15432) + SELDABEX.AppGlobals.Product_ID.ToString() + StringTable.StringTable.GetString(15548) + clsRDHReg.LoadRegGuid());
			// With the shell executing it, the built string is opened by its default handler
			// rather than run as a program path.
			processStartInfo.UseShellExecute = true;
			Process.Start(processStartInfo);
		}

		private void ShowMessage(string text)
		{
			try
			{
				// ServiceNotification lets the box appear with no owner window, which the worker
				// thread needs; if that call throws, a plain box is shown instead.
				MessageBox.Show(text, StringTable.StringTable.GetString(3604), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.ServiceNotification);
			}
			catch
			{
				MessageBox.Show(text);
			}
		}

		private static readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

		/// <summary>
		/// maxValue must exceed minValue, because equal bounds make range zero and the modulo below
		/// throws DivideByZeroException.
		/// </summary>
		private static int NextInt(int minValue, int maxValue)
		{
			// Rejection sampling: limit is the largest multiple of range that fits in a uint, so
			// the modulo below is unbiased. For range 26, uint.MaxValue % 26 is 21, so limit is
			// 4294967274.
			uint range = (uint)(maxValue - minValue);
			uint limit = uint.MaxValue - (uint.MaxValue % range);
			byte[] buffer = new byte[4];
			uint value;
			do
			{
				random.GetBytes(buffer);
				value = BitConverter.ToUInt32(buffer, 0);
			}
			while (value >= limit);
			return (int)(minValue + value % range);
		}

		/// <summary>
		/// Builds N/2 letter-digit pairs. N=8 gives 8 characters, an odd N drops the last one, and
		/// N below 2 gives "".
		/// </summary>
		public static string CreatNewChar(int N)
		{
			string text = "";
			for (int i = 0; i < N / 2; i++)
			{
				text = text + RandomLetter() + RandomDigit();
			}
			return text;
		}


		private static string RandomLetter()
		{
			// The upper bound is exclusive, so this yields 65-90.
			int num = NextInt(65, 91);
			char letter = Convert.ToChar(num);
			return letter.ToString();
		}


		private static string RandomDigit()
		{
			int num = NextInt(0, 9);
			return num.ToString();
		}

		private void LicenseForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// The worker sees this at its next loop check, so it stops within one poll plus its
			// 3-second sleep.
			this.isRunning = false;
		}

		protected override void Dispose(bool disposing)
		{
			bool flag = disposing && this.components != null;
			if (flag)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private RoundLabel upgradeLabel;
		private RoundLabel registerLabel;
		/// <summary>
		/// Both buttons share colour, radius, font and size and differ only in position, name,
		/// text, tab index and click handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager d = new System.ComponentModel.ComponentResourceManager(typeof(Registration.LicenseForm));
			this.upgradeLabel = new SELDABEX.RoundLabel(this.components);
			this.registerLabel = new SELDABEX.RoundLabel(this.components);
			this.SuspendLayout();
			this.upgradeLabel.Radian = 6;
			this.upgradeLabel.BackColor = System.Drawing.Color.FromArgb(93, 189, 118);
			this.upgradeLabel.BorderColor = System.Drawing.Color.FromArgb(93, 189, 118);
			this.upgradeLabel.Font = new System.Drawing.Font(StringTable.StringTable.GetString(2928), 10F);
			this.upgradeLabel.ForeColor = System.Drawing.Color.White;
			this.upgradeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.upgradeLabel.Location = new System.Drawing.Point(19, 56);
			this.upgradeLabel.Name = StringTable.StringTable.GetString(15564);
			this.upgradeLabel.Size = new System.Drawing.Size(140, 61);
			this.upgradeLabel.TabIndex = 97;
			this.upgradeLabel.Text = StringTable.StringTable.GetString(15590);
			this.upgradeLabel.Click += new System.EventHandler(this.upgradeLabel_Click);
			this.registerLabel.Radian = 6;
			this.registerLabel.BackColor = System.Drawing.Color.FromArgb(93, 189, 118);
			this.registerLabel.BorderColor = System.Drawing.Color.FromArgb(93, 189, 118);
			this.registerLabel.Font = new System.Drawing.Font(StringTable.StringTable.GetString(2928), 10F);
			this.registerLabel.ForeColor = System.Drawing.Color.White;
			this.registerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.registerLabel.Location = new System.Drawing.Point(168, 56);
			this.registerLabel.Name = StringTable.StringTable.GetString(15602);
			this.registerLabel.Size = new System.Drawing.Size(140, 61);
			this.registerLabel.TabIndex = 98;
			this.registerLabel.Text = StringTable.StringTable.GetString(15628);
			this.registerLabel.Click += new System.EventHandler(this.registerLabel_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(344, 142);
			this.Controls.Add(this.registerLabel);
			this.Controls.Add(this.upgradeLabel);
			this.Icon = (System.Drawing.Icon)d.GetObject(StringTable.StringTable.GetString(2100));
			this.Name = StringTable.StringTable.GetString(15642);
			this.ShowMiddleLine = true;
			this.ShowBorderLine = true;
			this.ShowClose = true;
			this.ShowMax = true;
			this.ShowMin = true;
			this.ShowTitle = true;
			this.Text = StringTable.StringTable.GetString(9518);
			this.Load += new System.EventHandler(this.LicenseForm_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LicenseForm_FormClosed);
			((System.Windows.Forms.Control.ControlCollection)(this.Controls)).SetChildIndex(this.upgradeLabel, 0);
			((System.Windows.Forms.Control.ControlCollection)(this.Controls)).SetChildIndex(this.registerLabel, 0);
			this.ResumeLayout(false);
		}
		/// <summary>
		/// The worker thread reads this on every pass, and it is cleared by FormClosed on the UI
		/// thread or by the worker itself.
		/// </summary>
		private bool isRunning = true;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Holds the polling loop plus the Expiry it remembers between polls, and it reaches the
		/// form only through Owner.
		/// </summary>
		private sealed class VerifyWorker
		{
			internal void RunVerification()
			{
				while (this.Owner.isRunning)
				{
					try
					{
						// Each poll uses a fresh value, and the same value is passed to Decrypt,
						// so every reply is tied to its own request.
						string a = LicenseForm.CreatNewChar(8);
						string d = string.Format(StringTable.StringTable.GetString(2552), a, clsRDHReg.LoadRegGuid(), SELDABEX.AppGlobals.Product_ID);
						string text2 = SELDABEX.NetHelper.HttpPostText(SELDABEX.NetHelper.get_FastUrl(10) + StringTable.StringTable.GetString(2608), d);
						// An empty reply skips this round and the loop retries after the sleep.
						bool flag = text2 == "";
						if (!flag)
						{
							text2 = ClsSecurity.Decrypt(text2, a, null);
							JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
							VirtualMachineInfo info = javaScriptSerializer.Deserialize<VirtualMachineInfo>(text2);
							// This file stores the last server timestamp that was accepted.
							string path = System.Windows.Forms.Application.StartupPath + StringTable.StringTable.GetString(2236);
							if (System.IO.File.Exists(path))
							{
								string text3 = System.IO.File.ReadAllText(path);
								// Take a stored "A" and a reply of "B": the file becomes "B" and
								// the form closes. A reply of "" with a recorded Expiry that
								// differs from the reply's also closes the form.
								if (text3 != info.Timestamp)
								{
									if (info.Timestamp != "")
									{
										System.IO.File.WriteAllText(path, info.Timestamp, System.Text.Encoding.GetEncoding(StringTable.StringTable.GetString(2268)));
										this.Owner.ShowMessage(StringTable.StringTable.GetString(16634));
										// Cleared before closing so the loop stops after this
										// pass. guanbi uses Invoke because only the UI thread may
										// close the form.
										this.Owner.isRunning = false;
										this.Owner.Message = StringTable.StringTable.GetString(16650);
										this.Owner.guanbi();
									}
									else if (this.Expiry != "" && this.Expiry != info.Expiry)
									{
										this.Owner.ShowMessage(StringTable.StringTable.GetString(16656));
										this.Owner.isRunning = false;
										this.Owner.Message = StringTable.StringTable.GetString(16650);
										this.Owner.guanbi();
									}
									// The first reply whose timestamp differs records its expiry
									// only if none was recorded yet.
									if (this.Expiry == "")
									{
										this.Expiry = info.Expiry;
									}
								}
								else
								{
									// While the timestamps match, Expiry follows the latest server
									// value.
									this.Expiry = info.Expiry;
								}
							}
							else if (info.Timestamp != "")
							{
								System.IO.File.WriteAllText(path, info.Timestamp, System.Text.Encoding.GetEncoding(StringTable.StringTable.GetString(2268)));
								this.Owner.ShowMessage(StringTable.StringTable.GetString(16634));
								this.Owner.isRunning = false;
								this.Owner.Message = StringTable.StringTable.GetString(16650);
								this.Owner.guanbi();
							}
						}
					}
					catch
					{
					}
					// Every failure is swallowed, and polling resumes after 3 seconds.
					Thread.Sleep(3000);
				}
			}
			/// <summary>
			/// Must be set before the thread starts, because the loop reads Owner.isRunning
			/// straight away.
			/// </summary>
			public LicenseForm Owner;
			public string Expiry;
		}
	}
}
