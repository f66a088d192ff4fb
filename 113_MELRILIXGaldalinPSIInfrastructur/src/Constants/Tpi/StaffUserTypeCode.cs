using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// User Type Code constants.
    /// </summary>
    public class StaffUserTypeCode
    {
        /// <summary>
        /// Staff
        /// </summary>
        public const string Staff = "STF";
        /// <summary>
        /// User
        /// </summary>
        public const string User = "USER";
        /// <summary>
        /// DefaultAdmin
        /// </summary>
        public const string DefaultAdmin = "DADM";
    }
}
