/*
 * Declares lookup of one MAC address by operational status, and of all MAC addresses for logging.
 */
using System.Collections.Generic;
namespace ELDETEC.LORDETRA.Network.Interface
{
    using Model;
    public interface INetworkHelper
    {
        MacAddress GetMacAddress(string caller, System.Net.NetworkInformation.OperationalStatus status);
        List<MacAddress> GetAllMacAddressesForLog();
    }
}
