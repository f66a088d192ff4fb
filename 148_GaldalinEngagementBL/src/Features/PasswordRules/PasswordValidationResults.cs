using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    /// <summary>
    /// The processed results of a series of rule checks.
    /// </summary>
    public class PasswordValidationResults
    {
        /// <summary>
        /// Create a Rule Validation Results object with an empty list of rule results.
        /// The Rule Validation Results are empty by default, indicating that no rules have been broken.
        /// </summary>
        public PasswordValidationResults()
        {
            RuleValidationResults = new List<PasswordRuleCheckResult>();
        }

        /// <summary>
        /// If all of the Rule Validation Results indicate that either they passed or that they failed because
        /// a password change is required, this attribut will return true.
        /// This attribute will return false if a new password fails any rule.
        /// </summary>
        public bool PassOrRequestChange
        {
            get
            {
                // An empty or all-acceptable set counts as passing; any other value, including
                // FailIncorrectCaseOnly or Fail, makes this false.
                if (RuleValidationResults.Count < 1) return true; // no exceptions - none are in the set.
                if (RuleValidationResults.All(v =>
                    v.Success == PasswordRuleResultValue.Pass ||
                    v.Success == PasswordRuleResultValue.PassRequestChangeExpired ||
                    v.Success == PasswordRuleResultValue.PassRequestChangeNewRuleset ||
                    v.Success == PasswordRuleResultValue.PassRequestChangeMustChange
                    )) return true; // all exceptions are acceptable.
                return false; // one or more exceptions are unacceptable.
            }
        }

        /// <summary>
        /// The list of Password Rule Check Results that was used to generate this processed set of results.
        /// </summary>
        public List<PasswordRuleCheckResult> RuleValidationResults { get; set; }

        /// <summary>
        /// True if any of the rules checks failed for any reason; False if there are no failures.
        /// </summary>
        public bool HasFailures
        {
            get
            {
                // Only the plain Fail value counts here, so FailIncorrectCaseOnly and the
                // change-request values leave this false.
                return RuleValidationResults.Any(r => r.Success == PasswordRuleResultValue.Fail);
            }
        }

        /// <summary>
        /// True if all rule checks passed; false if one or more fails.
        /// </summary>
        public bool AllPassed
        {
            get
            {
                // All returns true on an empty list, so a results object with no checks reports
                // AllPassed.
                return RuleValidationResults.All(r => r.Success == PasswordRuleResultValue.Pass);
            }
        }

        /// <summary>
        /// True if any rule check requests a password change - expiration or must change or new availability;  
        /// False if no rule check requests a change.
        /// </summary>
        public bool RequiresChange
        {
            get
            {
                // Pass and both fail values are excluded, so a set can both require a change and
                // have failures.
                return RuleValidationResults.Any(r => r.Success == PasswordRuleResultValue.PassRequestChangeExpired ||
                                                      r.Success == PasswordRuleResultValue.PassRequestChangeNewRuleset ||
                                                      r.Success == PasswordRuleResultValue.PassRequestChangeMustChange);
            }
        }

        /// <summary>
        /// True if any rule check failed due to the case senstive and/or case insensitive comparison rule with a username or a recently used password;
        /// False if there are no such failures.
        /// </summary>
        public bool HasMatchFailures
        {
            get
            {
                // Both the case-sensitive and the case-insensitive match rule count, and for each
                // either Fail or FailIncorrectCaseOnly qualifies.
                return RuleValidationResults.Any(r => (r.Id == PasswordRuleKeys.CaseInsensitiveMatch ||
                                                       r.Id == PasswordRuleKeys.CaseSensitiveMatch) &&
                                                       (r.Success == PasswordRuleResultValue.Fail || 
                                                        r.Success == PasswordRuleResultValue.FailIncorrectCaseOnly));
            }
        }

        /// <summary>
        /// True if the only rule that did not pass was the current ruleset version number - nothing else failed or had an exception.
        /// False if there were no failures, or more than just the version check did not pass.
        /// </summary>
        public bool FailedOnlyVersionMismatch
        {
            get
            {
                // Anything other than Pass counts here, so a change request or a case-only failure
                // on another rule also makes this false.
                var failures = RuleValidationResults.Where(vr => vr.Success != PasswordRuleResultValue.Pass).ToList();
                // Exactly one non-passing result is required; with zero the list is empty and this
                // returns false.
                if (failures.Count() == 1 && failures.First().Id == PasswordRuleKeys.RulesetVersionMismatch) return true;
                return false;
            }
        }

        /// <summary>
        /// True if the only rule that failed was for passwordreuse across old passwords - all the rest may have passed explicitly, or are in an exception state; false if multiple failures or fails other than reuse.
        /// </summary>
        public bool SucceededOrFailedOnlyHistoricalReuse
        {
            get
            {
                // Checked first because an all-Pass set has no Fail results and would otherwise
                // return false below.
                if (AllPassed) return true;

                // Unlike the version check, only plain Fail counts, so change requests and
                // case-only failures on other rules are tolerated.
                var failures = RuleValidationResults.Where(vr => vr.Success == PasswordRuleResultValue.Fail).ToList();
                // With two Fail results, even if both come from reuse, this returns false.
                if (failures.Count() == 1 && failures.First().Id == PasswordRuleKeys.DisallowHistoricalReuse) return true;
                return false;
            }               
        }

        /// <summary>
        /// True if the password has expired; otherwise false. Note that not all websites send expiration checks - it is configurable.
        /// </summary>      
        public bool Expired
        {
            get
            {
                // Matches on the extended reason rather than on Success, so it works whatever
                // result value the expiry rule reports.
                return RuleValidationResults.Any(vr => vr.Id == PasswordRuleKeys.ExpiresInDays && vr.ExtendedReason == PasswordRuleFailReason.Expired);
            }
        }

        /// <summary>
        /// True if the must change at next authentication is included as a reason for failure; otherwise false.
        /// </summary>
        public bool MustChange
        {
            get
            {
                // Both the rule id and this specific result value must match; another value on the
                // same rule does not count.
                return RuleValidationResults.Any(vr => vr.Id == PasswordRuleKeys.MustChangeAtNextAuthentication
                                                       && vr.Success == PasswordRuleResultValue.PassRequestChangeMustChange);
            }
        }

        /// <summary>
        /// Adds the results in a set of Check Results to this Validation Results.
        /// </summary>
        /// <param name="checkResults">The check results to add.</param>
        public void Apply(CheckRulesResult checkResults)
        {
            // Results are appended, not merged: applying the same set twice duplicates entries,
            // which changes the counts in FailedOnlyVersionMismatch and
            // SucceededOrFailedOnlyHistoricalReuse.
            foreach (var vr in checkResults.CheckResults)
                RuleValidationResults.Add(vr);
        }


        /// <summary>
        /// True if any result has Case Sensitive Failure Only as its extended reason.
        /// </summary>
        public bool CaseSensitiveOnlyFail()
        {
            // Looks at the extended reason on any rule, not only the match rules used by
            // HasMatchFailures.
            return RuleValidationResults.Any(vr => vr.ExtendedReason == PasswordRuleFailReason.CaseSensitiveFailureOnly);
        }
    }
}
