using System.Linq;

using Microsoft.Win32;

namespace Galdalin.Engagement.ProtocolHandler.Registration
{
    internal class ChromeBrowserProtocolRegistrator : IProtocolRegistrator
    {
        private const int MaxWhitelistedUrls = 1000;

        public void Register(string protocol)
        {
            ////The official chrome enterprise documentation for the URLWhitelist key can be found here:
            ////https://www.chromium.org/administrators/policy-list-3#URLWhitelist

            using (var urlWhitelistKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Policies\Google\Chrome\URLWhitelist"))
            {
                // Only value names that parse as integers count here, sorted ascending. A null key
                // gives an empty list.
                var urlWhitelistedKeys = urlWhitelistKey?.GetValueNames().Where(v => int.TryParse(v, out _)).Select(int.Parse).OrderBy(n => n).ToList() ?? new System.Collections.Generic.List<int>();

                // A match on the exact value text means the scheme is already allowed, so repeated
                // registration never adds a duplicate.
                if (urlWhitelistedKeys.Any(k => string.Compare(urlWhitelistKey?.GetValue(k.ToString()) as string, $"{protocol}://*") == 0))
                {
                    return;
                }

                // Trying Count+1 candidates always finds a gap. For names 1,2,4 the range 1..4
                // yields 3, and for names 1,2,3 it yields 4.
                var firstAvailableKey = urlWhitelistedKeys.Any()
                    ? Enumerable.Range(1, urlWhitelistedKeys.Count + 1).First(k => !urlWhitelistedKeys.Contains(k))
                    : 1;

                // When slots 1 through 1000 are all taken, the candidate is 1001 and nothing is
                // written.
                if (firstAvailableKey <= MaxWhitelistedUrls)
                {
                    urlWhitelistKey?.SetValue($"{firstAvailableKey}", $"{protocol}://*");
                }
            }
        }

        public void Unregister(string protocol)
        {
            using (var urlWhitelistKey = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Policies\Google\Chrome\URLWhitelist"))
            {
                // Any value name is searched here, not only integer names. If nothing matches the
                // result is null, and only the first match is deleted.
                var keyToDelete = urlWhitelistKey?.GetValueNames().Where(k => string.Compare(urlWhitelistKey?.GetValue(k) as string, $"{protocol}://*") == 0).DefaultIfEmpty(null).First();

                if (!string.IsNullOrEmpty(keyToDelete))
                {
                    urlWhitelistKey?.DeleteValue(keyToDelete);
                }
            }
        }
    }
}
