using System.Security.Cryptography;
using System.Xml;
using System.Security.Cryptography.Xml;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Logging.Aspects;
using Galdalin.CommonLibrary.Security.Cryptography;

namespace Galdalin.CommonLibrary.Xml
{
    /// <summary>
    /// XmlRsaEncryption
    /// Taken from https://msdn.microsoft.com/en-us/library/ms229746(VS.80).aspx
    /// </summary>
    public class XmlRsaEncryption
    {
        // The name of the encrypted element.
        private const string EncryptedElementId = "EncryptedElement1";

        // The asymmetric RSA key to use.
        private readonly RsaKeyset _rsaKeyset;

        /// <summary>
        /// The keyset supplies the public key for encryption, the public and private key for
        /// decryption, and the key name that links the two.
        /// </summary>
        public XmlRsaEncryption(RsaKeyset rsaKeyset)
        {
            _rsaKeyset = rsaKeyset;
        }

        /// <summary>
        /// Encrypt the given string using the given RSA key. The string is parsed and
        /// encrypted bits are stored in <paramref name="unencrypted"/> which is also then
        /// returned.
        /// </summary>
        /// <param name="unencrypted">
        /// A string containing the unencrypted xml to be encrypted.
        /// </param>
        /// <returns>The same string as the input parameter, except the encrypted bits of the string replaced.</returns>
        public string Encrypt(string unencrypted)
        {
            var doc = new XmlDocument();
            doc.LoadXml(unencrypted);
            // The string overload parses, encrypts a copy, and serializes it. The input string is
            // immutable, so the result is a new string.
            return Encrypt(doc).OuterXml;
        }

        /// <summary>
        /// Encrypt the given Xml document using the given RSA key. The element is parsed and
        /// encrypted bits are stored in <paramref name="unencrypted"/> which is also then
        /// returned.
        /// </summary>
        /// <param name="unencrypted">The document containing the unencrypted element to be encrypted.</param>
        /// <returns>The same document as the input parameter, except the encrypted bits of the element replaced.</returns>
        public XDocument Encrypt(XDocument unencrypted)
        {
            // The round trip through XmlDocument keeps whitespace in both directions, so untouched
            // parts of the document keep their layout.
            var unencryptedDoc = unencrypted.ConvertToXmlDocument();
            return Encrypt(unencryptedDoc).ConvertToXDocument();
        }

        /// <summary>
        /// Encrypt the given Xml document using the given RSA key. The element is parsed and
        /// encrypted bits are stored in <paramref name="unencrypted"/> which is also then
        /// returned.
        /// </summary>
        /// <param name="unencrypted">The document containing the unencrypted element to be encrypted.</param>
        /// <returns>The same document as the input parameter, except the encrypted bits of the element replaced.</returns>
        public XmlDocument Encrypt(XmlDocument unencrypted)
        {
            // Only the clone is changed; the caller's document stays as it was, despite the
            // wording in the summary.
            var doc = (XmlDocument)unencrypted.Clone();
            // The whole document element is encrypted, so the result's root is an EncryptedData
            // element.
            Encrypt(doc.DocumentElement);
            return doc;
        }

        /// <summary>
        /// Encrypt the given Xml element in place using the given RSA key. The element is
        /// parsed and encrypted bits are stored in <paramref name="unencryptedElement"/>.
        /// </summary>
        /// <param name="unencryptedElement">The element to encrypt.</param>
        private void Encrypt(XmlElement unencryptedElement)
        {
            using (var rsa = RSACryptoServiceProviderFactory.CreateFromXmlString(_rsaKeyset.PublicXml))
            {
                // A new random 256-bit AES key is made for each call, used once, and then
                // disposed.
                using (var sessionKey = new RijndaelManaged { KeySize = 256 })
                {
                    var encryptedSessionKey = EncryptSessionKey(sessionKey, rsa, _rsaKeyset.KeyName);
                    var encryptedElement = EncryptElement(unencryptedElement, sessionKey, encryptedSessionKey);

                    // The final false argument replaces the whole element, tag included, not just
                    // its content, to match the element-type EncryptedData.
                    EncryptedXml.ReplaceElement(unencryptedElement, encryptedElement, false);
                }
            }
        }

        /// <summary>Generate an encrypted session key from the given arguments.</summary>
        /// <param name="sessionKey">The session key to be encrypted.</param>
        /// <param name="rsa">The RSA key to encrypt the session key with.</param>
        /// <param name="keyName">The key name.</param>
        /// <returns>An encrypted session key</returns>
        private static EncryptedKey EncryptSessionKey(
            SymmetricAlgorithm sessionKey, 
            RSACryptoServiceProvider rsa,
            string keyName)
        {
            // The final true argument selects OAEP padding, which must match the RSA-OAEP
            // method URI declared below.
            byte[] encrypted = EncryptedXml.EncryptKey(sessionKey.Key, rsa, true);

            var encryptedKey = new EncryptedKey
                               {
                                   CipherData = new CipherData(encrypted),
                                   EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncRSAOAEPUrl)
                               };

            // This reference must match the Id set on EncryptedData; both use the same constant,
            // so changing one without the other breaks decryption.
            var reference = new DataReference {Uri = "#" + EncryptedElementId};
            encryptedKey.AddReference(reference);
            // The key name is how the decryptor finds its RSA key through AddKeyNameMapping, so
            // both sides must use the same KeyName.
            encryptedKey.KeyInfo.AddClause(new KeyInfoName {Value = keyName});

            return encryptedKey;
        }

        /// <summary>Generate an encrypted element from the given arguments.</summary>
        /// <param name="unencryptedElement">The element to be encrypted.</param>
        /// <param name="sessionKey">The session key associated with this element.</param>
        /// <param name="encryptedSessionKey">The encrypted element's session key.</param>
        /// <returns>An encrypted element</returns>
        private static EncryptedData EncryptElement(
            XmlElement unencryptedElement, 
            SymmetricAlgorithm sessionKey,
            EncryptedKey encryptedSessionKey)
        {
            // The AES-256 URI matches the 256-bit session key; the Type URI tells the decryptor to
            // restore a whole element.
            var encryptedElement = new EncryptedData
                                   {
                                       Type = EncryptedXml.XmlEncElementUrl,
                                       Id = EncryptedElementId,
                                       EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncAES256Url)
                                   };

            // The RSA-encrypted session key is embedded in the EncryptedData, so the output
            // carries everything needed except the private key.
            encryptedElement.KeyInfo.AddClause(new KeyInfoEncryptedKey(encryptedSessionKey));

            var encryptedXml = new EncryptedXml();
            // false encrypts the whole element, markup included, rather than only its content.
            encryptedElement.CipherData.CipherValue = encryptedXml.EncryptData(
                unencryptedElement, 
                sessionKey, 
                false);

            return encryptedElement;
        }

        /// <summary>
        /// Decrypts the given string using the given RSA provider. The string is parsed and
        /// the decrypted bits are stored directly in <paramref name="encrypted"/> which is also 
        /// returned as the result.
        /// </summary>
        /// <param name="encrypted">A string containing the encrypted element to be decrypted.</param>
        /// <returns>The same string as the input parameter, except the encrypted bits of the element replaced with the decrypted bits.</returns>
        public string Decrypt(string encrypted)
        {
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(encrypted);
            return Decrypt(xmlDocument).OuterXml;
        }

        /// <summary>
        /// Decrypts the given XDocument using the given RSA provider. The element is parsed and
        /// the decrypted bits are stored directly in <paramref name="encrypted"/> which is also
        /// returned as the result.
        /// </summary>
        /// <param name="encrypted">The document containing the encrypted element to be decrypted.</param>
        /// <returns>The same document as the input parameter, except the encrypted bits of the element replaced with the decrypted bits.</returns>
        public XDocument Decrypt(XDocument encrypted)
        {
            var encryptedData = encrypted.ConvertToXmlDocument();
            return Decrypt(encryptedData).ConvertToXDocument();
        }


        /// <summary>
        /// Decrypts the given XmlDocument using the given RSA provider. The element is parsed and
        /// the decrypted bits are stored directly in <paramref name="encrypted"/> which is also
        /// returned as the result.
        /// </summary>
        /// <param name="encrypted">The document containing the encrypted element to be decrypted.</param>
        /// <returns>The same document as the input parameter, except the encrypted bits of the element replaced with the decrypted bits.</returns>
        public XmlDocument Decrypt(XmlDocument encrypted)
        {
            // Decryption works on a clone, so the caller's document is left encrypted.
            var document = (XmlDocument) encrypted.Clone();
            // Decrypting needs the private key, so the keyset must include PublicPrivateXml; the
            // public-only key used for encryption cannot decrypt.
            using (var rsa = RSACryptoServiceProviderFactory.CreateFromXmlString(_rsaKeyset.PublicPrivateXml))
            {
                var xmlEncryption = new EncryptedXml(document);
                // The name must equal the KeyInfoName written by EncryptSessionKey, otherwise the
                // session key cannot be found and decryption throws.
                xmlEncryption.AddKeyNameMapping(_rsaKeyset.KeyName, rsa);
                // Every EncryptedData element in the document is decrypted in place, not only
                // those this class produced.
                xmlEncryption.DecryptDocument();
            }
            return document;
        }
    }
}
