// LU_StaffTitleDataModel: a row of the LU_StaffTitle table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class LU_StaffTitleDataModel
    {
        public string accams_acctnum { get; set; }
        public short? dbflag { get; set; }
        public string description { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public string name { get; set; }
        public short stafftitleid { get; set; }
    }
}
