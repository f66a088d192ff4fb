namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Status Code mapping in TPI
    /// </summary>
    public class StaffStatusCode
    {
        /// <summary>
        /// Active
        /// </summary>
        public const string Active = "A";
        /// <summary>
        /// Inactive
        /// </summary>
        public const string Inactive = "U";
        /// <summary>
        /// Terminated
        /// </summary>
        public const string Terminated = "T";
    }
}
