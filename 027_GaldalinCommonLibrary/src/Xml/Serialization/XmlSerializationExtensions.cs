// Galdalin.CommonLibrary.Xml.Serialization: the XML (de)serialization extensions that 019 calls to pass data models
// across the COM boundary as text (model.ToXmlString(), text.Deserialize(typeof(Model))); declared nowhere in the tree.
using System;
using System.IO;
using System.Xml.Serialization;

namespace Galdalin.CommonLibrary.Xml.Serialization
{
    public static class XmlSerializationExtensions
    {
        /// <summary>The object written as XML by the XmlSerializer of its type.</summary>
        public static string ToXmlString(this object value)
        {
            var serializer = new XmlSerializer(value.GetType());
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>The object of the given type read back from its XML text.</summary>
        public static object Deserialize(this string xml, Type type)
        {
            var serializer = new XmlSerializer(type);
            using (var reader = new StringReader(xml))
                return serializer.Deserialize(reader);
        }
    }
}
