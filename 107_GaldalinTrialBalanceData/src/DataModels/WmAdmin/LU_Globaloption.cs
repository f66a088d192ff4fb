/*
 * Holds one global option record: an int id, a description, and a nullable dbflag and change date.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    using System;
    
    public class LU_Globaloption
    {
        public int globaloptionid { get; set; }
        public string description { get; set; }
        public Nullable<short> dbflag { get; set; }
        public Nullable<System.DateTime> lastchangeddate { get; set; }
    }
}
