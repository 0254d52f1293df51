using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using EvvaNex.Common;
using EvvaNex.FtpService;
using EvvaNex.FtpService.Arguments;
using FluentFTP;
using FluentFTP.Exceptions;
using Newtonsoft.Json;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Config;
using SuperSocket.SocketBase.Protocol;
using Xunit;

namespace EvvaNex.Tests
{
    public class FtpServiceTests : IDisposable
    {
        /// <summary>
        /// A folder per instance keeps concurrent test classes and earlier runs apart.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "evvanex-ftp-" + Guid.NewGuid().ToString("N"));
        private readonly RBFtpServer _server = new RBFtpServer();
        /// <summary>
        /// The OS picks an unused loopback port, and the listener is stopped so the server can bind
        /// that port.
        /// </summary>
        private readonly int _port = FreePort();

        public FtpServiceTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "served", "sub"));
            File.WriteAllText(Path.Combine(_dir, "served", "sub", "a.txt"), "hello");
            // This file lies one level above the served folder, so the last download test can
            // check that the root cannot be left.
            File.WriteAllText(Path.Combine(_dir, "secret.txt"), "secret");
            int dataPort = FreePort();
            // The settings of EvvaNexFtpServer.CreateAppServer.
            var config = new ServerConfig
            {
                Ip = "127.0.0.1", Port = _port, MaxConnectionNumber = 100, Mode = SocketMode.Tcp,
                MaxRequestLength = 10 * 1024 * 1024, SendBufferSize = 64 * 1024, ReceiveBufferSize = 64 * 1024,
                LogAllSocketException = false, LogBasicSessionActivity = false, LogCommand = false, TextEncoding = "UTF-8",
                Options = new NameValueCollection(),
            };
            // The start and end of the range are the same, so every passive data connection uses
            // dataPort.
            config.Options[BackupCommand.PASSIVE_PORT_RANGE] = string.Format("{0},{1}", dataPort, dataPort);
            config.Options[BackupCommand.OPTION_SERVERTYPE] = BackupCommand.SERVERTYPE_STORAGE;
            config.Options[BackupCommand.OPTION_TRANSPWD] = "pw";
            // The client's "/" maps to this folder.
            config.Options[BackupCommand.OPTION_SERVERPATH] = Path.Combine(_dir, "served");
            var root = new RootConfig
            {
                MaxWorkingThreads = 100, MinWorkingThreads = 10, MaxCompletionPortThreads = 100, MinCompletionPortThreads = 10,
                DisablePerformanceDataCollector = false, PerformanceDataCollectInterval = 60,
            };
            Assert.True(_server.Setup(root, config));
            _server.Start();
        }

        public void Dispose()
        {
            // The server is stopped before the folder it serves is deleted.
            _server.Stop();
            _server.Dispose();
            Directory.Delete(_dir, true);
        }

        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private AsyncFtpClient Client(string user, string password) => new AsyncFtpClient("127.0.0.1", _port, new FtpConfig
        {
            ConnectTimeout = 3000, ReadTimeout = 3000, DataConnectionConnectTimeout = 3000, DataConnectionReadTimeout = 3000,
            DataConnectionType = FtpDataConnectionType.PASV, SanitizeTraversal = false,
        }) { Credentials = new NetworkCredential(user, password) };

        [Fact]
        public async Task PasswordAloneDecidesLogin()
        {
            using (var client = Client("EvvaNex", "pw"))
            {
                await client.Connect();
                Assert.Equal("/", await client.GetWorkingDirectory());
            }
            // The user names differ on purpose; only the password decides whether the login
            // succeeds.
            using (var client = Client("transfer", "wrong"))
            {
                await Assert.ThrowsAsync<FtpAuthenticationException>(() => client.Connect());
            }
        }

        [Fact]
        public async Task CustomVerbReachesHandlerAndUnknownVerbIsRefused()
        {
            StringRequestInfo seen = null;
            // The handler is added per test, and every instance has its own server.
            _server.OnExecuteCommand += (sender, e) =>
            {
                seen = e.RequestInfo;
                e.Session.Send(FtpCoreResource.ExecuteOk_200, JsonConvert.SerializeObject(new GetTaskCommandArguments { ServerPort = 2121 }));
            };
            using (var client = Client("transfer", "pw"))
            {
                await client.Connect();
                // The arguments go out as GetExecutesCommandArguments and the reply is read as
                // GetTaskCommandArguments: Tid 7 goes out and ServerPort 2121 comes back.
                var task = await client.ExecuteCommand<GetExecutesCommandArguments, GetTaskCommandArguments>("GTSK", new GetExecutesCommandArguments { Tid = 7 });
                Assert.Equal("GTSK", seen.Key);
                Assert.Equal(7, JsonConvert.DeserializeObject<GetExecutesCommandArguments>(seen.Body).Tid);
                Assert.Equal(2121, task.ServerPort);
                // Any 5xx reply counts as a refusal.
                Assert.StartsWith("5", (await client.Execute("XYZW 1")).Code);
            }
        }

        [Fact]
        public async Task ServedFolderIsListedAndDownloadedButNotLeft()
        {
            using (var client = Client("transfer", "pw"))
            {
                await client.Connect();
                var item = Assert.Single(await client.GetListing("/sub"));
                Assert.Equal(FtpObjectType.File, item.Type);
                Assert.Equal(5, item.Size);
                var local = Path.Combine(_dir, "a.txt");
                Assert.Equal(FtpStatus.Success, await client.DownloadFile(local, item.FullName, FtpLocalExists.Overwrite));
                Assert.Equal("hello", File.ReadAllText(local));
                await Assert.ThrowsAsync<FtpMissingObjectException>(() => client.DownloadFile(local, "/../secret.txt", FtpLocalExists.Overwrite));
            }
        }
    }
}
