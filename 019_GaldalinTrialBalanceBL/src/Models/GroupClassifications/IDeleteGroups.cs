/*
 * Deletes one group from the caller's list of group view models and returns a bool outcome.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public interface IDeleteGroups
    {
        bool Delete(IList<GroupViewModel> models, GroupViewModel toDelete);
    }
}
