// LU_BinderTypeDataModel: a row of the LU_BinderType table as 028's queries read and write it; declared nowhere in the tree.
// Properties: the ones the queries set and read, typed as they read them. Plain data holder, no checks.
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    public class LU_BinderTypeDataModel
    {
        public short DCDPeriodDays { get; set; }
        public short DCDPeriodStartDateTypeID { get; set; }
        public bool Hidden { get; set; }
        public short ProductID { get; set; }
        public short RetentionPeriodStartDateTypeID { get; set; }
        public short RetentionPeriodYears { get; set; }
        public short Sequence { get; set; }
        public short bindertypeid { get; set; }
        public short? dbflag { get; set; }
        public string description { get; set; }
        public DateTime? lastchangeddate { get; set; }
        public double? version { get; set; }
    }
}
