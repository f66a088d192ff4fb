/*
 * Exposes Localizer.IsEnglishUS through IWrapLocalizer. Here only the property is excluded from
 * PostSharp logging, not the class.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
    using PostSharp.Patterns.Diagnostics;
    using Interfaces.Integration.Wrappers;

    public class LocalizerWrapper : IWrapLocalizer
    {
        [Log(AttributeExclude = true)]
        public bool IsEnglishUS
        {
            get
            {
                return Infrastructure.Localizer.IsEnglishUS;
            }
        }
    }
}
