/*
 * Lists the password rules available for configuration.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public interface IPasswordRulesConfiguration
    {
        IEnumerable<AvailablePasswordRule> AvailableRules();
    }
}
