// File: DataModels/WmAdmin/LU_DBFlag.cs

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_DBFlag
    {
        /// <summary>
        /// Short value, the same width as LU_Department's nullable dbflag.
        /// </summary>
        public short DBFlagValue { get; set; }

        public string Title { get; set; }
    }
}
