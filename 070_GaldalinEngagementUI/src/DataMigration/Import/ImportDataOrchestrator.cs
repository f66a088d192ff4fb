/*
 * Opens the data import dialog. Run builds a presenter over a new view, with a factory that
 * returns the shared Context.Instance. It attaches the presenter to the view, shows the view
 * modally, and disposes it once the view closes.
 */
namespace Galdalin.Engagement.UI.DataMigration.Import
{
    using System;
    using BL;

    public class ImportDataOrchestrator : IImportDataOrchestrator
    {
        public void Run()
        {
            IContext ContextFactory()
            {
                return Context.Instance;
            }

            using var view = new ImportDataView();
            var presenter = BuildPresenter(view, ContextFactory);
            view.AttachToPresenter(presenter);
            view.ShowDialog();
        }

        private IImportDataPresenter BuildPresenter(IImportDataView view, Func<IContext> contextFactory)
        {
            return new ImportDataPresenter(view, contextFactory);
        }
    }
}
