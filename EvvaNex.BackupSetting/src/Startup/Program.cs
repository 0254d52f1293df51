/*
 * Serves as the program's entry point. It sets up the database, the service registration, a named
 * pipe and NLog, in that order. It then uses a named mutex to allow one running instance: the
 * first instance runs the Tray until its message loop ends, and any later one only shows a message
 * box.
 */
using System;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using NLog;
using NLog.Config;
using EvvaNex.Business;
using EvvaNex.Common;

namespace Startup
{
	internal abstract class Program
	{
		/// <summary>
		/// This logger is created when the type initializes, before Main loads the NLog
		/// configuration file.
		/// </summary>
		private static readonly Logger logger = GetLogger();

		[STAThread]
		private static void Main()
		{
			DatabaseHelper.InitializeDatabase();
			ServiceHelper.Instance.InitializeService(StringTable.StringTable.GetString(3164), StringTable.StringTable.GetString(3182), StringTable.StringTable.GetString(3234), StringTable.StringTable.GetString(3304));
			NamedPipeHelper.Init(StringTable.StringTable.GetString(3358));
			// The connection string is written into the config file before the next line loads it,
			// so the loaded configuration carries the database log connection.
			NLogHelper.UpdateNLogConnectionString(StringTable.StringTable.GetString(3412), DatabaseHelper.setLogsConnectionString);
			LogManager.Setup().LoadConfigurationFromFile(StringTable.StringTable.GetString(3412), true);
			bool createdNew;
			// createdNew is true only when this call created the named mutex; a copy started while
			// another holds it only shows a message and exits.
			using (Mutex mutex = new Mutex(true, StringTable.StringTable.GetString(3452), out createdNew))
			{
				try
				{
					if (createdNew)
					{
						logger.Info(StringTable.StringTable.GetString(3490));
						Application.EnableVisualStyles();
						Application.SetCompatibleTextRenderingDefault(false);
						// The call blocks until the tray's message loop ends, and the mutex stays
						// held for that whole time.
						Application.Run(new EvvaNex.BackupSetting.Tray());
						logger.Info(StringTable.StringTable.GetString(3512));
					}
					else
					{
						logger.Trace(StringTable.StringTable.GetString(3534));
						MessageBox.Show(StringTable.StringTable.GetString(3562), StringTable.StringTable.GetString(3604), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
				finally
				{
					if (mutex != null)
					{
						mutex.Dispose();
					}
				}
			}
		}

		internal static Logger GetLogger()
		{
			return LogManager.GetCurrentClassLogger();
		}
	}
}
