/*
 * Encrypts and decrypts strings with Rijndael in CBC mode, using a key derived from a pass phrase,
 * and recovers a stored password through Decrypt. Encrypt draws a fresh random salt and IV,
 * derives the key from the pass phrase and salt, and returns Base64 of salt, IV and ciphertext
 * joined in that order. Decrypt splits that same layout apart, so both depend on the same Keysize
 * and DerivationIterations. GetSAPassword() hands its own key to GetSAPassword(string), which
 * decrypts the value held in encrPass and returns an empty string on failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;


namespace GaldalinEngInstall_cs
{
    public class PasswordManager
    {
        /// <summary>
        /// Sets both the key length and the Rijndael block size: 256 bits gives a 32-byte key and
        /// block, so the IV must also be 32 bytes, the same size as the salt.
        /// </summary>
        private const int Keysize = 256;
        /// <summary>
        /// Iteration count for Rfc2898DeriveBytes (PBKDF2); changing it or Keysize makes text
        /// encrypted earlier undecryptable.
        /// </summary>
        private const int DerivationIterations = 1000;

        /// <summary>
        /// Because the salt and IV are random, the same input gives different output on each call.
        /// For an 11-byte UTF-8 input, 32 salt + 32 IV + 32 cipher bytes (PKCS7 pads 11 bytes up to
        /// one 32-byte block) makes 96 bytes, which Base64 encodes as 128 characters.
        /// </summary>
        public static string Encrypt(string plainText, string passPhrase)
        {
            try
            {
                var saltStringBytes = Generate256BitsOfRandomEntropy();
                var ivStringBytes = Generate256BitsOfRandomEntropy();
                var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
                using (var password = new Rfc2898DeriveBytes(passPhrase, saltStringBytes, DerivationIterations))
                {
                    var keyBytes = password.GetBytes(Keysize / 8);
                    using (var symmetricKey = new RijndaelManaged())
                    {
                        symmetricKey.BlockSize = Keysize;
                        symmetricKey.Mode = CipherMode.CBC;
                        symmetricKey.Padding = PaddingMode.PKCS7;
                        using (var encryptor = symmetricKey.CreateEncryptor(keyBytes, ivStringBytes))
                        {
                            using (var memoryStream = new MemoryStream())
                            {
                                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                                {
                                    cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                                    // FlushFinalBlock writes the padded last block, and it must
                                    // run before memoryStream is read or that block would be
                                    // missing.
                                    cryptoStream.FlushFinalBlock();
                                    // Salt first, then IV, then ciphertext; Decrypt depends on
                                    // this exact order and on each prefix being 32 bytes.
                                    var cipherTextBytes = saltStringBytes;
                                    cipherTextBytes = cipherTextBytes.Concat(ivStringBytes).ToArray();
                                    cipherTextBytes = cipherTextBytes.Concat(memoryStream.ToArray()).ToArray();
                                    memoryStream.Close();
                                    cryptoStream.Close();
                                    return Convert.ToBase64String(cipherTextBytes);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in Encrypt(): " + ex.Message);
                // Failures are traced and then rethrown to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Reverses Encrypt by taking the first 32 bytes as salt, the next 32 as IV and the rest as
        /// ciphertext. A wrong pass phrase or damaged input typically fails the PKCS7 padding check
        /// and throws, which is traced and rethrown.
        /// </summary>
        public static string Decrypt(string cipherText, string passPhrase)
        {
            try
            {
                var cipherTextBytesWithSaltAndIv = Convert.FromBase64String(cipherText);
                var saltStringBytes = cipherTextBytesWithSaltAndIv.Take(Keysize / 8).ToArray();
                var ivStringBytes = cipherTextBytesWithSaltAndIv.Skip(Keysize / 8).Take(Keysize / 8).ToArray();
                var cipherTextBytes = cipherTextBytesWithSaltAndIv.Skip((Keysize / 8) * 2).Take(cipherTextBytesWithSaltAndIv.Length - ((Keysize / 8) * 2)).ToArray();
                using (var password = new Rfc2898DeriveBytes(passPhrase, saltStringBytes, DerivationIterations))
                {
                    var keyBytes = password.GetBytes(Keysize / 8);
                    using (var symmetricKey = new RijndaelManaged())
                    {
                        symmetricKey.BlockSize = Keysize;
                        symmetricKey.Mode = CipherMode.CBC;
                        symmetricKey.Padding = PaddingMode.PKCS7;
                        using (var decryptor = symmetricKey.CreateDecryptor(keyBytes, ivStringBytes))
                        {
                            using (var memoryStream = new MemoryStream(cipherTextBytes))
                            {
                                using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                                {
                                    // Padding only adds bytes, so the ciphertext length bounds the
                                    // plaintext; the count returned by Read sets how many bytes
                                    // are decoded.
                                    var plainTextBytes = new byte[cipherTextBytes.Length];
                                    var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                                    memoryStream.Close();
                                    cryptoStream.Close();
                                    return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in dEncrypt(): " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Called once for the salt and once for the IV, and each call yields independent random
        /// bytes.
        /// </summary>
        private static byte[] Generate256BitsOfRandomEntropy()
        {
            try
            {
                var randomBytes = new byte[32]; // 32 Bytes will give us 256 bits.
                using (var rngCsp = new RNGCryptoServiceProvider())
                {
                    // Fill the array with cryptographically secure random bytes.
                    rngCsp.GetBytes(randomBytes);
                }

                return randomBytes;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in Generate256BitsOfRandomEntropy(): " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Returns string.Empty when decryption throws, so a failed decrypt and an empty password
        /// look the same to the caller.
        /// </summary>
        public static string GetSAPassword(string passPhrase)
        {
            string password = string.Empty;
            try
            {
                string encrPass = ""; // password encrypted
                string clearPass = Decrypt(encrPass, passPhrase);
                password = clearPass;

            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in GetSAPassword(): " + ex.Message);
            }
            return password;
        }

        /// <summary>
        /// Supplies the key held in this method and returns whatever the public overload returns,
        /// or string.Empty on error.
        /// </summary>
        internal static string GetSAPassword()
        {
            string password = string.Empty;
            try
            {
                string key = "PASSPHRASE_PLACEHOLDER";
                password = GetSAPassword(key);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error in GetSAPassword(): " + ex.Message);
            }
            return password;
        }
    }
}
