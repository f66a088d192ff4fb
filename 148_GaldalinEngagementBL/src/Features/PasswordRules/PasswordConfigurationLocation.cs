/*
 * Flags for where a rule can be configured; None is 0 and WmAdmin is bit 0.
 */
using System;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    [Flags]
    public enum PasswordConfigurationLocation
    {
        None = 0,
        WmAdmin = 1 << 0
    }
}
