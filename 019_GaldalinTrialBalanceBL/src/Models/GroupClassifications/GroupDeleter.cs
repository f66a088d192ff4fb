/*
 * Deletes a group from an in-memory list after two gates. A group marked DoNotModify is refused
 * with an information message; otherwise the user must answer Yes to a confirmation prompt. For a
 * confirmed group with a saved Id, its subgroups are deleted through the sub-group deleter and its
 * federal tax journal entries are reset to the default M3 type. Its row is then removed through
 * the data layer, and finally its entry is removed from the list. Delete returns false when either
 * gate stops it.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.GroupClassifications;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.Infrastructure;
using System.Linq;
using Galdalin.TrialBalance.BL.Models.TBWorksheet;
using Galdalin.TrialBalance.BL.Models.FixedAssets;
using Galdalin.TrialBalance.BL.Models.C199;
using Galdalin.TrialBalance.BL.Models.Modifications;
using Galdalin.TrialBalance.BL.Models.Recons;
using Galdalin.TrialBalance.BL.Models.Settings;
using Galdalin.TrialBalance.BL.Models.Journals;

namespace Galdalin.TrialBalance.BL.Models.GroupClassifications
{
    public class GroupDeleter : IDeleteGroups
    {
        private readonly IGroupClassificationsDal _dal;
        private readonly IWrapErrorHandler _errorHandler;
        private readonly IGroupingListModel _groupingListModel;
        private readonly IDeleteSubGroups _subGroupDeleter;

        public GroupDeleter(IGroupClassificationsDal dal, IWrapErrorHandler errorHandler, IDeleteSubGroups subGroupDeleter, IGroupingListModel groupingListModel)
        {
            _dal = dal;
            _errorHandler = errorHandler;
            _subGroupDeleter = subGroupDeleter;
            _groupingListModel = groupingListModel;
        }

        public bool Delete(IList<GroupViewModel> models, GroupViewModel toDelete)
        {
            if (models == null)
                throw new ArgumentNullException("models");

            if (toDelete == null)
                throw new ArgumentNullException("toDelete");

            // The group must belong to the given list, since it is removed from that list at the
            // end.
            if (!models.Contains(toDelete))
                throw new ArgumentOutOfRangeException("toDelete");

            // The DoNotModify check runs first, so a locked group never shows the confirmation
            // prompt.
            if (!CheckDoNotModify(toDelete))
                return false;

            if (!CheckDeleteConfirmation())
                return false;

            DeleteCurrentGroup(models, toDelete);

            return true;
        }

        protected virtual void DeleteCurrentGroup(IList<GroupViewModel> models, GroupViewModel toDelete)
        {
            if (models == null)
                return;

            if (toDelete == null)
                return;

            // A group with Id 0 or below is neither deleted from storage nor removed from the
            // list, though Delete still returns true.
            if (toDelete.Id > 0)
            {
                // Subgroups are deleted before the group itself, and journal entries are reset
                // before the group row is deleted.
                DeleteSubGroup(toDelete.SubGroups);
                _groupingListModel.SetM3TypeOnFederalTaxJournalEntriesToGroupOrSubgroupDefault(toDelete.GroupingListId, toDelete.Id);
                _dal.DeleteGroup(toDelete.Id);
                models.Remove(toDelete);
            }
        }

        protected virtual void DeleteSubGroup(IList<SubGroupViewModel> subGroups)
        {
            if (subGroups == null)
                return;

            // Iterates over a copy because the sub-group deleter receives the live list and may
            // remove entries from it, which would break enumeration of that list. Clear then
            // empties the list whatever each call did.
            foreach (var subGroup in subGroups.ToList())
            {
                _subGroupDeleter.Delete(subGroups, subGroup);
            }
            subGroups.Clear();
        }

        protected virtual bool CheckDoNotModify(GroupViewModel model)
        {
            if (model == null)
                return false;

            if (model.DoNotModify)
            {
                var msg = model.FirstLevelIndex;
                _errorHandler.DisplayMessageBox(MessageId.GroupDoNotModify, MsgBoxStyle.Information, msg, string.Empty);
                return false;
            }

            return true;
        }

        protected virtual bool CheckDeleteConfirmation()
        {
            // Any answer other than Yes, including No, counts as a refusal.
            if (_errorHandler.DisplayMessageBox(MessageId.ConfirmGroupDelete, MsgBoxStyle.YesNo, string.Empty, string.Empty) == (int)MsgBoxResult.Yes)
                return true;
            return false;
        }
    }
}
