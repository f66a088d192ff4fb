// XmlRsaSignedEncryption: named by SupportXmlLoader for a signed and encrypted support.xml; declared nowhere in the
// tree. It checks the XML signature with the keyset's public key, then decrypts with XmlRsaEncryption.
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Linq;
using Galdalin.CommonLibrary.Security.Cryptography;

namespace Galdalin.CommonLibrary.Xml
{
    public class XmlRsaSignedEncryption
    {
        private readonly RsaKeyset _rsaKeyset;

        public XmlRsaSignedEncryption(RsaKeyset rsaKeyset)
        {
            _rsaKeyset = rsaKeyset;
        }

        /// <summary>Throws CryptographicException when the document carries no signature or one that does not verify.</summary>
        public XDocument VerifyAndDecrypt(XDocument document)
        {
            var xmlDocument = document.ConvertToXmlDocument();
            xmlDocument.PreserveWhitespace = true;

            var signatures = xmlDocument.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (signatures.Count != 1)
                throw new CryptographicException("The document is not signed.");

            using (var rsa = RSACryptoServiceProviderFactory.CreateFromXmlString(_rsaKeyset.PublicXml))
            {
                var signedXml = new SignedXml(xmlDocument);
                signedXml.LoadXml((XmlElement)signatures[0]);
                if (!signedXml.CheckSignature(rsa))
                    throw new CryptographicException("The document signature is not valid.");
            }

            var signature = signatures[0];
            signature.ParentNode.RemoveChild(signature);

            return new XmlRsaEncryption(_rsaKeyset).Decrypt(xmlDocument).ConvertToXDocument();
        }
    }
}
