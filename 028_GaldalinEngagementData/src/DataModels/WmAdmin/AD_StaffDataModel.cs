// AD_StaffDataModel: a row of the AD_Staff table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class AD_StaffDataModel
    {
        public DateTime AD_LastModifiedDate { get; set; }
        public Guid AD_StaffGuid { get; set; }
        public DateTime LocalLastModifiedDate { get; set; }
        public Guid StaffGuid { get; set; }
        public short dbflag { get; set; }
        public DateTime lastchangeddate { get; set; }
    }
}
