/*
 * Drives a dialog that turns write-up journal types of a trial balance into legacy Excel reports.
 * Refresh creates a new view model, hands it to the view, lists the trial balances and picks a
 * default one. TrialBalanceChanged then loads the journal types of the chosen trial balance.
 * Changes to the selection reset the suggested report name, and CreateReports checks the input
 * before passing it to the Excel model. Attach and Refresh must run before any other call, since
 * the view and the view model start out null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.LegacyReportWriteupCreate;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.LegacyReports.Reports.LegacyWriteupCreate;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportWriteupCreate
{
    public class LegacyReportCreateWriteupPresenter : ILegacyReportWriteupCreatePresenter
    {
        private readonly IBinderEntity _binder;
        private readonly ILegacyReportWriteupCreateExcel _officeModel;
        private readonly WorkpaperGuid _currentWorkpaperGuid;
        private readonly IErrorHandler _errorHandler;
        private readonly IInvalidCharacters _invalidCharacters;
        private readonly ILegacyReportWriteupCreateQueries _queries;

        private ILegacyReportWriteupCreateView _view;
        /// <summary>
        /// Replaced by a new instance on each Refresh, so any earlier selections and report name
        /// are dropped.
        /// </summary>
        private LegacyReportWriteupCreateViewModel _viewModel;

        public LegacyReportCreateWriteupPresenter(ILegacyReportWriteupCreateQueries queries, 
            IBinderEntity binder,
            ILegacyReportWriteupCreateExcel officeModel, 
            IErrorHandler errorHandler, 
            IInvalidCharacters invalidCharacters,
            WorkpaperGuid currentWorkpaperGuid)
        {
            _queries = queries;
            _binder = binder;
            _officeModel = officeModel;
            _errorHandler = errorHandler;
            _invalidCharacters = invalidCharacters;
            _currentWorkpaperGuid = currentWorkpaperGuid;
        }
        #region ILegacyReportWriteupCreatePresenter

        public void Attach(ILegacyReportWriteupCreateView view)
        {
            _view = view;
        }

        /// <summary>
        /// Returns false only when CanCreateReports rejects the input. Once the Excel model has run
        /// it returns true, whatever number of reports it built.
        /// </summary>
        public bool CreateReports()
        {
            var selectedTypes = _viewModel.AvailableWriteUpJournalTypes.Where(t => t.Selected).ToList();
            if (!CanCreateReports(selectedTypes))
            {
                return false;
            }

            var result = _officeModel.CreateReports(new CreateReportsParams()
            {
                SelectedTypes = selectedTypes.Select(t => new WriteupJournalType()
                {
                    Id = t.Id,
                    Name = t.Name
                }).ToList(),
                TrialBalanceGuid = _viewModel.CurrentTrialBalance.TrialBalanceGuid,
                ReportName = _viewModel.ReportName,
                InBlackAndWhite = _viewModel.InBlackAndWhite
            });

            // The binder is refreshed even when only some reports were built, so it shows all that
            // were made.
            AutoAppProxy.RefreshBinder(_binder.BinderGuid);
            // The completion message shows only on full success. For example, 3 of 3 shows it, but
            // 2 of 3 shows nothing.
            if (result.Success == result.Total)
            {
                _view.ForceForegroundWindow();
                _errorHandler.DisplayMessageBox(MessageId.LegacyReportWriteupCreateComplete, MsgBoxStyle.Information, string.Empty, "Report Creation");
            }
            return true;
        }

        /// <summary>
        /// Reloading the types replaces the list, so earlier selections are lost. The report name
        /// is left as it was.
        /// </summary>
        public void TrialBalanceChanged(TrialBalanceViewModel trialBalance)
        {
            _viewModel.CurrentTrialBalance = trialBalance;
            RefreshAvailableWriteupJournalTypes();
        }

        /// <summary>
        /// A name is suggested only when exactly one type is selected, using the unique name from
        /// the queries. With zero or two or more selected the name is cleared.
        /// </summary>
        public void SelectedChanged()
        {
            var selectedTypes = _viewModel.AvailableWriteUpJournalTypes.Where(t => t.Selected).ToList();
            if (selectedTypes.Count == 1)
            {
                var selectedType = selectedTypes.First();
                var name = _queries.GetUniqueName(new WriteupJournalType()
                {
                    Id = selectedType.Id,
                    Name = selectedType.Name
                });
                _viewModel.ReportName = name;
            }
            else
            {
                _viewModel.ReportName = string.Empty;
            }
            // The view has to be told to show the new name, because the view model change alone is
            // not enough.
            _view.ApplyReportName();
        }

        public void SelectAllTypes()
        {
            foreach (var type in _viewModel.AvailableWriteUpJournalTypes)
            {
                type.Selected = true;
            }
            SelectedChanged();
        }

        public void UnselectAllTypes()
        {
            foreach (var type in _viewModel.AvailableWriteUpJournalTypes)
            {
                type.Selected = false;
            }
            SelectedChanged();
        }

        public void Refresh()
        {
            _viewModel = new LegacyReportWriteupCreateViewModel();
            _view.Set(_viewModel);
            RefreshAvailableTrialBalances();
            SelectedChanged();
        }
        #endregion

        /// <summary>
        /// Checks run in a fixed order: sheet-name characters, then quotes, then selection. A bad
        /// name is reported and focused before a missing selection is.
        /// </summary>
        private bool CanCreateReports(List<WriteupJournalTypeViewModel> selectedTypes)
        {
            // A null name is turned into an empty string so the string checks below work on it.
            if (_viewModel.ReportName == null)
            {
                _viewModel.ReportName = string.Empty;
            }

            if (_invalidCharacters.IsInvalidSheetName(_viewModel.ReportName) > 0)
            {
                _errorHandler.DisplayMessageBox(MessageId.InvalidExcelSheetName, MsgBoxStyle.OkOnly);
                _view.FocusReportName();
                return false;
            }

            // A name that starts or ends with an apostrophe is rejected. An empty name passes this
            // check, because FirstOrDefault and LastOrDefault return '\0' for it.
            if (_viewModel.ReportName.FirstOrDefault() == '\'' || _viewModel.ReportName.LastOrDefault() == '\'')
            {
                _errorHandler.DisplayMessageBox(MessageId.ExcelInvalidSheetNameWarning, MsgBoxStyle.Critical);
                _view.FocusReportName();
                return false;
            }

            // An empty selection cannot be handed to the Excel model, so the user is told to pick
            // a type.
            if (selectedTypes.Count <= 0)
            {
                _errorHandler.DisplayMessageBox(MessageId.LegacyReportWriteupCreateTypeNotSelected, MsgBoxStyle.OkOnly);
                return false;
            }

            return true;
        }

        private void RefreshAvailableTrialBalances()
        {
            // The entities are mapped to view models that keep the name and both guids. The
            // workpaper guid is needed to match the current workpaper below.
            var availableTrialBalances = _queries.AllTrialBalances().Select(tbe => new TrialBalanceViewModel()
            {
                Name = tbe.Name, 
                WorkpaperGuid = tbe.WorkpaperGuid, 
                TrialBalanceGuid = tbe.TrialBalanceGuid
            }).ToList();

            _viewModel.AvailableTrialBalances = availableTrialBalances;
            _view.BindAvailableTrialBalances();

            // This needs at least one trial balance, because First throws on an empty list.
            var tb = availableTrialBalances.First();

            //If the user has ran this from the trial balance workpaper then we will select that trial balance
            var tbEnt = _binder.GetWorkpaper(_currentWorkpaperGuid);
            if (tbEnt.WorkpaperType == WorkpaperType.WT_TRIAL_BALANCE)
            {
                // When the dialog runs from a trial balance workpaper, the default first entry is
                // swapped for the one whose workpaper guid matches.
                tb = availableTrialBalances.FirstOrDefault(t => t.WorkpaperGuid == _currentWorkpaperGuid);
            }

            _view.SelectTrialBalance(tb);
        }

        private void RefreshAvailableWriteupJournalTypes()
        {
            // Types are loaded for the current trial balance, so TrialBalanceChanged must set it
            // before this runs.
            var types = _queries.AllWriteupJournalTypesFor(_viewModel.CurrentTrialBalance.TrialBalanceGuid);
            var models = types.Select(t => new WriteupJournalTypeViewModel()
            {
                Id = t.Id,
                Name = t.Name
            }).ToList();
            _viewModel.AvailableWriteUpJournalTypes = models.ToList();
            _view.BindAvailalbeWriteupJournalTypes();
        }
    }
}
