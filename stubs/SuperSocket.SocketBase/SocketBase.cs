// Stand-in for SuperSocket 1.6's SuperSocket.SocketBase (no registry serves it), written from its callers
// (EvvaNexFtpServer, BackupService, RBFtpServer): the configs, SocketMode, StringRequestInfo, and an app
// server that is a real TCP line server: each line received becomes a StringRequestInfo (Key = first word,
// Body = the rest) handed to ExecuteCommand; sessions send CRLF-terminated lines.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SuperSocket.SocketBase.Config;
using SuperSocket.SocketBase.Protocol;

namespace SuperSocket.SocketBase.Config
{
    public class ServerConfig
    {
        public string Ip { get; set; }
        public int Port { get; set; }
        public int MaxConnectionNumber { get; set; }
        public SocketMode Mode { get; set; }
        public int MaxRequestLength { get; set; }
        public int SendBufferSize { get; set; }
        public int ReceiveBufferSize { get; set; }
        public bool LogAllSocketException { get; set; }
        public bool LogBasicSessionActivity { get; set; }
        public bool LogCommand { get; set; }
        public string TextEncoding { get; set; }
        public NameValueCollection Options { get; set; }
    }

    public class RootConfig
    {
        public int MaxWorkingThreads { get; set; }
        public int MinWorkingThreads { get; set; }
        public int MaxCompletionPortThreads { get; set; }
        public int MinCompletionPortThreads { get; set; }
        public bool DisablePerformanceDataCollector { get; set; }
        public int PerformanceDataCollectInterval { get; set; }
    }
}

namespace SuperSocket.SocketBase.Protocol
{
    public class StringRequestInfo
    {
        public StringRequestInfo(string key, string body) { Key = key; Body = body; }
        public string Key { get; }
        public string Body { get; }
    }
}

namespace SuperSocket.SocketBase
{
    public enum SocketMode { Tcp }

    public class AppSession
    {
        private readonly object _sendLock = new object();
        public TcpClient Client { get; internal set; }
        public Encoding Encoding { get; internal set; }

        public void Send(string message)
        {
            var bytes = Encoding.GetBytes(message + "\r\n");
            lock (_sendLock) Client.GetStream().Write(bytes, 0, bytes.Length);
        }

        public void Send(string format, params object[] args) => Send(string.Format(format, args));

        public void Close() => Client.Close();
    }

    public abstract class AppServer<TSession> : IDisposable where TSession : AppSession, new()
    {
        private TcpListener _listener;
        private readonly List<TSession> _sessions = new List<TSession>();
        public ServerConfig Config { get; private set; }

        public virtual bool Setup(RootConfig rootConfig, ServerConfig config)
        {
            Config = config;
            return config.Mode == SocketMode.Tcp && config.Port > 0 && config.Port < 65536;
        }

        public void Start()
        {
            IPAddress ip;
            if (!IPAddress.TryParse(Config.Ip ?? "", out ip)) ip = IPAddress.Any;
            _listener = new TcpListener(ip, Config.Port);
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start(_listener);
        }

        public void Stop()
        {
            _listener?.Stop();
            _listener = null;
            lock (_sessions)
            {
                foreach (var s in _sessions) s.Close();
                _sessions.Clear();
            }
        }

        public void Dispose() => Stop();

        protected virtual void OnNewSessionConnected(TSession session) { }

        protected virtual void OnSessionClosed(TSession session) { }

        protected abstract void ExecuteCommand(TSession session, StringRequestInfo requestInfo);

        private void AcceptLoop(object state)
        {
            var listener = (TcpListener)state;
            try
            {
                while (true)
                {
                    // Every connection is accepted here, since MaxConnectionNumber is never
                    // checked; SuperSocket refuses connections beyond that number.
                    var client = listener.AcceptTcpClient();
                    client.NoDelay = true; // replies are short lines; do not hold them back
                    var session = new TSession { Client = client, Encoding = Encoding.GetEncoding(Config.TextEncoding ?? "UTF-8") };
                    lock (_sessions) _sessions.Add(session);
                    new Thread(() => Run(session)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { } // the listener was stopped
        }

        private void Run(TSession session)
        {
            try
            {
                OnNewSessionConnected(session);
                var reader = new StreamReader(session.Client.GetStream(), session.Encoding);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length == 0) continue;
                    int space = line.IndexOf(' ');
                    ExecuteCommand(session, space < 0
                        ? new StringRequestInfo(line, string.Empty)
                        : new StringRequestInfo(line.Substring(0, space), line.Substring(space + 1)));
                }
            }
            catch (Exception) { } // the connection was closed
            finally
            {
                lock (_sessions) _sessions.Remove(session);
                OnSessionClosed(session);
                session.Close();
            }
        }
    }
}
