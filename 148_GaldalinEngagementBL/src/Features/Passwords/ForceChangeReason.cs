/*
 * Reasons for forcing a password change; None comes first, so it is the default value.
 */
using Galdalin.Engagement.Services;


namespace Galdalin.Engagement.BL.Features.Passwords
{
    public enum ForceChangeReason { None, AdminReset, RulesetUpgrade };
}
