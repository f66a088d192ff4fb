/*
 * List of account class view models with lookups. These find an account class by its id or by a
 * ratio class id, find a ratio class by both ids, and gather ratio classes across all account
 * classes. Every id passed is nullable.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface IAccountClassViewModelCollection : IList<AccountClassViewModel>
    {
        RatioClassViewModel GetRatioClass(int? accountClassId, int? ratioClassId);
        RatioClassViewModelCollection AllRatioClassesInAccountClasses();
        AccountClassViewModel GetAccountClass(int? accountClassId);
        AccountClassViewModel GetAccountClassByRatio(int? ratioClassId);
    }
}
