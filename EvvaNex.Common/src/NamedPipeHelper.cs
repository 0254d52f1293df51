/*
 * Client side of a one-line request and reply exchange with the background service over a local
 * named pipe. Init creates the shared instance that Instance returns, and Instance stays null
 * until Init runs. Each SendPipeMessageAsync call opens a fresh connection, writes one line made
 * of type, colon and JSON content, then reads one line back and deserializes it. A static
 * semaphore allows only one request in flight at a time across all instances. Every failure is
 * logged and turned into default(TReturn) rather than an exception.
 */
using System;
using System.IO.Pipes;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ServiceProcess;
using Newtonsoft.Json;

namespace EvvaNex.Common
{
    public class NamedPipeHelper : IDisposable
    {
        private static NamedPipeHelper instance = null;
        private string pipeName;
        /// <summary>
        /// Has a capacity of one, so a second caller waits in WaitAsync until the first caller
        /// releases it in the finally block.
        /// </summary>
        private static SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Win32 call that waits for an instance of the named pipe to become available; it returns
        /// false when no pipe of that name exists.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool WaitNamedPipe(string name, uint timeout);
        public static NamedPipeHelper Instance
        {
            get
            {
                return instance;
            }
        }

        public static bool IsNamedPipeAvailable(string pipeName)
        {
            // Builds the local-machine path, so the name svc becomes \\.\pipe\svc.
            var filename = @"\\.\pipe\" + pipeName;
            // 尝试等待一个已存在的命名管道，即检查是否有其他进程已经使用同名的命名管道。
            return WaitNamedPipe(filename, 0); 
        }

        public NamedPipeHelper(string pipeName)
        {
            this.pipeName = pipeName;
        }

        /// <summary>
        /// Replaces any earlier instance; callers that already hold the old one keep using it.
        /// </summary>
        public static void Init(string pipeName)
        {
            instance = new NamedPipeHelper(pipeName);
        }

        public async Task<TReturn> SendPipeMessageAsync<TContent,TReturn>(string type, TContent content)
        {
            await semaphore.WaitAsync();
            try
            {
                // default(TReturn) is what every failure path returns: null for a list, false for
                // bool, 0 for int. Callers test for these values to detect an unreachable service.
                TReturn result = default(TReturn);
                // Each exception type is caught below and the method falls through to return
                // default; only a closed pipe is logged at Trace rather than at Error.
                try
                {
                    // Checked first so that a missing server is reported without waiting out the
                    // connect timeout.
                    if (!IsNamedPipeAvailable(pipeName))
                    {
                        logger.Error("命名管道不存在:"+ pipeName+":"+type);
                        return result;
                    }


                    var message = $"{type}:{JsonConvert.SerializeObject(content)}";
                    logger.Trace("发送管道消息:" + pipeName + "\n" + message);
                    // The Impersonation level lets the service act with this client's identity
                    // while it handles the request.
                    using (var pipeClient = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.None, TokenImpersonationLevel.Impersonation))
                    {
                        // Gives up after 1000 ms with a TimeoutException, which is caught below.
                        await pipeClient.ConnectAsync(1000);
                        using (var writer = new StreamWriter(pipeClient))
                        using (var reader = new StreamReader(pipeClient))
                        {
                            // The reply is read up to the first line break or the end of the
                            // stream, so a multi-line reply would be cut at its first line.
                            writer.AutoFlush = true;
                            if (pipeClient.IsConnected)
                            {
                                await writer.WriteLineAsync(message);
                                await writer.FlushAsync();
                                if (pipeClient.IsConnected)
                                {
                                    string response = await reader.ReadLineAsync();
                                    logger.Trace("管道消息响应：" + response);
                                    result = JsonConvert.DeserializeObject<TReturn>(response);
                                }
                                else
                                {
                                    logger.Error("管道在读取响应之前已关闭");
                                }
                            }
                            else
                            {
                                logger.Error("管道在写入消息之前已关闭");
                            }
                        }
                    }
                }
                catch (System.TimeoutException ex)
                {
                    // 超时异常处理
                    logger.Error(ex, "管道连接超时");
                }
                catch (ObjectDisposedException ex)
                {
                    // 管道已经被关闭，记录日志或者处理异常
                    logger.Trace(ex, "无法访问关闭的管道");
                }
                catch (IOException ex)
                {
                    // 处理IO异常
                    logger.Error(ex, "管道IO错误");
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "发送管道消息出错");
                }
                return result;
            }
            finally
            {
                // Released in finally so that an early return or any exception never leaves other
                // senders blocked.
                semaphore.Release();
            }
        }

        private bool disposed = false;

        /// <summary>
        /// The semaphore is static and shared by every instance, so it lives as long as the process
        /// and disposing one instance leaves it alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Only records that disposal happened; no pipe is held between calls, because each
            // send opens and closes its own connection.
            if (!disposed)
            {
                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
