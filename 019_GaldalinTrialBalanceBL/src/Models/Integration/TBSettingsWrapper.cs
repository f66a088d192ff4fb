/*
 * Returns TBSettings.GetAGtmplPath from the static settings class on each call, so callers can
 * depend on IWrapTBSettings instead.
 */
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
    using Galdalin.TrialBalance.BL.Interfaces.Integration.Wrappers;
    using Galdalin.TrialBalance.Infrastructure;

    [Log(AttributeExclude = true)]
    public class TBSettingsWrapper : IWrapTBSettings
    {
        public string GetAGtmplPath()
        {
            return TBSettings.GetAGtmplPath();
        }
    }
}
