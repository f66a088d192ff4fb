/*
 * Hashes a string's UTF-8 bytes with MD5 into lowercase hex, and compares such hashes ignoring
 * case.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace WKIAM
{
    public static class MD5Util
    {
        public static string GetMd5Hash(string input)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                byte[] data = Encoding.UTF8.GetBytes(input);
                data = md5Hash.ComputeHash(data);
                StringBuilder sBuilder = new StringBuilder();
                foreach (byte b in data)
                {
                    // x2 writes each byte as two lowercase hex digits, so 10 becomes 0a and the
                    // result is always 32 characters.
                    sBuilder.Append(b.ToString("x2"));
                }
                return sBuilder.ToString();
            }
        }

        public static bool VerifyMd5Hash(string input, string hash)
        {
            var inputHash = GetMd5Hash(input);

            // An ordinal ignore-case comparison lets an uppercase hex hash match the lowercase
            // output.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;

            if (0 == comparer.Compare(inputHash, hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
