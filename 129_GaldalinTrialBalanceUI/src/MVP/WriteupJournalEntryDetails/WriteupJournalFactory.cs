/*
 * Builds the presenters, views and options model for the write-up journal screens and wires each
 * presenter to its collaborators. The query object, translator, error handler, live-edit manager,
 * validators, default builders and orchestrator are created on first request and cached in fields.
 * Every presenter built by one factory instance therefore shares those same objects. Presenters,
 * views and options models are created new on every call. The context, binder guid and command
 * context given to the constructor are passed into the products that need them.
 */
using Autofac;
using Galdalin.CommonLibrary.CustomAttributes.Aspects;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models.WriteupJournal;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
	public class WriteupJournalFactory : IWriteupJournalFactory
	{
		/// <summary>
		/// Set once by the constructor and handed to most of the presenters, models and builders
		/// this factory creates.
		/// </summary>
		private readonly BinderGuid _binderGuid;
		private readonly ICommandContext _commandContext;
		private readonly IContext _context;

		/// <summary>
		/// These fields start null and are each filled by their getter on first use, then reused
		/// for the factory's lifetime.
		/// </summary>
		private IBuildWriteupEntryDefaultAccount _accountBuilder;
		private IBuildWriteupEntryDateDefaults _dateBuilder;

		private IWriteupJournalQueries _entryQueries;
		private IValidateWriteupJournalEntries _entryValidator;

		private IErrorHandler _errorHandler;
		private ITBLiveEditMgr _liveEditManager;
		private IWriteupJournalOrchestrator _orchestrator;

		private IBuildWriteupEntryReferenceDefault _referenceBuilder;
		private ITranslateWriteUpJournalModels _translator;
		private IValidateWriteupJournalTypes _validator;

        public WriteupJournalFactory(IContext context, BinderGuid binderGuid, ICommandContext commandContext)
		{
            _context = context;
			_binderGuid = binderGuid;
            _commandContext = commandContext;
        }
		/// <summary>
		/// The orchestrator is cached on first creation, so the workpaper guid only counts on the
		/// first call. A later call with a different guid still returns the first instance. The
		/// factory passes itself in, so the orchestrator can ask it for further parts.
		/// </summary>
		public IWriteupJournalOrchestrator GetOrchestrator(WorkpaperGuid initialTrialBalanceWorkpaperGuid = null)
		{
			IWriteupJournalOrchestrator i;
			return i = _orchestrator ?? (_orchestrator = new WriteupJournalOrchestrator(_commandContext, this, initialTrialBalanceWorkpaperGuid));
		}

        /// <summary>
        /// Each call returns a new presenter, but its collaborators come from the shared caches.
        /// The workpaper guid goes both to the orchestrator getter, where it counts only on first
        /// creation, and straight to the presenter.
        /// </summary>
        public IWriteupJournalEntryDetailsPresenter GetJournalEntryDetailsPresenter(WorkpaperGuid initialTrialBalanceWorkpaperGuid = null)
		{
			var liveEdit = GetLiveEditManager();
			var translator = GetTranslator();
			var orchestrator = GetOrchestrator(initialTrialBalanceWorkpaperGuid) ;
			var entryQuery = GetEntryQueries();
			var dateBuilder = GetDateBuilder();
			var referenceBuilder = GetReferenceBuilder();
			var accountBuilder = GetAccountBuilder();
			var entryValidator = GetEntryValidator();

            return new WriteupJournalEntryDetailsPresenter(_binderGuid, 
				_context, 
				liveEdit, 
				translator, 
				orchestrator, 
				entryQuery, 
				dateBuilder, 
				referenceBuilder, 
				accountBuilder, 
				entryValidator,
				initialTrialBalanceWorkpaperGuid);
		}

		public IWriteupJournalEntryDetailsView GetJournalEntryDetailsView()
		{
			return new WriteupJournalEntryDetailsView();
		}

		/// <summary>
		/// The types presenter gets the same cached query object and translator as the
		/// entry-details presenter, plus its own cached types validator.
		/// </summary>
		public IWriteupJournalTypesPresenter GetJournalTypesPresenter(TrialBalanceGuid trialBalanceGuid, WorkpaperGuid initialTrialBalanceWorkpaperGuid = null)
		{
			var entryQueries = GetEntryQueries();
			var translator = GetTranslator();
			var validator = GetValidator();

			return new WriteupJournalTypesPresenter(_binderGuid, trialBalanceGuid, entryQueries, translator, _context, validator);
		}

		public IWriteupJournalTypesView GetJournalTypesView()
		{
			return new WriteupJournalTypesView();
		}

		public IWriteupOptionsView GetOptionsView()
		{
			return new WriteupOptionsView();
		}

		/// <summary>
		/// The model is built and populated through GetOptionsModel before the presenter receives
		/// it together with the caller's view.
		/// </summary>
		public IWriteupOptionsPresenter GetOptionsPresenter(IWriteupOptionsView view, TrialBalanceGuid trialBalanceGuid, int journalTypeId)
		{
			var model = GetOptionsModel(trialBalanceGuid, journalTypeId);
			return new WriteupOptionsPresenter(model, view);
		}

		/// <summary>
		/// exposed for testing
		/// </summary>
		public IWriteupOptionsModel GetOptionsModel(TrialBalanceGuid trialBalanceGuid, int journalTypeId)
		{
			// A new model is made per call, but it reads through the shared query object.
			var queries = GetEntryQueries();
			var model = new WriteupOptionsModel(_binderGuid, trialBalanceGuid, journalTypeId, queries, _context);
			// The model is populated here, so callers and presenters always receive it already
			// loaded.
			model.Populate();

			return model;
		}

        public IWriteupJournalQueries GetEntryQueries()
		{
			IWriteupJournalQueries i;
			return i = _entryQueries ?? (_entryQueries = new WriteupJournalQueries(_context));
		}

		/// <summary>
		/// The entry validator, types validator and reference-number builder all receive the one
		/// cached error handler.
		/// </summary>
		private IValidateWriteupJournalEntries GetEntryValidator()
		{
            return _entryValidator ?? (_entryValidator = new WriteupJournalEntryValidator(_context, GetErrorHandler(), GetEntryQueries()));
		}

		private IValidateWriteupJournalTypes GetValidator()
		{
			return _validator ?? (_validator = new WriteupJournalTypesValidator(GetErrorHandler(), GetEntryQueries()));
		}

		private IErrorHandler GetErrorHandler()
		{
			IErrorHandler j;
			return j = _errorHandler ?? (_errorHandler = new ErrorHandler());
		}

		private ITBLiveEditMgr GetLiveEditManager()
		{
			ITBLiveEditMgr j;
			return j = _liveEditManager ?? (_liveEditManager = new TBLiveEditMgr());
		}

		private ITranslateWriteUpJournalModels GetTranslator()
		{
			ITranslateWriteUpJournalModels j;
            return j = _translator ?? (_translator = new WriteUpJournalTranslator());
		}

		private IBuildWriteupEntryDateDefaults GetDateBuilder()
		{
            IBuildWriteupEntryDateDefaults instance;
            // The date, reference and account builders all share the cached query object, so they
            // read through the same instance as the presenters.
            return instance = _dateBuilder ?? (_dateBuilder = new WriteupJournalDefaultEntryDateBuilder(_binderGuid, _context, GetEntryQueries()));
        }

		private IBuildWriteupEntryReferenceDefault GetReferenceBuilder()
		{
            IBuildWriteupEntryReferenceDefault instance;
            return instance = _referenceBuilder ?? (_referenceBuilder = new WriteupJournalDefaultReferenceNumberBuilder(_binderGuid, GetEntryQueries(), GetErrorHandler()));
        }

		private IBuildWriteupEntryDefaultAccount GetAccountBuilder()
		{
            IBuildWriteupEntryDefaultAccount instance;
            return instance = _accountBuilder ?? (_accountBuilder = new WriteupJournalDefaultEntryAccountBuilder(_binderGuid, GetEntryQueries()));
        }
	}
}
