#pragma warning disable 1591

namespace Galdalin.Engagement.Commands.Authentication
{
    using System ;

    using Galdalin.CommonLibrary ;
    using Galdalin.CommonLibrary.Tracing ;

    using Galdalin.Engagement.BL ;
    using Galdalin.Engagement.BL.Entities ;
    using Galdalin.Engagement.BL.Features.Passwords ;
    using Galdalin.Engagement.BL.Features.PasswordRules ;
    using Galdalin.Engagement.Data ;
    using Galdalin.Engagement.Infrastructure.Guids ;

    using PostSharp ;

    /// <summary>
    ///  The ChangePasswordAndIgnoreRulesCommand class.
    /// </summary>
    [ExceptionTrace]
    public class ChangePasswordAndIgnoreRulesCommand
    {
        private readonly IBlPasswordRulesFactory _factory ;


        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePasswordAndIgnoreRulesCommand"/> class.
        /// </summary>
        public ChangePasswordAndIgnoreRulesCommand()
        {
            // The parameterless constructor wires the real business-layer factory, while the other
            // constructor lets a different IBlPasswordRulesFactory be supplied.
            _factory = new BlPasswordRulesFactory() ;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePasswordAndIgnoreRulesCommand"/> class.
        /// </summary>
        /// <param name="factory">the factory</param>
        public ChangePasswordAndIgnoreRulesCommand(IBlPasswordRulesFactory factory)
        {
            _factory = factory ;
        }


        /// <summary>
        /// The invoke method.
        /// </summary>
        /// <param name="sqlComputerName">the sql computer name</param>
        /// <param name="isCentral">if the central schema is to be used</param>
        /// <param name="staffGuid">the staff guid</param>
        /// <param name="newPassword">the new password</param>
        public static void Invoke(string sqlComputerName, bool isCentral, StaffGuid staffGuid, string newPassword)
        {
            // Each static call builds a fresh command, so it always uses the default
            // BlPasswordRulesFactory.
            new ChangePasswordAndIgnoreRulesCommand().Execute(sqlComputerName, isCentral, staffGuid, newPassword) ;
        }


        /// <summary>
        /// The execute method.
        /// </summary>
        /// <param name="sqlComputerName">the sql computer name</param>
        /// <param name="isCentral">if the central schema is to be used</param>
        /// <param name="staffGuid">the staff guid</param>
        /// <param name="newPassword">the new password</param>
        public void Execute(string sqlComputerName, bool isCentral, StaffGuid staffGuid, string newPassword)
        {
            // A null, empty or whitespace password is traced and dropped before any database
            // setting is touched, so the finally block never runs for it.
            if (string.IsNullOrWhiteSpace(newPassword))
            {
                GaldalinTrace.WriteLine(TraceSource.Interface, "newPassword was null or whitespace so ignoring change request") ;
                return ;
            }

            try
            {
                // The data layer reads these process-wide singletons, so they must be set before
                // the factory or Context.Instance is used.
                DataContext.SingletonSqlComputerName = sqlComputerName ;
                DataContext.SingletonIsCentral = isCentral ;

                IPasswordManager passwordManager = _factory.GetPasswordManager() ;

                using (IContext context = Context.Instance)
                {
                    IStaffEntity staff = context.GetStaff(staffGuid) ;
                    if (staff == null)
                    {
                        // An unknown staff guid is raised here and then caught below, so the
                        // caller sees an error box rather than an exception.
                        throw new ArgumentOutOfRangeException("staffGuid") ;
                    }

                    IPasswordRulesetManager passwordRulesManager = _factory.GetPasswordRulesetManager() ;
                    DateTime? expiration = passwordRulesManager.GetExpiration() ;
                    // The expiration and case sensitivity come from the current rule set, but no
                    // password rule is checked before ForceChange runs.
                    ForceChangePasswordContext forceChangeContext = new ForceChangePasswordContext(
                        staff.Login,
                        newPassword,
                        expiration,
                        PasswordMustChangeWhen.Never,
                        DateTime.Now,
                        passwordRulesManager.GetCurrentCaseSensitivity(),
                        ForceChangeReason.None) ;

                    passwordManager.ForceChange(forceChangeContext) ;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e) ;
                // Every failure, including an unknown staff guid, is traced and shown to the user;
                // Execute never rethrows.
                AppMessageBox.ShowError("The password failed to be changed") ;
            }
            finally
            {
                // This resets the server and schema singletons even after a failure, so a later
                // command does not inherit this server.
                DataContext.SingletonIsCentral = false ;
                DataContext.SingletonSqlComputerName = null ;
            }
        }
    }
}
#pragma warning restore 1591
