/*
 * Sends SQL text escaping and GUID string generation to the static GlobalFunctions, so callers can
 * depend on an IWrapGlobalFunctions instance instead.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Interfaces.Integration.Wrappers;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
    [Log(AttributeExclude = true)]
    public class GlobalFunctionWrapper : IWrapGlobalFunctions
    {
        public string EscapeForSql(string text)
        {
            return GlobalFunctions.EscapeForSql(text);
        }

        public string GenerateGUID()
        {
            return GlobalFunctions.GenerateGUID();
        }
    }
}
