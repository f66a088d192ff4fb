/*
 * Binding list of sub group view models for data binding; one constructor wraps a given list as
 * its backing store, the other starts empty.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Galdalin.CommonLibrary.Utilities;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class SubGroupViewModelBindingList : BindingList<SubGroupViewModel>
    {
        public SubGroupViewModelBindingList(IList<SubGroupViewModel> list)
            : base(list)
        {
        }

        public SubGroupViewModelBindingList()
        {
        }
    }
}
