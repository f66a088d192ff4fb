/*
 * Adapts the byte-based cryptography service for COM clients by carrying every key, IV and
 * ciphertext as a Base64 string. The usual sequence is to get a public key and generate a Rijndael
 * key and IV encrypted under it. The other side decrypts that blob to recover the same key and IV,
 * and both sides then use them with Encrypt and Decrypt. Each instance owns one service, created
 * in its constructor and released by Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using Galdalin.Engagement.Services.Cryptography;

using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Recording;

using System.ServiceModel;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Exceptions;

namespace Galdalin.Engagement.Facade.Com.Cryptography
{
  [ComVisible(true)]
  [ComDefaultInterface(typeof(IComCryptographyService))]
  [GuidAttribute("43C7068B-C75B-4ABA-ACE4-D1387316E2DC")]
  [Log]
  public class ComCryptographyService : IComCryptographyService
  {
    private ICryptographyService _cryptographyService;

    public ComCryptographyService()
    {
      _cryptographyService = new CryptographyService();
    }
    /// <summary>
    /// Releases the service the constructor created, and COM callers must call it themselves
    /// because nothing else in this class does.
    /// </summary>
    public void Dispose()
    {
      _cryptographyService.Dispose();
    }
    public string GetPublicyKey()
    {
      return _cryptographyService.GetPublicyKey();
    }
    [Log]
    public string GenerateEncryptedRijndaelKeyIV(string publicKey, out string key, out string iv)
    {
      // Every cryptographic method follows one pattern: failures, including FormatException from
      // malformed Base64, are traced and rethrown with a bare throw so the original stack trace
      // survives.
      try
      {
        byte[] outKey = null;
        byte[] outIV = null;
        string encryptedKeyIV = Convert.ToBase64String(_cryptographyService.GenerateEncryptedRijndaelKeyIV(publicKey, out outKey, out outIV));

        // The raw key and IV come back as out parameters and are Base64-encoded as well, so a
        // 16-byte IV becomes a 24-character string ending in "==".
        key = Convert.ToBase64String(outKey);
        iv = Convert.ToBase64String(outIV);

        return encryptedKeyIV;
      }
      catch (Exception exception)
      {
        GaldalinTrace.WriteException(exception);

        throw;
      }
    }
    [Log]
    public void DecryptRijndaelKeyIV(string encryptedKeyIV, out string key, out string iv)
    {
      try
      {
        byte[] decodedEncryptedKeyIV = Convert.FromBase64String(encryptedKeyIV);

        byte[] outKey = null;
        byte[] outIV = null;

        _cryptographyService.DecryptRijndaelKeyIV(decodedEncryptedKeyIV, out outKey, out outIV);

        key = Convert.ToBase64String(outKey);
        iv = Convert.ToBase64String(outIV);
      }
      catch (Exception exception)
      {
        GaldalinTrace.WriteException(exception);

        throw;
      }
    }
    [Log]
    public string Encrypt(string value, string key, string iv)
    {
      try
      {
        // Plain text is turned into bytes with ToBytes, while the key and IV must be Base64
        // strings such as those returned by the key-generation or decryption methods.
        byte[] encodedValue = value.ToBytes();
        byte[] decodedKey = Convert.FromBase64String(key);
        byte[] decodedIV = Convert.FromBase64String(iv);

        return Convert.ToBase64String(_cryptographyService.Encrypt(encodedValue, decodedKey, decodedIV));
      }
      catch (Exception exception)
      {
        GaldalinTrace.WriteException(exception);

        throw;
      }
    }
    [Log]
    public string Decrypt(string encryptedValue, string key, string iv)
    {
      try
      {
        // The ciphertext must be Base64, as Encrypt returns it, and the decrypted bytes are turned
        // back into text with FromBytes.
        byte[] decodedEncryptedValue = Convert.FromBase64String(encryptedValue);
        byte[] decodedKey = Convert.FromBase64String(key);
        byte[] decodedIV = Convert.FromBase64String(iv);

        return _cryptographyService.Decrypt(decodedEncryptedValue, decodedKey, decodedIV).FromBytes();
      }
      catch (Exception exception)
      {
        GaldalinTrace.WriteException(exception);

        throw;
      }
    }
  }
}
