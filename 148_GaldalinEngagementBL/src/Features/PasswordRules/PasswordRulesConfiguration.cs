/*
 * Yields a fixed catalogue of password rules. Each rule is paired with when it applies (change
 * validation or authentication), where it is configured, a priority and the ruleset types it
 * belongs to. The sequence comes from an iterator, so each enumeration builds new
 * AvailablePasswordRule objects in the same order. The four rules with location None are all
 * authentication-time rules. Entries tagged Strong | Weak belong to both ruleset types.
 */
using System.Collections.Generic;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using PostSharp.Extensibility;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
  /// <summary>
  ///   <b>POCO</b>
  /// </summary>
  public class PasswordRulesConfiguration : IPasswordRulesConfiguration
  {
    /// <summary>
    /// Priority shared by most entries; only ExpiresInDays (120), RulesetVersionMismatch (110) and
    /// the two match rules (0) use other values.
    /// </summary>
    private const int DefaultPriority = 100;

    public IEnumerable<AvailablePasswordRule> AvailableRules()
    {
      // The first seven entries are change-validation rules in the Strong ruleset, configured at
      // WmAdmin with the default priority.
      yield return new AvailablePasswordRule(PasswordRuleKeys.MinimumCharactersRequired, PasswordRuleApplicableWhen.ChangeValidation, PasswordConfigurationLocation.WmAdmin, DefaultPriority, PasswordRulesetType.Strong);
      yield return new AvailablePasswordRule(PasswordRuleKeys.OneUpperRequired, PasswordRuleApplicableWhen.ChangeValidation, PasswordConfigurationLocation.WmAdmin, DefaultPriority, PasswordRulesetType.Strong);
      yield return new AvailablePasswordRule(PasswordRuleKeys.OneLowerRequired, PasswordRuleApplicableWhen.ChangeValidation, PasswordConfigurationLocation.WmAdmin, DefaultPriority, PasswordRulesetType.Strong);
      yield return new AvailablePasswordRule(PasswordRuleKeys.OneDigitRequired, PasswordRuleApplicableWhen.ChangeValidation, PasswordConfigurationLocation.WmAdmin, DefaultPriority, PasswordRulesetType.Strong);
      yield return new AvailablePasswordRule(PasswordRuleKeys.OneSpecialRequired, PasswordRuleApplicableWhen.ChangeValidation, PasswordConfigurationLocation.WmAdmin, DefaultPriority, PasswordRulesetType.Strong);
      yield return new AvailablePasswordRule(PasswordRuleKeys.CannotContainUserId, PasswordRuleApplicableWhen.ChangeValidation, PasswordConfigurationLocation.WmAdmin, DefaultPriority, PasswordRulesetType.Strong);
      yield return new AvailablePasswordRule(PasswordRuleKeys.DisallowHistoricalReuse, PasswordRuleApplicableWhen.ChangeValidation, PasswordConfigurationLocation.WmAdmin, DefaultPriority, PasswordRulesetType.Strong);
      // ExpiresInDays is the only authentication-time rule with a WmAdmin location.
      yield return new AvailablePasswordRule(PasswordRuleKeys.ExpiresInDays, PasswordRuleApplicableWhen.Authentication, PasswordConfigurationLocation.WmAdmin, 120, PasswordRulesetType.Strong);
      yield return new AvailablePasswordRule(PasswordRuleKeys.RulesetVersionMismatch, PasswordRuleApplicableWhen.Authentication, PasswordConfigurationLocation.None, 110, PasswordRulesetType.Strong | PasswordRulesetType.Weak);
      yield return new AvailablePasswordRule(PasswordRuleKeys.MustChangeAtNextAuthentication, PasswordRuleApplicableWhen.Authentication, PasswordConfigurationLocation.None, DefaultPriority, PasswordRulesetType.Strong | PasswordRulesetType.Weak);
      // CaseInsensitiveMatch belongs to Weak only, while CaseSensitiveMatch below belongs to both
      // rulesets; both have priority 0.
      yield return new AvailablePasswordRule(PasswordRuleKeys.CaseInsensitiveMatch, PasswordRuleApplicableWhen.Authentication, PasswordConfigurationLocation.None, 0, PasswordRulesetType.Weak);
      yield return new AvailablePasswordRule(PasswordRuleKeys.CaseSensitiveMatch, PasswordRuleApplicableWhen.Authentication, PasswordConfigurationLocation.None, 0, PasswordRulesetType.Strong | PasswordRulesetType.Weak);
    }
  }
}
