#pragma warning disable 1591

namespace Galdalin.Engagement.Commands.Authentication
{
    using Galdalin.CommonLibrary ;

    using Galdalin.Engagement.BL.Features.PasswordRules ;
    using Galdalin.Engagement.Data ;
    using Galdalin.Engagement.UI.Authentication ;
    using Galdalin.Engagement.UI.CommonLogin ;

    using PostSharp ;

    /// <summary>
    /// The CommonLogin Command class.
    /// </summary>
    [ExceptionTrace]
    public static class CommonLoginCommand
    {
        /// <summary>
        /// The invoke method.
        /// </summary>
        /// <param name="sqlComputerName">the sql computer name</param>
        /// <param name="isCentral">if the central schema is to be used</param>
        /// <param name="productTitle">the product title</param>
        /// <returns>true if successful</returns>
        public static bool Invoke(string sqlComputerName, bool isCentral, string productTitle)
        {
            try
            {
                DataContext.SingletonSqlComputerName = sqlComputerName ;
                DataContext.SingletonIsCentral = isCentral ;
                // The login flow is given a change-password factory so that it can open the
                // password change step from within login.
                IChangePasswordFactory newFactory = new ChangePasswordFactory(new BlPasswordRulesFactory()) ;
                ICommonLoginOrchestrator orchestrator = new CommonLoginOrchestrator(productTitle, newFactory) ;
                orchestrator.Run() ;
                // The result is returned from inside the try, and the finally block still resets
                // the singletons before the caller receives it.
                return orchestrator.Success ;
            }
            finally
            {
                DataContext.SingletonIsCentral = false ;
                DataContext.SingletonSqlComputerName = null ;
            }
        }
    }
}
#pragma warning restore 1591
