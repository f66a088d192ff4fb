/*
 * Holds one entity type record as a plain mutable property bag with no logic.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    using System;
    
    public class LU_EntityType
    {
        public short entitytypeid { get; set; }
        public string accams_acctnum { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Nullable, so an absent value stays null instead of defaulting to zero.
        /// </summary>
        public Nullable<short> dbflag { get; set; }
        public Nullable<double> version { get; set; }
        public Nullable<System.DateTime> lastchangeddate { get; set; }
        public short ProductID { get; set; }
    }
}
