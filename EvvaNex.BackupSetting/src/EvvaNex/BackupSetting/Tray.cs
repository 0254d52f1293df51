using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NLog;
using EvvaNex.Common;

namespace EvvaNex.BackupSetting
{
	public class Tray : EvvaNexTrayBase
	{
		private static readonly Logger logger;

		private IContainer components;

		private ImageList imageList;

		public Tray()
		{
			try
			{
				InitializeComponent();
			}
			catch (Exception ex)
			{
				// The image list's stream is read under a hidden key; while that key reads as its
				// placeholder the list stays empty, SetKeyName throws and the tray keeps its base icon.
				logger.Error(ex, "托盘图标初始化失败");
			}
		}

		protected override string titleText
		{
			get
			{
				return (string)GetResourceString(3164);
			}
		}

		protected override string runName
		{
			get
			{
				return (string)GetResourceString(3452);
			}
		}

		protected override string serviceName
		{
			get
			{
				return (string)GetResourceString(3182);
			}
		}

		/// <summary>
		/// Static twin of serviceName so the static ReleasBaseFiles can stop the service.
		/// </summary>
		protected static string xserviceName
		{
			get
			{
				return (string)GetResourceString(3182);
			}
		}

		protected override ImageList transferIcons
		{
			get
			{
				return imageList;
			}
		}

		protected override Form BuildMainForm()
		{
			// The connectivity test and version check run on their own thread so they do not hold
			// up building the main form.
			Thread thread = new Thread(() =>
			{
				SELDABEX.NetHelper.FindBestHost();
				SELDABEX.AppGlobals.CheckAppNewVersion(Application.ProductName, (string)GetResourceString(16134), (string)GetResourceString(16134));
			});
			thread.Start();
			Tray.ReleasBaseFiles((string)Application.StartupPath, false);
			return new MainForm();
		}

		/// <summary>
		/// Writes each ';'-separated embedded base file that is missing or whose MD5 differs from
		/// the resource.
		/// </summary>
		public static void ReleasBaseFiles(string SetUpFullDir, bool _Force = false)
		{
			string text = "";
			foreach (string text2 in ((string)GetResourceString(3304)).Split(new char[] { ';' }))
			{
				bool flag = _Force;
				text = SetUpFullDir + (string)GetResourceString(3126) + text2;
				text = text.Replace((string)StringTable.StringTable.GetString(3118), (string)StringTable.StringTable.GetString(3126));
				byte[] resource = SELDABEX.AppGlobals.GetResource(text2, (string)StringTable.StringTable.GetString(3612));
				if (!File.Exists(text))
				{
					// This sets _Force, not flag, so every later file in the list is rewritten
					// without a hash check.
					_Force = true;
				}
				else
				{
					try
					{
						string text3 = SELDABEX.AppGlobals.ComputeMd5Hex(resource);
						string text4 = SELDABEX.AppGlobals.ComputeMd5Hex(SELDABEX.AppGlobals.GetFileByte(text));
						if (text3 != text4)
						{
							flag = true;
							SELDABEX.AppGlobals.AddLog((string)GetResourceString(3622) + text3 + (string)GetResourceString(3646) + text4, true);
						}
					}
					catch (Exception ex)
					{
						// A file that cannot be read or hashed counts as changed.
						SELDABEX.AppGlobals.AddLog(ex.Message, false);
						flag = true;
					}
					if (!flag)
					{
						continue;
					}
				}
				// The service is stopped before each write and is not restarted here.
				ServiceHelper.Instance.Stop((string)xserviceName);
				try
				{
					SELDABEX.AppGlobals.SaveFile(text, resource);
				}
				catch (Exception)
				{
				}
			}
		}

		static Tray()
		{
			Tray.logger = LogManager.GetCurrentClassLogger();
		}

		internal static object GetResourceString(int id)
		{
			return StringTable.StringTable.GetString(id);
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
			components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager((Type)typeof(Tray));
			imageList = new ImageList(components);
			base.SuspendLayout();
			imageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject((string)GetResourceString(3656));
			imageList.TransparentColor = Color.Transparent;
			imageList.Images.SetKeyName(0, (string)GetResourceString(3712));
			imageList.Images.SetKeyName(1, (string)GetResourceString(3736));
			imageList.Images.SetKeyName(2, (string)GetResourceString(3772));
			imageList.Images.SetKeyName(3, (string)GetResourceString(3798));
			imageList.Images.SetKeyName(4, (string)GetResourceString(3824));
			imageList.Images.SetKeyName(5, (string)GetResourceString(3850));
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.ClientSize = new Size(188, 61);
			base.Icon = (Icon)componentResourceManager.GetObject((string)GetResourceString(2100));
			base.Margin = new Padding(305, 64, 305, 64);
			base.Name = (string)GetResourceString(3876);
			base.Text = "";
			base.ResumeLayout(false);
		}
	}
}
