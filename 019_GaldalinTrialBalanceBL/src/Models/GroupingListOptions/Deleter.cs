/*
 * Deletes a grouping-list row only after three checks pass: at least two lists exist, the user
 * confirms, and the dynalink check allows it. It then removes the list from storage and from the
 * DataTable. When the deleted row carried the selected M3 status, journal entries are reset to not
 * applicable, but only when no US tax exists.
 */
using System.Data;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
    public class Deleter : IDeleteGroupingListOptions
    {
        readonly IWrapErrorHandler _errorHandler;
        readonly IQueryGroupingListOptions _queries;
        readonly IWrapTBQuickLinkUpdate _quickLinkUpdate;
        readonly ISaveGroupingListOptions _saver;

        public Deleter(IQueryGroupingListOptions queries, 
            ISaveGroupingListOptions saver,
            IWrapTBQuickLinkUpdate quickLinkUpdate,
            IWrapErrorHandler errorHandler)
        {
            _queries = queries;
            _saver = saver;
            _quickLinkUpdate = quickLinkUpdate;
            _errorHandler = errorHandler;
        }

        public void UpdateM3TypeForAllJournalEntriesToNotApplicable()
        {
            if (_queries.IsAnyUSTaxExist() == 0)
            {
                _saver.UpdatedAllJournalEntriesM3TypeToNotApplicable();
            }
        }

        /// <summary>
        /// The stored list is found by the row's name, while the dynalink check uses the row's ID.
        /// The table row is removed only after the storage delete.
        /// </summary>
        public void Delete(DataRow activeRow)
        {
            if (activeRow == null) return;
            var activeRowName = activeRow.GetName();
            if (IfAttemptingToDeleteResultsInLessThanOneGroupingList()) return;
            if (!CheckUserConfirmationOnDelete(activeRow.GetId())) return;
            var groupingId = _queries.GetGroupingListOptionsIdByName(activeRowName);
            _saver.DeleteGroupingList(groupingId);
            if (activeRow.GetM3StatusIsSelected())
            {
                UpdateM3TypeForAllJournalEntriesToNotApplicable();
            }
            activeRow.Delete();
            activeRow.Table.AcceptChanges();
        }

        bool IfAttemptingToDeleteResultsInLessThanOneGroupingList()
        {
            // A count of 0 or 1 shows an information message and blocks the delete, so this path
            // can never remove the last list.
            if (_queries.GetGroupingListCount() >= 2) return false;
            _errorHandler.DisplayMessageBox(MessageId.GroupingListDeleteNotAllowed, MsgBoxStyle.Information);
            return true;
        }

        bool CheckUserConfirmationOnDelete(int groupingListId)
        {
            // Only an explicit Yes continues, and the dynalink check runs after it. A refused or
            // need-to-delete result cancels the delete, and any other result allows it.
            if (_errorHandler.DisplayMessageBox(MessageId.GroupingDeleteConfirmation, MsgBoxStyle.YesNo) != (int)MsgBoxResult.Yes) return false;
            const TBQuickLinkUpdate.EnumDynaCheckResult needToDelete = TBQuickLinkUpdate.EnumDynaCheckResult.con_NeedToDelete;
            const TBQuickLinkUpdate.EnumDynaCheckResult deleteRefused = TBQuickLinkUpdate.EnumDynaCheckResult.con_DeleteRefused;

            var checkResult =
                _quickLinkUpdate.CheckDynalink(TBQuickLinkUpdate.EnumDynaCheckType.con_CheckGroupingList, groupingListId, -1, -1);

            switch (checkResult)
            {
                case deleteRefused:
                case needToDelete:
                    return false;
            }
            return true;
        }
    }
}
