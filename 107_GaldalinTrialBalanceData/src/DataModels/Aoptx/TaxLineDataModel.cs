/*
 * Maps one tax line record to and from XML attributes by implementing IXmlSerializable, so
 * XmlSerializer calls ReadXml and WriteXml instead of reflecting over the public properties.
 * ReadXml takes every value from attributes of the element the reader is positioned on, and
 * WriteXml emits the same attribute names, so the two methods must be kept in step when a property
 * is added or renamed. Nullable numbers are left out on write and read back as null.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Galdalin.TrialBalance.Data.DataModels.Aoptx
{
    /// <summary>
    /// Reads the TaxLines.xml file in the AOPTX resource folder to generate tax lines without importing the full tax form.
    /// The structure of this class depends on the structure of the xml file, so better to not change it.
    /// </summary>
    public class TaxLineDataModel : IXmlSerializable
    {
        public int TaxVendorId { get; set; }
        public int TaxEntityId { get; set; }
        public int Year { get; set; }
        public string Index { get; set; }
        public string TaxCode { get; set; }
        public string QuiklinkCode { get; set; }
        public string OptionCode { get; set; }
        public int? PropertyNumber { get; set; }
        public string Description { get; set; }
        public string AccountType { get; set; }
        public int? AccountClassId { get; set; }
        public bool Detail { get; set; }
        public short? SignFactor { get; set; }
        public short? RecordFormat { get; set; }
        public string GroupType { get; set; }
        public int? DefaultM3 { get; set; }
        public int? Sequence { get; set; }

        /// <summary>
        /// Returns null, so no XML schema describes this type's attributes.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // TaxVendorId, TaxEntityId and Year are required: a missing or non-numeric attribute
            // makes int.Parse throw, and the whole line fails to load.
            this.TaxVendorId = int.Parse(reader["TaxVendorId"]);
            this.TaxEntityId = int.Parse(reader["TaxEntityId"]);
            this.Year = int.Parse(reader["Year"]);
            // Plain string attributes are taken as they are, and a missing one leaves the property
            // null.
            this.Index = reader["Index"];
            this.TaxCode = reader["TaxCode"];
            this.QuiklinkCode = reader["QuiklinkCode"];
            this.OptionCode = reader["OptionCode"];
            // An empty or absent attribute becomes null. For example, PropertyNumber="" gives null
            // and PropertyNumber="12" gives 12. The nullable numbers below follow the same
            // pattern.
            this.PropertyNumber = string.IsNullOrEmpty(reader["PropertyNumber"]) ? (Nullable<int>)null : int.Parse(reader["PropertyNumber"]);
            this.Description = reader["Description"];
            this.AccountType = reader["AccountType"];
            this.AccountClassId = string.IsNullOrEmpty(reader["AccountClassId"]) ? (Nullable<int>)null : int.Parse(reader["AccountClassId"]);
            // Detail is required. bool.Parse accepts True or False in any letter case, which
            // matches the text that Detail.ToString writes, and it throws when the attribute is
            // missing.
            this.Detail = bool.Parse(reader["Detail"]);
            this.SignFactor = string.IsNullOrEmpty(reader["SignFactor"]) ? (Nullable<short>)null : short.Parse(reader["SignFactor"]);
            this.RecordFormat = string.IsNullOrEmpty(reader["RecordFormat"]) ? (Nullable<short>)null : short.Parse(reader["RecordFormat"]);
            this.GroupType = reader["GroupType"];
            this.DefaultM3 = string.IsNullOrEmpty(reader["DefaultM3"]) ? (Nullable<int>)null : int.Parse(reader["DefaultM3"]);
            this.Sequence = string.IsNullOrEmpty(reader["Sequence"]) ? (Nullable<int>)null : int.Parse(reader["Sequence"]);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("TaxVendorId", TaxVendorId.ToString());
            writer.WriteAttributeString("TaxEntityId", TaxEntityId.ToString());
            writer.WriteAttributeString("Year", Year.ToString());
            // A null string is written as an empty attribute, so it reads back as an empty string
            // rather than null.
            writer.WriteAttributeString("Index", Index);
            writer.WriteAttributeString("TaxCode", TaxCode);
            writer.WriteAttributeString("QuiklinkCode", QuiklinkCode);
            writer.WriteAttributeString("OptionCode", OptionCode);
            // Nullable values are written only when set. ReadXml turns the absent attribute back
            // into null, so an unset PropertyNumber survives the round trip.
            if (PropertyNumber.HasValue)
                writer.WriteAttributeString("PropertyNumber", PropertyNumber.ToString());
            writer.WriteAttributeString("Description", Description);
            writer.WriteAttributeString("AccountType", AccountType);
            if (AccountClassId.HasValue)
                writer.WriteAttributeString("AccountClassId", AccountClassId.ToString());
            writer.WriteAttributeString("Detail", Detail.ToString());
            if (SignFactor.HasValue)
                writer.WriteAttributeString("SignFactor", SignFactor.ToString());
            if (RecordFormat.HasValue)
                writer.WriteAttributeString("RecordFormat", RecordFormat.ToString());
            writer.WriteAttributeString("GroupType", GroupType);
            if (DefaultM3.HasValue)
                writer.WriteAttributeString("DefaultM3", DefaultM3.ToString());
            if (Sequence.HasValue)
                writer.WriteAttributeString("Sequence", Sequence.ToString());
        }
    }
}
