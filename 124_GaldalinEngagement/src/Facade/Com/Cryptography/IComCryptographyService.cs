/*
 * Declares a COM-visible cryptography contract. The two KeyIV methods hand key and iv strings back
 * through out parameters, and Encrypt and Decrypt take those same two strings along with the
 * value.
 */
namespace Galdalin.Engagement.Facade.Com.Cryptography {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("16076C11-E264-4096-B5B5-18C6AE270514")]
    public interface IComCryptographyService {
        void Dispose();
        string GetPublicyKey();
        string GenerateEncryptedRijndaelKeyIV(string publicKey, out string key, out string iv);
        void DecryptRijndaelKeyIV(string encryptedKeyIV, out string key, out string iv);
        string Encrypt(string value, string key, string iv);
        string Decrypt(string encryptedValue, string key, string iv);
    }
}
