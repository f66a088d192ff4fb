/*
 * List of ratio class view models that can also be returned as a FilterableBindingList for
 * binding.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface IRatioClassViewModelCollection : IList<RatioClassViewModel>
    {
        FilterableBindingList<RatioClassViewModel> AsFilterableBindingList();
    }
}
