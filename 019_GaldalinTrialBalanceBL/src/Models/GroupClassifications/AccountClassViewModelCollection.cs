/*
 * Looks up account classes and their ratio classes by id within a list of account classes,
 * skipping null entries throughout. A null id or a failed match gives null rather than an
 * exception. Ratio class lookups go through GetAccountClass, so an override of that method changes
 * their results too.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class AccountClassViewModelCollection : Collection<AccountClassViewModel>, IAccountClassViewModelCollection
    {
        public virtual RatioClassViewModel GetRatioClass(int? accountClassId, int? ratioClassId)
        {
            if (!ratioClassId.HasValue)
                return null;
            var accountClass = GetAccountClass(accountClassId);
            if (accountClass == null)
                return null;
            // The ratio class must sit under the given account class; the same ratio id under a
            // different account class is not found here.
            return accountClass.RatioClasses.FirstOrDefault( rc => rc != null && ratioClassId.Value == rc.Id);
        }

        public RatioClassViewModelCollection AllRatioClassesInAccountClasses()
        {
            // Flattens the ratio classes of every non-null account class, in list order, into a
            // new collection.
            var classes = this
                .Where(ac => ac != null)
                .Where(ac => ac.RatioClasses != null)
                .Where(ac => ac.RatioClasses.Count > 0)
                .SelectMany(ac => ac.RatioClasses);
            var ret = new RatioClassViewModelCollection();
            ret.AddRange(classes);
            return ret;
        }

        public virtual AccountClassViewModel GetAccountClass(int? accountClassId)
        {
            if (!accountClassId.HasValue)
                return null;
            return this.FirstOrDefault(ac => ac != null && ac.Id == accountClassId.Value);
        }

        public virtual AccountClassViewModel GetAccountClassByRatio(int? ratioClassId)
        {
            if (!ratioClassId.HasValue)
                return null;
            // Searches in list order and returns the first account class that holds a ratio class
            // with that id.
            foreach (var item in this)
            {
                if (item != null)
                {
                    var accountClass = item.RatioClasses.Where(r => r != null).FirstOrDefault(r => r.Id == ratioClassId);
                    if (accountClass != null)
                        return item;
                }
            }
            return null;
        }
    }
}
