using System.IO;
using System.Xml.Serialization;

namespace Galdalin.CommonLibrary.Support
{
    /// <summary>
    /// Stores support notices as XML files and reads them back. Both directions use the concrete
    /// SupportNotice type.
    /// </summary>
    public class SupportNoticeSerializer
    {
        /// <summary>
        /// Serializes a support notice to a file provided.
        /// </summary>
        /// <param name="notice">The support notice process which needs to be serialized.</param>
        /// <param name="filePath">The file to which it needs to be serialized as.</param>
        /// <returns>Informs the caller of the file name and more information about the current support notice which was created</returns>
        public ISupportNotice Serialize(ISupportNotice notice, string filePath)
        {
            // Built for SupportNotice, so any other ISupportNotice implementation makes Serialize
            // throw.
            XmlSerializer serializer = new XmlSerializer(typeof(SupportNotice));

            // An existing file is overwritten. A missing directory makes the writer throw.
            using (StreamWriter writer = new StreamWriter(filePath))
            {
                serializer.Serialize(writer, notice);
            }

            // Returns the same instance it was given, unchanged.
            return notice;
        }

        /// <summary>
        /// Deserializes a support notice file.
        /// </summary>
        /// <param name="filePath">The support notice file to deserialise the content from.</param>
        /// <returns>Informs the user of the found deserialized content.</returns>
        public SupportNotice Deserialize(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SupportNotice));

            using (StreamReader reader = new StreamReader(filePath))
            {
                // The as cast yields null when the content does not deserialize to a
                // SupportNotice; malformed XML throws instead.
                return serializer.Deserialize(reader) as SupportNotice;
            }
        }
    }
}
