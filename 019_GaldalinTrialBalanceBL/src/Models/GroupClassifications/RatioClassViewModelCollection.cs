/*
 * Keeps ratio class view models in a Collection that can bulk-append items and can be exposed as a
 * binding list filtered by account class. The list-taking constructor wraps the given list rather
 * than copying it, as Collection<T> does, so both see the same items.
 */
using System;
using System.Collections.Generic;
using PostSharp;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class RatioClassViewModelCollection :
        System.Collections.ObjectModel.Collection<RatioClassViewModel>, IRatioClassViewModelCollection
    {
        public RatioClassViewModelCollection(IList<RatioClassViewModel> list)
            : base(list)
        {
        }

        public RatioClassViewModelCollection()
        {
        }

        public FilterableBindingList<RatioClassViewModel> AsFilterableBindingList()
        {
            var output = new FilterableBindingList<RatioClassViewModel>(this);
            // Filter text that doesn't parse as an integer rejects every item. Once it parses, -1
            // passes all items and "3" keeps only models whose AccountClassId is 3; a null model
            // always passes.
            var filter = new BindingListFilter<RatioClassViewModel>
            {
                FieldName = "AccountClassID",
                Filter = (model, s) =>
                {
                    int n;
                    return
                        int.TryParse(s, out n) &&
                        (model == null ||
                            n == -1 ||
                            model.AccountClassId == n)
                        ;
                }
            };
            output.AddFilter(filter);

            return output;
        }

        public void AddRange(IEnumerable<RatioClassViewModel> ratioClasses)
        {
            if (ratioClasses == null) throw new ArgumentNullException("ratioClasses");
            // Items is a List when the parameterless constructor was used or a List was wrapped.
            // In that case the items are appended directly, bypassing Add and any InsertItem
            // override; otherwise each item goes through Add.
            var list = Items as List<RatioClassViewModel>;
            if (list != null)
            {
                list.AddRange(ratioClasses);
            }
            else
            {
                foreach (var ratioClass in ratioClasses)
                    Add(ratioClass);
            }
        }
    }
}
