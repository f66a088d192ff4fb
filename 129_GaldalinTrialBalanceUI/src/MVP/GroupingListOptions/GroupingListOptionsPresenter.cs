/*
 * Connects the grouping-list grid view to its model. Each user action reads the active DataRow
 * from the view's DataRowView and passes it to the model. Import and delete then rebuild the grid
 * through RefreshView. Column behaviour depends on the cell index: 0 is the name, 1 the id and 9
 * the M3 status, while 6 (sequence) is saved but never allowed in CanEdit. The read-only flag
 * blocks every edit in CanEdit and is applied to the view again on each refresh. File choice uses
 * Windows Forms open and save dialogs that start in the template path from settings and are
 * filtered to .azg files.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Data;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.Models.GroupingListOptions;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.MVP.GroupingListOptions
{
    public class GroupingListOptionsPresenter: GenericBasePresenter<IGroupingListOptionsModel, IGroupingListOptionsView>,
        IGroupingListOptionsPresenter
    {
        #region -- Services --

        private readonly IWrapErrorHandler _errorHandler;
        private readonly IWrapFileSystem _fileSystem;
        private readonly bool _isReadOnly;
        private readonly IWrapTBSettings _tbSettings;

        #endregion

        #region -- Constructors and Destructors --

        /// <summary>
        /// The base class keeps the model and view. This class keeps only the read-only flag and
        /// the services that the dialogs and error messages use.
        /// </summary>
        public GroupingListOptionsPresenter(ICommandContext commandContext,
            IGroupingListOptionsModel model,
            IGroupingListOptionsView view,
            bool isReadOnly,
            IWrapFileSystem fileSystem,
            IWrapErrorHandler errorHandler,
            IWrapTBSettings tbSettings)
            : base(commandContext, model, view)
        {
            _isReadOnly = isReadOnly;
            _fileSystem = fileSystem;
            _errorHandler = errorHandler;
            _tbSettings = tbSettings;
        }

        #endregion

        #region -- Public Methods --

        /// <summary>
        /// When the user cancels or picks a missing file, the file name is empty, but it is still
        /// passed to Model.Import, and the grid is refreshed in every case.
        /// </summary>
        public void HandleImport(DataView dataView)
        {
            string fileName = GetFileNameFromCommonDialogOpen();
            Model.Import(fileName, dataView.Table);
            RefreshView();
        }

        /// <summary>
        /// The M3 column's visibility is computed from the same DataView just bound to the grid, so
        /// it always matches the data shown.
        /// </summary>
        public void RefreshView()
        {
            DataView dataView = Model.GetGridData();
            View.SetReadOnlyMode(_isReadOnly);
            View.GridDataSource = dataView;
            SetGridM3SelectedVisibility(dataView);
        }

        /// <summary>
        /// The selected id is set only when there is an active row, but NeedsRefresh is set on
        /// every close.
        /// </summary>
        public void HandleFormClosed(DataRowView activeDataRowView, bool isReadOnlyMode)
        {
            if (activeDataRowView != null)
            {
                DataRow workingRow = activeDataRowView.Row;
                if (workingRow != null)
                {
                    View.SelectedIdOnClose = workingRow.GetId();
                }
            }
            InternalGlobals.NeedsRefresh = true;
        }

        public bool IsM3StatusProcessable(DataRowView dataRowView)
        {
            return Model.IsM3StatusProcessable(dataRowView.Row);
        }

        /// <summary>
        /// Only index 0, the name column, is handled here: the name edit is undone and the New
        /// button, which HandleNew disabled, is enabled again.
        /// </summary>
        public void CancelEdit(int rowView, DataRowView dataRowView)
        {
            if (rowView == 0)
            {
                Model.CancelNameEdit(dataRowView.Row);
                View.EnableNewButton(true);
            }
        }

        /// <summary>
        /// Read-only mode denies editing before any row is examined. A null DataRowView passes a
        /// null row to the model's checks. Columns other than 0, 1 and 9 are never editable.
        /// </summary>
        public bool CanEdit(int cellIndex, DataRowView dataRowView)
        {
            if (_isReadOnly)
            {
                return false;
            }

            DataRow workingRow = null;
            if (dataRowView != null)
            {
                workingRow = dataRowView.Row;
            }
            switch (cellIndex)
            {
                case 1: //Id column
                    return _model.CanEditId(workingRow);
                    
                case 0: //Name column
                    return _model.CanEditName(workingRow);

                case 9:
                    return _model.CanEditM3Selected(workingRow);

                default:
                    return false;
            }
        }

        public void HandleDelete(DataRowView activeRowView)
        {
            DataRow workingRow = activeRowView.Row;
            Model.Delete(workingRow);
            RefreshView();
        }

        /// <summary>
        /// Indexes not listed here are ignored. Saving a name enables New again, which ends the
        /// lock that HandleNew sets while a new row's name is pending.
        /// </summary>
        public void HandleCellChanged(int cellIndex, DataRowView activeRowView)
        {
            DataRow workingRow = activeRowView.Row;
            switch (cellIndex) 
            {
                case 0:
                    Model.SaveNameChanges(workingRow);
                    View.EnableNewButton(true);
                    return;

                case 1:
               		Model.SaveIdChanges(workingRow);
                    return;
                    
                case 9:
                    Model.SaveM3StatusChanges(workingRow);
                    return;

                case 6:
                	Model.SaveSequenceChanges(workingRow);
                    return;
            }
        }

        public void HandleCopy(DataRowView fromRowView)
        {
            DataRow workingRow = fromRowView.Row;
            Model.Copy(workingRow);
        }

        /// <summary>
        /// New is disabled first so that a second create cannot start. On success, focus moves to
        /// the name cell of the new row. On failure, the button is enabled again.
        /// </summary>
        public void HandleNew(DataView dataView)
        {
            View.EnableNewButton(false);

            CreateResult createResult = Model.Create(dataView.Table);
            if (createResult.Succeeded)
            {
                View.SetFocusNameCellInRowWithId(createResult.NewId);
            }
            else
            {
                View.EnableNewButton(true);
            }
        }

        /// <summary>
        /// The model proposes the export file name. If the save dialog is cancelled, the method
        /// returns before exporting and leaves the Close button unchanged.
        /// </summary>
        public void HandleExport(DataRowView activeDataRowView)
        {
            DataRow workingRow = activeDataRowView.Row;
            string fileName = Model.ReplaceExportFileName(workingRow);
            fileName = ShowSaveFileDialog(fileName);

            if (string.IsNullOrWhiteSpace(fileName))
            {
                return;
            }

            ProcessExporting(fileName, activeDataRowView);

            View.EnableCloseButton(true);
        }

        /// <summary>
        /// Columns with no validator accept any value, so index 6 always passes.
        /// </summary>
        public bool AreCellChangesValid(int cellIndex, string newValue, DataRowView activeDataRowView)
        {
            DataRow workingRow = activeDataRowView.Row;
            switch (cellIndex)
            {
                case 0 :
                    return Model.ValidateNameChange(workingRow, newValue, false);
                    
                case 1:
                    return Model.ValidateIdChanges(workingRow, newValue);

                case 9:
                    return Model.ValidateM3StatusChanges(workingRow, newValue);
                    
                default:
                    return true;
            }
        }

        #endregion

        #region -- Non-Public Methods --

        /// <summary>
        /// The M3 column is shown only when M3 applies to the table and IsAnyUSTaxExist returns a
        /// non-zero value. A result of 0 hides the column even if M3 applies.
        /// </summary>
        private void SetGridM3SelectedVisibility(DataView dataView)
        {
            DataTable dataTable = dataView.Table;

            bool isM3Applicable = Model.IsM3Applicable(dataTable);
            int anyTaxExists = Model.IsAnyUSTaxExist();
            bool isUSTaxExists = anyTaxExists != 0;

            bool isM3StatusColumnNeeded = isUSTaxExists && isM3Applicable;

            View.SetGridM3StatusVisibility(isM3StatusColumnNeeded);
        }

        /// <summary>
        /// Returns an empty string when the dialog is not confirmed, when the chosen name is blank,
        /// or after a message box when the file does not exist. Otherwise it returns the trimmed
        /// path.
        /// </summary>
        public string GetFileNameFromCommonDialogOpen()
        {
            var openFileDialog = new OpenFileDialog
            {
                RestoreDirectory = true,
                InitialDirectory = _tbSettings.GetAGtmplPath(),
                Filter = @"azg (*.azg)|*.azg",
                FilterIndex = 1,
                FileName = null
            };

            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return string.Empty; // canceled import
            }

            string fileName = openFileDialog.FileName;
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return string.Empty; // canceled import
            }
            fileName = fileName.Trim();

            if (!_fileSystem.Exists(fileName))
            {
                _errorHandler.DisplayMessageBox(MessageId.AGTBMasterFileDoesNotExist, MsgBoxStyle.Information);
                return string.Empty; // canceled import
            }
            return fileName;
        }

        /// <summary>
        /// ".azg" is appended to the proposed name, so "Group" is offered as "Group.azg". Returns
        /// null on cancel.
        /// </summary>
        private string ShowSaveFileDialog(string fileName)
        {
            var saveFileDialog = new SaveFileDialog
            {
                FilterIndex = 1,
                OverwritePrompt = true,
                InitialDirectory = _tbSettings.GetAGtmplPath(),
                Filter = @"azg (*.azg)|*.azg",
                FileName = fileName + ".azg"
            };

            if (saveFileDialog.ShowDialog().Equals(DialogResult.OK))
            {
                return saveFileDialog.FileName;
            }

            return null;
        }

        private void ProcessExporting(string fileName, DataRowView activeDataRowView)
        {
            DataRow workingRow = activeDataRowView.Row;
            Model.ProcessExporting(fileName, workingRow);
        }

        #endregion
    }
}
