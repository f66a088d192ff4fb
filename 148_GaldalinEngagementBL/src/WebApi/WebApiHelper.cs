/*
 * Helpers for Web API calls that wrap JSON bodies, build request signatures, and RSA-encrypt
 * strings. A signature joins the account number, random uppercase-alphanumeric runs, an
 * hour-shifted UTC date code and the firm GUID with its punctuation removed.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace Galdalin.Engagement.BL.WebApi
{
    public class WebApiHelper
    {
        public static StringContent EncodeJson(string content)
        {
            return new StringContent(content, Encoding.UTF8, "application/json");
        }

        /// <summary>
        /// CreateSignature requires a firm's account number
        /// </summary>
        public static string CreateSignature(string firmAccountNumber, string firmGuid)
        {
            // set account number @ 6 length
            if (firmAccountNumber.Length < 6)
            {
                firmAccountNumber = firmAccountNumber.PadLeft(6, '0');
            }

            // Order is account(6) + random(26) + random(12) + date(8) + random(12) + GUID hex. An
            // account of "12" becomes "000012", and a longer one is cut to its first 6 characters.
            var signature = firmAccountNumber.Substring(0, 6) + RandomString(26)
                + RandomString(12) + GetSignatureDate() + RandomString(12)
                + firmGuid.Replace("-", "").Replace("{", "").Replace("}", "");

            return signature;
        }


        /// <summary>
        /// Creates a new generator for each call, and each of the length characters is drawn
        /// independently from the 36 allowed characters.
        /// </summary>
        public static string RandomString(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            using (var random = RandomNumberGenerator.Create())
            {
                return new string(Enumerable.Repeat(chars, length)
                  .Select(s => s[NextIndex(random, s.Length)]).ToArray());
            }
        }

        private static int NextIndex(RandomNumberGenerator random, int max)
        {
            var bytes = new byte[4];
            random.GetBytes(bytes);
            // Four random bytes give an unsigned value, and the remainder keeps the index in
            // 0..max-1.
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)max);
        }

        /// <summary>
        /// Create the signature date. 8 digits.
        /// </summary>
        public static string GetSignatureDate()
        {
            // UTC-based values, each offset by the current hour

            var hour = DateTime.UtcNow.Hour;
            // Month and day are not wrapped: at hour 5 in March this gives 08, but month 12 at
            // hour 23 gives 35. Only the year is reduced mod 100.
            var month = DateTime.UtcNow.Month + hour;
            var day = DateTime.UtcNow.Day + hour;
            var year = (DateTime.UtcNow.Year % 100 + hour) % 100;

            return month.ToString("00") + day.ToString("00") + year.ToString("00") + hour.ToString("00");
        }

        public static string Encrypt(string input, RsaKeyInfo rsaKeyInfo)
        {
            // The 2048-bit key is replaced by the imported parameters, and PKCS#1 padding is used
            // before the result is Base64-encoded.
            var rsaCryptoServiceProvider = new RSACryptoServiceProvider(2048);
            rsaCryptoServiceProvider.ImportParameters(rsaKeyInfo.RsaParameters);
            var encryptedBytes = rsaCryptoServiceProvider.Encrypt(Encoding.UTF8.GetBytes(input), RSAEncryptionPadding.Pkcs1);
            return Convert.ToBase64String(encryptedBytes);
        }
    }
}
