// File: DataModels/WmAdmin/LU_CustomBinderStatus.cs
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_CustomBinderStatus
    {
        public short StatusID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Not nullable, so an unset value holds DateTime.MinValue rather than null.
        /// </summary>
        public DateTime lastchangeddate { get; set; }

        /// <summary>
        /// Declared int here, while LU_DBFlag.DBFlagValue is short.
        /// </summary>
        public int dbflag { get; set; }

        public bool hidden { get; set; }
    }
}
