/*
 * When a password must change, Never (0) or AtNextAuthentication (1); each value is tagged with a
 * keyword through Description.
 */
using System.ComponentModel;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public enum PasswordMustChangeWhen
    {
        [Description(MustChangeWhenConstants.NeverKeyword)]
        Never = 0,
        [Description(MustChangeWhenConstants.AtNextAuthenticationKeyword)]
        AtNextAuthentication = 1
    }
}
