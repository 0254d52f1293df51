/*
 * Wraps an RBFtpServer built from a backup storage task. The constructor sets up the server from
 * the task's address, ports, password and path, then hands every executed command to the backup
 * service. Start and Stop only act when setup succeeded. Dispose stops and disposes the server
 * once. If setup fails, the wrapper stays inert with a null server.
 */
using System;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Config;
using NLog;
using EvvaNex.FtpService;
using System.Collections.Specialized;

namespace EvvaNex
{
    public class EvvaNexFtpServer : IDisposable
    {
        private static readonly Logger _transLog = LogManager.GetCurrentClassLogger();

        private RBFtpServer _appServer = null;
        private bool _disposed = false;

        public EvvaNexFtpServer(EvvaNex.Business.BackupStorageTask transTask, BackupService backupService)
        {
            _appServer = CreateAppServer(transTask);
            // A failed setup leaves no command handler attached, so Start, Stop and Dispose then
            // do nothing.
            if (_appServer == null)
            {
                return;
            }
            _appServer.OnExecuteCommand += (sender, e) =>
            {               
                backupService.ExecuteCommand(e.Session, e.RequestInfo);
            };
        }

        private static RBFtpServer CreateAppServer(EvvaNex.Business.BackupStorageTask task)
        {
            string serverPath = task.ServerPath;
            string transPwd = task.TransPassword;

            // MaxRequestLength is 10 * 1024 * 1024 = 10485760 bytes. Send and receive buffers are
            // 65536 bytes each.
            ServerConfig svrConfig = new ServerConfig
            {
                Ip = task.ServerIp,
                Port = task.ServerPort,
                MaxConnectionNumber = 100,
                Mode = SocketMode.Tcp,
                MaxRequestLength = 10 * 1024 * 1024,
                SendBufferSize = 64 * 1024,
                ReceiveBufferSize = 64 * 1024,
                LogAllSocketException = false,
                LogBasicSessionActivity = false,
                LogCommand = false,
                TextEncoding = "UTF-8",
            };

            // 传送密码通过option 传送
            svrConfig.Options = new NameValueCollection();
            // The passive data port range is passed as "start,end", so ports 5000 to 5100 become
            // "5000,5100".
            svrConfig.Options[BackupCommand.PASSIVE_PORT_RANGE] = string.Format("{0},{1}", task.DataPortStart, task.DataPortEnd);
            svrConfig.Options[BackupCommand.OPTION_SERVERTYPE] = BackupCommand.SERVERTYPE_STORAGE;
            svrConfig.Options[BackupCommand.OPTION_TRANSPWD] = transPwd;
            svrConfig.Options[BackupCommand.OPTION_SERVERPATH] = serverPath;

            RootConfig rootConfig = new RootConfig
            {
                MaxWorkingThreads = 100,
                MinWorkingThreads = 10,
                MaxCompletionPortThreads = 100,
                MinCompletionPortThreads = 10,
                DisablePerformanceDataCollector = false,
                PerformanceDataCollectInterval = 60,
            };

            RBFtpServer appServer = new RBFtpServer();
            // When Setup returns false, the error is logged and null is returned, which the
            // constructor checks.
            if (!appServer.Setup(rootConfig, svrConfig))
            {
                _transLog.Error("Failed to setup!");
                return null;
            }

            return appServer;
        }

        public void Start()
        {
            if (_appServer != null)
            {
                _appServer.Start();
            }
        }

        public void Stop()
        {
            if (_appServer == null)
            {
                return;
            }
            _appServer.Stop();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls no-ops.
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                if (_appServer != null)
                {
                    // The server is stopped before it is disposed.
                    _appServer.Stop();
                    _appServer.Dispose();
                    // Clearing the field makes later Start and Stop calls skip the server.
                    _appServer = null;
                }
            }

            _disposed = true;
        }
    }
}
