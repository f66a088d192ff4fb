// File: DataModels/WmAdmin/LU_Department.cs
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_Department
    {
        public short departmentid { get; set; }

        public string accams_acctnum { get; set; }

        public string name { get; set; }

        public string description { get; set; }

        /// <summary>
        /// Nullable, unlike the int dbflag on LU_CustomBinderStatus, so it can hold no value at
        /// all.
        /// </summary>
        public short? dbflag { get; set; }

        public double? version { get; set; }

        /// <summary>
        /// Nullable, so a missing date stays null instead of becoming DateTime.MinValue.
        /// </summary>
        public DateTime? lastchangeddate { get; set; }

        /// <summary>
        /// Short and not nullable, so it is 0 when never set.
        /// </summary>
        public short ProductID { get; set; }
    }
}
