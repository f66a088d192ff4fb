using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Galdalin.CommonLibrary.AWS
{
    /// <summary>
    /// Encapsulates Uri serialize/deserialize as String
    /// </summary>
    public class XmlUri : IXmlSerializable
    {
        #region Attributes
        
        /// <summary>
        /// Null until a constructor or ReadXml sets it; WriteXml calls ToString on it, so a null
        /// value fails on write.
        /// </summary>
        Uri _Value;

        #endregion

        #region Operators

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object before
        /// calling ReadXml.
        /// </summary>
        public XmlUri ()
        {

        }
        
        public XmlUri (Uri source)
        {
            _Value = source;
        }

        //  Conversion from XmlUri to Uri
        public static implicit operator Uri(XmlUri o)
        {
            // A null wrapper converts to a null Uri instead of throwing.
            return (o == null ? null : o._Value);
        }

        //  Conversion from Uri to XmlUri
        public static implicit operator XmlUri(Uri o)
        {
            // A null Uri yields a null wrapper, so a missing address stays null rather than an
            // empty XmlUri.
            return (o == null ? null : new XmlUri(o));
        }

        #endregion

        #region IXmlSerializable Members

        //  Returns the Schema
        //      Not Used
        public XmlSchema GetSchema()
        {
            return null;
        }

        //  Reads the XML
        public void ReadXml(XmlReader reader)
        {   //  Set the value to the Uri supplied as a String
            // The element text must be an absolute URI; a relative or empty string makes the Uri
            // constructor throw.
            _Value = new Uri(reader.ReadElementContentAsString());
        }

        //  Writes the XML
        public void WriteXml(XmlWriter writer)
        {   //  We cannot serialize a Uri, so convert to a String
            // We'll plonk it into the stream with WriteValue
            writer.WriteValue(_Value.ToString());
        }

        #endregion
    }
}
