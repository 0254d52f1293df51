// Stand-in for WebScraping.PageScraper (outside code, not served): ScrapeEntry gives this machine's
// outward IPv4 address (the address of the first working interface that has a gateway) as Key and
// a description of that interface as Value. It makes no web call.
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace WebScraping
{
    public static class PageScraper
    {
        public class ScrapedEntry
        {
            public string Key { get; set; } = "";

            public string Value { get; set; } = "";
        }

        public static ScrapedEntry ScrapeEntry()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                IPInterfaceProperties props = nic.GetIPProperties();
                if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback || props.GatewayAddresses.Count == 0)
                {
                    continue;
                }
                UnicastIPAddressInformation address = props.UnicastAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
                if (address != null)
                {
                    return new ScrapedEntry { Key = address.Address.ToString(), Value = nic.Name + " " + nic.Description };
                }
            }
            return new ScrapedEntry();
        }
    }
}
