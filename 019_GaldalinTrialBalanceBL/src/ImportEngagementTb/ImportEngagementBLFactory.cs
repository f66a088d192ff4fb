/*
 * Builds and caches the collaborators used to import engagement trial balances. Each getter
 * creates its object on first call, keeps it in a field and returns that same instance on every
 * later call. As a result, every consumer built by one factory shares a single file system
 * wrapper, localizer, error handler, query object and guid verifier. Composite getters such as
 * GetImporter and GetDiffChecker obtain their parts through the other getters. The graph is
 * therefore assembled lazily in dependency order, and the only input a caller supplies is the
 * IEntityQueryFactory.
 */
using System.Diagnostics.CodeAnalysis;
using Galdalin.TrialBalance.BL.Debugging;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class ImportEngagementBLFactory : IImportEngagementBLFactory
    {
        private IBuildImportEngagementTrialBalanceAsciiFile _asciiBuilder;
        private IClientEntityQueries _clientEntityQueries;
        private IBuildDifferencesBetweenTrialBalanceBalances _diffBuilder;
        private ICheckSourceTrialBalancesForChanges _diffChecker;
        private IDisplayImportEngagementTrialBalanceDifference _diffDisplayer;
        /// <summary>
        /// This is the only dependency passed in from outside and the only readonly field. Its sole
        /// use here is to create client entity queries.
        /// </summary>
        private readonly IEntityQueryFactory _entityQueryFactory;
        private IErrorHandler _errorHandler;
        private IWrapFileSystem _fileSystem;
        private IFormulaHelper _formulaHelper;
        private IVerifyEntityGuids _guidVerifier;
        private IImportEngagementTrialBalanceBalances _importer;
        private TBLiveEditMgr _liveEditManager;
        private ILocalizer _localizer;
        private IOperatingSystem _os;
        private IImportEngagementQueries _queries;
        private ITBQuickLinkUpdate _tbQuickLinkUpdate;
        private IImportEngagementBLTranslator _translator;
        private IBuildImportEngagementChangesXml _xmlBuilder;


        public ImportEngagementBLFactory(IEntityQueryFactory entityQueryFactory)
        {
            _entityQueryFactory = entityQueryFactory;
        }

        /// <summary>
        /// The queries instance created here is the one later handed to both the importer and the
        /// difference builder.
        /// </summary>
        public IImportEngagementQueries GetQueries()
        {
            if (_queries == null)
                _queries = new ImportEngagementQueries();
            return _queries;
        }

        public ITBLiveEditMgr GetLiveEditManager()
        {
            // The ?? expression either returns the cached manager or assigns a new one and returns
            // it in one step. The same pattern is used by the shorter getters below.
            return _liveEditManager ?? (_liveEditManager = new TBLiveEditMgr());
        }

        /// <summary>
        /// DocHistoryDataQueries and AccountDataQueries are not cached in fields, but because the
        /// importer itself is cached they are built once per factory. AccountDataQueries receives a
        /// lambda, so TBDataContext.Instance is read each time the lambda runs rather than captured
        /// now.
        /// </summary>
        public IImportEngagementTrialBalanceBalances GetImporter()
        {
            if (_importer == null)
            {
                var previousYearQuickLinkUpdate = GetTbQuickLinkUpdate();
                var queries = GetQueries();
                var fileSystem = GetFileSystem();
                var diffBuilder = GetDiffBuilder();
                var diffChecker = GetDiffChecker();
                var fileBuilder = GetImportFileBuilder();
                var errorHandler = GetErrorHandler();
                var localizer = GetLocalizer();
                var guidVerifier = GetGuidVerifier();
                var translator = GetTranslator();
                var docHistoryDataQueries = new DocHistoryDataQueries();
                var accountDataQueries = new AccountDataQueries(() => TBDataContext.Instance, docHistoryDataQueries);
                _importer = new EngagementTrialBalanceBalancesImporter(previousYearQuickLinkUpdate, queries, fileSystem,
                                                                       diffBuilder, diffChecker, fileBuilder,
                                                                       errorHandler,
                                                                       localizer, guidVerifier, translator, accountDataQueries);
            }
            return _importer;
        }

        /// <summary>
        /// Calling this can trigger creation of the client entity queries through the injected
        /// factory. The resulting verifier is shared by the importer and the difference builder.
        /// </summary>
        public IVerifyEntityGuids GetGuidVerifier()
        {
            return _guidVerifier ?? (_guidVerifier =
                    new EntityGuidVerifier(GetClientEntityQueries()));
        }

        public IErrorHandler GetErrorHandler()
        {
            return _errorHandler ?? (_errorHandler = new ErrorHandler());
        }

        public IImportEngagementBLTranslator GetTranslator()
        {
            return _translator ?? (_translator = new ImportEngagemenBLTranslator());
        }

        public ITBQuickLinkUpdate GetTbQuickLinkUpdate()
        {
            return _tbQuickLinkUpdate ?? (_tbQuickLinkUpdate = new TBQuickLinkUpdate());
        }

        /// <summary>
        /// The difference builder passed here is the same instance the importer receives, because
        /// both come from the cached GetDiffBuilder.
        /// </summary>
        public ICheckSourceTrialBalancesForChanges GetDiffChecker()
        {
            if (_diffChecker == null)
            {
                var xmlBuilder = GetXmlBuilder();
                var diffBuilder = GetDiffBuilder();
                var diffDisplayer = GetDiffDisplayer();
                _diffChecker = new ImportEngagementTrialBalanceChangeChecker(xmlBuilder, diffBuilder, diffDisplayer);
            }
            return _diffChecker;
        }


        public ILocalizer GetLocalizer()
        {
            return _localizer ?? (_localizer = new Localizer());
        }

        public IWrapFileSystem GetFileSystem()
        {
            return _fileSystem ?? (_fileSystem = new FileSystemWrapper());
        }

        #region Private methods

        /// <summary>
        /// Created through the injected factory the first time it is needed, then reused.
        /// </summary>
        private IClientEntityQueries GetClientEntityQueries()
        {
            return _clientEntityQueries ?? (_clientEntityQueries = _entityQueryFactory.CreateClientQueries());
        }

        private IBuildImportEngagementTrialBalanceAsciiFile GetImportFileBuilder()
        {
            if (_asciiBuilder == null)
            {
                var fileSystem = GetFileSystem();
                _asciiBuilder = new ImportEngagementTrialBalanceAsciiFileBuilder(fileSystem);
            }
            return _asciiBuilder;
        }

        /// <summary>
        /// The displayer shares its localizer, error handler and file system wrapper with the
        /// importer, and it is the only consumer of the operating system wrapper.
        /// </summary>
        private IDisplayImportEngagementTrialBalanceDifference GetDiffDisplayer()
        {
            if (_diffDisplayer == null)
            {
                var localizer = GetLocalizer();
                var errorHandler = GetErrorHandler();
                var wrapFileSystem = GetFileSystem();
                var wrapOs = GetOperatingSystem();
                _diffDisplayer = new ImportEngagementTrialBalanceDisplayer(localizer, errorHandler, wrapFileSystem, wrapOs);
            }
            return _diffDisplayer;
        }

        private IOperatingSystem GetOperatingSystem()
        {
            return _os ?? (_os = new OperatingSystemWrapper());
        }


        private IBuildImportEngagementChangesXml GetXmlBuilder()
        {
            return _xmlBuilder ??
                   (_xmlBuilder = new ImportEngagementChangesXmlBuilder(GetFileSystem()));
        }



        /// <summary>
        /// Creating the builder also forces creation of the queries, the formula helper and the
        /// guid verifier if none exist yet. GetQueries and GetGuidVerifier then return those same
        /// instances to the importer.
        /// </summary>
        private IBuildDifferencesBetweenTrialBalanceBalances GetDiffBuilder()
        {
            if (_diffBuilder == null)
            {
                IImportEngagementQueries queries = GetQueries();
                var formulaHelper = GetFormulaHelper();
                _diffBuilder = new ImportEngagementTrialBalanceBalanceDifferenceBuilder(queries, formulaHelper, GetGuidVerifier());
            }
            return _diffBuilder;
        }




        private IFormulaHelper GetFormulaHelper()
        {
            return _formulaHelper ?? (_formulaHelper = new FormulaHelper());
        }

        #endregion
    }
}
