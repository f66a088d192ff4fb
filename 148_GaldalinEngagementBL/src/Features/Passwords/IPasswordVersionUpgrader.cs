/*
 * Declares one attempt to upgrade stored password data, given the authentication request, its
 * validation results and the current PasswordData; the Boolean result reports the outcome to the
 * caller.
 */
using System;
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.BL.Features.Authentication;
using Galdalin.Engagement.Services;


namespace Galdalin.Engagement.BL.Features.Passwords
{
    public interface IPasswordVersionUpgrader
    {
        Boolean TryToUpgradePasswordIfPassesCurrentRuleset(AuthenticationRequest request, PasswordValidationResults vr, PasswordData passwordData);
    }
}
