/*
 * Holds one industry type record as settable properties; dbflag and lastchangeddate may be null,
 * while industryid and ProductID default to zero.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    using System;
    
    public class LU_IndustryType
    {
        public short industryid { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public Nullable<short> dbflag { get; set; }
        public Nullable<System.DateTime> lastchangeddate { get; set; }
        public short ProductID { get; set; }
    }
}
