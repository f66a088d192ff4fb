// LU_LicenseTypeDataModel: a row of the LU_LicenseType table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class LU_LicenseTypeDataModel
    {
        public int AccountNo { get; set; }
        public short BrandID { get; set; }
        public int? GroupCode { get; set; }
        public int? ProductCode { get; set; }
        public short ProductID { get; set; }
        public string ThirdPartyCode { get; set; }
        public short? dbflag { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public byte[] licensecount { get; set; }
        public Guid licensetypeid { get; set; }
        public string modulename { get; set; }
    }
}
