using System.Security.Cryptography;

namespace Galdalin.Engagement.BL.Features.Hashing
{
    public class Sha256Hasher : BaseHasher
    {
        /// <summary>
        /// Gets the bit width of the hash.
        /// </summary>
        /// <value>
        /// The bit width of the hash.
        /// </value>
        public override int BitWidth
        {
            // Matches SHA-256, whose digest is 32 bytes.
            get { return 256; }
        }

        /// <summary>
        /// Hashes the specified text.
        /// </summary>
        /// <param name="text">The text to hash.</param>
        /// <param name="salt">The salt value.</param>
        /// <returns>
        /// The hash.
        /// </returns>
        public override Hash Hash(string text, Salt salt)
        {
            // A new SHA256 instance is created for every call.
            var hasher = SHA256.Create();
            var textBytes = GetSaltedTextBytes(text, salt);
            // The recorded encoding name is PasswordEncoding, which names the encoding used for
            // the text. It does not come from the salt.
            var result = new Hash(hasher.ComputeHash(textBytes), HasherKeys.Sha256, PasswordEncoding);
            return result;
        }
    }
}
