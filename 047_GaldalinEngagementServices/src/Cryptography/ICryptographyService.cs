/*
 * Declares a disposable service that returns a public key, creates or decrypts an encrypted
 * Rijndael key and IV, and encrypts or decrypts bytes with them.
 */
using System;

namespace Galdalin.Engagement.Services.Cryptography
{
  public interface ICryptographyService : IDisposable
  {
    string GetPublicyKey();
    byte[] GenerateEncryptedRijndaelKeyIV(string publicKey, out byte[] key, out byte[] iv);
    void DecryptRijndaelKeyIV(byte[] encryptedKeyIV, out byte[] key, out byte[] iv);
    byte[] Encrypt(byte[] value, byte[] key, byte[] iv);
    byte[] Decrypt(byte[] encryptedValue, byte[] key, byte[] iv);
  }
}
