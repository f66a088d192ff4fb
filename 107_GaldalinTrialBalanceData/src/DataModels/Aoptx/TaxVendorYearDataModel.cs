/*
 * Pairs a vendor id with a year and maps both to and from attributes of one XML element, reading
 * back exactly the names WriteXml emits.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using LanteLio.RefactoringTask;

namespace Galdalin.TrialBalance.Data.DataModels.Aoptx
{
    [DoAsDescribed("Rename to AoptxVendorYearDataModel")]
    public class TaxVendorYearDataModel : IXmlSerializable
    {
        #region Private Instance Variables

        private short _vendorId;
        private int _vendorYear;

        #endregion

        #region Public Properties

        public short AoptxVendorId
        {
            get { return _vendorId; }
            set { _vendorId = value; }
        }

        public int Year
        {
            get { return _vendorYear; }
            set { _vendorYear = value; }
        }

        #endregion

        #region Public Methods

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Both attributes are required: Int16.Parse and Int32.Parse throw when either one is
        /// missing, non-numeric or out of range. For example, AoptxVendorId="70000" fails because
        /// it exceeds the short range of -32768 to 32767.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            AoptxVendorId = Int16.Parse(reader["AoptxVendorId"]);
            Year = Int32.Parse(reader["Year"]);
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("AoptxVendorId", AoptxVendorId.ToString());
            writer.WriteAttributeString("Year", Year.ToString());
        }

        #endregion
    }
}
