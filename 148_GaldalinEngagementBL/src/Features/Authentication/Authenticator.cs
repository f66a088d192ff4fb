/*
 * Authenticates a user by running the password rules for the authentication case and mapping their
 * combined result to one result value. Checks are ordered: match failures first (distinguishing a
 * case-only mismatch), then other failures, a full pass, and finally the change-required cases.
 * When a change is required only because of a newer ruleset, the upgrader may update the stored
 * password and turn the result into a plain pass. Any exception, including a rejected request, is
 * traced and returned as Fail with the exception attached, so Authenticate does not throw.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.Authentication
{
    public class Authenticator : IAuthenticator
    {
        private readonly IPasswordManager _passwordManager;
        private readonly IPasswordVersionUpgrader _passwordVersionUpgrader;
        private readonly IPasswordValidator _validator;

        public Authenticator(
            IPasswordManager passwordManager,
            IPasswordValidator passwordValidator,
            IPasswordVersionUpgrader passwordVersionUpgrader)
        {
            _passwordManager = passwordManager;
            _validator = passwordValidator;
            _passwordVersionUpgrader = passwordVersionUpgrader;
        }

        public AuthenticationResult Authenticate(AuthenticationRequest request)
        {
            var result = new AuthenticationResult();

            try
            {
                ValidateRequest(request);
                var passwordData = _passwordManager.GetCurrentPasswordDataFor(request.UserId);
                var ruleContext = new PasswordRulesContext(request.UserId, request.Password, PasswordRuleApplicableWhen.Authentication, passwordData);
                var validationResults = _validator.Validate(ruleContext);

                if (validationResults.HasMatchFailures)
                {
                    // Reported separately so a caller can tell the user only the letter case was
                    // wrong.
                    if (validationResults.CaseSensitiveOnlyFail())
                    {
                        result.Value = PasswordRuleResultValue.FailIncorrectCaseOnly;
                        return result;
                    }

                    result.Value = PasswordRuleResultValue.Fail;
                    return result;
                }

                if (validationResults.HasFailures)
                {
                    result.Value = PasswordRuleResultValue.Fail;
                    return result;
                }

                // Checked after both failure checks, so Pass here means no rule failed and none
                // asked for a change.
                if (validationResults.AllPassed)
                {
                    result.Value = PasswordRuleResultValue.Pass;
                    return result;
                }

                if (validationResults.RequiresChange)
                {
                    // Expiry takes precedence over a forced change, and both take precedence over
                    // a ruleset upgrade.
                    if (validationResults.Expired)
                    {
                        result.Value = PasswordRuleResultValue.PassRequestChangeExpired;
                        return result;
                    }

                    if (validationResults.MustChange)
                    {
                        result.Value = PasswordRuleResultValue.PassRequestChangeMustChange;
                        return result;
                    }

                    // Only reached when the change is due to the ruleset alone; if the upgrader
                    // succeeds the user is simply let in.
                    if (_passwordVersionUpgrader.TryToUpgradePasswordIfPassesCurrentRuleset(request, validationResults, passwordData))
                    {
                        result.Value = PasswordRuleResultValue.Pass;
                        return result;
                    }

                    result.Value = PasswordRuleResultValue.PassRequestChangeNewRuleset;
                    return result;
                }

                // Reached only if the results fit none of the above categories; the catch below
                // turns this into a Fail result.
                throw new Exception("Didn't get back expected authentication validation results");
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                result.Value = PasswordRuleResultValue.Fail;
                result.Exception = e;
            }

            return result;
        }

        public void ValidateRequest(AuthenticationRequest request)
        {
            // Both checks throw inside Authenticate's try block, so a null request or blank user
            // id becomes a Fail result.
            if (request == null) throw new ArgumentNullException("request");
            if (string.IsNullOrWhiteSpace(request.UserId))
                throw new ArgumentOutOfRangeException("request", "User Id cannot be null or whitespace");
        }
    }

    public class AuthenticationResult
    {
        public PasswordRuleResultValue Value { get; set; }
        public Exception Exception { get; set; }
    }

    public class AuthenticationRequest
    {
        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                // Null is stored as an empty string, so the password rules never receive a null
                // password.
                if (value == null)
                {
                    _password = string.Empty;
                    return;
                }
                _password = value;
            }
        }

        public string UserId { get; set; }
        public AuthenticationResult Results { get; set; }

        /// <summary>
        /// Stores the result on the request so later code can read the outcome from the request
        /// alone.
        /// </summary>
        public void Apply(AuthenticationResult authenticationResult)
        {
            Results = authenticationResult;
        }
    }
}
