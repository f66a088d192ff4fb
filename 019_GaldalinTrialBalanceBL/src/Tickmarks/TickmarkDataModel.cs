/*
 * Holds one tickmark row and maps it to and from a single XML element, with the five properties
 * stored as attributes under their own names.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galdalin.TrialBalance.BL.Tickmarks
{
    public class TickmarkDataModel : IXmlSerializable
    {

        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Filename { get; set; }
        public int ShowIndex { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // int.Parse throws if the Id or ShowIndex attribute is missing or not a whole number,
            // while absent string attributes simply come back null.
            Id = int.Parse(reader["Id"]);
            Name = reader["Name"];
            Description = reader["Description"];
            Filename = reader["Filename"];
            ShowIndex = int.Parse(reader["ShowIndex"]);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("Id", Id.ToString());
            writer.WriteAttributeString("Name", Name);
            writer.WriteAttributeString("Description", Description);
            writer.WriteAttributeString("Filename", Filename);
            writer.WriteAttributeString("ShowIndex", ShowIndex.ToString());
        }
    }
}
