// LU_PeriodStartDateTypeDataModel: a row of the LU_PeriodStartDateType table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class LU_PeriodStartDateTypeDataModel
    {
        public string Description { get; set; }
        public DateTime LastChangedDate { get; set; }
        public short PeriodStartDateTypeID { get; set; }
        public bool UseInDCDPeriod { get; set; }
        public bool UseInRetentionPeriod { get; set; }
        public int dbflag { get; set; }
    }
}
