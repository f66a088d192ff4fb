// XmlRsaSignature: named by 148's PermKeyBypassVerification to check a signed XML file against the product's public
// key; declared nowhere in the tree. It verifies as XmlRsaSignedEncryption does (one enveloped signature, checked
// with the keyset's public key) and answers false for anything unsigned, badly signed or unreadable.
using System.Security.Cryptography.Xml;
using System.Xml;
using Galdalin.CommonLibrary.Security.Cryptography;

namespace Galdalin.CommonLibrary.Xml
{
    public class XmlRsaSignature
    {
        private readonly RsaKeyset _rsaKeyset;

        public XmlRsaSignature(RsaKeyset rsaKeyset)
        {
            _rsaKeyset = rsaKeyset;
        }

        public bool Verify(string signedXml)
        {
            try
            {
                var xmlDocument = new XmlDocument { PreserveWhitespace = true };
                xmlDocument.LoadXml(signedXml);
                var signatures = xmlDocument.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
                if (signatures.Count != 1)
                    return false;

                using (var rsa = RSACryptoServiceProviderFactory.CreateFromXmlString(_rsaKeyset.PublicXml))
                {
                    var signed = new SignedXml(xmlDocument);
                    signed.LoadXml((XmlElement)signatures[0]);
                    return signed.CheckSignature(rsa);
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
