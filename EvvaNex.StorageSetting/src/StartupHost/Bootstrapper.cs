/*
 * Program entry point: it first initializes the database, registers the service, sets up the named
 * pipe handler, and points the NLog configuration at the log database. A named mutex then allows
 * only one tray process at a time. The first process runs the Tray message loop until it exits,
 * and any later process shows a message and returns.
 */
using SELDABEX;
using NLog;
using EvvaNex.Business;
using EvvaNex.Common;
using System;
using System.Threading;
using System.Windows.Forms;

namespace StartupHost
{
    internal abstract class Bootstrapper
    {
        [STAThread]
        static void Main()
        {
            // 初始化数据库
            DatabaseHelper.InitializeDatabase();
            // 添加服务进程注册
            ServiceHelper.Instance.InitializeService(ResourceStrings.Strings.GetString(1758), ResourceStrings.Strings.GetString(1776), ResourceStrings.Strings.GetString(1830), ResourceStrings.Strings.GetString(1916));
            // 添加 NamedPipe 管道消息处理
            NamedPipeHelper.Init(ResourceStrings.Strings.GetString(1972));
            // 初始化Nlog记录数据路数据
            NLogHelper.UpdateNLogConnectionString(ResourceStrings.Strings.GetString(2028), DatabaseHelper.setLogsConnectionString);
            // This load runs after the connection string has been written into the same
            // configuration file, so NLog picks up the log database setting.
            LogManager.Setup().LoadConfigurationFromFile(ResourceStrings.Strings.GetString(2028), true);
            bool createdNew;
            // The mutex is requested as initially owned. createdNew is false when another process
            // already holds the name, and the mutex is held until Application.Run returns.
            using (Mutex mutex = new Mutex(true, ResourceStrings.Strings.GetString(2068), out createdNew))
            {
                if (createdNew)
                {
                    logger.Info(ResourceStrings.Strings.GetString(2108));
                    // 初始化界面
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new EvvaNex.StorageSetting.Tray());
                    logger.Info(ResourceStrings.Strings.GetString(2130));
                }
                else
                {
                    logger.Trace(ResourceStrings.Strings.GetString(2152));
                    System.Windows.Forms.MessageBox.Show(ResourceStrings.Strings.GetString(2194), ResourceStrings.Strings.GetString(188), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
