// Writes and reads IXmlSerializable objects (the engagement broker's tokens and broker infos, the COM facade's tokens)
// as XML; its source is not in the tree. An object is written as one element named after its type, whose attributes
// and content its own WriteXml gives; reading creates the named type and hands the reader, on that element, to its
// ReadXml (as XmlSerializer does with IXmlSerializable types).
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Galdalin.CommonLibrary.Xml.Serialization
{
    public static class IXmlSerializableExtensions
    {
        /// <summary>Writes the object as one element at the writer's position.</summary>
        public static void Serialize(this IXmlSerializable obj, XmlWriter writer)
        {
            writer.WriteStartElement(obj.GetType().Name);
            obj.WriteXml(writer);
            writer.WriteEndElement();
        }

        /// <summary>The object as an XML string (one element, no declaration).</summary>
        public static string ToXmlString(this IXmlSerializable obj)
        {
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                obj.Serialize(writer);
            }
            return text.ToString();
        }

        /// <summary>Creates an object of the type and reads it from the element at the reader's position.</summary>
        public static IXmlSerializable Deserialize(XmlReader reader, Type type)
        {
            var instance = (IXmlSerializable)Activator.CreateInstance(type, true);
            reader.MoveToContent();
            instance.ReadXml(reader);
            return instance;
        }

        /// <summary>Creates an object of the type and reads it from the XML string ToXmlString wrote.</summary>
        public static IXmlSerializable Deserialize(string xml, Type type)
        {
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                return Deserialize(reader, type);
            }
        }
    }
}
