using System.ComponentModel;

namespace Galdalin.Engagement.BL.Features.Hashing
{
    /// <summary>
    /// Stored values; keep 0 and 1 fixed so earlier hashes can still be checked.
    /// </summary>
    public enum HasherKeys
    {
        /// <summary>
        /// The default hashing algorithm to user.
        /// </summary>
        [Description(Sha512Constants.Keyword)]
        Sha512 = 0,
        /// <summary>
        /// Deprecated, not to be used going forward but needs to be available to verify previously
        /// hashed passwords.
        /// </summary>
        [Description(Sha256Constants.Keyword)]
        Sha256 = 1
    }
}
