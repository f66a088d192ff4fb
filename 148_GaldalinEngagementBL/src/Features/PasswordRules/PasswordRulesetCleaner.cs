/*
 * Repairs a PasswordRulesData in place so that it has its three default rulesets, a current
 * ruleset, and the rules each ruleset needs. FixupRulesData runs every repair step in a fixed
 * order. Each step returns true only when it changed something, and the data is saved once through
 * the global option manager if any step did. Several steps add a new ruleset with the current Id
 * plus one rather than editing the current one. Default rulesets and rule templates come from the
 * builder, and the validator decides only whether the final fallback is needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class PasswordRulesetCleaner : IPasswordRulesetCleaner
    {
        /// <summary>
        /// Supplies the default rulesets and the single-rule templates (matcher, version mismatch,
        /// change at next authentication) that the repair steps add.
        /// </summary>
        readonly IPasswordRulesetBuilder _rulesetBuilder;
        /// <summary>
        /// Used only by AddFallbackRulesetThatPassesValidation, to test the current ruleset and
        /// then the fallback.
        /// </summary>
        readonly IPasswordRulesetValidator _rulesetValidator;
        /// <summary>
        /// IsEnabled decides whether a strong or a subsequent weak ruleset is added, and
        /// SaveOptionFixup persists the repaired data.
        /// </summary>
        readonly IStrongPasswordGlobalOptionManager _strongPasswordGlobalOptionManager;

        public PasswordRulesetCleaner(IStrongPasswordGlobalOptionManager strongPasswordGlobalOptionManager,
                                      IPasswordRulesetBuilder rulesetBuilder,
                                      IPasswordRulesetValidator rulesetValidator)
        {
            _strongPasswordGlobalOptionManager = strongPasswordGlobalOptionManager;
            _rulesetBuilder = rulesetBuilder;
            _rulesetValidator = rulesetValidator;
        }

        /// <summary>
        /// Each step's result is stored before the OR test, so every step runs even after an
        /// earlier one reports a change, and saving happens at most once per call.
        /// </summary>
        public void FixupRulesData(PasswordRulesData rulesData)
        {

                                                                                                             // Runs first so the default rulesets are non-null
                                                                                                             // before later steps read them; a default the
                                                                                                             // builder cannot supply throws here.
                                                                                                             var defaultsChanged = EnsureDefaultsExist(rulesData);
                                                                                                          
                                                                                                             var rulesetZeroFixed = FixupRulesetIdZeroFromEarlyAdopter(rulesData);
                                                                                                             var strongChanged = FixupEarlyAdopterExistingStrongRulesets(rulesData);
                                                                                                             // Adds an Id 0 initial weak ruleset only when
                                                                                                             // CurrentRuleset is null; the steps after it
                                                                                                             // dereference CurrentRuleset without a null check.
                                                                                                             var weak = MakeCurrentRulesetDefaultInitialWeak(rulesData);
                                                                                                             var subsequent = MakeCurrentDefaultSubsequentWeak(rulesData);
                                                                                                             var strongRuleset = MakeCurrentDefaultStrongRuleset(rulesData);
                                                                                                             var hasMatcher = EnsureEveryRulesetHasMatcher(rulesData);
                                                                                                             var reopenForDifferentRuleSetDone = EnsureEveryRulsetHasRulesetVersionMismatchRule(rulesData);
                                                                                                             var strongNonUserConfigurable = EnsureEveryStrongRulesetHasEnabledNonUserConfigurableRules(rulesData);
                                                                                                             var weakMustChange = EnsureEveryWeakRulessetMustHaveChangeAtNextAuthenticationRule(rulesData);
                                                                                                             var minCharacters = EnsureMinimumLengthRuleIsEnabled(rulesData);
                                                                                                             // Runs last, so validation sees the current ruleset
                                                                                                             // after every other repair.
                                                                                                             var fallbackChanged = AddFallbackRulesetThatPassesValidation(rulesData);
                                                                                        
                                                                                                             if (defaultsChanged ||
                                                                                                                 rulesetZeroFixed || 
                                                                                                                 strongChanged ||
                                                                                                                 weak ||
                                                                                                                 subsequent ||
                                                                                                                 strongRuleset ||
                                                                                                                 hasMatcher ||
                                                                                                                 reopenForDifferentRuleSetDone ||
                                                                                                                 strongNonUserConfigurable ||
                                                                                                                 weakMustChange ||
                                                                                                                 minCharacters ||
                                                                                                                 fallbackChanged)
                                                                                                             {
                                                                                                                 _strongPasswordGlobalOptionManager.SaveOptionFixup(rulesData);
                                                                                                             }
            
        }

        /// <summary>
        /// Takes all of RuleSets plus the two default weak rulesets and skips nulls and any ruleset
        /// that is not flagged HasNoChangeAtNextAuthenticationMatcher. Each remaining ruleset gets
        /// an enabled rule from the builder and the matching fixup marker. Returns false when
        /// nothing needed it.
        /// </summary>
        bool EnsureEveryWeakRulessetMustHaveChangeAtNextAuthenticationRule(PasswordRulesData rulesData)
        {
            var weakRulesets = new List<PasswordRulesetData>();
            weakRulesets.AddRange(rulesData.RuleSets);
            weakRulesets.Add(rulesData.DefaultInitialWeakRuleset);
            weakRulesets.Add(rulesData.DefaultSubsequentWeakRuleset);
            weakRulesets = weakRulesets.Where(r => r != null && r.HasNoChangeAtNextAuthenticationMatcher).ToList();

            if (weakRulesets.Any() == false)
            {
                return false;
            }

            foreach (var ruleset in weakRulesets)
            {
                AddMustChangeAtNextAuthenticationRule(ruleset);
                ruleset.Add(PasswordRulesetAutomatedFixup.AddMissingMustChangeAtNextAuthenticationWeakRuleset);
            }

            return true;
        }

        /// <summary>
        /// Enabled is set before adding, so the rule takes effect whatever the template's Enabled
        /// value was.
        /// </summary>
        void AddMustChangeAtNextAuthenticationRule(PasswordRulesetData rulesetData)
        {
            var newRule = _rulesetBuilder.GetRulesetChangeAtNextAuthenticationRuleData();
            newRule.Enabled = true;
            rulesetData.Rules.Add(newRule);
        }

        /// <summary>
        /// Returns false when the current ruleset validates. Otherwise it traces the failure
        /// message and adds the default initial weak ruleset with Id one above the current one and
        /// FallBack recovery; for example, a failing current Id 5 gets fallback Id 6. If the
        /// fallback also fails validation, an exception is thrown before anything is added.
        /// </summary>
        public virtual bool AddFallbackRulesetThatPassesValidation(PasswordRulesData rulesData)
        {
            var validationResult = _rulesetValidator.Validate(rulesData.CurrentRuleset);
            if (validationResult.Succeeded == true)
            {
                return false;
            }

            GaldalinTrace.WriteLine(validationResult.Message);

            var weakRuleset = rulesData.GetDefaultInitialWeakRuleset();
            weakRuleset.Id = rulesData.CurrentRuleset.Id + 1;
            weakRuleset.RulesetRecovery = PasswordRulesetRecovery.FallBack;
            if (_rulesetValidator.Validate(weakRuleset).Succeeded == false)
            {
                throw new Exception("Fallback ruleset is not valid");
            }

            rulesData.Add(weakRuleset);
            return true;
        }

        public virtual bool MakeCurrentRulesetDefaultInitialWeak(PasswordRulesData rulesData)
        {

            if (rulesData.CurrentRuleset != null)
            {
                return false;
            }
            var weakRuleset = rulesData.GetDefaultInitialWeakRuleset();
            weakRuleset.RulesetRecovery = PasswordRulesetRecovery.WeakInitial;
            weakRuleset.Id = 0;
            rulesData.Add(weakRuleset);
            return true;
        }

        /// <summary>
        /// With the global option on and a current ruleset of any type but Strong, adds the default
        /// recovery strong ruleset under the next Id; for example, a current Weak ruleset with Id 3
        /// gives a strong ruleset with Id 4.
        /// </summary>
        public virtual bool MakeCurrentDefaultStrongRuleset(PasswordRulesData rulesData)
        {

            if (_strongPasswordGlobalOptionManager.IsEnabled &&
                rulesData.CurrentRuleset.RulesetType != PasswordRulesetType.Strong)
            {
                var newSetId = rulesData.CurrentRuleset.Id + 1;
                var strongRuleSet = rulesData.GetDefaultRecoveryStrongRuleset(newSetId);
                rulesData.Add(strongRuleSet);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Counterpart of MakeCurrentDefaultStrongRuleset: with the global option off and a current
        /// ruleset whose type is not Weak, adds the default subsequent weak ruleset under the next
        /// Id.
        /// </summary>
        public virtual bool MakeCurrentDefaultSubsequentWeak(PasswordRulesData rulesData)
        {

            var globalOptionEnabled = _strongPasswordGlobalOptionManager.IsEnabled;
            // True when the current type is anything other than Weak, including Strong and None.
            var currentRulesetIsWeakOrNull = rulesData.CurrentRuleset.RulesetType != PasswordRulesetType.Weak;

            if (globalOptionEnabled == false && currentRulesetIsWeakOrNull)
            {
                var newSetId = rulesData.CurrentRuleset.Id + 1;
                var weakRuleSet = rulesData.GetDefaultSubsequentWeakRuleset(newSetId);
                rulesData.Add(weakRuleSet);
                return true;
            }

            return false;
        }

        /// <summary>
        /// All three checks run because their results are stored first, and the method reports true
        /// if any default was created.
        /// </summary>
        public virtual bool EnsureDefaultsExist(PasswordRulesData rulesData)
        {
            var weakSetCreated = EnsureDefaultInitialWeakRulsetExists(rulesData);
            var subsequentWeakCreated = EnsureDefaultSubsequentWeakRulesetExists(rulesData);
            var strongPasswordCreated = EnsureDefaultRecoveryStrongPasswordRulesetExists(rulesData);

            return weakSetCreated || subsequentWeakCreated || strongPasswordCreated;
        }

        /// <summary>
        /// Fills a missing default from the builder and throws if the builder returns null too, so
        /// on return the property is non-null; the next two methods follow the same pattern.
        /// </summary>
        public virtual bool EnsureDefaultRecoveryStrongPasswordRulesetExists(PasswordRulesData rulesData)
        {
            if (rulesData.DefaultRecoveryStrongRuleset == null)
            {
                rulesData.DefaultRecoveryStrongRuleset = _rulesetBuilder.GetDefaultStrongRuleset();

            
                if (rulesData.DefaultRecoveryStrongRuleset == null)
                {
                    throw new Exception("could not setup default recovery strong ruleset");
                }
                return true;
            }
            return false;
        }

        public virtual bool EnsureDefaultSubsequentWeakRulesetExists(PasswordRulesData rulesData)
        {
            if (rulesData.DefaultSubsequentWeakRuleset == null)
            {
                rulesData.DefaultSubsequentWeakRuleset = _rulesetBuilder.GetDefaultSubsequentWeakRuleset();

                if (rulesData.DefaultSubsequentWeakRuleset == null)
                {
                    throw new Exception("could not setup default subsequent weak ruleset");
                }
                return true;
            }
            return false;
        }

        public virtual bool EnsureDefaultInitialWeakRulsetExists(PasswordRulesData rulesData)
        {
            if (rulesData.DefaultInitialWeakRuleset == null)
            {
                rulesData.DefaultInitialWeakRuleset = _rulesetBuilder.GetDefaultInitialWeakRuleset();

                if (rulesData.DefaultInitialWeakRuleset == null)
                {
                    throw new Exception("could not setup default initial weak ruleset");
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Covers RuleSets and all three defaults, skipping nulls and rulesets that already have a
        /// matcher. Each remaining ruleset gets an enabled case-sensitive matcher rule and the
        /// AddMissingMatcher marker.
        /// </summary>
        public virtual bool EnsureEveryRulesetHasMatcher(PasswordRulesData rulesData)
        {
            var everyRuleSet = new List<PasswordRulesetData>();
            everyRuleSet.AddRange(rulesData.RuleSets);
            everyRuleSet.Add(rulesData.DefaultInitialWeakRuleset);
            everyRuleSet.Add(rulesData.DefaultSubsequentWeakRuleset);
            everyRuleSet.Add(rulesData.DefaultRecoveryStrongRuleset);
            everyRuleSet = everyRuleSet.Where(r => r != null && r.HasNoMatcher).ToList();

            if (everyRuleSet.Any() == false)
            {
                return false;
            }

            foreach (var ruleset in everyRuleSet)
            {
                AddMatcherRule(ruleset);
                ruleset.Add(PasswordRulesetAutomatedFixup.AddMissingMatcher);
            }

            return true;
        }

        /// <summary>
        /// Same selection as EnsureEveryRulesetHasMatcher, but keyed on
        /// HasNoRulesetVersionMismatch, and it adds the builder's ruleset mismatch rule.
        /// </summary>
        public virtual bool EnsureEveryRulsetHasRulesetVersionMismatchRule(PasswordRulesData rulesData)
        {
            var everyRuleSet = new List<PasswordRulesetData>();
            everyRuleSet.AddRange(rulesData.RuleSets);
            everyRuleSet.Add(rulesData.DefaultInitialWeakRuleset);
            everyRuleSet.Add(rulesData.DefaultSubsequentWeakRuleset);
            everyRuleSet.Add(rulesData.DefaultRecoveryStrongRuleset);
            everyRuleSet = everyRuleSet.Where(r => r != null && r.HasNoRulesetVersionMismatch).ToList();

            if (everyRuleSet.Any() == false)
            {
                return false;
            }

            foreach (var ruleset in everyRuleSet)
            {
                AddRulesetMismatchRule(ruleset);
                ruleset.Add(PasswordRulesetAutomatedFixup.AddMissingRulesetVersionMismatch);
            }

            return true;
        }

        void AddRulesetMismatchRule(PasswordRulesetData rulesetData)
        {
            var newRule = _rulesetBuilder.GetRulesetMismatchRuleData();
            newRule.Enabled = true;
            rulesetData.Rules.Add(newRule);
        }

        /// <summary>
        /// Considers only Strong rulesets from RuleSets and the default recovery strong ruleset.
        /// Those with a disabled non-user-configurable rule have such rules enabled.
        /// </summary>
        public virtual bool EnsureEveryStrongRulesetHasEnabledNonUserConfigurableRules(PasswordRulesData rulesData)
        {
            var everyRuleSet = new List<PasswordRulesetData>();
            everyRuleSet.AddRange(rulesData.RuleSets);
            everyRuleSet.Add(rulesData.DefaultRecoveryStrongRuleset);
            everyRuleSet = everyRuleSet.Where(r => r != null && r.RulesetType == PasswordRulesetType.Strong && r.HasDisabledNonUserConfigurableRules).ToList();

            if (everyRuleSet.Any() == false)
            {
                return false;
            }

            foreach (var ruleset in everyRuleSet)
            {
                ruleset.EnableNonUserConfigurableRules();
                ruleset.Add(PasswordRulesetAutomatedFixup.StrongRulesetEnabledNonUserConfigurable);
            }

            return true;
        }

        /// <summary>
        /// Rulesets with Id above 0 and type None become Strong. In the same pass, each gets a
        /// matcher and enabled non-user-configurable rules if it lacks them, and each change gets
        /// its own EarlyAdopter marker. Id 0 is left to FixupRulesetIdZeroFromEarlyAdopter, which
        /// runs just before this step. Entries of RuleSets are dereferenced without a null check.
        /// </summary>
        public virtual bool FixupEarlyAdopterExistingStrongRulesets(PasswordRulesData rulesData)
        {
            var earlyAdopterRuleSets = rulesData.RuleSets.Where(rs => rs.Id > 0 && rs.RulesetType == PasswordRulesetType.None).ToList();
            if (earlyAdopterRuleSets.Any() == false)
            {
                return false;
            }

            foreach (var ruleset in earlyAdopterRuleSets)
            {
                ruleset.RulesetType = PasswordRulesetType.Strong;
                ruleset.Add(PasswordRulesetAutomatedFixup.EarlyAdopterStrongRulesetType);

                if (ruleset.HasNoMatcher)
                {
                    AddMatcherRule(ruleset);
                    ruleset.Add(PasswordRulesetAutomatedFixup.EarlyAdopterStrongRulesetMatcher);
                }

                if (ruleset.HasDisabledNonUserConfigurableRules)
                {
                    ruleset.EnableNonUserConfigurableRules();
                    ruleset.Add(PasswordRulesetAutomatedFixup.EarlyAdopterStrongRulesetEnabledNonUserConfigurable);
                }
            }

            return true;
        }

        void AddMatcherRule(PasswordRulesetData rulesetData)
        {
            var newRule = _rulesetBuilder.GetCaseSensitiveMatcherRuleData();
            newRule.Enabled = true;
            rulesetData.Rules.Add(newRule);
        }

        /// <summary>
        /// Makes the ruleset with Id 0 weak. If none exists, the default initial weak ruleset is
        /// added as returned. A Weak one is left untouched. Any other type is switched to Weak and
        /// keeps its existing rules, with a new PasswordRuleData built from each default weak rule
        /// appended.
        /// </summary>
        public virtual bool FixupRulesetIdZeroFromEarlyAdopter(PasswordRulesData rulesData)
        {
            var ruleSet0 = rulesData.RuleSets.FirstOrDefault(rs => rs.Id == 0);
            // Fetched up front because both the missing and the convert branches use it.
            var weakRuleset = rulesData.GetDefaultInitialWeakRuleset();

            if (ruleSet0 == null)
            {
                rulesData.Add(weakRuleset);
                return true;
            }

            if (ruleSet0.RulesetType == PasswordRulesetType.Weak)
            {
                return false;
            }

            // convert from strong to weak, but preserve other rules (content rules OR null)

            ruleSet0.RulesetType = PasswordRulesetType.Weak;

            // add in the minimum changes required for any weak.

            var newRules = weakRuleset.Rules.Select(r => new PasswordRuleData(r)).ToList();
            ruleSet0.Rules.AddRange(newRules);
            ruleSet0.Add(PasswordRulesetAutomatedFixup.FixupRuleset0);
            return true;
        }

        /// <summary>
        /// Builds a PasswordRulesetData from the current ruleset with the next Id and applies the
        /// length fix to it; that ruleset is added only when the fix reported a change. The default
        /// recovery strong ruleset is then fixed in place, whatever the first result was.
        /// </summary>
        public virtual bool EnsureMinimumLengthRuleIsEnabled(PasswordRulesData rulesData)
        {
            var cleanSubsequent = new PasswordRulesetData(rulesData.CurrentRuleset, rulesData.CurrentRuleset.Id + 1);
            var newRuleSetAdded = AddMinimumPasswordLengthRule(cleanSubsequent);
            if (newRuleSetAdded)
            {
                rulesData.Add(cleanSubsequent);
            }

            var recovery = AddMinimumPasswordLengthRule(rulesData.DefaultRecoveryStrongRuleset);

            var result = recovery || newRuleSetAdded;
            return result;
        }

        /// <summary>
        /// Returns true when any of three checks changes the rule: a missing
        /// MinimumCharactersRequired rule is created, a non-positive Length is reset, and a rule
        /// that is disabled, lacks the ChangeValidation flag, or is configured outside WmAdmin is
        /// reset.
        /// </summary>
        bool AddMinimumPasswordLengthRule(PasswordRulesetData ruleSet)
        {
            var result = false;
            if (ruleSet.Rules.Exists(r => r.Id == PasswordRuleKeys.MinimumCharactersRequired) == false)
            {
                var lengthRule = new PasswordRuleData {Id = PasswordRuleKeys.MinimumCharactersRequired};
                ruleSet.Rules.Add(lengthRule);
                result = true;
            }

            // Always finds a rule, because one with this Id was added just above when it was
            // absent.
            var lengthRuleData = ruleSet.Rules.Find(r => r.Id == PasswordRuleKeys.MinimumCharactersRequired);
            // 0 is passed as the default value; for example, a Length of "0" replaces all
            // parameters with a single Length of "1", while "8" is left as is.
            if (lengthRuleData.GetParameterIntValue("Length", 0) <= 0)
            {
                var newLength = new PasswordRuleParameterData { Name = "Length", Type = "int", Value = "1" };
                lengthRuleData.Parameters.Clear();
                lengthRuleData.Parameters.Add(newLength);
                result = true;
            }

            if (lengthRuleData.Enabled == false ||
                lengthRuleData.ApplicableWhen.HasFlag(PasswordRuleApplicableWhen.ChangeValidation) == false ||
                lengthRuleData.ConfigurationLocation != PasswordConfigurationLocation.WmAdmin)
            {
                lengthRuleData.Enabled = true;
                // Assigning instead of OR-ing drops any other ApplicableWhen flags. For example, a
                // rule with ChangeValidation plus another flag but the wrong location ends up with
                // ChangeValidation alone.
                lengthRuleData.ApplicableWhen = PasswordRuleApplicableWhen.ChangeValidation;
                lengthRuleData.ConfigurationLocation = PasswordConfigurationLocation.WmAdmin;
                result = true;
            }

            return result;
        }
    }
}
