/*
 * Lets the user decide, for each upload whose name clashes with an existing file, how the conflict
 * is resolved, and writes that choice back into the same UploadFile objects the caller passed in.
 * The caller's BindingList is bound to the grid when the window loads, so grid edits change those
 * objects directly. On OK, every entry marked for rename is validated first, and nothing is
 * applied unless all of them pass. Then each entry's chosen option becomes an upload type, a
 * target file or a new name, and DialogResult is set to true.
 */
using System;
using System.Windows;
using Infragistics.Windows.DataPresenter;
using Melrilix.Galdalin.Portal.Services.PortalDocument;
using System.Windows.Controls;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Melrilix.Portal.UI.Common.Resources;
using System.Windows.Input;
using Melrilix.Portal.UI.Common.UIClasses;
using System.IO;
using Melrilix.Galdalin.Portal.Services;

namespace Melrilix.Portal.UI.SDKCore.Dialogs
{
    /// <summary>
    /// Interaction logic for DuplicateFileDialog.xaml
    /// </summary>
    internal partial class DuplicateFileDialog : Window
    {
        /// <summary>
        /// Holds the caller's own list, not a copy, so the changes made on OK are seen by the
        /// caller after the dialog closes.
        /// </summary>
        private BindingList<UploadFile> _duplicateFileList;

        public DuplicateFileDialog(BindingList<UploadFile> errorFileList)
        {
            InitializeComponent();

            _duplicateFileList = errorFileList;
            this.Loaded += DuplicateFileDialog_Loaded;
        }

        #region Event Handlers

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void DuplicateFileDialog_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Binding is done here rather than in the constructor, so the grid is set up once
                // the window has loaded; any failure goes to ExceptionHelper instead of escaping
                // the event.
                filesGrid.DataSource = _duplicateFileList;
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        private bool Validate()
        {
            string errorMessage;
            bool hasError = false;
            // Every entry is checked rather than stopping at the first failure, so each invalid
            // row gets its own HasError flag and message.
            _duplicateFileList.ForEach(c =>
            {
                if (c.SelectedDuplicateFileOption == FileUploadActions.Rename)
                {
                    if (!IsValidFileName(c.NewFileNameWithOutExtension, out errorMessage))
                    {
                        hasError = true;
                        c.HasError = true;
                        c.ErrorMessage = errorMessage;
                    }
                    else
                    {
                        // Clears an earlier error on a row whose name is now valid, so the row's
                        // error does not linger after a second OK.
                        c.HasError = false;
                        c.ErrorMessage = string.Empty;
                    }
                }
            });

            return !hasError;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Returning here leaves DialogResult unset, so the window stays open for the user
                // to correct the flagged rows.
                if (!Validate())
                {
                    return;
                }

                _duplicateFileList.ForEach(c =>
                {
                    switch (c.SelectedDuplicateFileOption)
                    {
                        case FileUploadActions.Rename:
                            // Only the part without the extension is edited and checked, and the
                            // stored extension is added back, e.g. "report" and "pdf" give
                            // "report.pdf".
                            c.FileInfo.Name = c.NewFileNameWithOutExtension + "." + c.FileExtention;
                            break;

                        case FileUploadActions.CreateNewVersion:
                            c.UploadType = FileUploadType.NewVersion;
                            break;

                        case FileUploadActions.Appened:
                            c.UploadType = FileUploadType.AppendFileInConflict;
                            // The first existing duplicate is the conflict target, so
                            // DuplicateFileList needs at least one entry for this option and the
                            // three below.
                            c.OverwriteOrAppendFile = c.DuplicateFileList[0];
                            break;

                        case FileUploadActions.AppendExistingToNew:
                            c.UploadType = FileUploadType.AppendExistingFileToThis;
                            c.OverwriteOrAppendFile = c.DuplicateFileList[0];
                            break;

                        case FileUploadActions.OverWrite:
                            c.UploadType = FileUploadType.OverwriteInConflict;
                            c.OverwriteOrAppendFile = c.DuplicateFileList[0];
                            break;

                        case FileUploadActions.NewVersionOfDifferentFile:
                            c.UploadType = FileUploadType.DifferentFileInConflict;
                            c.OverwriteOrAppendFile = c.DuplicateFileList[0];
                            break;

                        case FileUploadActions.Cancel:
                            // The entry is left as it is.
                            break;
                    }
                });

                DialogResult = true;
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void OnOptionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            try
            {
                // Commits the grid's pending edit when the option changes, so the bound UploadFile
                // holds the new choice before OK reads it.
                filesGrid.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);
            }
            catch (Exception ex)
            {
                ExceptionHelper.Handle(ex);
            }
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }

        private void OnNewFileNameChangedInFileGrid(object sender, RoutedPropertyChangedEventArgs<string> e)
        {
        }

        #endregion Event Handlers

        #region Private

        /// <summary>
        /// A name fails when it is null or empty, or when it contains any character from
        /// Path.GetInvalidFileNameChars, e.g. "a:b" or "x*y"; each case sets its own message.
        /// </summary>
        private bool IsValidFileName(string fileName, out string errorMessage)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                errorMessage = UIResource.SDKCore_Msg_InvalidFileName;
                return false;
            }

            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                errorMessage = UIResource.SDKCore_Msg_InvalidCharactersInFileName;
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }

        #endregion Private
    }
}
