/*
 * A broker token with an id, an issuing broker, an expiry and an optional token it was derived
 * from. It serializes itself to XML through IXmlSerializable. The id and the expiry are written as
 * attributes of the element the serializer opened. The issuer and the original token become child
 * elements, each with a "type" attribute holding an assembly-qualified name. On reading, each name
 * must resolve to a type implementing the expected interface before the nested XML is
 * deserialized. Because the original token is itself serialized the same way, a chain of derived
 * tokens is written and read back as nested elements.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.Engagement.BL.Features.Broker
{
    public class Token : IToken, IXmlSerializable
    {
        private Guid _Id;
        public Guid Id
        {
            get { return _Id; }
            private set { _Id = value; }
        }

        private IBrokerInfo _issuer;
        public IBrokerInfo Issuer
        {
            get { return _issuer; }
            private set { _issuer = value; }
        }

        /// <summary>
        /// Null for a token granted directly. WriteXml marks that case with an empty type name, and
        /// ReadXml turns it back into null.
        /// </summary>
        private IToken _originalToken;
        public IToken OriginalToken
        {
            get { return _originalToken; }
            private set { _originalToken = value; }
        }

        private DateTime _expirationDate;
        public DateTime ExpirationDate
        {
            get { return _expirationDate; }
            private set { _expirationDate = value; }
        }

        /// <summary>
        /// Leaves every field at its default until ReadXml fills them.
        /// </summary>
        internal Token() { }

        /// <summary>
        /// Lets the caller supply the id. The public constructors both delegate here with a fresh
        /// Guid.
        /// </summary>
        internal Token(Guid id, IBrokerInfo issuer, IToken originalToken, DateTime expirationDate)
        {
            Id = id;
            Issuer = issuer;
            ExpirationDate = expirationDate;
            OriginalToken = originalToken;
        }

        public Token(IBrokerInfo issuer, DateTime expirationDate)
            : this(Guid.NewGuid(), issuer, null, expirationDate)
        {
        }

        public Token(IBrokerInfo issuer, IToken originalToken, DateTime expirationDate)
            : this(Guid.NewGuid(), issuer, originalToken, expirationDate)
        {
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Both attributes are read before ReadStartElement moves the reader past the root
            // start tag, where they are no longer available.
            Id = new Guid(reader["Id"]);
            // The expiry travels as a tick count. Example: WriteXml writes ExpirationDate.Ticks,
            // here parsed back with new DateTime(long), which gives DateTimeKind.Unspecified, so
            // the Kind of the written value is not carried over.
            ExpirationDate = new DateTime(Int64.Parse(reader["ExpirationDate"]));
            
            // read root element
            reader.ReadStartElement(reader.Name);

            // read Issuer
            while (reader.Name != "Issuer") reader.Read();
            // The type attribute is read while the reader is still on the Issuer start tag, before
            // ReadStartElement moves past it.
            string issuerType = reader["type"];
            reader.ReadStartElement("Issuer");
            Issuer = IXmlSerializableExtensions.Deserialize(reader, ResolveType(issuerType, typeof(IBrokerInfo))) as IBrokerInfo;
            
            // read original token
            while (reader.Name != "OriginalToken") reader.Read();
            string originalTokenType = reader["type"];
            reader.ReadStartElement("OriginalToken");            
            // An empty type attribute means WriteXml had no original token. Any other value must
            // resolve to an IToken type, or ResolveType throws.
            OriginalToken = !String.IsNullOrEmpty(originalTokenType) ? IXmlSerializableExtensions.Deserialize(reader, ResolveType(originalTokenType, typeof(IToken))) as IToken : null;
        }

        /// <summary>
        /// The named type when it exists and implements expectedType, otherwise null, so that
        /// nothing is deserialized into a type the caller did not expect.
        /// </summary>
        internal static Type FindExpectedType(string typeName, Type expectedType)
        {
            Type type = Type.GetType(typeName);
            // Type.GetType returns null for a name it cannot find, and the assignability check
            // turns a found but unrelated type into null as well.
            return type != null && expectedType.IsAssignableFrom(type) ? type : null;
        }

        private static Type ResolveType(string typeName, Type expectedType)
        {
            // An empty or rejected name becomes an XmlException, so a bad type attribute stops
            // ReadXml instead of deserializing into an unexpected type.
            Type type = String.IsNullOrEmpty(typeName) ? null : FindExpectedType(typeName, expectedType);
            if (type == null)
                throw new XmlException("Type '" + typeName + "' is not a valid " + expectedType.Name + ".");
            return type;
        }

        public void WriteXml(XmlWriter writer)
        {
            // Written as attributes of the element the caller opened, which is where ReadXml looks
            // for them.
            writer.WriteAttributeString("Id", this.Id.ToString());
            // Ticks keep the full precision of the value; ReadXml parses this number back.
            writer.WriteAttributeString("ExpirationDate", this.ExpirationDate.Ticks.ToString());

            // write issuer
            writer.WriteStartElement("Issuer");
            // ReadXml resolves this name against IBrokerInfo before deserializing the issuer.
            writer.WriteAttributeString("type", Issuer.GetType().AssemblyQualifiedName);
            Issuer.Serialize(writer);
            writer.WriteEndElement();

            // write original token
            writer.WriteStartElement("OriginalToken");
            if (OriginalToken == null)
            {
                // An empty type attribute with no content is what ReadXml treats as "no original
                // token".
                writer.WriteAttributeString("type", "");                
            }
            else
            {
                writer.WriteAttributeString("type", OriginalToken.GetType().AssemblyQualifiedName);
                // Recurses into the original token, so each earlier token in a chain adds one more
                // nested OriginalToken element.
                OriginalToken.Serialize(writer);                
            }                
            writer.WriteEndElement();            
        }
    }
}
