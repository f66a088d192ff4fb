// RijndaelManaged extensions: named by SocketClient and CryptographyService (beside 027's
// RSACryptoServiceProviderExtensions, whose namespace they import); declared nowhere in the tree.
// Values go through the Rijndael key and IV as bytes: strings as UTF-8, Int32 and Boolean as BitConverter gives them.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Galdalin.CommonLibrary.Security.Cryptography
{
    public static class RijndaelManagedExtensions
    {
        /// <summary>The key and IV of this Rijndael, encrypted with the RSA public key for the other side.</summary>
        public static byte[] GenerateEncryptedKeyIV(this RijndaelManaged rm, RSACryptoServiceProvider rsa)
        {
            rm.GenerateKey();
            rm.GenerateIV();
            return rsa.EncryptRijndaelKeyIV(rm.Key, rm.IV);
        }

        public static byte[] Encrypt(this RijndaelManaged rm, byte[] value)
        {
            using (var encryptor = rm.CreateEncryptor())
            {
                return Transform(encryptor, value);
            }
        }

        public static byte[] Decrypt(this RijndaelManaged rm, byte[] encryptedValue)
        {
            using (var decryptor = rm.CreateDecryptor())
            {
                return Transform(decryptor, encryptedValue);
            }
        }

        public static byte[] EncryptString(this RijndaelManaged rm, string value)
        {
            return rm.Encrypt(Encoding.UTF8.GetBytes(value));
        }

        public static string DecryptString(this RijndaelManaged rm, byte[] encryptedValue)
        {
            return Encoding.UTF8.GetString(rm.Decrypt(encryptedValue));
        }

        public static byte[] EncryptInt32(this RijndaelManaged rm, int value)
        {
            return rm.Encrypt(BitConverter.GetBytes(value));
        }

        public static int DecryptInt32(this RijndaelManaged rm, byte[] encryptedValue)
        {
            return BitConverter.ToInt32(rm.Decrypt(encryptedValue), 0);
        }

        public static byte[] EncryptBoolean(this RijndaelManaged rm, bool value)
        {
            return rm.Encrypt(BitConverter.GetBytes(value));
        }

        public static bool DecryptBoolean(this RijndaelManaged rm, byte[] encryptedValue)
        {
            return BitConverter.ToBoolean(rm.Decrypt(encryptedValue), 0);
        }

        private static byte[] Transform(ICryptoTransform transform, byte[] value)
        {
            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                {
                    cs.Write(value, 0, value.Length);
                    cs.FlushFinalBlock();
                }
                return ms.ToArray();
            }
        }
    }
}
