/*
 * Builds the pieces of the legacy writeup-create feature (view, presenter, model, orchestrator and
 * their query and helper objects) from a command context and an entity query factory given at
 * construction. The error handler, invalid-character set, writeup queries and file system wrapper
 * are made on first request and then reused for the life of the factory. As a result, presenters
 * and models built by one factory share the same error handler. Views, presenters, models,
 * orchestrators, sheets and license queries are new on every call.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.LegacyReportWriteupCreate;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.Models.WriteupJournal;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.LegacyReports.Reports.LegacyWriteupCreate;
using TrialBalance.Presentation.Infrastructure.TreeViewMVP;
using Galdalin.TrialBalance.UI.MVP.IViews;
using TBServicesAPILib;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportWriteupCreate
{
    /// <summary>
    /// Factory class for the report writeup create app 
    /// </summary>
    public partial class LegacyReportWriteupCreateFactory : ILegacyReportWriteupCreateFactory
    {
        /// <summary>
        /// Supplies the binder and workpaper GUID wired into presenters and queries, and is handed
        /// whole to each orchestrator.
        /// </summary>
        private readonly ICommandContext _commandContext;
        /// <summary>
        /// Source of binder and workpaper entity queries; this class delegates to it on every
        /// request and keeps nothing from it except through the cached _queries.
        /// </summary>
        private readonly IEntityQueryFactory _entityQueryFactory;
        private ILegacyReportWriteupCreateExcel _createExcel;
        private IErrorHandler _errorHandler;
        private FileSystemWrapper _fileSystem;
        private InvalidCharacters _invalidCharacters;
        private ILegacyReportWriteupCreateQueries _queries;

        public LegacyReportWriteupCreateFactory(ICommandContext commandContext,
                                                IEntityQueryFactory entityQueryFactory)
        {
            _commandContext = commandContext;
            _entityQueryFactory = entityQueryFactory;
        }

        /// <summary>
        /// Returns an IErrorHandler instance 
        /// </summary>
        public IErrorHandler CreateErrorHandler()
        {
            // The null-coalescing assignment creates the handler once; every later call, including
            // those made inside CreatePresenter and CreateModel, returns that same instance.
            return _errorHandler ?? (_errorHandler = new Galdalin.TrialBalance.Infrastructure.ErrorHandler());
        }

        /// <summary>
        /// Returns an LegacyReportWriteupCreateView instance.
        /// </summary>
        public ILegacyReportWriteupCreateView CreateView()
        {
            return new LegacyReportWriteupCreateView();
        }

        /// <summary>
        /// Returns an LegacyReportCreateWriteupPresenter instance
        /// </summary>
        public ILegacyReportWriteupCreatePresenter CreatePresenter()
        {
            // Queries, error handler and invalid characters come from the cached helpers, so
            // several presenters from one factory share them. Binder and WorkpaperGuid are read
            // from the command context at the moment of this call.
            return new LegacyReportCreateWriteupPresenter
            (
                CreateQueries(),
                _commandContext.Binder,
                CreateExcel(),
                CreateErrorHandler(),
                CreateInvalidCharacter(),
                _commandContext.WorkpaperGuid
            );
        }

        /// <summary>
        /// Returns an ILicenseEntityQueries instance
        /// </summary>
        public ILicenseEntityQueries CreateLicenseQueries()
        {
            return new LicenseEntityQueries();
        }

        /// <summary>
        /// Returns a LegacyReportWriteupCreateOrchestrator instance 
        /// </summary>
        public ILegacyReportWriteupCreateOrchestrator CreateOrchestator()
        {
            // A new orchestrator is made on each call and receives this same factory instance,
            // together with its cached helpers.
            return new LegacyReportWriteupCreateOrchestrator(_commandContext, this);
        }

        /// <summary>
        /// Returns an IBinderEntityQueries instance
        /// </summary>
        public IBinderEntityQueries CreateBinderEntityQueries()
        {
            // Delegates on every call, so any reuse of the returned object depends on the entity
            // query factory.
            return _entityQueryFactory.CreateBinderEntityQueries();
        }

        /// <summary>
        /// Returns an ILegacyWriteupSheet instance
        /// </summary>
        public ILegacyWriteupSheet CreateLegacyWriteupSheet()
        {
            return new LegacyWriteupSheet();
        }



        /// <summary>
        /// Returns a LegacyReportWriteupCreateModel instance.
        /// </summary>
        public ILegacyReportWriteupCreateModel CreateModel()
        {
            // Shares the cached error handler with any presenter from this factory, while the
            // binder and license queries are fresh for each model.
            return new LegacyReportWriteupCreateModel
            (
                CreateErrorHandler(),
                CreateBinderEntityQueries(),
                CreateLicenseQueries()
            );
        }

        /// <summary>
        /// Returns an InvalidCharacters instance
        /// </summary>
        private InvalidCharacters CreateInvalidCharacter()
        {
            return _invalidCharacters ?? (_invalidCharacters = new InvalidCharacters());
        }

        /// <summary>
        /// Returns a ILegacyReportWriteupCreateQueries
        /// instance.
        /// </summary>
        private ILegacyReportWriteupCreateQueries CreateQueries()
        {
            // Built only once, so the binder captured here is the one on the command context at
            // the first call. Later changes to _commandContext.Binder are not seen by the cached
            // queries.
            if (_queries == null)
            {
                var legacyQueries
                    = CreateWorkpaperQueries();

                _queries = new LegacyReportWriteupCreateQueries
                (
                    _commandContext.Binder,
                    legacyQueries
                ); 
            }
            return _queries;
        }

        /// <summary>
        /// Returns an IWorkpaperEntityQueries instance
        /// </summary>
        private IWorkpaperEntityQueries CreateWorkpaperQueries()
        {
            // Within this class it is reached only when _queries is first built, so it runs at
            // most once per factory.
            return _entityQueryFactory.CreateWorkpaperEntityQueries();
        }

        /// <summary>
        /// Returns an IWrapFileSystem instance
        /// </summary>
        private IWrapFileSystem CreateFileSystem()
        {
            // Same once-then-reuse pattern as the error handler.
            return _fileSystem ?? (_fileSystem = new FileSystemWrapper());
        }

        /// <summary>
        /// Returns an ILegacyJournalEntrySheet instance.
        /// </summary>
        private static ILegacyJournalEntrySheet CreateLegacyJournalEntrySheet()
        {
            // Static and uncached, so each call yields a separate sheet.
            return new LegacyJournalEntrySheet();
        }
    }
} 
