/*
 * Validates a grouping-list id typed into a row of a grouping-list DataTable before the change is
 * accepted. ValidateIdChanges runs a fixed chain of checks: blank, not numeric, zero, duplicate in
 * the grid or database, over 99999, consolidated row. The first check that fails restores the
 * row's id from the database and shows a message. If every check passes and the id really changed,
 * the user must confirm, and the quick-link dynalink check must not answer No.
 */
using System.Data;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.VisualBasic;




namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
    public class GroupingListId : IGroupingListId
    {
        private readonly IQueryGroupingListOptions _queries;
        /// <summary>
        /// A value of 1 marks a consolidated trial balance, which blocks edits to rows whose stored
        /// id is 0.
        /// </summary>
        private readonly int _trialBalanceType;
        private readonly IWrapErrorHandler _errorHandler;
        private readonly IWrapTBQuickLinkUpdate _quickLinkUpdate;

        public GroupingListId(int trialBalanceType, IQueryGroupingListOptions queries, IWrapErrorHandler errorHandler, IWrapTBQuickLinkUpdate quickLinkUpdate)
        {
            _queries = queries;
            _errorHandler = errorHandler;
            _quickLinkUpdate = quickLinkUpdate;
            _trialBalanceType = trialBalanceType;
        }

        /// <summary>
        /// Uses the same 99999 limit as IdIsLargerThanMaximum: 99999 gives false, 100000 gives
        /// true.
        /// </summary>
        public bool IsJustWayTooBig(int newId)
        {
            return newId > 99999;
        }

        /// <summary>
        /// The order of checks matters. The blank check runs before the numeric check, so "  " gets
        /// the invalid-id message and not the not-a-number one. Each rejection except the last
        /// restores the old id and shows its own message. A null row returns false with no message.
        /// </summary>
        public bool ValidateIdChanges(DataRow activeRow, string newIdText)
        {
            if (activeRow == null)
            {
                return false;
            }

            if (IsIdBlank(newIdText))
            {
                ResetIdFromDatabase(activeRow);
                _errorHandler.DisplayMessageBox(MessageId.GroupingList_InvalidId, MsgBoxStyle.Information);
                return false;
            }

            if (IdIsNotANumber(newIdText))
            {
                ResetIdFromDatabase(activeRow);
                _errorHandler.DisplayMessageBox(MessageId.GroupingList_ImportIdNotANumber, MsgBoxStyle.Information);
                return false;
            }

            // Cannot throw, because IdIsNotANumber has already confirmed that int.TryParse
            // succeeds.
            var newId = int.Parse(newIdText);

            if (IsIdZero(newId))
            {
                ResetIdFromDatabase(activeRow);
                _errorHandler.DisplayMessageBox(MessageId.AccountGroupingListIDCannotBeZero, MsgBoxStyle.Information);
                return false;
            }

            if (IsDuplicateId(newId, activeRow))
            {
                ResetIdFromDatabase(activeRow);
                _errorHandler.DisplayMessageBox(MessageId.GroupingList_DuplicateId, MsgBoxStyle.Information);
                return false;
            }

            if (IdIsLargerThanMaximum(newId))
            {
                ResetIdFromDatabase(activeRow);
                _errorHandler.DisplayMessageBox(MessageId.GroupingList_IdTooLargeNotificationMessage, MsgBoxStyle.Information);
                return false;
            }

            // Looks at the id currently stored on the row, not newId, so it catches existing id-0
            // rows in a consolidated trial balance.
            if (TheIdIsConsolidatedInAConsolidatedTrialBalance(activeRow))
            {
                ResetIdFromDatabase(activeRow);
                _errorHandler.DisplayMessageBox(MessageId.GroupingList_ConsolatedRowsCannotBeEdited, MsgBoxStyle.Information);
                return false;
            }

            // Nothing is reset and no extra message is shown here; a refusal in the confirmation
            // prompt or the dynalink check is enough to reject the change.
            if (!IsOkToEditId(activeRow, newId))
            {
                return false;
            }

            return true;
        }

        private bool IdIsLargerThanMaximum(int newId)
        {
            return newId > 99999;
        }

        /// <summary>
        /// An unchanged id is accepted without asking. Importer relies on this: it validates a new
        /// row against its own id, so no prompt appears. Any other id triggers the warning, which
        /// is passed the original id.
        /// </summary>
        public bool IsOkToEditId(DataRow activeDataRow, int newId)
        {
            var originalId = activeDataRow.GetId();

            if (newId == originalId)
            {
                return true;
            }

            return GetUserAgreementToWarningAboutChangingTheId(originalId);
        }

        private bool TheIdIsConsolidatedInAConsolidatedTrialBalance(DataRow activeRow)
        {
            var isConsolidated = _trialBalanceType == 1;
            var id = activeRow.GetId();

            return isConsolidated && id == 0;
        }

        /// <summary>
        /// DefaultButton2 makes No the default choice. Answering No rejects at once. After a Yes,
        /// the dynalink check on the original grouping list rejects only when it returns
        /// con_DynaCheckMsgNo; every other result accepts.
        /// </summary>
        private bool GetUserAgreementToWarningAboutChangingTheId(int groupingListId)
        {
            if (_errorHandler.DisplayMessageBox(MessageId.GroupingList_IdChangedOkPrompt, MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question | MsgBoxStyle.DefaultButton2) == (int)DialogResult.No)
            {
                return false;
            }
            return _quickLinkUpdate.CheckDynalink(TBQuickLinkUpdate.EnumDynaCheckType.con_CheckGroupingList, groupingListId) != TBQuickLinkUpdate.EnumDynaCheckResult.con_DynaCheckMsgNo;
        }

        /// <summary>
        /// Checks the in-memory grid first, so the database query runs only when no other grid row
        /// already holds the id.
        /// </summary>
        private bool IsDuplicateId(int newId, DataRow activeRow)
        {
            if (IsIdAlreadyUsedInGrid(newId, activeRow))
            {
                return true;
            }

            return IsDuplicateIdInDatabase(newId);
        }

        /// <summary>
        /// Compares by reference to skip the active row itself. A row holding the id it is being
        /// checked against is therefore not counted as its own duplicate.
        /// </summary>
        private bool IsIdAlreadyUsedInGrid(int newId, DataRow activeRow)
        {
            var dataSource = activeRow.Table;

            for (int index = 0; index <= dataSource.Rows.Count - 1; index++)
            {
                var oRow = dataSource.Rows[index];
                var id = oRow.GetId();

                if (oRow != activeRow && id == newId)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsIdZero(int newId)
        {
            return newId == 0;
        }

        private bool IdIsNotANumber(string newId)
        {
            return !int.TryParse(newId, out _);
        }

        private bool IsIdBlank(string newId)
        {
            return string.IsNullOrWhiteSpace(newId); 
        }

        /// <summary>
        /// Reports a duplicate only when the database count exceeds one; a single stored row with
        /// this id passes.
        /// </summary>
        private bool IsDuplicateIdInDatabase(int newId)
        {
            return _queries.GetGroupingListCountById(newId) > 1;
        }

        /// <summary>
        /// Newly added rows have no database record, so they keep whatever id they hold. Other rows
        /// get back the id stored in the database under the row's current name.
        /// </summary>
        private void ResetIdFromDatabase(DataRow row)
        {
            if (row.RowState == DataRowState.Added)
            {
                return;
            }

            var name = row.GetName();
            var id = _queries.GetGroupingListOptionsIdByName(name);
            row.SetId(id);
        }
    }
}
