/*
 * Carries the values for inserting one license type row. The constructor sets empty or zero
 * defaults and leaves the nullable codes null, and ToString renders the fields as a trace line.
 */
using System;

namespace Galdalin.Engagement.Data.Commands
{
    public class InsertLicenseTypeDataRequest
    {
        /// <summary>
        /// EncryptedLicense is not set here, so it stays null until a caller assigns it.
        /// </summary>
        public InsertLicenseTypeDataRequest()
        {
            this.LicenseTypeId = Guid.Empty;
            this.ModuleName = string.Empty;
            this.LicenseCount = 0;
            this.AccountNo = 0;
            this.GroupCode = null;
            this.ProductCode = null;
            this.ThirdPartyCode = null;
            this.ProductId = 0;
            this.BrandId = 0;
        }
        public Guid LicenseTypeId { get; set; }
        public string ModuleName { get; set; }
        public int LicenseCount { get; set; }        
        public byte[] EncryptedLicense { get; set; }
        public int AccountNo { get; set; }
        public int? GroupCode { get; set; }
        public int? ProductCode { get; set; }
        public char? ThirdPartyCode { get; set; }
        public short ProductId { get; set; }
        public short BrandId { get; set; }

        /// <summary>
        /// Joins each field except EncryptedLicense as name-value pairs. A null nullable code
        /// prints as empty text; for example, a null GroupCode gives ", GroupCode: ".
        /// </summary>
        public override string ToString()
        {
            return String.Format("LicenseTypeId: {0}", LicenseTypeId) +
                   ", ModuleName: " + ModuleName +
                   String.Format(", LicenseCount: {0}", LicenseCount) +
                   String.Format(", AccountNo: {0}", AccountNo) +
                   String.Format(", GroupCode: {0}", GroupCode) +
                   String.Format(", ProductCode: {0}", ProductCode) +
                   String.Format(", ThirdPartyCode: {0}", ThirdPartyCode) +
                   String.Format(", ProductId: {0}", ProductId) +
                   String.Format(", BrandId: {0}", BrandId);
        }
    }
}
