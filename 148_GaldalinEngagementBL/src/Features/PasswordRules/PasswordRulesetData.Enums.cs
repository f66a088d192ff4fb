/*
 * Enums for password rulesets: kinds of automated ruleset change, recovery modes, and a flags type
 * for strong and weak rulesets. The first two use implicit values, so None is 0 and is their
 * default; a member inserted anywhere but the end renumbers every member after it.
 */
using System;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public enum PasswordRulesetAutomatedFixup {
        None,
		FixedEarlyAdopterRuleset0, 
		FixupEarlyAdopterStrongRuleset,
        EarlyAdopterStrongRulesetType,
        EarlyAdopterStrongRulesetMatcher,
        EarlyAdopterStrongRulesetEnabledNonUserConfigurable,
        FixupRuleset0,
        AddMissingMatcher,
        AddMissingRulesetVersionMismatch,
        StrongRulesetEnabledNonUserConfigurable,
        AddMissingMustChangeAtNextAuthenticationWeakRuleset
    };
    public enum PasswordRulesetRecovery { None, WeakInitial, WeakSubsequent, StrongPartial, FallBack };

    /// <summary>
    /// Flags lets Strong and Weak combine, for example Strong | Weak is 3, so test a value with
    /// HasFlag or a mask rather than equality.
    /// </summary>
    [Flags]
    public enum PasswordRulesetType {
        None		= 0,
        Strong		= 1, 
	    Weak		= 2
    };
}
