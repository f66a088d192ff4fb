/*
 * Holds an RSA key as Base64 strings so a data-contract serializer can write and read it. Each
 * property decodes into, or encodes from, the matching byte array in the public RsaParameters
 * field.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Galdalin.Engagement.BL.WebApi
{
    /// <summary>
    /// Because the class is marked DataContract, only the DataMember properties are serialized, and
    /// the raw RsaParameters field is left out.
    /// </summary>
    [DataContract]
    public class RsaKeyInfo
    {
        /// <summary>
        /// RSAParameters is a struct, so the setters below change this field in place. That works
        /// only because it is a field and not a property that would return a copy.
        /// </summary>
        public RSAParameters RsaParameters;

        private RsaKeyInfo()
        {
            RsaParameters = new RSAParameters();
        }

        [DataMember(Name = "D")]
        public string PrivateExponent
        {
            // Convert.ToBase64String throws on a null array. Reading any property whose component
            // was never set, such as a private part of a public-only key, therefore raises
            // ArgumentNullException.
            get { return Convert.ToBase64String(RsaParameters.D); }
            // A null string leaves the component null instead of throwing.
            set { RsaParameters.D = value == null ? null : Convert.FromBase64String(value); }
        }

        [DataMember(Name = "DP")]
        public string PrimeExponentP
        {
            get { return Convert.ToBase64String(RsaParameters.DP); }
            set { RsaParameters.DP = value == null ? null : Convert.FromBase64String(value); }
        }

        [DataMember(Name = "DQ")]
        public string PrimeExponentQ
        {
            get { return Convert.ToBase64String(RsaParameters.DQ); }
            set { RsaParameters.DQ = value == null ? null : Convert.FromBase64String(value); }
        }

        [DataMember]
        public string Exponent
        {
            get { return Convert.ToBase64String(RsaParameters.Exponent); }
            set { RsaParameters.Exponent = value == null ? null : Convert.FromBase64String(value); }
        }

        [DataMember]
        public string InverseQ
        {
            get { return Convert.ToBase64String(RsaParameters.InverseQ); }
            set { RsaParameters.InverseQ = value == null ? null : Convert.FromBase64String(value); }
        }

        [DataMember]
        public string Modulus
        {
            get { return Convert.ToBase64String(RsaParameters.Modulus); }
            set { RsaParameters.Modulus = value == null ? null : Convert.FromBase64String(value); }
        }

        [DataMember(Name = "P")]
        public string PrimeP
        {
            get { return Convert.ToBase64String(RsaParameters.P); }
            set { RsaParameters.P = value == null ? null : Convert.FromBase64String(value); }
        }

        [DataMember(Name = "Q")]
        public string PrimeQ
        {
            get { return Convert.ToBase64String(RsaParameters.Q); }
            set { RsaParameters.Q = value == null ? null : Convert.FromBase64String(value); }
        }
    }
}
