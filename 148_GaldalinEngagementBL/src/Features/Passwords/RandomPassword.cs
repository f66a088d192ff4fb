/*
 * Builds random passwords from a fixed 70-character set by drawing one cryptographic random byte
 * per attempt and discarding bytes that fall outside the set.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Galdalin.Engagement.BL.Features.Passwords
{
    public class RandomPassword : IRandomPassword
    {
        private const string validPasswordCharacters = "abcdefghijklmnopqrstuvwxyz~!@#$%&?ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        private RNGCryptoServiceProvider provider;

        public string GeneratePassword(int length)
        {
            var builder = new StringBuilder();
            // Post-decrement runs the loop exactly length times; a length of zero or less gives an
            // empty string.
            while (0 < length--)
            {
                builder.Append(GeneratePasswordChar());
            }
            return builder.ToString();
        }

        private char GeneratePasswordChar()
        {
            byte[] bytes = new byte[1];
            char c;
            do
            {
                provider.GetBytes(bytes);
                c = (char)bytes[0];
            } while (!validPasswordCharacters.Contains(c));
            return c;
        }

        public RandomPassword()
        {
            provider = new RNGCryptoServiceProvider();
        }
    }
}
