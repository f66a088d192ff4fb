// StringObfuscator: named by WcfPasswordManager (GetHandshake, GetChellenge, GetMagic), declared nowhere in 126.
// The values are hidden in the product; these are the tree's placeholders (the handshake is the same as 062's and
// 027's StringObfuscator, so the proxy and the service agree).
using System.Text;

namespace Galdalin.Engagement.WcfServices
{
    internal class StringObfuscator
    {
        private readonly char[] _phandshake = "HANDSHAKE_PLACEHOLDER".ToCharArray();
        private readonly char[] _pchallenge = "CHALLENGE_PLACEHOLDER".ToCharArray();
        private readonly char[] _pmagic = "MAGIC_PLACEHOLDER".ToCharArray();

        public string GetHandshake()
        {
            return new StringBuilder().Append(_phandshake).ToString();
        }

        public string GetChellenge()
        {
            return new StringBuilder().Append(_pchallenge).ToString();
        }

        public string GetMagic()
        {
            return new StringBuilder().Append(_pmagic).ToString();
        }
    }
}
