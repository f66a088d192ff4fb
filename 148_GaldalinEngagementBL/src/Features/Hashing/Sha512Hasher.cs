/*
 * Hashes text with SHA-512 after the base class's GetSaltedTextBytes combines it with the salt,
 * returning the 64-byte digest as a Hash tagged with the Sha512 key and PasswordEncoding.
 */
namespace Galdalin.Engagement.BL.Features.Hashing
{
    using System.Security.Cryptography;

    public class Sha512Hasher : BaseHasher
    {
        public override int BitWidth
        {
            get { return 512; }
        }

        public override Hash Hash(string text, Salt salt)
        {
            var algorithm = SHA512.Create();
            var textBytes = GetSaltedTextBytes(text, salt);
            var hashBytes = algorithm.ComputeHash(textBytes);
            var hash = new Hash(hashBytes, HasherKeys.Sha512, PasswordEncoding);
            return hash;
        }
    }
}
