using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Passwords
{
    /// <summary> Serializer for staff data.  </summary> 
    public class StaffDataSerializer : IStaffDataSerializer
    {
        /// <summary>   Serializes this object with the staff/StaffItemData structure.  </summary>
        /// <param name="staffdata"> The staffdata.  </param>
        /// <returns>   A string.  </returns>
        public string Serialize(StaffItemData staffdata)
        {
            // Output is the XmlSerializer form of StaffItemData, written to an in-memory string.
            var serializer = new XmlSerializer(typeof(StaffItemData));
            var builder = new StringBuilder();
            TextWriter writer = new StringWriter(builder);
            serializer.Serialize(writer, staffdata);
            return builder.ToString();
        }

        /// <summary>   Deserialize.  </summary>
        /// <param name="text"> The text.  </param>
        public StaffItemData Deserialize(string text)
        {
            XmlSerializer ser = new XmlSerializer(typeof(StaffItemData));
            StringReader rr = new StringReader(text);
            // DTDs are prohibited and no resolver is set, so stored text cannot pull in external
            // entities.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var reader = XmlReader.Create(rr, settings))
            {
                // Returns null if the root element deserializes to something that is not
                // StaffItemData.
                return ser.Deserialize(reader) as StaffItemData;
            }
        }
    }
}
