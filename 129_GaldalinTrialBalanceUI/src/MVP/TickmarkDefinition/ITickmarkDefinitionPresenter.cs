using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.MVP.TickmarkDefinition
{
    public interface ITickmarkDefinitionPresenter
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="ITickmarkDefinitionPresenter"/> is changed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if changed; otherwise, <c>false</c>.
        /// </value>
        bool Changed { get; }

        /// <summary>
        /// Attaches the view.
        /// </summary>
        /// <param name="view">The view.</param>
        void AttachView(ITickmarkDefinitionView view);

        /// <summary>
        /// Alls the tickmarks.
        /// </summary>
        /// <returns></returns>
        List<TickmarkViewModel> AllTickmarks();

        /// <summary>
        /// Gets the default view model.
        /// </summary>
        /// <returns></returns>
        TickmarkViewModel GetDefaultViewModel();

        /// <summary>
        /// Validates the name of the tickmark.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="proposedName">Name of the proposed.</param>
        void ValidateTickmarkName(TickmarkViewModel viewModel, string proposedName);

        /// <summary>
        /// Validates the tickmark description.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="proposed">The proposed.</param>
        void ValidateTickmarkDescription(TickmarkViewModel viewModel, string proposed);

        /// <summary>
        /// Validates the filename of the tickmark.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="proposed">The proposed.</param>
        void ValidateTickmarkFilename(TickmarkViewModel viewModel, string proposed);

        /// <summary>
        /// Saves the tickmark.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        void SaveTickmark(TickmarkViewModel viewModel);

        /// <summary>
        /// Prepares to delete tickmarks.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <returns></returns>
        bool PrepareToDeleteTickmarks(List<TickmarkViewModel> viewModel);

        /// <summary>
        /// Imports the tickmarks.
        /// </summary>
        void ImportTickmarks();

        /// <summary>
        /// Exports the tickmarks.
        /// </summary>
        void ExportTickmarks();

        /// <summary>
        /// Adds the image to database file system.
        /// </summary>
        /// <returns></returns>
        Tuple<bool, string> AddImageToDbFilesystem();

        /// <summary>
        /// Asks whether deletion may go ahead; paired with ConfirmDelete and
        /// PrepareToDeleteTickmarks before DeleteTickmarks runs.
        /// </summary>
        bool CheckToDelete();

        void TellUserNoRowsSelected();

        /// <summary>
        /// Returns the image for the file name drawn from the given image list.
        /// </summary>
        Image GetTickmarkImage(ImageList imageList, string filename);

        /// <summary>
        /// Supplies the binding source that the view passes to ReloadGrid.
        /// </summary>
        BindingSource GetGridBindingSource();

        void RefreshView();

        bool ConfirmDelete();

        void ValidateTickmark(TickmarkViewModel viewModel);

        /// <summary>
        /// Checked before SaveTickmark, so an entry that fails validation is not saved.
        /// </summary>
        bool IsReadyForSave(TickmarkViewModel viewModel);

        /// <summary>
        /// Removes the tickmarks given; callers confirm with the user first.
        /// </summary>
        void DeleteTickmarks(List<TickmarkViewModel> viewModels);
    }

    /// <summary>
    /// Disposable, so a caller can release the dialog with a using block.
    /// </summary>
    public interface ITickmarkDefinitionView : IDisposable
    {
        /// <summary>
        /// Shows the dialog.
        /// </summary>
        void ShowDialog();

        /// <summary>
        /// Reloads the grid.
        /// </summary>
        /// <param name="bindingSource">Binding source.</param>
        void ReloadGrid(BindingSource bindingSource);

        /// <summary>
        /// Selects the import file.
        /// </summary>
        /// <param name="initialDirectory">The initial directory.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="tickmarkExportFileFilter">The tickmark export file filter.</param>
        /// <returns></returns>
        string SelectImportFile(string initialDirectory, string fileName, string tickmarkExportFileFilter);

        /// <summary>
        /// Selects the export file.
        /// </summary>
        /// <param name="initialDirectory">The initial directory.</param>
        /// <param name="tickmarkExportFileFilter">The tickmark export file filter.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        String SelectExportFile(string initialDirectory, string tickmarkExportFileFilter, string fileName="");

        /// <summary>
        /// Selects the image file.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="imageFileFilter">The image file filter.</param>
        /// <returns></returns>
        Tuple<bool, string> SelectImageFile(string path, string imageFileFilter);

        /// <summary>
        /// Attaches the presenter.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        void AttachPresenter(ITickmarkDefinitionPresenter presenter);
    }
}
