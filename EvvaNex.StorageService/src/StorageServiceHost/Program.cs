/*
 * Initializes the database, points the SerLogs NLog configuration at its connection string and
 * loads it, then runs the storage Windows service until it stops.
 */
using System.ServiceProcess;
using NLog;
using NLog.Config;
using NLog.Targets;
using EvvaNex.Business;
using EvvaNex.Common;

namespace StorageServiceHost
{
    internal abstract class ServiceBootstrap
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        static void Main()
        {
            DatabaseHelper.InitializeDatabase();

            // Must precede the configuration load below so the loaded targets get this connection
            // string.
            NLogHelper.UpdateNLogConnectionString(NLogType.SerLogs.ToString(), DatabaseHelper.serLogsConnectionString);
            LogManager.Setup().LoadConfigurationFromFile(NLogType.SerLogs.ToString(), true);

            logger.Info("Industrial service loaded.");
            using (var service = new EvvaNex.StorageService())
            {
                // Blocks until the service control manager stops the service.
                ServiceBase.Run(service);
            }
            logger.Info("Industrial service closed.");
        }
    }
}
