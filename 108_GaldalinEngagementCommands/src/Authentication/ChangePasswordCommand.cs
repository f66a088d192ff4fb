/*
 * Looks up a staff member's login by staff guid in the chosen database, then runs the
 * change-password orchestrator for that login. The public overload sets the static DataContext
 * server name and central flag before any data access and clears them in its finally block.
 */
#pragma warning disable 1591

namespace Galdalin.Engagement.Commands.Authentication
{
    using Galdalin.CommonLibrary ;

    using Galdalin.Engagement.BL ;
    using Galdalin.Engagement.BL.Entities ;
    using Galdalin.Engagement.BL.Features.Passwords ;
    using Galdalin.Engagement.BL.Features.PasswordRules ;
    using Galdalin.Engagement.Data ;
    using Galdalin.Engagement.Infrastructure.Guids ;
    using Galdalin.Engagement.UI.Authentication ;

    using PostSharp ;

    /// <summary>
    /// The change password Command class.
    /// </summary>
    [ExceptionTrace]
    public static class ChangePasswordCommand
    {
        /// <summary>
        /// The invoke method.
        /// </summary>
        /// <param name="sqlComputerName">the sql computer name</param>
        /// <param name="isCentral">if the central schema is to be used</param>
        /// <param name="staffGuid">the staff guid</param>
        /// <param name="launchReason">the launch reason</param>
        public static void Invoke(string sqlComputerName, bool isCentral, StaffGuid staffGuid, string launchReason)
        {
            try
            {
                // These DataContext values are static and shared, so they are set before
                // Context.Instance is read and reset in finally even when a step throws.
                DataContext.SingletonSqlComputerName = sqlComputerName ;
                DataContext.SingletonIsCentral = isCentral ;
                string userId = string.Empty ;

                using (IContext context = Context.Instance)
                {
                    IStaffEntity staff = context.GetStaff(staffGuid) ;
                    // With no matching staff, userId stays empty and the orchestrator still runs.
                    if (staff != null)
                    {
                        userId = staff.Login ;
                    }
                }

                // Runs inside the try, so the orchestrator still sees the chosen server; its
                // Success result is discarded here.
                Invoke(userId, launchReason) ;
            }
            finally
            {
                DataContext.SingletonIsCentral = false ;
                DataContext.SingletonSqlComputerName = null ;
            }
        }


        internal static bool Invoke(string userId, string launchReason)
        {
            IChangePasswordFactory factory = new ChangePasswordFactory(new BlPasswordRulesFactory()) ;
            IChangePasswordOrchestrator changePasswordOrchestrator = factory.NewOrchestrator(userId, null, launchReason) ;
            changePasswordOrchestrator.Run() ;
            // Success is read only after Run has returned.
            return changePasswordOrchestrator.Success ;
        }
    }
}
#pragma warning restore 1591
