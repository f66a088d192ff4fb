/*
 * Creates or removes the scheme's key under Internet Explorer's ProtocolExecute settings in HKLM
 * and sets WarnOnOpen to 0 for that scheme.
 */
using Microsoft.Win32;

namespace Galdalin.Engagement.ProtocolHandler.Registration
{
    internal class InternetExplorerBrowserProtocolRegistrator : IProtocolRegistrator
    {
        public void Register(string protocol)
        {
            // The 64-bit view is opened explicitly, so a 32-bit process writes to the same place
            // as a 64-bit one instead of the redirected WOW6432Node location.
            using (var usm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                using (var whitelist = usm.CreateSubKey($"SOFTWARE\\Microsoft\\Internet Explorer\\ProtocolExecute\\{protocol}"))
                {
                    whitelist?.SetValue("WarnOnOpen", 0);
                }
            }
        }

        public void Unregister(string protocol)
        {
            using (var usm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                // Passing false means a missing key is not an error, so unregistering before any
                // registration succeeds.
                usm.DeleteSubKeyTree($"SOFTWARE\\Microsoft\\Internet Explorer\\ProtocolExecute\\{protocol}", false);
            }
        }
    }
}
