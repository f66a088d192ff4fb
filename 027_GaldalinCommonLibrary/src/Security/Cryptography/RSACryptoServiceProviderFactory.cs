/*
 * Creates RSA providers either by importing key XML or by opening a named, persisted key
 * container.
 */
using System;
using System.Security.Cryptography;

namespace Galdalin.CommonLibrary.Security.Cryptography
{
    public class RSACryptoServiceProviderFactory
    {
        public static RSACryptoServiceProvider CreateFromXmlString(string keyXml)
        {
            try
            {
                // The 2048 size applies only until FromXmlString replaces the key with the
                // imported one, whose own size then holds.
                var key = new RSACryptoServiceProvider(2048);
                key.FromXmlString(keyXml);
                return key;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static RSACryptoServiceProvider CreateWithKeyContainerName(string keyContainerName)
        {
            try
            {
                // With a container name, the provider loads that container's key and creates a new
                // one if the container does not exist.
                return new RSACryptoServiceProvider(new CspParameters() { KeyContainerName = keyContainerName });
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
