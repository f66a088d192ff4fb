/*
 * Drives the define-workpaper-properties dialog. It builds a view model from the request, binds it
 * to the view and shows the dialog. The view then calls back here for bulk edit, choosing a
 * replacement file, selection and grid-error state, per-field and per-entry validation, and adding
 * the files. The adder writes its outcome to request.Results, which starts empty and is reset
 * before each add.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.UI.Helpers;


namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    public class DefineWorkpaperPropertiesPresenter : IDefineWorkpaperPropertiesPresenter
    {
        private readonly IWorkpaperAdder _adder;
        private readonly IBulkEditOptionsOrchestrator _bulkEditOrchestrator;
        private readonly ShowDefineWorkpaperPropertiesRequest _request;
        private readonly IValidationAdapter _validator;
        private readonly IDefineWorkpaperPropertiesView _view;
        private readonly DefineWorkpaperPropertiesFormViewModelBuilder _vmBuilder;
        /// <summary>
        /// Stays null until RefreshView runs; every member that reads it (bulk edit, add,
        /// validation, selection and error updates) therefore needs ShowView or RefreshView to have
        /// run first.
        /// </summary>
        private DefineWorkpaperPropertiesFormViewModel _viewModel;

        public DefineWorkpaperPropertiesPresenter(
            IDefineWorkpaperPropertiesView view, 
            ShowDefineWorkpaperPropertiesRequest request,
            IDefineWorkpapersPropertiesFactory factory)
        {
            _view = view;
            _request = request;
            _vmBuilder = factory.CreateSelectedWorkpaperPropertiesViewModelBuilder(request);
            _bulkEditOrchestrator = factory.CreateBulkEditOrchestrator();
            _validator = factory.CreateValidator();
            _adder = factory.CreateAdder();
            // Callers that read request.Results after the dialog get an empty list rather than
            // null when AddFiles never runs.
            _request.Results = new WorkpapersAddedToBinderResult(new List<WorkpapersAddedInfo>());

        }

        public void RefreshView()
        {
            // Each call builds a new view model from the request and replaces the current one, so
            // the view must be given the new instance and rebound.
            _viewModel = _vmBuilder.Build(_request);
            _view.ViewModel = _viewModel;
            _view.DataBind();
        }

        public void ShowView()
        {
            // Binding happens before ShowDialog, so the dialog opens with its data already in
            // place.
            RefreshView();
            _view.ShowDialog();
        }

        public void LaunchBulkEdit()
        {
            var selectedViewModels = _view.GetSelectedViewModels();
            _bulkEditOrchestrator.Run(_view.GetHandle(), _request,  _viewModel.Tabs, selectedViewModels);
        }

        public string GetReplaceFileWithPath(DefineWorkpaperViewModel defineWorkpaperViewModel)
        {
            var fileBrowser = new OpenFileDialog {Multiselect = false};
            var typical = WorkpaperFileDialogHelper.GetTypicalWorkpaperFileFilter();
            fileBrowser.Filter = typical;
            // Returns null when the user cancels, so callers must treat null as no file chosen.
            return fileBrowser.ShowDialog() == DialogResult.OK ? fileBrowser.FileName : null;
        }

        public void AddFiles()
        {
            // Clearing first makes Results reflect only this add attempt.
            _request.Results.Reset();

            using (new ScopeWaitCursor(_view as Form))
            {
                // When the adder returns false, the view is shut down; when it returns true, the
                // dialog stays open.
                if (!_adder.AddFiles(_request, _viewModel.WorkpapersToAdd))
                {
                    _view.Shutdown();
                }
            }
        }

        public void ValidateEntryField(DefineWorkpaperViewModel currentEntry, string fieldName, object value)
        {
            _validator.ValidateEntryField(
                _request.SelectedBinder, 
                _viewModel.WorkpapersToAdd, 
                currentEntry, 
                fieldName, 
                value);
        }

        public void ValidateEntry(DefineWorkpaperViewModel currentEntry, string fieldName)
        {
            // Example: fieldName "Index", Index blank and Name "Cash" gives true, false and true
            // for the first three checks, so the whole entry is validated. The second branch is
            // the mirror case, Name blank while Index has a value. fieldName can match only one of
            // the two, so there is at most one call.
            var gettingAndNameChanged = "Index" == fieldName;
            var indexHasValue = !string.IsNullOrWhiteSpace(currentEntry["Index"]);
            var settingAndNameChanged = "Name" == fieldName;
            var nameHasValue = !string.IsNullOrWhiteSpace(currentEntry["Name"]);

            if (gettingAndNameChanged && !indexHasValue && nameHasValue)
            {
                _validator.ValidateEntry(
                    _request.SelectedBinder,
                    _viewModel.WorkpapersToAdd,
                    currentEntry);
            }

            if (settingAndNameChanged && !nameHasValue && indexHasValue)
            {
                _validator.ValidateEntry(
                    _request.SelectedBinder,
                    _viewModel.WorkpapersToAdd,
                    currentEntry);
            }
        }

        public void UpdateViewModelForGridErrors(bool hasErrors)
        {
            // This only updates the view model; nothing here rebinds the view.
            _viewModel.GridHasErrors = hasErrors;
        }

        public void SelectionChanged(int selectedRowsCount)
        {
           _viewModel.RowSelectionCount = selectedRowsCount; 
        }

        /// <summary>
        /// Unlike the overload above, this validates the entry with no field condition.
        /// </summary>
        public void ValidateEntry(DefineWorkpaperViewModel currentEntry)
        {
            _validator.ValidateEntry(
                _request.SelectedBinder,
                _viewModel.WorkpapersToAdd,
                currentEntry);
        }
    }
}
