/*
 * Holds one 2048-bit RSA key pair and offers helpers around it for exchanging and using a Rijndael
 * session key. A caller publishes GetPublicyKey, the peer passes that key to
 * GenerateEncryptedRijndaelKeyIV to get a fresh key and IV plus their RSA-encrypted form, and
 * DecryptRijndaelKeyIV on the key pair's holder recovers them. Encrypt and Decrypt then build a
 * new cipher per call from the key and IV passed in.
 */
using System.Security.Cryptography;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Security.Cryptography;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.Services.Cryptography
{
    [ExceptionTrace]
    public class CryptographyService : ICryptographyService
    {
        #region Construction

        public CryptographyService()
        {
            // The key pair is generated here and lives until Dispose; all private-key work uses
            // it.
            _rsa = new RSACryptoServiceProvider(2048);
        }
        
        #endregion
        
        #region Fields

        private RSACryptoServiceProvider _rsa;

        #endregion

        #region IDisposable

        /// <summary>
        /// Errors are traced and swallowed; afterwards _rsa is null, so later calls that need it
        /// fail.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_rsa != null)
                {
                    _rsa.Dispose();
                    _rsa = null;
                }
            }
            catch (System.Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        
        #endregion

        #region ICryptographyService implementation

        public string GetPublicyKey()
        {
            // false exports only the public parameters as XML, the form that CreateFromXmlString
            // reads on the other side.
            return _rsa.ToXmlString(false);
        }
        
        /// <summary>
        /// A new RijndaelManaged comes with a random key and IV; the out values are the plaintext
        /// copies the caller keeps, while the returned bytes go to whoever holds the matching
        /// private key.
        /// </summary>
        public byte[] GenerateEncryptedRijndaelKeyIV(string publicKey, out byte[] key, out byte[] iv)
        {
            try
            {
                using(var rsa = RSACryptoServiceProviderFactory.CreateFromXmlString(publicKey))
                {
                    using(var rijndael = new System.Security.Cryptography.RijndaelManaged())
                    {
                        byte[] ret = rijndael.GenerateEncryptedKeyIV(rsa);

                        key = rijndael.Key;
                        iv = rijndael.IV;

                        return ret;
                    }
                }
            }
            catch(System.Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Works only on a blob made from this instance's public key, because it decrypts with this
        /// instance's private key.
        /// </summary>
        public void DecryptRijndaelKeyIV(byte[] encryptedKeyIV, out byte[] key, out byte[] iv)
        {
            try
            {
                _rsa.DecryptRijndaelKeyIV(encryptedKeyIV, out key, out iv);
            }
            catch (System.Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Each call builds its own cipher and keeps no state, so Decrypt recovers the value only
        /// when given the same key and IV used here.
        /// </summary>
        public byte[] Encrypt(byte[] value, byte[] key, byte[] iv)
        {
            try
            {
                using(var rijndael = new System.Security.Cryptography.RijndaelManaged())
                {
                    rijndael.Key = key;
                    rijndael.IV = iv;
                    return rijndael.Encrypt(value);
                }
            }
            catch (System.Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        public byte[] Decrypt(byte[] encryptedValue, byte[] key, byte[] iv)
        {
            try
            {
                using(var rijndael = new System.Security.Cryptography.RijndaelManaged())
                {
                    rijndael.Key = key;
                    rijndael.IV = iv;
                    return rijndael.Decrypt(encryptedValue);
                }
            }
            catch (System.Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }
        
        #endregion
    }
}
