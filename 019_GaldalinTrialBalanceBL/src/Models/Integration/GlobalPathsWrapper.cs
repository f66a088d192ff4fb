/*
 * Reads Infrastructure.GlobalPaths.AppPath on every get, so no copy is held and the current static
 * value is returned.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Interfaces.Integration.Wrappers;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
    [Log(AttributeExclude = true)]
    public class GlobalPathsWrapper : IWrapGlobalPaths
    {
        public string AppPath
        {
            get
            {
                return Infrastructure.GlobalPaths.AppPath;
            }
        }
    }
}
