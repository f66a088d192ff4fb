/*
 * Defines a binding list of group view models with a parameterless constructor that adds nothing
 * to BindingList.
 */
using System.ComponentModel;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class GroupViewModelBindingList : BindingList<GroupViewModel>
    {
        [Log(AttributeExclude = true)]
        public GroupViewModelBindingList()
        {
        }
    }
}
