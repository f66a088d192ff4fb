/*
 * Bundles a symmetric key and IV into one byte array by RSA-encrypting each one separately with
 * OAEP padding, and reverses the process. Both methods depend on the stream helpers reading the
 * arrays back in write order: key first, then IV.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Galdalin.CommonLibrary.IO;

namespace Galdalin.CommonLibrary.Security.Cryptography
{
    public static class RSACryptoServiceProviderExtensions
    {
        public static byte[] EncryptRijndaelKeyIV(this RSACryptoServiceProvider rsa, byte[] key, byte[] iv)
        {
            try
            {
                // OAEP with a 2048-bit key accepts at most 256 − 2×20 − 2 = 214 bytes per call,
                // which is enough for usual key and IV sizes.
                var encryptedKey = rsa.Encrypt(key, true);
                var encryptedIV = rsa.Encrypt(iv, true);
                var encryptedKeyWithIV = encryptedKey;

                using (var ms = new MemoryStream())
                {
                    ms.WriteByteArray(encryptedKey);
                    ms.WriteByteArray(encryptedIV);
                    // The wrapped key and IV are written one after the other into a single buffer.
                    encryptedKeyWithIV = ms.ToArray();
                }

                return encryptedKeyWithIV;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        public static void DecryptRijndaelKeyIV(this RSACryptoServiceProvider rsa, byte[] encryptedKeyIV, out byte[] key, out byte[] iv)
        {
            try
            {
                byte[] encryptedKey = null;
                byte[] encryptedIV = null;

                using (var ms = new MemoryStream(encryptedKeyIV))
                {
                    encryptedKey = ms.ReadByteArray();
                    encryptedIV = ms.ReadByteArray();
                }

                // Decryption needs the private key and the same OAEP flag that was used for
                // encryption.
                key = rsa.Decrypt(encryptedKey, true);
                iv = rsa.Decrypt(encryptedIV, true);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
