/*
 * Tracks which grouping-list option row in a DataTable holds the M3 selection and saves each row's
 * derived M3 status code. The caller validates first with ValidateM3StatusChanges. That method
 * checks eligibility, may ask the user a yes/no question when another row is already selected, and
 * runs the quick-link check on the affected row ids. SaveM3StatusChanges then clears and saves
 * every other selected row before saving the active one, so at most one row stays selected.
 * Eligibility is decided by the M3 status model from a vendor year, tax entity number and vendor
 * type.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.Tax;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions {
    public class GroupingListM3Status : IGroupingListM3Status {
        private readonly IWrapAOPTX _aoptx;
        private readonly IDeleteGroupingListOptions _deleter;
        private readonly IWrapErrorHandler _errorHandler;
        private readonly IWrapLocalizer _localizer;
        private readonly IM3StatusModel _m3StatusModel;
        private readonly IQueryGroupingListOptions _queries;
        private readonly IWrapTBQuickLinkUpdate _quickLinkUpdate;
        private readonly ISaveGroupingListOptions _saver;
        private readonly IWrapSEPassword _sePassword;
        /// <summary>
        /// Only the value 1 suppresses the federal tax journal entry update.
        /// </summary>
        private readonly int _trialBalanceType;

        public GroupingListM3Status(int trialBalanceType,
                                    IWrapTBQuickLinkUpdate quickLinkUpdate,
                                    IDeleteGroupingListOptions deleter,
                                    ISaveGroupingListOptions saver,
                                    IWrapSEPassword sePassword,
                                    IWrapErrorHandler errorHandler,
                                    IWrapLocalizer localizer,
                                    IM3StatusModel m3StatusModel,
                                    IQueryGroupingListOptions queries,
                                    IWrapAOPTX aoptx) {
            _trialBalanceType = trialBalanceType;
            _quickLinkUpdate = quickLinkUpdate;
            _deleter = deleter;
            _saver = saver;
            _sePassword = sePassword;
            _errorHandler = errorHandler;
            _localizer = localizer;
            _m3StatusModel = m3StatusModel;
            _queries = queries;
            _aoptx = aoptx;
        }

        /// <summary>
        /// For any trial balance type other than 1, this looks up the row's vendor year and cuts it
        /// to two digits. It then passes that year, the AOPTX database path and the password to the
        /// saver. For type 1 it does nothing.
        /// </summary>
        public void UpdateM3TypeOnFederalTaxJournalEntries(DataRow activeRow) {
            int groupingListId = activeRow.GetId();
            int taxEntityNumber = activeRow.GetTaxEntityNumber();

            if (_trialBalanceType != 1) {
                int vendorYear = _queries.GetVendorYear(groupingListId);
                // For example, a vendor year of 2019 becomes 19.
                int vendorYearWithoutCenturies = StripMilleniumAndCentryFrom(vendorYear);
                string filePath = _aoptx.AoptxMdbPath();
                _saver.UpdateM3TypeOnFederalTaxJournalEntries(groupingListId, taxEntityNumber, vendorYearWithoutCenturies, filePath, _sePassword.Get());
            }
        }

        /// <summary>
        /// The order matters: deselect the other rows (each saved as it goes), then optionally show
        /// the message and update the journal, and save the active row last.
        /// </summary>
        public void SaveM3StatusChanges(DataRow activeRow) {
            if (activeRow == null) return;
            if (!IsM3StatusEligible(activeRow)) return;
            DataTable table = activeRow.Table;

            // This is true only if some other selected row was cleared.
            var deSelectedExisting = DeselectExisting(activeRow, table);

            // The message and journal update happen only when the active row becomes selected
            // without displacing another row.
            if (activeRow.GetM3StatusIsSelected() && !deSelectedExisting) {
                _errorHandler.DisplayMessageBox((MessageId)1012, MsgBoxStyle.Information);
                UpdateM3TypeOnFederalTaxJournalEntries(activeRow);
            }

            SaveM3StatusChangesToDatabase(activeRow);
        }

        /// <summary>
        /// This returns false for any localization other than US English, or for an empty table.
        /// Otherwise each row is checked in turn, with one vendor-year query per row, until one is
        /// eligible.
        /// </summary>
        public bool AreAnyOptionsM3StatusEligible(DataTable table) {
            if (!_localizer.IsEnglishUS) {
                return false;
            }

            if (table.Rows.Count < 1) return false;

            return table.Rows.Cast<DataRow>().Any(IsM3StatusEligible);
        }

        /// <summary>
        /// If the requested selection equals the row's stored flag, nothing changes and the result
        /// is true. Otherwise the request is checked against the first selected row in the table.
        /// Ineligible rows always return false.
        /// </summary>
        public bool ValidateM3StatusChanges(DataRow activeRow, bool activeRowIsSelected) {
            DataTable table = activeRow.Table;

            if (!IsM3StatusEligible(activeRow)) return false;
            if (activeRow.GetM3StatusIsSelected() == activeRowIsSelected) return true;

            DataRow currentlySelectedRow = GetRowThatIsCurrentlySelectedM3Status(table);
            return ValidateM3StatusSelection(activeRow, currentlySelectedRow);
        }

        /// <summary>
        /// A missing VendorTypeId counts as 0. The entity's CreationYear is used directly instead
        /// of querying the vendor year.
        /// </summary>
        public bool IsM3StatusEligible(IGroupingListEntity groupingList) {
            int vendorType = 0;
            if (groupingList.VendorTypeId.HasValue) {
                vendorType = groupingList.VendorTypeId.Value;
            }

            bool isM3StatusEligible = _m3StatusModel.IsM3StatusEligible(groupingList.CreationYear, vendorType, groupingList.TaxEntityNumber);
            return isM3StatusEligible;
        }

        public bool IsM3StatusEligible(int groupingListId, int vendorTypeId, int taxEntityNumber) {
            int vendorYear = _queries.GetVendorYear(groupingListId);
            bool isM3StatusEligible = _m3StatusModel.IsM3StatusEligible(vendorYear, vendorTypeId, taxEntityNumber);
            return isM3StatusEligible;
        }

        public bool IsM3StatusEligible(DataRow row) {
            return (IsM3StatusEligible(row.GetId(), row.GetVendorTypeId(), row.GetTaxEntityNumber()));
        }

        /// <summary>
        /// Ineligible rows are forced to unselected before mapping, so the throwing "ineligible and
        /// selected" case cannot arise from here. Eligible rows pass code 2.
        /// </summary>
        private void UpdateM3ToProperValues(DataRow row) {
            int vendorTypeId = row.GetVendorTypeId();
            int taxEntityNumber = row.GetTaxEntityNumber();
            int id = row.GetId();

            int m3Status = IsM3StatusEligible(id, vendorTypeId, taxEntityNumber) ? 2 : 0;

            if (m3Status == 0) {
                row.SetM3StatusIsSelected(false);
            }

            row.SetM3Status(GetGroupingListM3Status(m3Status, row.GetM3StatusIsSelected()));
        }

        /// <summary>
        /// Maps an eligibility code and selection flag to the stored status. An ineligible,
        /// unselected row gives 0. Codes 2 or 1 give 1 when selected and 2 when not; for example,
        /// (2, true) gives 1. An ineligible but selected row throws, and so does any other code.
        /// </summary>
        private int GetGroupingListM3Status(int m3Status, bool m3StatusIsSelected) {
            if (m3Status == 0 && !m3StatusIsSelected) {
                return 0;
            }

            if (m3Status == 0 && m3StatusIsSelected) {
                throw new Exception("Should not be setting not m3 status not eligible and selected");
            }

            if (2 == m3Status && m3StatusIsSelected) {
                return 1;
            }

            if (2 == m3Status && !m3StatusIsSelected) {
                return 2;
            }

            if (1 == m3Status && !m3StatusIsSelected) {
                return 2;
            }

            if (1 == m3Status && m3StatusIsSelected) {
                return 1;
            }

            throw new Exception("Unable to determine M3 Status and selection");
        }

        /// <summary>
        /// The status is recomputed before saving so the stored value matches the current selection
        /// flag. The deleter's M3 type update for all journal entries runs once for every row
        /// saved, including each deselected row.
        /// </summary>
        private void SaveM3StatusChangesToDatabase(DataRow activeRow) {
            UpdateM3ToProperValues(activeRow);
            _saver.UpdateM3Status(activeRow.GetId(), activeRow.GetM3Status());
            _deleter.UpdateM3TypeForAllJournalEntriesToNotApplicable();
        }

        /// <summary>
        /// This returns false at once if the active row is not selected. Otherwise it clears and
        /// saves every other selected row and reports whether there were any.
        /// </summary>
        private bool DeselectExisting(DataRow activeRow, DataTable table) {
            if (!activeRow.GetM3StatusIsSelected()) return false;
            bool deSelectOrganizer = false;

            foreach (DataRow row in table.Rows) {
                if (row == activeRow) continue;
                if (!row.GetM3StatusIsSelected()) continue;
                
                deSelectOrganizer = true;
                row.SetM3StatusIsSelected(false);
                SaveM3StatusChangesToDatabase(row);
            }

            return deSelectOrganizer;
        }

        /// <summary>
        /// This returns the first selected row, which may be the active row itself, or null if none
        /// is selected.
        /// </summary>
        private DataRow GetRowThatIsCurrentlySelectedM3Status(DataTable table) {
            if (table.Rows.Count < 1) return null;
            return table.Rows.Cast<DataRow>().FirstOrDefault(r => r.GetM3StatusIsSelected());
        }

        private int StripMilleniumAndCentryFrom(int vendorYear) {
            return vendorYear % 100;
        }

        /// <summary>
        /// Throws on a null active row. Fails if the check against the current selection fails, or
        /// if the quick-link check on the active row's id answers con_DynaCheckMsgNo.
        /// </summary>
        private bool ValidateM3StatusSelection(DataRow activeRow, DataRow currentlySelectedRow) {
            int id;
            if (activeRow == null) {
                throw new Exception("Row to process M3 status was null");
            }

            if (!ValidateM3StatusSelectionAgainstCurrentlySelected(activeRow, currentlySelectedRow)) return false;

            id = activeRow.GetId();
            if (_quickLinkUpdate.CheckDynalink(TBQuickLinkUpdate.EnumDynaCheckType.con_CheckM3StatusOption, id) ==
                TBQuickLinkUpdate.EnumDynaCheckResult.con_DynaCheckMsgNo) return false;
            return true;
        }

        private bool ValidateM3StatusSelectionAgainstCurrentlySelected(DataRow activeRow, DataRow currentlySelectedRow) {
            // DefaultButton2 makes No the preselected answer.
            const MsgBoxStyle no =
                MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question | MsgBoxStyle.DefaultButton2;
            
            int id;
            // The check passes when nothing is selected or when the active row is the selected
            // one.
            if (currentlySelectedRow == null) return true;
            if (activeRow.GetId() == currentlySelectedRow.GetId()) return true;

            // Reaching this point with the active row still flagged means another row comes first
            // among the selected rows, which is treated as impossible.
            if (activeRow.GetM3StatusIsSelected()) {
                throw new Exception(
                    "This condition shouldn't happen: unselecting current row and it isn't the currently selected row");
            }

            // A No answer fails the check. Otherwise the quick-link check runs on the row that is
            // currently selected, the one about to lose its selection.
            if (_errorHandler.DisplayMessageBox((MessageId)1011, no) == (int)MsgBoxResult.No) return false;

            id = currentlySelectedRow.GetId();
            if (_quickLinkUpdate.CheckDynalink(TBQuickLinkUpdate.EnumDynaCheckType.con_CheckM3StatusOption, id) ==
                TBQuickLinkUpdate.EnumDynaCheckResult.con_DynaCheckMsgNo) return false;
            return true;
        }
    }
}
