using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.Data.Queries.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.Queries
{
    /// <summary>
    /// Provides access to the current user, i.e. the logon user.
    /// </summary>
    public class CurrentUserEntityQueries : IStaffEntityQueries
    {
        /// <summary>
        /// Returns the current user's staff GUID.
        /// </summary>
        public static string GetStaffGuid()
        {
            // Each of these members asks the host application on every call; nothing is cached
            // here.
            return AutoAppProxy.GetCurrentUser();
        }

        /// <summary>
        /// Returns the current user's saveas path.
        /// </summary>
        public static string GetDocPath()
        {
            return AutoAppProxy.GetCurrentUserDocPath();
        }

        /// <summary>
        /// Returns the current user's LFR GUID.
        /// </summary>
        public static string GetLogonLfrGuid()
        {
            return AutoAppProxy.GetLogonLFR();
        }

        /// <summary>
        /// Name of the SQL computer the current user logged on to, as reported by the host
        /// application.
        /// </summary>
        public static string GetLogonSqlComputerName()
        {
            return AutoAppProxy.GetLogonSqlComputerName();
        }
    }
}
