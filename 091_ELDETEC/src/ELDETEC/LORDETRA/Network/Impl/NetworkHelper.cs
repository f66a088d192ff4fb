using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using ELDETEC.LORDETRA.Network.Interface;
using ELDETEC.LORDETRA.Network.Model;

namespace ELDETEC.LORDETRA.Network.Impl
{
    /// <summary>
    /// Reads the adapters' physical addresses; loopback and adapters without an address are skipped.
    /// </summary>
    public class NetworkHelper : INetworkHelper
    {
        /// <summary>
        /// The first adapter with the given status, or null when there is none.
        /// </summary>
        public MacAddress GetMacAddress(string caller, OperationalStatus status)
        {
            return GetAllMacAddressesForLog().FirstOrDefault(m => m.Status == status);
        }

        public List<MacAddress> GetAllMacAddressesForLog()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => new MacAddress { AdapterName = n.Name, Address = n.GetPhysicalAddress().ToString(), Status = n.OperationalStatus })
                .Where(m => !string.IsNullOrEmpty(m.Address))
                .ToList();
        }
    }
}
