using System.Net.Sockets;
using SuperSocket.SocketBase;

namespace EvvaNex.FtpService
{
    public class FtpSession : AppSession
    {
        public bool LoggedIn;
        public string CurrentDir = "/";
        public long RestOffset;
        public TcpListener DataListener; // opened by PASV, used by the next LIST/RETR/STOR
    }
}
