/*
 * Holds an RSA key name together with its public and public-plus-private XML forms. The static
 * constructor fills DefaultInternal once, before the type is first used.
 */
namespace Galdalin.CommonLibrary.Security.Cryptography
{
    public class RsaKeyset
    {
        /// <summary>
        /// This is a public mutable static field, so any assignment replaces the keyset for every
        /// caller.
        /// </summary>
        public static RsaKeyset DefaultInternal;
        static RsaKeyset()
        {
            DefaultInternal = new RsaKeyset()
            {
                KeyName = "09611304-95F6-46CE-94DD-5FBC441E8031",
                PublicXml = "<RSAKeyValue><Modulus>pVoUuY7/uRkYBNLLN60YWNGE0o8JXA1zmQaSt3M4k9s6x6Dlc+DeWBspec8RIFZWt65sbrobrzY/Q9dzFxeqjRJhSl0Kw8lDGk4g1WrOq7f3oQ3A2CHt5JOSnrJD+WWQeN4/NnDZFaogIcp2FwpjZmI1LJGVnaJbirL4Yd/feq0=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>",
                PublicPrivateXml = "<RSAKeyValue>YOUR_RSA_PRIVATE_KEY_XML</RSAKeyValue>"
            };
        }

        public string PublicXml { get;set;}
        /// <summary>
        /// This value is meant for the XML-import factory when decryption needs the private half.
        /// </summary>
        public string PublicPrivateXml { get; set; }
        public string KeyName { get; set; }
    }
}
