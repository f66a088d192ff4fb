/*
 * Checks an abbreviation for one subsidiary document within a binder, passing a null column id
 * when no column applies.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public interface IConsolidationValidations
    {
        ValidationResult ValidateAbbreviationCombination(IContext context, BinderGuid binderGuid, AlternateWorkpaperGuid subsidiaryDocId, short? subsidiaryColumnId, string abbreviation);
    }
}
