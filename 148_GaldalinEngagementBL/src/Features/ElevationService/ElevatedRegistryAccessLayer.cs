// The registry counterpart of ElevatedServiceStartLayer, which 070's login presenter uses to remember a central server
// name under HKLM; its source is not in the tree.
using Microsoft.Win32;

namespace Galdalin.Engagement.BL.Features.ElevationService
{
    /// <summary>Changes the registry of this machine through the elevated socket service.</summary>
    public class ElevatedRegistryAccessLayer : IElevationRegistryAccess
    {
        private readonly IElevationClientFactory _clientFactory = new ElevationClientFactory();

        public void Dispose()
        {
        }

        public void ElevatedRegistrySetValue(string keyName, string valueName, object value, RegistryValueKind valueKind)
        {
            using (var client = _clientFactory.ElevationClient(System.Environment.MachineName))
                client.ElevatedRegistrySetValue(keyName, valueName, value, valueKind);
        }

        public void ElevatedRegistryDeleteValue(string keyName, string valueName)
        {
            using (var client = _clientFactory.ElevationClient(System.Environment.MachineName))
                client.ElevatedRegistryDeleteValue(keyName, valueName);
        }

        public void ElevatedRegistryCreateKey(string keyName)
        {
            using (var client = _clientFactory.ElevationClient(System.Environment.MachineName))
                client.ElevatedRegistryCreateKey(keyName);
        }

        public void ElevatedRegistryDeleteKey(string keyName, bool recursive)
        {
            using (var client = _clientFactory.ElevationClient(System.Environment.MachineName))
                client.ElevatedRegistryDeleteKey(keyName, recursive);
        }
    }
}
