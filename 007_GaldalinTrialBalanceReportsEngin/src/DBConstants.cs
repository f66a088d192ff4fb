namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    /// <summary>
    /// Database constants
    /// </summary>
    public class DBConstants
    {
        /// <summary>
        /// LocalAdmin
        /// </summary>
        public const string LOCALADMIN = "LocalAdmin";

        /// <summary>
        /// Table's LocalAdmin
        /// </summary>
        public const string TBLOCALADMIN = "TB_LocalAdmin";

        /// <summary>
        /// Brackets keep the pipe literal if this is used as a regex pattern.
        /// </summary>
        public const string DATASETDELIMETER = "[|]";
    }
}
