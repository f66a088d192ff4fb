/*
 * Builds default password rulesets from the configured available rules and chooses which one a new
 * password starts with. CreateInitialPasswordRulesData scans every staff member's current password
 * through the context to find the highest ruleset version and whether it was strong. It then picks
 * the initial weak, subsequent weak or strong default and stamps that version on it. The
 * single-rule getters look rules up by key and convert them the way the weak defaults do.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    using Galdalin.CommonLibrary.Tracing;

    public class PasswordRulesetBuilder : IPasswordRulesetBuilder
    {
        /// <summary>
        /// The source of available rules; every builder method reads AvailableRules() from it
        /// afresh.
        /// </summary>
        private readonly IPasswordRulesConfiguration _configuration;
        
 
        public PasswordRulesetBuilder(IPasswordRulesConfiguration configuration)
        {
            _configuration = configuration;
        }

        public PasswordRulesetData GetDefaultStrongRuleset()
        {
            var ruleset = new PasswordRulesetData { RulesetType = PasswordRulesetType.Strong };

            var rules = _configuration.AvailableRules().Strong().Select(ar =>
            {
                // A rule is enabled only when its ApplicableWhen includes Authentication and it
                // has no configurable location, so an authentication rule with a configurable
                // location starts disabled.
                bool defaultEnabled = (ar.ApplicableWhen.HasFlag(PasswordRuleApplicableWhen.Authentication) &&
                                      ar.ConfigurableLocation == PasswordConfigurationLocation.None);

                return new PasswordRuleData
                    {
                        Id = ar.Id,
                        Enabled = defaultEnabled,
                        Priority = ar.Priority,
                        ApplicableWhen = ar.ApplicableWhen,
                        ConfigurationLocation = ar.ConfigurableLocation,
                        ForRulesetType = ar.ForRulesetType
                    };
            } ).ToList();

            ruleset.Add(rules);

            // strong ruleset keeps only the case sensitive matcher
            ruleset.Remove(PasswordRuleKeys.CaseInsensitiveMatch);

            return ruleset;
        }

        public PasswordRulesetData GetDefaultInitialWeakRuleset()
        {
            var ruleset = new PasswordRulesetData { RulesetType = PasswordRulesetType.Weak };

            var rules = _configuration.AvailableRules().Weak().Select(ConvertToPasswordRuleData).ToList();
            
            ruleset.Add(rules);
            
            // initial weak ruleset keeps only the case insensitive matcher
            ruleset.Remove(PasswordRuleKeys.CaseSensitiveMatch);

            return ruleset;
        }

        public PasswordRulesetData GetDefaultSubsequentWeakRuleset()
        {
            // Uses the same rules as the initial weak ruleset; the two differ only in which
            // matcher is removed.
            var ruleset = new PasswordRulesetData { RulesetType = PasswordRulesetType.Weak };

            var rules = _configuration.AvailableRules().Weak().Select(ConvertToPasswordRuleData).ToList();

            ruleset.Add(rules);
            // subsequent weak ruleset keeps only the case sensitive matcher
            ruleset.Remove(PasswordRuleKeys.CaseInsensitiveMatch);

            return ruleset;
        }

        private PasswordRuleData ConvertToPasswordRuleData(AvailablePasswordRule ar)
        {
            if(ar == null)
            {
                throw new ArgumentNullException("ar");
            }

            // Enabled requires ApplicableWhen to equal Authentication exactly, so a rule that also
            // applies at change validation starts disabled, unlike the flag test in
            // GetDefaultStrongRuleset.
            PasswordRuleData result = new PasswordRuleData()
            {
                Id = ar.Id,
                Enabled = ar.ApplicableWhen == PasswordRuleApplicableWhen.Authentication, // enable by default if only needed for authentication
                Priority = ar.Priority,
                ApplicableWhen = ar.ApplicableWhen,
                ConfigurationLocation = ar.ConfigurableLocation,
                ForRulesetType = ar.ForRulesetType
            };

            return result;
        }


        public PasswordRulesetData CreateInitialPasswordRulesData()
        {
            // find the latest ruleset active in users.  Strong because even if a current ruleset is now weak 
            // we may have users with recovered passwords that still need to be enforced.
            var rulesetInfo = GetLatestStaffPasswordHistoryInfo();

            // Item1 is the highest version found, or 0 when no staff member has a current
            // password.
            var latestRuleSetVersion = rulesetInfo.Item1;


            // Version 0 means no staff password exists yet, so the initial weak ruleset is used,
            // with Id 0.
            if (latestRuleSetVersion == 0)
            {
                // the initial ruleset - no previous passwords exist yet
                var ruleset = GetDefaultInitialWeakRuleset();
                ruleset.Id = (int)latestRuleSetVersion; 
                return ruleset;
            }
              
            // When the highest version's recorded type is weak, the subsequent weak ruleset is
            // used, which keeps the case-sensitive matcher instead.
            if(rulesetInfo.Item2 != PasswordRulesetType.Strong)
            {
                var result =  GetDefaultSubsequentWeakRuleset();
                result.Id = latestRuleSetVersion;
                return result;
            }

            // Reached only when a password at the highest version is strong; for example, staff at
            // version 2 Weak and version 3 Strong yield a strong ruleset with Id 3 and
            // StrongPartial recovery.
            var strongRuleset = GetDefaultStrongRuleset();
            strongRuleset.Id = latestRuleSetVersion;
            strongRuleset.RulesetRecovery = PasswordRulesetRecovery.StrongPartial;

            return strongRuleset;
        }

        public PasswordRuleData GetCaseSensitiveMatcherRuleData()
        {
            // Looks up the matcher by its key and converts it like the weak defaults, so it is
            // enabled only if it applies exactly at Authentication.
            var caseSensitiveMatcherRule = _configuration.AvailableRules().First(ar => ar.Id == PasswordRuleKeys.CaseSensitiveMatch);

            if (caseSensitiveMatcherRule == null)
            {
                throw new Exception("Case Sensitive Matcher rule is not available, check configuration");
            }

            var result = ConvertToPasswordRuleData(caseSensitiveMatcherRule);

            return result;
        }

        public PasswordRuleData GetRulesetChangeAtNextAuthenticationRuleData()
        {
            // Uses the same lookup-and-convert pattern as the case-sensitive matcher, keyed on
            // MustChangeAtNextAuthentication.
            var rsChange = _configuration.AvailableRules().First(ar => ar.Id == PasswordRuleKeys.MustChangeAtNextAuthentication);

            if (rsChange == null)
            {
                throw new Exception("Must change at next at authentication Matcher rule is not available, check configuration");
            }

            var result = ConvertToPasswordRuleData(rsChange);

            return result;
        }

        public PasswordRuleData GetRulesetMismatchRuleData()
        {
            // Uses the same lookup-and-convert pattern, keyed on RulesetVersionMismatch.
            var rsMismatch = _configuration.AvailableRules().First(ar => ar.Id == PasswordRuleKeys.RulesetVersionMismatch);

            if (rsMismatch == null)
            {
                throw new Exception("Ruleset mismatch rule is not available, check configuration");
            }

            var result = ConvertToPasswordRuleData(rsMismatch);

            return result;
        }


        /// <summary>
        /// Returns a tuple with the highest ruleset version (Item1) and its ruleset type (Item2)
        /// found in all staff password histories.  If none found defaults to version 0, weak.
        /// </summary>
        public virtual Tuple<int, PasswordRulesetType> GetLatestStaffPasswordHistoryInfo()
        {
            // The (0, Weak) starting value is what CreateInitialPasswordRulesData reads as having
            // no password history.
            var result = new Tuple<int, PasswordRulesetType>(0, PasswordRulesetType.Weak);

            try
            {
                // The using block disposes the context when the scan ends, including when it
                // throws.
                using (var context = GetContext())
                {

                    var allStaff = context.GetAllStaff();
                    
                    foreach (var staff in allStaff)
                    {
                        var pwd = staff.PasswordHistory.CurrentPassword;

                        if (pwd == null)
                        {
                            continue;
                        }

                        var ruleSetVersion = pwd.RuleSetVersion;

                        // The test holds only for a strictly higher version, and the result then
                        // takes that password's ruleset type.
                        if (Math.Max(result.Item1, ruleSetVersion) > result.Item1)
                        {
                            result = new Tuple<int, PasswordRulesetType>(ruleSetVersion, pwd.RulesetType);
                        }
                        // A tie at the highest version is upgraded to Strong in any order; for
                        // example, passwords at 3 Weak, then 3 Strong, then 2 Strong give (3,
                        // Strong).
                        if (ruleSetVersion == result.Item1 && pwd.RulesetType == PasswordRulesetType.Strong
                            && result.Item2 != PasswordRulesetType.Strong)
                        {
                            result = new Tuple<int, PasswordRulesetType>(ruleSetVersion, PasswordRulesetType.Strong);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Traces the exception, then rethrows it with its stack trace intact.
                GaldalinTrace.WriteException(e);
                throw;
            }

            return result;
        }
        /// <summary>
        /// Virtual, so a different context can be supplied to the history scan; the default is
        /// Context.Instance.
        /// </summary>
        public virtual IContext GetContext()
        {
            return Context.Instance;
        }
    }
}
