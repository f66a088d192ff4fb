using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Hashing
{
    /// <summary>
    /// Hash
    /// </summary>
    [System.SerializableAttribute()]
    public class Hash
    {
        private byte[] bytesField;

        private HasherKeys algorithmField;

        private string encodingNameField;

        /// <summary>
        /// The parameterless constructor lets XmlSerializer create the instance.
        /// </summary>
        public Hash()
        {
        }

        /// <summary>
        /// Stores the arguments as given, without validation; the second argument becomes Algorithm
        /// for any HasherKeys value.
        /// </summary>
        public Hash(byte[] bytes, HasherKeys sha256, string encodingName)
        {
            Bytes = bytes;
            Algorithm = sha256;
            EncodingName = encodingName;
        }

        /// <summary>
        /// Gets or sets the bytes.
        /// </summary>
        /// <value>
        /// The bytes.
        /// </value>
        [XmlElement("bytes")]
        public byte[] Bytes
        {
            get { return bytesField; }
            set { bytesField = value; }
        }

        /// <summary>
        /// Gets or sets the algorithm.
        /// </summary>
        /// <value>
        /// The algorithm.
        /// </value>
        [XmlElement("algorithm")]
        public HasherKeys Algorithm
        {
            get { return algorithmField; }
            set { algorithmField = value; }
        }

        /// <summary>
        /// Gets or sets the name of the encoding.
        /// </summary>
        /// <value>
        /// The name of the encoding.
        /// </value>
        [XmlElement("encoding-name")]
        public string EncodingName
        {
            get { return encodingNameField; }
            set { encodingNameField = value; }
        }
    }
}
