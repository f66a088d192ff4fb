/*
 * Runs staff and client CSV imports for the import view. Each import method asks the view for a
 * file and stops quietly if none is chosen. Otherwise a background task gets a context from the
 * factory and hands a request to its request sink while the wait cursor is shown. The outcome is
 * reported through a message box and the progress callback. The request carries the path and
 * progress in, and the summary reads its counts after Handle returns.
 */
namespace Galdalin.Engagement.UI.DataMigration.Import
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using BL;
    using BL.Features.DataMigration.ImportData;
    using CommonLibrary;
    using CommonLibrary.Tracing;

    public class ImportDataPresenter : IImportDataPresenter
    {
        private const string MessageBoxCaption = "Data Migration Application - Import Staff Work Email";
        private readonly Func<IContext> _contextFactory;
        private readonly IImportDataView _view;

        public ImportDataPresenter(IImportDataView view, Func<IContext> contextFactory)
        {
            this._view = view;
            this._contextFactory = contextFactory;
        }

        public void ImportStaff(IProgress<string> progress)
        {
            // GetCsvFile returns an empty string when the dialog is cancelled, so the check below
            // ends the call before any task starts.
            var path = this._view.GetCsvFile();

            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            var request = new ImportStaffDataRequest { Path = path, Progress = progress };

            // The import runs on a thread-pool task and this method returns at once. Exceptions
            // thrown inside the try are caught in the task and never reach the caller.
            Task.Run(() =>
            {
                // A context is taken from the factory for each import and disposed when the task
                // ends, after the result message has been dismissed.
                using (var context = this._contextFactory.Invoke())
                {
                    try
                    {
                        using (new ScopeAction(() => this._view.ShowWaitCursor(), () => this._view.HideWaitCursor()))
                        {
                            context.RequestSink.Handle(request);
                        }

                        // Not imported is the CSV record count minus the updated count. For
                        // example, 120 records with 115 updated shows 115 imported and 5 not
                        // imported.
                        var message = $"\r\nThe import of staff work email is complete.\r\n\r\nSuccessfully imported: {request.UpdatedCount} \r\nNot imported: {request.RecordCountFromCsv - request.UpdatedCount}";
                        this._view.ShowMessage(
                            message,
                            MessageBoxCaption,
                            MessageBoxIcon.Information,
                            MessageBoxButtons.OK);
                        // ShowMessage blocks until the box is closed, so the empty report clears
                        // the status text only after the user has read the summary.
                        progress?.Report(string.Empty);

                    }
                    catch (Exception e)
                    {
                        // On failure the exception is traced, and the status strip shows the
                        // failure text while the error box is open. It is then cleared by the last
                        // report.
                        GaldalinTrace.WriteException(e);
                        progress?.Report("Staff import failed");
                        this._view.HideWaitCursor();
                        var message = "Staff import failed";
                        this._view.ShowMessage(
                            message,
                            MessageBoxCaption,
                            MessageBoxIcon.Error,
                            MessageBoxButtons.OK);
                        progress?.Report(string.Empty);
                    }
                }
            });
        }

        /// <summary>
        /// Same flow as ImportStaff, but with a client request and client wording in the messages.
        /// </summary>
        public void ImportClients(IProgress<string> progress)
        {
            var path = this._view.GetCsvFile();

            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            var request = new ImportClientDataRequest { Path = path, Progress = progress };

            Task.Run(() =>
            {
                using (var context = this._contextFactory.Invoke())
                {
                    try
                    {
                        using (new ScopeAction(() => this._view.ShowWaitCursor(), () => this._view.HideWaitCursor()))
                        {
                            context.RequestSink.Handle(request);
                        }

                        var message = $"\r\nThe import of client IDs is complete.\r\n\r\nSuccessfully imported: {request.UpdatedCount} \r\nNot imported: {request.RecordCountFromCsv - request.UpdatedCount}";
                        this._view.ShowMessage(
                            message,
                            MessageBoxCaption,
                            MessageBoxIcon.Information,
                            MessageBoxButtons.OK);
                        progress?.Report(string.Empty);
                    }
                    catch (Exception e)
                    {
                        GaldalinTrace.WriteException(e);
                        progress?.Report("Client import failed");
                        this._view.HideWaitCursor();
                        var message = "Client import failed";
                        this._view.ShowMessage(
                            message,
                            MessageBoxCaption,
                            MessageBoxIcon.Error,
                            MessageBoxButtons.OK);
                        progress?.Report(string.Empty);
                    }
                }
            });
        }
    }
}
