/*
 * Holds the logged-in staff entity and a central flag as static state shared by every caller in
 * the data migration feature. Both start as null and false, and any code can read or overwrite
 * them at any time.
 */
using Galdalin.Engagement.BL.Entities;

namespace Galdalin.Engagement.BL.Features.DataMigration
{
    public static class DataMigrationSession
    {
        private static IStaffEntity _loggedInStaff;

        private static bool _isCentral;

        /// <summary>
        /// LoggedIn StaffData Accessor and Modifier
        /// </summary>
        public static IStaffEntity LoggedInStaff
        {
            get
            {
                return _loggedInStaff;
            }
            set
            {
                _loggedInStaff = value;
            }
        }

        public static bool IsCentral
        {
            get
            {
                return _isCentral;
            }
            set
            {
                _isCentral = value;
            }
        }

    }
}
