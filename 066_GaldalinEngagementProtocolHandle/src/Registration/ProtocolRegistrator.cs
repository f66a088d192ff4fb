/*
 * Registers the protocol as a URL scheme under HKEY_CLASSES_ROOT. Opening a link with that scheme
 * then starts this executable with the link as its argument, which Main passes to CommandFactory.
 * Unregister removes the whole key tree.
 */
using Microsoft.Win32;

namespace Galdalin.Engagement.ProtocolHandler.Registration
{
    public class ProtocolRegistrator : IProtocolRegistrator
    {
        public void Register(string protocol)
        {
            using (var root = Registry.ClassesRoot.CreateSubKey(protocol))
            {
                using (var icon = root?.CreateSubKey("DefaultIcon"))
                {
                    // ReSharper disable once PossibleNullReferenceException
                    icon?.SetValue("", $"{System.Reflection.Assembly.GetAssembly(typeof(Program)).Location},1");
                }

                root?.SetValue("", $"{protocol}:Protocol");
                // An empty "URL Protocol" value is what marks this class key as a URL scheme.
                root?.SetValue("URL Protocol", "");

                using (var openKey = root?.CreateSubKey(@"shell\open\command"))
                {
                    // ReSharper disable once PossibleNullReferenceException
                    openKey?.SetValue("",
                                     $"\"{System.Reflection.Assembly.GetAssembly(typeof(Program)).Location}\" %1");
                }
            }
        }

        public void Unregister(string protocol)
        {
            // With false, a missing key does not throw.
            Registry.ClassesRoot.DeleteSubKeyTree(protocol, false);
        }
    }
}
