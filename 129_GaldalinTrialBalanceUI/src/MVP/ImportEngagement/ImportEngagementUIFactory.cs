/*
 * Builds the views, presenters and orchestrators for the engagement import dialog and the source
 * trial balance changes dialog. Each call creates a new view with no dependencies. Presenters are
 * assembled from queries, checkers and translators taken from the business-layer factory and the
 * Office factory passed to the constructor. Orchestrators receive this factory itself along with
 * their other inputs. One UI translator is created lazily and then reused by every presenter this
 * instance builds.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.ImportEngagementTb;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.ImportEngagementTb;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    public class ImportEngagementUIFactory : IImportEngagementUIFactory
    {
        private readonly IImportEngagementBLFactory _blFactory;
        #region private fields


        private readonly IImportEngagementBLOfficeFactory _blOfficeFactory;

        /// <summary>
        /// Not readonly because GetTranslator fills it on first use; until then it is null.
        /// </summary>
        private IImportEngagementUITranslator _uiTranslator;


        #endregion


        public ImportEngagementUIFactory(
            IImportEngagementBLFactory blFactory, IImportEngagementBLOfficeFactory blOfficeFactory)
        {
            _blFactory = blFactory;
            _blOfficeFactory = blOfficeFactory;
        }

        public IImportEngagementView GetImportView()
        {
            return new ImportEngagementTbView();
        }

        public IImportSourceTbChangesView GetSourceChangesView()
        {
            return new ImportSourceTbChangesView();
        }

        public IImportSourceTbChangesPresenter GetSourceChangesPresenter(BinderGuid binderGuid)
        {
            var queries = _blFactory.GetQueries();
            var customDocumentProperties = _blOfficeFactory.GetCustomDocumentProperties();
            var checker = _blFactory.GetDiffChecker();
            // Goes through GetTranslator rather than the field, so the translator exists even if
            // no earlier call has created it.
            var uiTranslator = GetTranslator();
            return new ImportSourceTbChangesPresenter(binderGuid, queries, customDocumentProperties, checker, uiTranslator, _blFactory.GetTranslator(), _blFactory.GetFileSystem());
        }

        public IImportSourceTbChangesOrchestrator GetSourceChangesOrchestrator(ICommandContext commandContext)
        {
            // Passes this factory together with both business-layer factories and the command
            // context.
            return new ImportSourceTbChangesOrchestrator(
                this, _blFactory, _blOfficeFactory, commandContext);
        }

        /// <summary>Builds the presenter used by the import dialog</summary>
        public IImportEngagementPresenter GetImportEngagementPresenter()
        {
            var queries = _blFactory.GetQueries();
            var manager = _blFactory.GetLiveEditManager();
            var importer = _blFactory.GetImporter();
            var docProperties = _blOfficeFactory.GetCustomDocumentProperties();
            var uiTranslator = GetTranslator();
            var checker = _blFactory.GetDiffChecker();
            return new ImportEngagementPresenter(
                queries, manager, importer, docProperties, uiTranslator, checker,
                _blFactory.GetTranslator(), _blFactory.GetErrorHandler(), _blFactory.GetLocalizer());
        }

        public IImportEngagementTbOrchestrator GetImportOrchestrator(ICommandContextExcel commandContext)
        {
            return new ImportEngagementTbOrchestrator(
                commandContext, this);
        }

        public IImportEngagementUITranslator GetTranslator()
        {
            // Created on the first call only; every later call returns the same instance, so all
            // presenters from one factory share it.
            if (_uiTranslator == null)
                _uiTranslator = new ImportEngagementUITranslator();
            return _uiTranslator;
        }
    }
}
