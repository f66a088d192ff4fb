/*
 * Deletes either one subgroup or a list of subgroups, each time against the full subgroup list the
 * caller passes in.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface IDeleteSubGroups
    {
        void Delete(IList<SubGroupViewModel> allSubGroups, SubGroupViewModel toDelete);
        void DeleteSubGroups(IList<SubGroupViewModel> allSubGroups, IList<SubGroupViewModel> toDelete);
    }
}
