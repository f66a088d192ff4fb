/*
 * Loads all account classes into an AccountClassViewModelCollection.
 */
namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface ILoadAccountClasses
    {
        AccountClassViewModelCollection LoadAccountClasses();
    }
}
