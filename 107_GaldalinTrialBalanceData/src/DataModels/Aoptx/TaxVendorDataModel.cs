/*
 * Holds one vendor's short id and its description, and reads or writes them as two attributes on
 * the current XML element. Both directions use the same attribute names, so the values round-trip.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using LanteLio.RefactoringTask;

namespace Galdalin.TrialBalance.Data.DataModels.Aoptx
{
    [DoAsDescribed("Rename to AoptxVendorDataModel")]
    public class TaxVendorDataModel : IXmlSerializable
    {
        #region Private Instance Variables

        private short _AoptxVendorId;
        private string _description;

        #endregion
        #region Public Properties

        public short AoptxVendorId
        {
            get { return _AoptxVendorId; }
            set { _AoptxVendorId = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        #endregion

        #region Public Methods

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Int16.Parse throws if the attribute is missing, not numeric or outside -32768 to
            // 32767, so AoptxVendorId="40000" fails, while a missing Description just leaves null.
            AoptxVendorId = Int16.Parse(reader["AoptxVendorId"]);
            Description = reader["Description"];
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("AoptxVendorId", AoptxVendorId.ToString());
            writer.WriteAttributeString("Description", Description);
        }

        #endregion
    }
}
