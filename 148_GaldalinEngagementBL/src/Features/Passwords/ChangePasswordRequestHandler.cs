/*
 * Processes a password change in two stages. It first authenticates the user with the existing
 * password. Only if that succeeds does it build a CreatePasswordContext from the current ruleset
 * settings and ask the password manager to store the proposed password. After a successful change
 * the staff entity is given the request and the outcome is marked Success. Every outcome,
 * including failures and caught exceptions, is written to request.Results rather than returned,
 * since Handle always reports RequestResult.Handled.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Authentication;
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.BL.Features.Passwords
{
    public class ChangePasswordRequestHandler : IRequestHandler<ChangePasswordRequest>, IRequestHandler
    {
        private readonly IAuthenticator _authenticator;
        private readonly IPasswordManager _manager;
        private readonly IPasswordRulesetManager _rulesetManager;

        /// <summary>
        /// Obtains all three collaborators from one factory, while the other constructor takes them
        /// directly.
        /// </summary>
        public ChangePasswordRequestHandler(IBlPasswordRulesFactory blPasswordRulesFactory)
        {
            _authenticator = blPasswordRulesFactory.GetAuthenticator();
            _manager = blPasswordRulesFactory.GetPasswordManager();
            _rulesetManager = blPasswordRulesFactory.GetPasswordRulesetManager();
        }

        public ChangePasswordRequestHandler(IAuthenticator authenticator, IPasswordManager passwordManager,
            IPasswordRulesetManager rulesetManager)
        {
            _authenticator = authenticator;
            _manager = passwordManager;
            _rulesetManager = rulesetManager;
        }

        /// <summary>Handle the request.</summary>
        /// <param name="request">The request.</param>
        /// <returns>See RequestResult values.</returns>
        public RequestResult Handle(ChangePasswordRequest request)
        {
            if (IsAuthenticated(request))
            {
                ChangePassword(request);
            }

            // Handled only means the request was processed; callers read request.Results.Success
            // to learn whether the password actually changed.
            return RequestResult.Handled;
        }

        /// <summary>Handle the request.</summary>
        /// <param name="request">The request.</param>
        /// <returns>See RequestResult values.</returns>
        public RequestResult Handle(object request)
        {
            return Handle(request as ChangePasswordRequest);
        }

        /// <summary>Verify that the proposed password is valid based on the impleenting 
        /// PasswordManager object, update the password, and notify the current staff object if possible.</summary>
        public void ChangePassword(ChangePasswordRequest request)
        {
            try
            {
                var staff = GetStaff(request);
                // A missing staff record for the user id is reported as an authentication failure
                // with no AuthenticationResult attached. Success is still Uninitialized here
                // because IsAuthenticated records nothing on its passing paths.
                if (staff == null)
                {
                    request.Results.FailAuthentication(null);
                    return;
                }

                // The algorithm, ruleset version and type, case sensitivity and expiration all
                // come from the ruleset manager, so the new password is stored under the currently
                // active rules.
                var expirationTerm = _rulesetManager.GetExpiration();
                var defaultAlgorithm = _rulesetManager.DefaultAlgorithm();
                var defaultRuleset = _rulesetManager.GetCurrentRulesetVersion();
                var rulesetType = _rulesetManager.GetCurrentRulsetType();
                var caseSensitivity = _rulesetManager.GetCurrentCaseSensitivity();

                // create the password
                var context = new CreatePasswordContext(
                    request.UserId,
                    request.ProposedPassword,
                    SaltGenerationStrategy.CryptoGraphicallyRandom,
                    defaultAlgorithm,
                    defaultRuleset,
                    PasswordMustChangeWhen.Never, // instruct the object that building the password to not inspect its rules
                    expirationTerm,
                    DateTime.Now,
                    caseSensitivity,
                    rulesetType,
                    PasswordStorageStyle.XmlData,
                    ForceChangeReason.None,
                    request.UpdateLastChangedBy
                );


                var createPasswordResults = _manager.Change(context);
                // A failed store records FailedChange and skips notifying the staff entity.
                if (!createPasswordResults.Succeeded)
                {
                    request.Results.FailChange();
                    return;
                }

                // The staff entity is notified only after the manager reports success, and Pass
                // comes last, so an earlier return or exception never records Success.
                staff.Handle(request);

                request.Results.Pass();
            }
            catch (Exception ex)
            {
                // Any exception in the block is traced and recorded as FailedChange instead of
                // escaping Handle.
                GaldalinTrace.WriteException(ex);
                request.Results.FailChange();
            }
        }

        /// <summary>
        /// Virtual so a subclass can supply the staff lookup; this version opens Context.Instance
        /// and disposes it once the entity has been fetched.
        /// </summary>
        public virtual IStaffEntity GetStaff(ChangePasswordRequest request)
        {
            using (var ctx = Context.Instance)
            {
                return ctx.GetStaffByUserId(request.UserId);
            }
        }

        /// <summary>Authenticate the user using the current password.</summary>
        private bool IsAuthenticated(ChangePasswordRequest request)
        {
            var authenticationRequest = new AuthenticationRequest
            {
                UserId = request.UserId,
                Password = request.ExistingPassword
            };

            // Only the authenticator's Value decides the path, and the full result object is kept
            // on the request when authentication fails.
            var authenticationResults = _authenticator.Authenticate(authenticationRequest);

            switch (authenticationResults.Value)
            {
                case PasswordRuleResultValue.Fail:
                // A password that is correct except for letter case still fails authentication
                // here.
                case PasswordRuleResultValue.FailIncorrectCaseOnly:
                    request.Results.FailAuthentication(authenticationResults);
                    return false;

                // All three request-change outcomes are treated the same as a plain Pass.
                case PasswordRuleResultValue.PassRequestChangeExpired:
                case PasswordRuleResultValue.PassRequestChangeNewRuleset:
                case PasswordRuleResultValue.PassRequestChangeMustChange:
                    // do nothing; this request is specifically to update the password
                    return true;

                case PasswordRuleResultValue.Pass:
                    // do nothing; this request is specifically to update the password
                    return true;

                // Any value not listed above is traced and treated as an authentication failure.
                default:
                    GaldalinTrace.WriteLine("unexpected authentication result");
                    request.Results.FailAuthentication(authenticationResults);
                    return false;
            }
        }
    }
}
