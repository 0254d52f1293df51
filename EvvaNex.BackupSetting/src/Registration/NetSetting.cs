using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace Registration
{
    public static class NetSetting
    {
        /// <summary>
        /// 1048576 bytes is 1 MiB.
        /// </summary>
        public const int BufferSize = 1048576;

        public const string ServerID = "1";

        private static string serverIp;

        private static string webDomain;

        private static string webDomainOne;

        public static string NoNetIp;

        public static string NetIpLocalDefault;

        public static string WebOutDomain;

        private static int serverPort;

        static NetSetting()
        {
            NetSetting.serverIp = "";
            NetSetting.webDomain = NetSetting.GetResourceString(15362);
            NetSetting.webDomainOne = NetSetting.GetResourceString(15362);
            NetSetting.NoNetIp = NetSetting.GetResourceString(15388);
            NetSetting.NetIpLocalDefault = NetSetting.GetResourceString(15410);
            NetSetting.WebOutDomain = NetSetting.GetResourceString(15362);
            NetSetting.serverPort = 65501;
        }

        public static string WebDomain
        {
            get
            {
                string result;
                // Falls back to webDomainOne only when webDomain is exactly "".
                if (!("" == NetSetting.webDomain))
                {
                    result = NetSetting.webDomain;
                }
                else
                {
                    result = NetSetting.webDomainOne;
                }
                return result;
            }
        }

        /// <summary>
        /// frp服务端口
        /// </summary>
        public static int serverPort_Frps
        {
            get
            {
                int _tempPort = GetPortByWebDomain(1); ;
                bool _isFound = _tempPort > 1;
                // Ports 0 and 1 both count as not found, because the fetch returns 0 on any
                // failure. In that case 65502 is used.
                int _result = (_isFound) ? _tempPort : 65502;
                return _result;
            }
        }

        public static int ServerPort
        {
            get
            {
                int _tempPort = GetPortByWebDomain(0); ;
                bool _isFound = _tempPort > 1;
                // A fetched port greater than 1 always overrides the stored value, so the setter
                // only changes the fallback, which is 65501 unless set. Each read of this property
                // makes a web request.
                int _result = (_isFound) ? _tempPort : NetSetting.serverPort;
                return _result;
            }
            set
            {
                NetSetting.serverPort = value;
            }
        }
        
        /// <summary>
        /// 获取WebDomain中的端口
        /// </summary>
        /// <param name="index">返回结果分隔后的索引，0为服务端口，1为frp端口</param>
        /// <returns></returns>
        public static int GetPortByWebDomain(int index = 0)
        {
            string _tempDomain = null;
            // An empty or blank domain returns 0 without any request, and callers treat 0 as not
            // found.
            bool _domainIsEmpty = NetSetting.WebDomain.Trim() == "";
            if (_domainIsEmpty)
            {
                return 0;
            }
            _tempDomain = NetSetting.WebDomain;
            // Order matters: the suffix is added only if missing, the path string is always
            // appended after it, and the prefix is added only if missing, so a domain that already
            // carries the prefix keeps it.
            if (!_tempDomain.EndsWith(NetSetting.GetResourceString(8348)))
            {
                _tempDomain = _tempDomain + NetSetting.GetResourceString(8348);
            }
            _tempDomain = _tempDomain + NetSetting.GetResourceString(15256);
            if (!_tempDomain.StartsWith(NetSetting.GetResourceString(15306)))
            {
                _tempDomain = NetSetting.GetResourceString(15306) + _tempDomain;
            }
            int _port = 0;
            try
            {
                _tempDomain = SELDABEX.NetHelper.HttpGetText(_tempDomain);
                // Every character of the resource string acts as a separator. If there are too few
                // fields the result is 0, and a field that is not a number makes int.Parse throw,
                // which the catch below also turns into 0.
                string[] _urlPorts = _tempDomain.Split(NetSetting.GetResourceString(256).ToCharArray());
                bool _urlPortsIsFound = _urlPorts.Length > index;
                _port = (_urlPortsIsFound) ? int.Parse(_urlPorts[index]) : 0;
            }
            catch
            {
                _port = 0;
            }
            return _port;
        }

        /// <summary>
        /// 服务端 ip地址
        /// </summary>
        public static string ServerIp
        {
            get
            {
                string _ipNew = null;
                // The cached address is reused unless it is empty or equals NoNetIp. Otherwise
                // WebDomain is resolved, then webDomainOne, and the result is cached even when it
                // is empty, so the next read tries again.
                bool _isUseLocalAddress = NetSetting.serverIp != "" && NetSetting.serverIp != NetSetting.NoNetIp;
                if (_isUseLocalAddress)
                {
                    _ipNew = NetSetting.serverIp;
                }
                else
                {
                    bool _isWebDomainEmpty = NetSetting.WebDomain == "";
                    if (!_isWebDomainEmpty)
                    {
                        NetSetting.serverIp = NetSetting.GetIp(NetSetting.WebDomain);
                        if (NetSetting.serverIp == "" || NetSetting.serverIp == NetSetting.NoNetIp)
                        {
                            NetSetting.serverIp = NetSetting.GetIp(NetSetting.webDomainOne);
                        }
                    }
                    _ipNew = NetSetting.serverIp;
                }
                return _ipNew;
            }
        }

        /// <summary>
        /// 获取网站域名对应的ip
        /// </summary>
        /// <returns></returns>
        public static string GetServerIp()
        {
            // This reads the webDomain field directly, with no fallback to webDomainOne and no
            // caching.
            string result = NetSetting.GetIp(NetSetting.webDomain);
            return result;
        }

        public static string ServerIpPort
        {
            get
            {
                return NetSetting.ServerIp + NetSetting.GetResourceString(7884) + NetSetting.ServerPort.ToString();
            }
        }

        public static string WebIp
        {
            get
            {
                string result;
                if (NetSetting.WebDomain != "")
                {
                    result = NetSetting.WebDomain;
                }
                else
                {
                    result = NetSetting.ServerIp;
                }
                return result;
            }
        }

        /// <summary>
        /// 获取本地的IP地址
        /// </summary>
        /// <returns></returns>
        public static string GetLocalIp()
        {
            // The first address whose family name matches wins. If none match, or DNS fails,
            // NetIpLocalDefault is returned.
            string ip = NetIpLocalDefault;
            try
            {

                IPAddress[] addressList = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                for (int index = 0; index < addressList.Length; ++index)
                {
                    IPAddress ipaddress = addressList[index];
                    if (ipaddress.AddressFamily.ToString() == NetSetting.GetResourceString(12202))
                    {
                        ip = ipaddress.ToString();
                        break;
                    }
                }
            }
            catch
            {
            }
            return ip;
        }

        /// <summary>
        /// 获取本机所有可用ip
        /// </summary>
        /// <returns></returns>
        public static List<string> GetLocalIpt()
        {
            List<string> result = new List<string>();
            try
            {

                IPAddress[] addressList = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
                for (int index = 0; index < addressList.Length; ++index)
                {
                    IPAddress ipaddress = addressList[index];
                    if (ipaddress.AddressFamily.ToString() == NetSetting.GetResourceString(12202))
                    {
                        // Duplicates are dropped and the DNS order is kept.
                        if (!result.Contains(ipaddress.ToString()))
                        {
                            result.Add(ipaddress.ToString());
                        }
                    }
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// 传入域名返回IP
        /// </summary>
        /// <param name="WebName"></param>
        /// <returns></returns>
        public static string GetIp(string WebName)
        {
            string ip = "";
            try
            {
                IPAddress address = null;
                // A literal address is returned without a DNS lookup. For a host name the first
                // address is taken, and any failure yields "".
                bool IsIP = IPAddress.TryParse(WebName, out address);
                if (IsIP)
                {
                    ip = address.ToString();
                }
                else
                {
                    IPHostEntry ipHostEntry = System.Net.Dns.GetHostByName(WebName);
                    address = ipHostEntry.AddressList[0];
                    ip = address.ToString();
                }
            }
            catch
            {
                ip = "";
            }
            return ip;
        }

        /// <summary>
        /// 测试连接是否可以连接服务端
        /// </summary>
        /// <returns></returns>
        public static string TryConnectNetServer()
        {
            string result = "";
            int _port = NetSetting.ServerPort;
            // An empty or unparseable ServerIp, such as when the server name cannot be resolved,
            // is reported as no connection.
            IPAddress _ip;
            if (!IPAddress.TryParse(NetSetting.ServerIp, out _ip))
            {
                return NetSetting.GetResourceString(15342);
            }
            bool _isConnected = false;
            IPEndPoint _lpEndPoint = new IPEndPoint(_ip, _port);

            // The socket is IPv4 only, so the endpoint address must be IPv4 for Connect to
            // succeed.
            using (Socket _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                try
                {
                    // Connect errors are swallowed, so the outcome rests only on Connected. A call
                    // can block until the system connect timeout.
                    _socket.Connect(_lpEndPoint);
                }
                catch
                {
                }
                _isConnected = _socket.Connected;
                _socket.Close();
                if (_isConnected)
                {
                    result = NetSetting.GetResourceString(15324);
                }
                else
                {
                    result = NetSetting.GetResourceString(15342);
                }
            }
            return result;
        }

        /// <summary>
        /// 获取IPV4
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string IP(this EndPoint s)
        {
            string myip = "";
            string[] ipsPort = s.ToString().Split(':');
            if (ipsPort.Length > 0)
            {

                myip = ipsPort[0];
            }
            else
            {
                myip = s.ToString();
            }
            return myip;
        }

        /// <summary>
        /// 获取端口
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static int Port(this EndPoint s)
        {
            int myPort = 0;
            string[] ports = s.ToString().Split(':');
            try
            {
                if (ports.Length > 1)
                {
                    myPort = int.Parse(ports[1]);
                }
            }
            catch
            {
            }
            return myPort;
        }

        internal static string GetResourceString(int id)
        {
            return StringTable.StringTable.dVhNE0iC6y(id);
        }
    }
}
