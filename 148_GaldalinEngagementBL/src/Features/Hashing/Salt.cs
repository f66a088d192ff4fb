using System.Text;
using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Hashing
{
    [System.SerializableAttribute()]
    public class Salt
    {
        private byte[] bytesField;

        private string encodingNameField;

        /// <summary>
        /// Starts with an empty encoding name and zero bytes, so IsValid returns false until both
        /// are set.
        /// </summary>
        public Salt()
        {
            EncodingName = string.Empty;
            Bytes = new byte[0];
        }

        public Salt(string encodingName, byte[] salt)
        {
            EncodingName = encodingName;
            Bytes = salt;
        }

        /// <summary>
        /// Encodes the text as UTF-16 little-endian, two bytes per character for common text. An
        /// empty string gives zero bytes and an invalid salt.
        /// </summary>
        public Salt(string text)
        {
            Bytes = Encoding.Unicode.GetBytes(text);
            EncodingName = Encoding.Unicode.EncodingName;
        }

        /// <summary>
        /// Gets or sets the bytes property value.
        /// </summary>
        /// <value>
        /// The bytes property value.
        /// </value>
        [XmlElement("bytes")]
        public byte[] Bytes
        {
            get { return bytesField; }
            set { bytesField = value; }
        }

        /// <summary>
        /// Gets or sets the encoding name property value.
        /// </summary>
        /// <value>
        /// The encoding name property value.
        /// </value>
        [XmlElement("encoding-name")]
        public string EncodingName
        {
            get { return encodingNameField; }
            set { encodingNameField = value; }
        }


        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        public bool IsValid()
        {
            if (string.IsNullOrWhiteSpace(EncodingName))
            {
                return false;
            }

            if (Bytes == null || Bytes.Length < 1)
            {
                return false;
            }

            return true;
        }
    }
}
