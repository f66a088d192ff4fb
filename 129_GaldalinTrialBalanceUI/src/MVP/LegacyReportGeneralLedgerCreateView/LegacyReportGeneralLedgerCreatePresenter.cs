/*
 * Lets the user pick a journal entry type from a list of writeup journal type columns. RefreshView
 * loads the columns into a fresh view model, sets the type to 4 and passes it to the view.
 * SelectedChanged keeps the checked columns a run from the lowest Id, and GetResult reads the type
 * and cancel flag back from that view model.
 */
namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
    using System.ComponentModel;
    using System.Linq;

    public class LegacyReportGeneralLedgerCreatePresenter : ILegacyReportGeneralLedgerCreatePresenter
    {
        private readonly ILegacyReportGeneralLedgerCreateModel _model;
        private readonly ILegacyReportGeneralLedgerCreateView _view;
        /// <summary>
        /// Replaced on each RefreshView; the constructor's instance lets GetResult run before any
        /// refresh.
        /// </summary>
        private LegacyReportGeneralLedgerCreateViewModel _viewModel;

        public LegacyReportGeneralLedgerCreatePresenter(
            ILegacyReportGeneralLedgerCreateView view, 
            ILegacyReportGeneralLedgerCreateModel model)
        {
            _viewModel = new LegacyReportGeneralLedgerCreateViewModel();

            _view = view;
            _model = model;
        }

        public void RefreshView()
        {
            _viewModel = new LegacyReportGeneralLedgerCreateViewModel();

            var journalTypes = _model.GetWriteupJournalTypes();

            _viewModel.JournalEntryColumns = new BindingList<ColumnViewModel>(journalTypes);

            _viewModel.JournalEntryType = 4;

            // Checks every column whose Id is 4 or lower.
            ResetSelected(_viewModel.JournalEntryType, true);

            _view.ViewModel = _viewModel;
        }

        public LegacyReportGeneralLedgerCreateResult GetResult()
        {
            var result = new LegacyReportGeneralLedgerCreateResult()
                {
                    IsCancel = _viewModel.WasCanceled,
                    JournalEntryTypeId = _viewModel.JournalEntryType
                };

            return result;
        }

        public void SelectedChanged(ColumnViewModel columnViewModel)
        {
            var selectedJournalEntryTypeId = columnViewModel.Id;

            // Checking column 3 checks every column with Id up to 3; unchecking it clears every
            // column above 3 and leaves the lower ones checked.
            ResetSelected(selectedJournalEntryTypeId, columnViewModel.Selected);

            if (columnViewModel.Selected)
            {
                _viewModel.JournalEntryType = selectedJournalEntryTypeId;
            }
            else
            {
                // Unchecking column 6 sets the type to 4, whether or not a column with Id 4
                // exists.
                _viewModel.JournalEntryType = selectedJournalEntryTypeId - 2;
            }
        }

        private void ResetSelected(int selectedJournalEntryTypeId, bool isSelected)
        {
            if (isSelected)
            {
                // Ids are compared by value, so this does not depend on the order of the list.
                var columns = _viewModel.JournalEntryColumns.Where(c => c.Id <= selectedJournalEntryTypeId);

                foreach (var column in columns)
                {
                    column.Selected = true;
                }
            }
            else
            {
                var columns = _viewModel.JournalEntryColumns.Where(c => c.Id > selectedJournalEntryTypeId);

                foreach (var column in columns)
                {
                    column.Selected = false;
                }
            }
        }
    }
}
