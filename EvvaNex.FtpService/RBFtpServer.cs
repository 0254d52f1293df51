using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using SuperSocket.SocketBase;
using SuperSocket.SocketBase.Config;
using SuperSocket.SocketBase.Protocol;

namespace EvvaNex.FtpService
{
    public class ExecuteCommandEventArgs : EventArgs
    {
        public FtpSession Session { get; set; }
        public StringRequestInfo RequestInfo { get; set; }
    }

    /// <summary>
    /// FTP endpoint of one backup task: serves the folder OPTION_SERVERPATH as "/" to clients that log in with
    /// OPTION_TRANSPWD (any user name), passive mode only, and hands the custom verbs to OnExecuteCommand.
    /// </summary>
    public class RBFtpServer : AppServer<FtpSession>
    {
        /// <summary>
        /// These verbs reach OnExecuteCommand only after login; without a subscriber they get 502.
        /// </summary>
        private static readonly HashSet<string> CustomVerbs = new HashSet<string> { "GTSK", "UTSK", "ETSK", "GEXC", "UEST", "UETS" };
        private const string NotFound = "550 File or directory not found";
        private string _root, _password;
        private int _portStart, _portEnd;

        public event EventHandler<ExecuteCommandEventArgs> OnExecuteCommand;

        public override bool Setup(RootConfig rootConfig, ServerConfig config)
        {
            var options = config.Options;
            // Expects "start,end"; for example, "50000,50010" gives eleven ports tried in order. A
            // missing or malformed range or server path makes Setup return false.
            var range = (options?[BackupCommand.PASSIVE_PORT_RANGE] ?? "").Split(',');
            if (range.Length != 2 || !int.TryParse(range[0], out _portStart) || !int.TryParse(range[1], out _portEnd)
                || string.IsNullOrEmpty(options[BackupCommand.OPTION_SERVERPATH]))
            {
                return false;
            }
            // The trailing separator is trimmed so Local can test the prefix as _root plus exactly
            // one separator.
            _root = Path.GetFullPath(options[BackupCommand.OPTION_SERVERPATH]).TrimEnd(Path.DirectorySeparatorChar);
            _password = options[BackupCommand.OPTION_TRANSPWD];
            return base.Setup(rootConfig, config);
        }

        protected override void OnNewSessionConnected(FtpSession session) => session.Send("220 EvvaNex FTP service ready");

        protected override void OnSessionClosed(FtpSession session) => session.DataListener?.Stop();

        protected override void ExecuteCommand(FtpSession s, StringRequestInfo request)
        {
            string verb = request.Key.ToUpperInvariant(), arg = request.Body ?? string.Empty;
            try
            {
                // The user name is ignored; USER only clears a previous login.
                if (verb == "USER") { s.LoggedIn = false; s.Send("331 Password required"); return; }
                // arg is never null here, so a null _password matches no password.
                if (verb == "PASS") { s.LoggedIn = arg == _password; s.Send(s.LoggedIn ? "230 Logged in" : "530 Login incorrect"); return; }
                if (verb == "QUIT") { s.Send("221 Bye"); s.Close(); return; }
                if (!s.LoggedIn) { s.Send("530 Not logged in"); return; }
                if (CustomVerbs.Contains(verb))
                {
                    var handler = OnExecuteCommand;
                    if (handler == null) s.Send("502 Command not implemented");
                    else handler(this, new ExecuteCommandEventArgs { Session = s, RequestInfo = request });
                    return;
                }
                // Leading option tokens are dropped: "-l -a docs" becomes "docs".
                if (verb == "LIST") arg = string.Join(" ", arg.Split(' ').SkipWhile(a => a.StartsWith("-"))); // LIST -a, -l
                // local is null when the path would leave the served folder. The Exists checks
                // below are false for null, and STOR and MKD test it directly.
                string path = Combine(s.CurrentDir, arg), local = Local(path);
                switch (verb)
                {
                    case "FEAT": s.Send("211-Features:\r\n UTF8\r\n SIZE\r\n MDTM\r\n REST STREAM\r\n211 End"); break;
                    case "OPTS": s.Send(arg.ToUpperInvariant().StartsWith("UTF8") ? "200 UTF8 on" : "501 Option not supported"); break;
                    case "SYST": s.Send("215 Windows_NT"); break;
                    case "NOOP":
                    case "TYPE": s.Send("200 OK"); break;
                    case "PWD": s.Send("257 \"{0}\" is current directory", s.CurrentDir); break;
                    case "CWD":
                        if (Directory.Exists(local)) { s.CurrentDir = path; s.Send("250 OK"); } else s.Send(NotFound);
                        break;
                    case "PASV": Passive(s); break;
                    case "LIST":
                        if (!Directory.Exists(local)) { s.Send(NotFound); break; }
                        var listing = new StringBuilder();
                        foreach (var e in new DirectoryInfo(local).GetFileSystemInfos())
                        {
                            // DOS-style listing with 12-hour time. InvariantCulture keeps the
                            // AM/PM marker and time separator independent of the server locale.
                            listing.AppendFormat(CultureInfo.InvariantCulture, "{0:MM-dd-yy  hh:mmtt}  {1,-14} {2}\r\n", e.LastWriteTime,
                                e is FileInfo f ? f.Length.ToString(CultureInfo.InvariantCulture) : "<DIR>", e.Name);
                        }
                        Transfer(s, data => { var bytes = s.Encoding.GetBytes(listing.ToString()); data.Write(bytes, 0, bytes.Length); });
                        break;
                    case "SIZE":
                        if (File.Exists(local)) s.Send("213 {0}", new FileInfo(local).Length); else s.Send(NotFound);
                        break;
                    case "MDTM":
                        // UTC, as 14 digits without separators.
                        if (File.Exists(local)) s.Send("213 {0:yyyyMMddHHmmss}", File.GetLastWriteTimeUtc(local)); else s.Send(NotFound);
                        break;
                    case "REST":
                        if (long.TryParse(arg, out s.RestOffset)) s.Send("350 Restarting at {0}", s.RestOffset); else s.Send("501 Invalid offset");
                        break;
                    case "RETR":
                        if (!File.Exists(local)) { s.Send(NotFound); break; }
                        // The REST offset applies only to the command right after REST, because
                        // any other verb clears it at the end. An offset past the end of the file
                        // sends no data.
                        long offset = s.RestOffset;
                        Transfer(s, data => { using (var file = File.OpenRead(local)) { file.Seek(offset, SeekOrigin.Begin); file.CopyTo(data); } });
                        break;
                    case "STOR":
                        if (local == null || !Directory.Exists(Path.GetDirectoryName(local))) { s.Send(NotFound); break; }
                        // File.Create truncates an existing file, so STOR ignores REST and always
                        // writes from the start.
                        Transfer(s, data => { using (var file = File.Create(local)) data.CopyTo(file); });
                        break;
                    case "MKD":
                        if (local == null) { s.Send(NotFound); break; }
                        Directory.CreateDirectory(local);
                        s.Send("257 \"{0}\" created", path);
                        break;
                    case "DELE":
                        if (!File.Exists(local)) { s.Send(NotFound); break; }
                        File.Delete(local);
                        s.Send("250 Deleted");
                        break;
                    default: s.Send("502 Command not implemented"); break;
                }
                if (verb != "REST") s.RestOffset = 0;
            }
            catch (Exception) { s.Send("451 Requested action aborted"); }
        }

        // Virtual path of arg seen from cwd; ".." never climbs above "/".
        private static string Combine(string cwd, string arg)
        {
            var parts = new List<string>();
            // Both slash kinds split segments. From "/a/b", "../c" gives "/a/c" and "/../../x"
            // gives "/x".
            foreach (var p in (arg.StartsWith("/") || arg.StartsWith("\\") ? arg : cwd + "/" + arg).Split('/', '\\'))
            {
                if (p == "..") { if (parts.Count > 0) parts.RemoveAt(parts.Count - 1); }
                else if (p != "" && p != ".") parts.Add(p);
            }
            return "/" + string.Join("/", parts);
        }

        // Local path of a virtual path, or null if it would lie outside the served folder.
        private string Local(string path)
        {
            // GetFullPath resolves whatever Combine left. The prefix test includes the separator,
            // so a root of "D:\share" does not admit "D:\share2".
            var full = Path.GetFullPath(_root + Path.DirectorySeparatorChar + path.TrimStart('/').Replace('/', Path.DirectorySeparatorChar))
                .TrimEnd(Path.DirectorySeparatorChar);
            return full == _root || full.StartsWith(_root + Path.DirectorySeparatorChar) ? full : null;
        }

        private void Passive(FtpSession s)
        {
            s.DataListener?.Stop();
            s.DataListener = null;
            var ip = ((IPEndPoint)s.Client.Client.LocalEndPoint).Address;
            // An IPv4-mapped address is unwrapped so the 227 reply carries four octets.
            if (ip.IsIPv4MappedToIPv6) ip = ip.MapToIPv4();
            for (int port = _portStart; port <= _portEnd; port++)
            {
                var listener = new TcpListener(ip, port);
                // Backlog 1: each listener serves a single data connection.
                try { listener.Start(1); }
                catch (SocketException) { continue; } // in use
                s.DataListener = listener;
                // The port is sent as high and low byte: 50001 gives 195,81 (195 × 256 + 81).
                s.Send("227 Entering Passive Mode ({0},{1},{2})", ip.ToString().Replace('.', ','), port >> 8, port & 255);
                return;
            }
            s.Send("425 No free data port");
        }

        // Answers 150, runs the transfer on the next data connection, answers 226.
        private static void Transfer(FtpSession s, Action<Stream> transfer)
        {
            // Taken off the session so each PASV serves exactly one transfer; the finally always
            // stops it.
            var listener = s.DataListener;
            s.DataListener = null;
            if (listener == null) { s.Send("425 Use PASV first"); return; }
            try
            {
                s.Send("150 Opening data connection");
                // Poll takes microseconds, so 30,000,000 waits up to 30 s for the client to
                // connect.
                if (!listener.Server.Poll(30 * 1000 * 1000, SelectMode.SelectRead)) { s.Send("425 No data connection"); return; }
                // 226 follows only a completed transfer. An exception skips it and, after the
                // listener is stopped, reaches the 451 reply in ExecuteCommand.
                using (var data = listener.AcceptTcpClient()) transfer(data.GetStream());
                s.Send("226 Transfer complete");
            }
            finally { listener.Stop(); }
        }
    }
}
