/*
 * Sends group-index checks to the static InvalidCharacters class and returns its int result
 * unchanged, so callers can depend on IWrapInvalidCharacters.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Interfaces.Integration.Wrappers;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
    [Log(AttributeExclude = true)]
    public class InvalidCharactersWrapper : IWrapInvalidCharacters
    {
        public int IsInvalidGroupIndex(string index)
        {
            return InvalidCharacters.IsInvalidGroupIndex(index);
        }
    }
}
