using System.Linq;

using Microsoft.Win32;

namespace Galdalin.Engagement.ProtocolHandler.Registration
{
    internal class EdgeBrowerProtocolRegistrator : IProtocolRegistrator
    {
        private const int MaxAllowlistedUrls = 1000;

        public void Register(string protocol)
        {
            ////The official edge enterprise documentation for the URLAllowList key can be found here:
            ////https://docs.microsoft.com/en-us/DeployEdge/microsoft-edge-policies#urlallowlist

            using (var urlAllowlistKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Policies\Microsoft\Edge\URLAllowlist"))
            {
                // Non-integer value names are ignored, and the rest are sorted ascending. A null
                // key yields an empty list.
                var allowlistedKeys = urlAllowlistKey?.GetValueNames().Where(v => int.TryParse(v, out _)).Select(int.Parse).OrderBy(n => n).ToList() ?? new System.Collections.Generic.List<int>();

                // An exact text match means the entry already exists, so nothing is added.
                if (allowlistedKeys.Any(k => string.Compare(urlAllowlistKey?.GetValue(k.ToString()) as string, $"{protocol}://*") == 0))
                {
                    return;
                }

                // With names 2,3 the range 1..3 yields 1, and with names 1,2 it yields 3. There
                // are Count+1 candidates, so a free slot is always found.
                var firstAvailableKey = allowlistedKeys.Any()
                    ? Enumerable.Range(1, allowlistedKeys.Count + 1).First(k => !allowlistedKeys.Contains(k))
                    : 1;

                // Once slots 1 to 1000 are all taken, registration silently writes nothing.
                if (firstAvailableKey <= MaxAllowlistedUrls)
                {
                    urlAllowlistKey?.SetValue($"{firstAvailableKey}", $"{protocol}://*");
                }
            }
        }

        public void Unregister(string protocol)
        {
            using (var urlAllowlistKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Policies\Microsoft\Edge\URLAllowlist"))
            {
                // Every value name is checked. No match gives null, and only the first match is
                // removed.
                var keyToDelete = urlAllowlistKey?.GetValueNames().Where(k => string.Compare(urlAllowlistKey?.GetValue(k) as string, $"{protocol}://*") == 0).DefaultIfEmpty(null).First();

                if (!string.IsNullOrEmpty(keyToDelete))
                {
                    urlAllowlistKey?.DeleteValue(keyToDelete);
                }
            }
        }
    }
}
