using NLog;
using EvvaNex;
using EvvaNex.Business;
using EvvaNex.Common;
using System;
using System.ServiceProcess;

namespace ServiceStartup
{
    static class BackupServiceBootstrap
    {
        static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            try
            {
                // Initialize the database
                DatabaseHelper.InitializeDatabase();

                // The connection string is updated before the logging configuration is loaded, so
                // database log targets use the setting from DatabaseHelper.
                NLogHelper.UpdateNLogConnectionString("DBEntity.xml", DatabaseHelper.serLogsConnectionString);
                // Load NLog configuration
                LogManager.Setup().LoadConfigurationFromFile("DBEntity.xml");

                // Start service
                using (var service = new BackupService())
                {
                    ServiceBase[] servicesToRun = { service };
                    // ServiceBase.Run blocks until the service stops, so the lines after this
                    // using block run only at shutdown.
                    ServiceBase.Run(servicesToRun);
                }
                logger.Info("Hello World");
            }
            catch (Exception ex)
            {
                // Any startup or run failure is only logged here, and Main then returns normally.
                logger.Error(ex);
            }
            finally
            {
                logger.Info("KL");
            }
        } 
    }
}
