/*
 * Builds the collection of account-class view models, each holding its ratio classes, from the
 * group-classifications data layer. LoadAccountClasses passes the read-only flag to the data
 * layer's sequence setting, reads the account classes, and for each one asks GetRatioClasses for
 * the ratio classes under that class's Id. A null list at either level yields an empty collection
 * instead of an exception.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.GroupClassifications;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
public class AccountClassLoader: ILoadAccountClasses
{
    private readonly IGroupClassificationsDal _dal;
    private readonly bool _isReadOnly;

    public AccountClassLoader(IGroupClassificationsDal dal, bool isReadOnly)
    {
        _dal = dal;
        _isReadOnly = isReadOnly;
    }

    public AccountClassViewModelCollection LoadAccountClasses()
    {
        var ret = new AccountClassViewModelCollection();
        // Runs before DAL_GetAccountClass, handing the data layer the read-only flag stored at
        // construction.
        _dal.SetAccountClassesSequence(_isReadOnly);
        var accClsLst = _dal.DAL_GetAccountClass();
        if (accClsLst == null)
        {
            return (ret);
        }

        foreach (IdAbbreviationDescriptionSequence ac in accClsLst)
        {
            var model = new AccountClassViewModel
            {
                Id = ac.Id,
                Abbreviation = ac.Abbreviation,
                Description = ac.Description,
                Sequence = ac.Sequence
            };

            // One data-layer query per account class, keyed by its Id.
            IEnumerable<RatioClassViewModel> ratioClasses = GetRatioClasses(ac);
            model.RatioClasses.AddRange(ratioClasses);

            ret.Add(model);
        }


        return (ret);
    }

    private IEnumerable<RatioClassViewModel> GetRatioClasses(IdAbbreviationDescriptionSequence ac)
    {
        var ret = new RatioClassViewModelCollection();
        var ratClsLst = _dal.DAL_GetRatioClassInAccClass(ac.Id);

        // No ratio classes gives an empty collection, so AddRange in the caller still works.
        if (ratClsLst == null)
        {
            return (ret);
        }

        foreach (IdAbbreviationDescriptionSequence rc in ratClsLst)
        {
            var model = new RatioClassViewModel
            {
                AccountClassId = ac.Id,
                Id = rc.Id,
                Abbreviation = rc.Abbreviation,
                Description = rc.Description
            };
            ret.Add(model);
        }

        return (ret);
    }
}
}
