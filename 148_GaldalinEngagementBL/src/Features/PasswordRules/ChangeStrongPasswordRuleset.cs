/*
 * Turns a strong-password settings request into a new stored ruleset version. The caller fills the
 * request's enable flags and optional numbers, then passes the request to the handler. The handler
 * takes the manager's current version plus one and fetches the default strong ruleset for that
 * version. It sets each rule's Enabled flag from the request, and for enabled rules that take a
 * number it also writes that number as a parameter. It then adds the ruleset through the manager
 * and writes success or the caught exception into the request's Results object.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Models;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class ChangeStrongPasswordRulesetRequest
    {
        /// <summary>
        /// Outcome holder the handler fills in; callers read it after Handle returns, because
        /// Handle's return value does not carry the outcome.
        /// </summary>
        public class RequestResult
        {
            public ValidationResult ValidationResult { get; set; }
            public bool Succeeded { get; set; }
            public Exception Exception { get; set; }

            public void Pass()
            {
                Succeeded = true;
            }

            /// <summary>
            /// Records the error only; Succeeded keeps its false default, so a failed request reads
            /// Succeeded false with Exception set.
            /// </summary>
            public void Fail(Exception exception)
            {
                Exception = exception;
            }
        }

        /// <summary>
        /// Created once in the constructor, so Results is never null when the handler writes to it.
        /// </summary>
        private readonly RequestResult requestResult;

        public ChangeStrongPasswordRulesetRequest()
        {
            requestResult = new RequestResult();
        }

        public RequestResult Results
        {
            get { return requestResult; }
        }

        public bool MininumCharactersEnabled { get; set; }

        /// <summary>
        /// Read only when MininumCharactersEnabled is true; then it must hold a value, otherwise
        /// Value throws and the handler records the failure.
        /// </summary>
        public int? MinimumCharacters { get; set; }

        public bool OneUpperEnabled { get; set; }

        public bool OneLowerEnabled { get; set; }

        public bool OneDigitEnabled { get; set; }

        public bool OneSpecialEnabled { get; set; }

        public bool CannotContainLoginEnabled { get; set; }

        public bool DisallowHistoricalReuseEnabled { get; set; }

        public int? HistoricalReuseCount { get; set; }

        public bool PasswordExpiresInDaysEnabled { get; set; }

        public int? PasswordExiresInDaysCount { get; set; }

        /// <summary>
        /// Stores the validation outcome; an invalid result forces Succeeded to false, while a
        /// valid one leaves Succeeded as it was.
        /// </summary>
        public void Apply(ValidationResult vr)
        {
            Results.ValidationResult = vr;
            if (!vr.IsValid)
            {
                Results.Succeeded = false;
            }
        }
    }


    public class ChangeStrongPasswordRulesetRequestHandler : IRequestHandler<ChangeStrongPasswordRulesetRequest>, IRequestHandler
    {

        private readonly IPasswordRulesetManager _manager;

        public ChangeStrongPasswordRulesetRequestHandler(
            IPasswordRulesetManager manager,
            IPasswordRulesetBuilder rulesetBuilder)
        {
            _manager = manager;
        }

        /// <summary>
        /// Obtains the manager from the factory instead of receiving it directly.
        /// </summary>
        public ChangeStrongPasswordRulesetRequestHandler(IBlPasswordRulesFactory blPasswordRulesFactory)
        {
            _manager = blPasswordRulesFactory.GetPasswordRulesetManager();
        }

        public RequestResult Handle(ChangeStrongPasswordRulesetRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            try
            {
                // The new ruleset gets the next version number; for example, a current version of
                // 3 builds and adds version 4.
                int nextVersion = _manager.GetCurrentRulesetVersion() + 1;

                PasswordRulesetData rulesetData = _manager.GetDefaultStrongRuleset(nextVersion);

                // Starting from the defaults means any parameter the request does not set keeps
                // its default value.
                Apply(request, rulesetData);

                // Add runs only after every rule was applied; an exception in any Apply step skips
                // both Add and Pass.
                _manager.Add(rulesetData);

                request.Results.Pass();
            }
            catch (Exception ex)
            {
                // Any exception ends here, including one from a missing number for an enabled
                // rule, so Handle does not rethrow it.
                request.Results.Fail(ex);
            }

            // Returns the same value whether the work passed or failed; the outcome is found only
            // in request.Results.
            return RequestResult.Success;
        }

        public RequestResult Handle(object request)
        {
            // An object of any other type casts to null and so makes the typed overload throw
            // ArgumentNullException.
            return Handle(request as ChangeStrongPasswordRulesetRequest);
        }

        private void Apply(
            ChangeStrongPasswordRulesetRequest request,
            PasswordRulesetData rulesetData)
        {
            ApplyMinimumCharacter(request, rulesetData);

            ApplyDisallowHistoricalReuse(request, rulesetData);

            ApplyPasswordExiresInDays(request, rulesetData);

            ApplyCannotContainLogin(request, rulesetData);

            ApplyOneUpper(request, rulesetData);

            ApplyOneLower(request, rulesetData);

            ApplyOneDigit(request, rulesetData);

            ApplyOneSpecial(request, rulesetData);

        }


        private void ApplyCannotContainLogin(
            ChangeStrongPasswordRulesetRequest request,
            PasswordRulesetData rulesetData)
        {
            rulesetData
                .GetRule(PasswordRuleKeys.CannotContainUserId)
                .Enabled = request.CannotContainLoginEnabled;
        }

        private void ApplyOneUpper(
            ChangeStrongPasswordRulesetRequest request,
            PasswordRulesetData rulesetData)
        {
            rulesetData
                .GetRule(PasswordRuleKeys.OneUpperRequired)
                .Enabled = request.OneUpperEnabled;
        }

        private void ApplyOneLower(
            ChangeStrongPasswordRulesetRequest request,
            PasswordRulesetData rulesetData)
        {
            rulesetData
                .GetRule(PasswordRuleKeys.OneLowerRequired)
                .Enabled = request.OneLowerEnabled;
        }

        private void ApplyOneDigit(
            ChangeStrongPasswordRulesetRequest request,
            PasswordRulesetData rulesetData)
        {
            rulesetData
                .GetRule(PasswordRuleKeys.OneDigitRequired)
                .Enabled = request.OneDigitEnabled;
        }

        private void ApplyOneSpecial(
            ChangeStrongPasswordRulesetRequest request,
            PasswordRulesetData rulesetData)
        {
            rulesetData
                .GetRule(PasswordRuleKeys.OneSpecialRequired)
                .Enabled = request.OneSpecialEnabled;
        }


        private void ApplyMinimumCharacter(
            ChangeStrongPasswordRulesetRequest request,
            PasswordRulesetData rulesetData)
        {
            var pr = rulesetData.GetRule(PasswordRuleKeys.MinimumCharactersRequired);

            pr.Enabled = request.MininumCharactersEnabled;

            // When the rule is disabled, the Length parameter is left as the default ruleset had
            // it; only the flag changes.
            if (pr.Enabled)
            {
                pr.AddOrUpdateIntParameter(
                    "Length",
                    request.MinimumCharacters.Value);
            }

        }


        private void ApplyDisallowHistoricalReuse(
            ChangeStrongPasswordRulesetRequest request,
            PasswordRulesetData rulesetData)
        {
            var pr = rulesetData.GetRule(PasswordRuleKeys.DisallowHistoricalReuse);

            pr.Enabled = request.DisallowHistoricalReuseEnabled;

            if (pr.Enabled)
            {
                // Value throws InvalidOperationException when HistoricalReuseCount is null while
                // the rule is enabled.
                pr.AddOrUpdateIntParameter(
                    "Count",
                    request.HistoricalReuseCount.Value);
            }
        }

        private void ApplyPasswordExiresInDays(
            ChangeStrongPasswordRulesetRequest request,
            PasswordRulesetData rulesetData)
        {
            var pr = rulesetData.GetRule(PasswordRuleKeys.ExpiresInDays);

            pr.Enabled = request.PasswordExpiresInDaysEnabled;

            if (pr.Enabled)
            {
                // Same pattern as the other numeric rules: Days comes from
                // PasswordExiresInDaysCount and is written only when the rule is enabled.
                pr.AddOrUpdateIntParameter(
                    "Days",
                    request.PasswordExiresInDaysCount.Value);
            }
        }

    }




}
