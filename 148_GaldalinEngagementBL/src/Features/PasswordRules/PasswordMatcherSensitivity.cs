/*
 * Case mode for password matching; each value carries its keyword through a Description attribute,
 * and CaseSensitive is 0.
 */
using System.ComponentModel;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public enum PasswordMatcherSensitivity
    {
        [Description(CaseSensitiveConstants.Keyword)]
        CaseSensitive = 0,
        [Description(CaseInsensitiveConstants.Keyword)]
        CaseInsensitive = 1
    }
}
