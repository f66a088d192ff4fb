#pragma warning disable 1591

namespace Galdalin.Engagement.Commands.Authentication
{
    using Galdalin.CommonLibrary ;

    using Galdalin.Engagement.Data ;
    using Galdalin.Engagement.UI.PasswordRules ;

    using PostSharp ;

    /// <summary>
    /// The change password rules Command class.
    /// </summary>
    [ExceptionTrace]
    public static class ChangePasswordRulesCommand
    {
        /// <summary>
        /// The invoke method.
        /// </summary>
        /// <param name="sqlComputerName">the sql computer name</param>
        public static void Invoke(string sqlComputerName)
        {
            DataContext.SingletonSqlComputerName = sqlComputerName ;
            // Password rules are always edited in the central schema, whatever schema the caller
            // was using.
            DataContext.SingletonIsCentral = true ;

            // Unlike the other commands, this one never resets the singletons, so the server name
            // and central flag stay set after it returns.
            IPasswordRulesOrchestrator passwordRulesOrchestrator = new PasswordRulesOrchestrator() ;
            passwordRulesOrchestrator.Run() ;
        }
    }
}
#pragma warning restore 1591
