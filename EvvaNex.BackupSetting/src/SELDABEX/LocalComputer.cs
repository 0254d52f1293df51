using Registration;

namespace SELDABEX
{
    /// <summary>
    /// This computer as the statistics name it: its id is the machine's registration id and its
    /// address the first local IPv4 address.
    /// </summary>
    public static class LocalComputer
    {
        public static string ComputerId => clsRDHReg.LoadRegGuid();

        public static string IpAddress => NetHelper.LocalIpS[0];
    }
}
