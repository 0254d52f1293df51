/*
 * Holds one virtual machine record: an integer state and five string fields, all settable without
 * checks.
 */
using HyperVManager;

namespace HyperVManager
{
    public class VirtualMachineInfo
    {
        public int state { get; set; }
        public string Timestamp { get; set; }
        public string IpAddress { get; set; }
        public string Expiry { get; set; }
        public string Description { get; set; }
        public string Other { get; set; }

    }
}
