/*
 * Runs a tray application on EvvaNexTrayBase. It supplies the tray's title, run name and service
 * name, and a list of transfer icons, and reads every text from the string table by numeric ID.
 * When the base asks for the main form, it starts a background host search and version check, then
 * copies embedded files into the startup folder before it returns a MainForm. ReleaseBaseFiles
 * compares each listed resource's MD5 with the file on disk. It stops the service and writes the
 * file when the file is missing, differs or can't be hashed.
 */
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
				return GetResourceString(3164);
			}
		}

		protected override string runName
		{
			get
			{
				return GetResourceString(3452);
			}
		}

		protected override string serviceName
		{
			get
			{
				return GetResourceString(3182);
			}
		}

		/// <summary>
		/// Static twin of serviceName so the static ReleaseBaseFiles can stop the service.
		/// </summary>
		protected static string StaticServiceName
		{
			get
			{
				return GetResourceString(3182);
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
			// Nothing joins this thread, so the host search and version check run while the files
			// are released and the form is built.
			Thread thread = new Thread(() =>
			{
				SELDABEX.NetHelper.FindBestHost();
				SELDABEX.AppGlobals.CheckAppNewVersion(Application.ProductName, GetResourceString(16134), GetResourceString(16134));
			});
			thread.Start();
			Tray.ReleaseBaseFiles(Application.StartupPath, false);
			return new MainForm();
		}

		public static void ReleaseBaseFiles(string SetUpFullDir, bool force = false)
		{
			string filePath = "";
			// Each entry separated by ';' serves both as the resource name and as the file name
			// under the target folder.
			foreach (string fileName in GetResourceString(3304).Split(new char[] { ';' }))
			{
				bool mustWrite = force;
				filePath = SetUpFullDir + GetResourceString(3126) + fileName;
				// Every occurrence of string 3118 in the whole path is replaced with string 3126,
				// the same text used as the joiner above.
				filePath = filePath.Replace(StringTable.StringTable.GetString(3118), StringTable.StringTable.GetString(3126));
				byte[] resource = SELDABEX.AppGlobals.GetResource(fileName, StringTable.StringTable.GetString(3612));
				if (!File.Exists(filePath))
				{
					// This sets force, not mustWrite, so every later file in the list is rewritten
					// without a hash check.
					force = true;
				}
				else
				{
					try
					{
						string resourceMd5 = SELDABEX.AppGlobals.ComputeMd5Hex(resource);
						string fileMd5 = SELDABEX.AppGlobals.ComputeMd5Hex(SELDABEX.AppGlobals.GetFileByte(filePath));
						if (resourceMd5 != fileMd5)
						{
							mustWrite = true;
							SELDABEX.AppGlobals.AddLog(GetResourceString(3622) + resourceMd5 + GetResourceString(3646) + fileMd5, true);
						}
					}
					catch (Exception ex)
					{
						SELDABEX.AppGlobals.AddLog(ex.Message, false);
						mustWrite = true;
					}
					if (!mustWrite)
					{
						continue;
					}
				}
				// Control reaches here only for a file that is about to be written, so the service
				// is stopped once for each file written.
				ServiceHelper.Instance.Stop(StaticServiceName);
				try
				{
					SELDABEX.AppGlobals.SaveFile(filePath, resource);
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

		/// <summary>
		/// This wrapper is shared by the instance overrides and the static ReleaseBaseFiles.
		/// </summary>
		internal static string GetResourceString(int id)
		{
			return StringTable.StringTable.GetString(id);
		}

		/// <summary>
		/// The container owns imageList, so disposing it also frees the icons.
		/// </summary>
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
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Tray));
			imageList = new ImageList(components);
			base.SuspendLayout();
			imageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(GetResourceString(3656));
			imageList.TransparentColor = Color.Transparent;
			imageList.Images.SetKeyName(0, GetResourceString(3712));
			imageList.Images.SetKeyName(1, GetResourceString(3736));
			imageList.Images.SetKeyName(2, GetResourceString(3772));
			imageList.Images.SetKeyName(3, GetResourceString(3798));
			imageList.Images.SetKeyName(4, GetResourceString(3824));
			imageList.Images.SetKeyName(5, GetResourceString(3850));
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.ClientSize = new Size(188, 61);
			base.Icon = (Icon)componentResourceManager.GetObject(GetResourceString(2100));
			base.Margin = new Padding(305, 64, 305, 64);
			base.Name = GetResourceString(3876);
			base.Text = "";
			base.ResumeLayout(false);
		}
	}
}
