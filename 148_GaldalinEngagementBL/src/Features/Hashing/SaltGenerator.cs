/*
 * Produces a salt for password hashing from random bytes sized by the hash width, or, under the
 * NonConstantButWellKnown strategy, from the UTF-16 bytes of the user id followed by the password.
 * Either byte array is Base64-encoded, and the Base64 text is stored as UTF-16 bytes in a Salt
 * tagged with the encoding's name.
 */
using Galdalin.Engagement.BL.Features.Passwords;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Galdalin.Engagement.BL.Features.Hashing
{
    public class SaltGenerator : ISaltGenerator
    {
        private const int UnicodeBitwidth = 8 * sizeof(Char); // not UTF-8

        public Salt GetSalt(int hashBitWidth, CreatePasswordContext createPasswordContext)
        {
            var bytes = GetCryptographicallyStrongRandomSaltBytes(hashBitWidth);

            if (createPasswordContext.SaltStrategy == SaltGenerationStrategy.NonConstantButWellKnown)
            {
                bytes = ConstantButWellKnownSaltBytes(createPasswordContext);
            }

            var base64Bytes = Convert.ToBase64String(bytes);
            var bytesUsingUnicodeEncoding = Encoding.Unicode.GetBytes(base64Bytes);
            var salt = new Salt(Encoding.Unicode.EncodingName, bytesUsingUnicodeEncoding);

            return salt;
        }


        private byte[] ConstantButWellKnownSaltBytes(CreatePasswordContext createPasswordContext)
        {
            var bytes = Encoding.Unicode.GetBytes(createPasswordContext.UserId + createPasswordContext.Password);
            return bytes;
        }

        private static byte[] GetCryptographicallyStrongRandomSaltBytes(int hashBitWidth)
        {
            // UnicodeBitwidth is 16, so a 512-bit hash gives 512/16+1 = 33 random bytes, which
            // Base64 turns into 44 characters and UTF-16 then into 88 salt bytes.
            var bytesToGenerateForUnicodeChars = (hashBitWidth / UnicodeBitwidth) + 1;
            var rngCsp = new RNGCryptoServiceProvider();
            var bytes = new byte[bytesToGenerateForUnicodeChars];
            rngCsp.GetBytes(bytes);
            return bytes;
        }
    }
}
