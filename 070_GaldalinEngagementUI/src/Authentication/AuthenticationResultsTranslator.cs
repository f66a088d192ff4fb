/*
 * Turns the password-rule outcome inside an authentication result into the message the user should
 * see, wrapped in a Result<string>. Translate handles the general login case. An empty message
 * means there is nothing to show. TranslateChangePasswordAuthenticationResults first handles a
 * null result and the case-only mismatch, then hands every other outcome to Translate. Both
 * methods catch any exception, write it to the trace and return a failed result, so callers get a
 * Result rather than an exception.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.Authentication;
using Galdalin.Engagement.BL.Features.PasswordRules;

namespace Galdalin.Engagement.UI.Authentication
{
    public class AuthenticationResultsTranslator : IAuthenticationResultsTranslator
    {
        public Result<string> Translate(AuthenticationResult authenticationResult)
        {
            Result<string> result;

            try
            {
                // A null authenticationResult throws when its Value is read here, so it ends in
                // the failed result from the catch block. The change-password variant checks for
                // null first and returns an empty message instead.
                switch (authenticationResult.Value)
                {
                    case PasswordRuleResultValue.Pass:
                        result = Result<string>.Succeed(string.Empty);
                        break;
                    case PasswordRuleResultValue.Fail:
                    // On this path a case-only mismatch gets the same generic invalid-login text
                    // as any other failure. Only TranslateChangePasswordAuthenticationResults
                    // gives it its own wording.
                    case PasswordRuleResultValue.FailIncorrectCaseOnly:
                        result = Result<string>.Succeed(
                            "You have entered an invalid login name and/or password. If you have forgotten your login name and/or password, contact your administrator to set up a new one for you."
                            );
                        break;
                    case PasswordRuleResultValue.PassRequestChangeExpired:
                        result = Result<string>.Succeed(
                            "You must change your password because it is expired.");
                        break;
                    case PasswordRuleResultValue.PassRequestChangeNewRuleset:
                        result = Result<string>.Succeed(
                            "You must change your password because it does not meet the rules.");
                        break;
                    case PasswordRuleResultValue.PassRequestChangeMustChange:
                        result = Result<string>.Succeed(
                            "You must change your password because the password assigned by your administrator is temporary.");
                        break;
                    default:
                        // An unlisted outcome is treated like Pass: a success with an empty
                        // message.
                        result = Result<string>.Succeed(string.Empty);
                        break;
                }

            }
            catch (System.Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                // The failed result carries only this fixed text; the exception details go to the
                // trace.
                result = Result<string>.Fail("System failure in translating authentication results");
            }

            return result;
        }

        public Result<string> TranslateChangePasswordAuthenticationResults(AuthenticationResult authenticationResult)
        {
            Result<string> result;

            try
            {
                if (authenticationResult == null)
                {
                    result = Result<string>.Succeed(string.Empty);
                }
                else if (authenticationResult.Value == PasswordRuleResultValue.FailIncorrectCaseOnly)
                {
                    result = Result<string>.Succeed(
                        "You have typed your password with incorrect upper and lower case. " +
                        "Either re-enter your password or contact your administrator to setup a new password.");
                }
                else
                {
                    // The cast uses Result<string>'s explicit string conversion to unwrap
                    // Translate's result, which is then wrapped again as a success.
                    result = Result<string>.Succeed((string)Translate(authenticationResult));
                }

            }
            catch (System.Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                result = Result<string>.Fail("System failure in translating authentication results");
            }

            return result;
        }
    }
}
