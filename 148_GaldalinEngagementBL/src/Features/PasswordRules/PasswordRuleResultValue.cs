/*
 * Password rule check outcomes with explicit values 0 to 5; three of the pass values still request
 * a change.
 */
namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public enum PasswordRuleResultValue { Pass=0, Fail=1, FailIncorrectCaseOnly=2, PassRequestChangeExpired=3, PassRequestChangeNewRuleset=4, PassRequestChangeMustChange=5 };
}
