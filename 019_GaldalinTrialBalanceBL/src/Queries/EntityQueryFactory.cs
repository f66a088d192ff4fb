using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries.Balances;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Data.Queries.AoConvert;
using Galdalin.TrialBalance.Data.Queries.Aoptx;
using Galdalin.TrialBalance.Data.Queries.TaxSoftwareInterface;
using Galdalin.TrialBalance.Data.Queries.TbAdmin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Queries.WmAdmin;
using Galdalin.TrialBalance.Data.Queries.WmBin;
using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Queries
{
    /// <summary>
    /// Used to create Entity Queries and ensures query objects are unique per instance of Trial Balance.
    /// </summary>
    public class EntityQueryFactory : IEntityQueryFactory
    {
        /// <summary>
        /// Stored entity factory passed into Initialize.
        /// </summary>
        private IEntityFactory _entityFactory;

        /// <summary>
        /// True if the factory has been initialized.
        /// </summary>
        private bool _isInitialized = false;

        /// <summary>
        /// Account Types Data Queries, created within CreateAccountTypeDataQueries.
        /// </summary>
        private IAccountTypeDataQueries _accountTypeDataQueries;

        /// <summary>
        /// Account Class Data Queries, created within CreateAccountClassesDataQueries.
        /// </summary>
        private IAccountClassDataQueries _accountClassDataQueries;

        /// <summary>
        /// Account Data Queries, created within CreateAccountDataQueries.
        /// </summary>
        private IAccountDataQueries _accountDataQueries;

        /// <summary>
        /// Balance Data Queries, created within CreateBalanceDataQueries.
        /// </summary>
        private IBalanceDataQueries _balanceDataQueries;

        /// <summary>
        /// Balance Type Data Queries, created within CreateBalanceTypeDataQueries.
        /// </summary>
        private IBalanceTypeDataQueries _balanceTypeDataQueries;

        /// <summary>
        /// Column Data Queries, created within CreateBalanceTypePeriodMappingDataQueries.
        /// </summary>
        private IColumnDataQueries _columnDataQueries;

        /// <summary>
        /// Consolidation Data Queries, created within CreateConsolidationDataQueries.
        /// </summary>
        private IConsolidationDataQueries _consolidationDataQueries;

        /// <summary>
        /// Funds Data Queries, created within CreateFundDataQueries.
        /// </summary>
        private IFundDataQueries _fundDataQueries;

        /// <summary>
        /// FundSubType Data Queries, created within CreateFundSubTypeDataQueries.
        /// </summary>
        private IFundSubTypeDataQueries _fundSubTypeDataQueries;

        /// <summary>
        /// FundType Data Queries, created within CreateFundTypeDataQueries.
        /// </summary>
        private IFundTypeDataQueries _fundTypeDataQueries;

        /// <summary>
        /// Grouping Data Queries, created within CreateGroupingDataQueries.
        /// </summary>
        private IGroupingDataQueries _groupingDataQueries;

        /// <summary>
        /// Grouping List Data Queries, created within CreateGroupingListDataQueries.
        /// </summary>
        private IGroupingListDataQueries _groupingListDataQueries;

        /// <summary>
        /// Journal Entry Data Queries, created within CreateJournalEntryDataQueries.
        /// </summary>
        private IJournalEntryDataQueries _journalEntryDataQueries;

        /// <summary>
        /// Map Account Grouping Data Queries, created within CreateMapAccountGroupingDataQueries.
        /// </summary>
        private IMapAccountGroupDataQueries _mapAccountGroupingDataQueries;

        /// <summary>
        /// Prior Period Data Queries, created within CreatePriorPeriodDataQueries.
        /// </summary>
        private IPriorPeriodDataQueries _priorPeriodDataQueries;

        /// <summary>
        /// Ratio Class Data Queries, created within CreateRatioClassDataQueries.
        /// </summary>
        private IRatioClassDataQueries _ratioClassDataQueries;

        /// <summary>
        /// Tb Data Queries, created within CreateTrialBalanceDataQueries.
        /// </summary>
        private ITrialBalanceDataQueries _trialBalanceDataQueries;

        /// <summary>
        /// View Column Data Queries, created within CreateViewColumnDataQueries.
        /// </summary>
        private IViewColumnDataQueries _viewColumnDataQueries;

        /// <summary>
        /// View Data Queries, created within CreateViewDataQueries.
        /// </summary>
        private ITbviewDataQueries _tbviewDataQueries;

        /// <summary>
        /// Working Paper Reference Data Queries, created within CreateWorkpaperReferenceDataQueries.
        /// </summary>
        private IWorkpaperReferenceDataQueries _workpaperReferenceDataQueries;

        /// <summary>
        /// TrialBalance Last Update Data Queries, created within CreateTrialBalanceLastUpdateDataQueries
        /// </summary>
        private ITrialBalanceLastUpdateDataQueries _trialBalanceLastUpdateDataQueries;

        /// <summary>
        /// WriteUp Journal Entry Data Queries, created within CreateWriteUpJournalEntryDataQueries
        /// </summary>
        private IWriteUpJournalEntryDataQueries _writeUpJournalEntryDataQueries;

        /// <summary>
        /// WriteUp Journal Type Data Queries, created within CreateWriteUpJournalTypeDataQueries
        /// </summary>
        private IWriteUpJournalTypeDataQueries _writeUpJournalTypeDataQueries;

        /// <summary>
        /// WriteUp Journal Settings Data Queries, created within the CreateWriteUpJournalSettingsDataQueries
        /// </summary>
        private IWriteUpJournalSettingsDataQueries _writeUpJournalSettingsDataQueries;

        /// <summary>
        /// Aoptx Data Queries for retrieving aoptx data, created with CreateAoptxDataQueries.
        /// </summary>
        private IAoptxDataQueries _aoptxDataQueries;

        /// <summary>
        /// AoConvert Data Queries for retrieving aoConvert data, created with CreateAoConvertDataQueries.
        /// </summary>
        private IAoConvertDataQueries _aoConvertDataQueries;

        /// <summary>
        /// Tax Software Interface Data Queries for launching Tax Software, created within CreateTaxSoftwareInterfaceDataQueries.
        /// </summary>
        private ITaxSoftwareInterfaceDataQueries _taxSoftwareInterfaceDataQueries;

        /// <summary>
        /// LocalFileRoom Data Queries for working with local file room queries, created within the CreateLocalFileRoomDataQueries.
        /// </summary>
        private ILocalFileRoomDataQueries _localFileRoomDataQueries;

        /// <summary>
        /// Binder Data Queries for working with binder queries, created within the CreateBinderDataQueries.
        /// </summary>
        private IBinderDataQueries _binderDataQueries;

        /// <summary>
        /// Client Data Queries for working with client queries, created within the CreateClientDataQueries.
        /// </summary>
        private IClientDataQueries _clientDataQueries;

        /// <summary>
        /// ConflictWorkpaper Data Queries for working with conflicted workpapers, created within the CreateConflictWorkpaperDataQueries.
        /// </summary>
        private IConflictWorkpaperDataQueries _conflictWorkpaperDataQueries;

        /// <summary>
        /// Account Entity Queries, created within CreateAccountEntityQueries.
        /// </summary>
        private IAccountEntityQueries _accountEntityQueries;

        /// <summary>
        /// Account Entity Queries for balance calculation, created within CreateAccountBalanceQueries.
        /// </summary>
        private IBalanceQueries<IAccountEntity> _accountBalanceQueries;

        /// <summary>
        /// Subgroup Entity Queries for balance calculation, created within CreateSubgroupBalanceQueries.
        /// </summary>
        private IBalanceQueries<ISubgroupEntity> _subgroupBalanceQueries;

        /// <summary>
        /// Group Entity Queries for balance calculation as part of a subgroup/group/account hierarchy,
        /// created within CreateGroupSubgroupNoneBalanceQueries.
        /// </summary>
        private IBalanceQueries<IGroupEntity> _groupSubgroupNoneBalanceQueries;

        /// <summary>
        /// Group Entity Queries for balance calculation as part of a class/group hierarchy,
        /// created within CreateGroupBalanceQueries.
        /// </summary>
        private IBalanceQueries<IGroupEntity> _groupBalanceQueries;

        /// <summary>
        /// Ratio Class Entity Queries for balance calculation as part of a class/<see cref="IGroupingListEntity" /> hierarchy,
        /// created within CreateRatioClassBalanceQueries.
        /// </summary>
        private IBalanceQueries<Tuple<IGroupingListEntity, IRatioClassEntity>> _ratioClassBalanceQueries;

        /// <summary>
        /// Account Class Entity Queries for balance calculation as part of a class/<see cref="IGroupingListEntity" /> hierarchy,
        /// created within CreateAccountClassBalanceQueries.
        /// </summary>
        private IBalanceQueries<Tuple<IGroupingListEntity, IAccountClassEntity>> _accountClassBalanceQueries;

        /// <summary>
        /// Account Type Entity Queries for balance calculation as part of a class/<see cref="IGroupingListEntity" /> hierarchy,
        /// created within CreateAccountTypeBalanceQueries.
        /// </summary>
        private IBalanceQueries<Tuple<IGroupingListEntity, IAccountTypeEntity>> _accountTypeBalanceQueries;

        /// <summary>
        /// Grouping List Entity Queries, created within CreateGroupingListEntityQueries.
        /// </summary>
        private IGroupingListEntityQueries _groupingListEntityQueries;

        /// <summary>
        /// Tb Entity Queries, created within CreateTrialBalanceEntityQueries.
        /// </summary>
        private ITrialBalanceEntityQueries _trialBalanceEntityQueries;

        /// <summary>
        /// View Column Entity Queries, created within CreateViewColumnQueries.
        /// </summary>
        private IViewColumnEntityQueries _viewColumnEntityQueries;

        /// <summary>
        /// Tbview Entity Queries, created within CreateTbviewEntityQueries.
        /// </summary>
        private ITbviewEntityQueries _tbviewEntityQueries;

        /// <summary>
        /// Journal Entry Entity Queries, created within CreateJournalEntryQueries.
        /// </summary>
        private IJournalEntryEntityQueries _journalEntryEntityQueries;

        /// <summary>
        /// Saves created Aoptx queries.
        /// </summary>
        private IAoptxQueries _aoptxQueries;

        //<summary>
        //Saves created AoConvert queries.
        //</summary>
        private IAoConvertQueries _aoConvertQueries;

        /// <summary>
        /// Create or return the local file room queries object.
        /// </summary>
        private ILocalFileRoomEntityQueries _localFileRoomQueries;

        /// <summary>
        /// Create or return the client queries object.
        /// </summary>
        private IClientEntityQueries _clientQueries;

        /// <summary>
        /// Clle Entity Queries for binder data, created within CreateBinderEntityQueries.
        /// </summary>
        private IBinderEntityQueries _binderEntityQueries;

        /// <summary>
        /// Workpaper Entity Queries, created within CreateWorkpaperEntityQueries.
        /// </summary>
        private IWorkpaperEntityQueries _workpaperEntityQueries;

        /// <summary>
        /// ConflictWorkpaper Entity Queries, created within CreateConflictWorkpaperEntityQueries.
        /// </summary>
        private IConflictWorkpaperEntityQueries _conflictWorkpaperEntityQueries;


        /// <summary>
        /// Create or return the BinderEntityQueries object.
        /// </summary>
        public IBinderEntityQueries CreateBinderEntityQueries()
        {
            // The ?? with assignment creates the object on the first call and returns the cached
            // one after that. This lazy caching is not synchronized, so two threads calling at
            // once on first use can each build an instance, and the last write wins. The binder
            // queries share the cached WorkpaperEntityQueries with CreateWorkpaperEntityQueries
            // callers.
            return _binderEntityQueries ?? (_binderEntityQueries = new BinderEntityQueries(
                CreateBinderDataQueries(), CreateWorkpaperEntityQueries(), _entityFactory));
        }

        /// <summary>
        /// Create or return the WorkpaperEntityQueries object.
        /// </summary>
        public IWorkpaperEntityQueries CreateWorkpaperEntityQueries()
        {
            // The WorkpaperDataQueries passed in here is the fresh one from
            // CreateWorkpaperDataQueries. Because of the caching, only the first one built is ever
            // kept.
            return _workpaperEntityQueries ?? (_workpaperEntityQueries =
                       new WorkpaperEntityQueries(CreateWorkpaperDataQueries(), _entityFactory));
        }

        /// <summary>
        /// Create or return the TbEntityQueries object.
        /// </summary>
        public ITrialBalanceEntityQueries CreateTrialBalanceEntityQueries()
        {
            // All twenty data query objects are taken from their own cached factories. This entity
            // query therefore shares one instance of each with every other consumer in this
            // factory, for example the account data queries also used by
            // CreateAccountEntityQueries. The argument order must match the
            // TrialBalanceEntityQueries constructor exactly. Several parameters have related
            // interfaces, so a swap would show up as a compile error only where the types differ.
            return _trialBalanceEntityQueries ?? (_trialBalanceEntityQueries = new TrialBalanceEntityQueries(_entityFactory,
                       CreateTrialBalanceDataQueries(), CreateGroupingListDataQueries(), CreateAccountDataQueries(), CreateViewDataQueries(),
                       CreateAccountTypeDataQueries(), CreateAccountClassesDataQueries(), CreateRatioClassDataQueries(),
                       CreateConsolidationDataQueries(), CreateBalanceTypeDataQueries(), CreateFundTypeDataQueries(), CreateFundDataQueries(),
                       CreateFundSubTypeDataQueries(), CreatePriorPeriodDataQueries(), CreateBalanceTypePeriodMappingDataQueries(),
                       CreateJournalEntryDataQueries(), CreateWriteUpJournalTypeDataQueries(), CreateWriteUpJournalSettingsDataQueries(),
                       CreateTaxSoftwareInterfaceDataQueries(), CreateWorkpaperReferenceDataQueries(), CreateTrialBalanceLastUpdateDataQueries()));
        }

        /// <summary>
        /// Create or return the GroupingListEntityQueries object.
        /// </summary>
        public IGroupingListEntityQueries CreateGroupingListEntityQueries()
        {
            // Shares the grouping list data queries with CreateTrialBalanceEntityQueries.
            // Whichever entity query is built first creates that shared instance.
            return _groupingListEntityQueries ?? (_groupingListEntityQueries = new GroupingListEntityQueries(_entityFactory,
                       CreateGroupingListDataQueries(), CreateGroupingDataQueries(), CreateMapAccountGroupingDataQueries()));
        }

        /// <summary>
        /// Create or return the AccountEntityQueries object, sharing the cached account data
        /// queries with the trial balance entity queries.
        /// </summary>
        public IAccountEntityQueries CreateAccountEntityQueries()
        {
            // The entity factory goes first here but last in the binder, workpaper and client
            // constructors. Keep each call in step with its own constructor signature.
            return _accountEntityQueries ?? (_accountEntityQueries = new AccountEntityQueries(_entityFactory, CreateAccountDataQueries()));
        }

        /// <summary>
        /// Create or return the TbviewEntityQueries object.
        /// </summary>
        public ITbviewEntityQueries CreateTbviewEntityQueries()
        {
            // Both the view data queries and the view column data queries are shared caches. The
            // column data queries are also handed to CreateViewColumnQueries.
            return _tbviewEntityQueries ?? (_tbviewEntityQueries = new TbviewEntityQueries(_entityFactory, CreateViewDataQueries(), CreateViewColumnDataQueries()));
        }

        /// <summary>
        /// Create or return the ViewColumnEntityQueries object.
        /// </summary>
        public IViewColumnEntityQueries CreateViewColumnQueries()
        {
            // The same view column data queries instance is passed to TbviewEntityQueries as well.
            return _viewColumnEntityQueries ?? (_viewColumnEntityQueries = new ViewColumnEntityQueries(_entityFactory, CreateViewColumnDataQueries()));
        }

        /// <summary>
        /// Create or return the JournalEntryEntityQueries object.
        /// </summary>
        public IJournalEntryEntityQueries CreateJournalEntryQueries()
        {
            // The journal entry data queries instance is also shared with
            // CreateTrialBalanceEntityQueries.
            return _journalEntryEntityQueries ?? (_journalEntryEntityQueries = new JournalEntryEntityQueries(_entityFactory,
                       CreateJournalEntryDataQueries()));
        }

        /// <summary>
        /// Create or return the AccountBalanceQueries object.
        /// </summary>
        public IBalanceQueries<IAccountEntity> CreateAccountBalanceQueries()
        {
            // Only the account level balance queries get data access. The subgroup, group and
            // class level balance queries below take just the entity factory.
            return _accountBalanceQueries ?? (_accountBalanceQueries =
                       new AccountBalanceQueries(_entityFactory, CreateBalanceDataQueries()));
        }

        /// <summary>
        /// Create or return the SubgroupBalanceQueries object.
        /// </summary>
        public IBalanceQueries<ISubgroupEntity> CreateSubgroupBalanceQueries()
        {
            // Built from the entity factory alone, with no data query dependency.
            return _subgroupBalanceQueries ?? (_subgroupBalanceQueries =
                       new SubgroupBalanceQueries(_entityFactory));
        }

        /// <summary>
        /// Create or return the GroupSubgroupNoneBalanceQueries object.
        /// </summary>
        public IBalanceQueries<IGroupEntity> CreateGroupSubgroupNoneBalanceQueries()
        {
            // The group level has two separately cached instances, one here and one in
            // CreateGroupBalanceQueries. They are different classes behind the same
            // IBalanceQueries<IGroupEntity> interface, so callers must pick the factory for the
            // hierarchy they need.
            return _groupSubgroupNoneBalanceQueries ?? (_groupSubgroupNoneBalanceQueries =
                       new GroupSubgroupNoneBalanceQueries(_entityFactory));
        }

        /// <summary>
        /// Create or return the GroupBalanceQueries object.
        /// </summary>
        public IBalanceQueries<IGroupEntity> CreateGroupBalanceQueries()
        {
            // A second IBalanceQueries<IGroupEntity> with its own field, kept separate from the
            // subgroup/group/account variant.
            return _groupBalanceQueries ?? (_groupBalanceQueries =
                       new GroupBalanceQueries(_entityFactory));
        }

        /// <summary>
        /// Create or return the RatioClassBalanceQueries object.
        /// </summary>
        public IBalanceQueries<Tuple<IGroupingListEntity, IRatioClassEntity>> CreateRatioClassBalanceQueries()
        {
            // The key is a tuple of grouping list and ratio class, so balances are looked up per
            // pairing rather than per ratio class alone.
            return _ratioClassBalanceQueries ?? (_ratioClassBalanceQueries =
                       new RatioClassBalanceQueries(_entityFactory));
        }

        /// <summary>
        /// Create or return the AccountClassBalanceQueries object.
        /// </summary>
        public IBalanceQueries<Tuple<IGroupingListEntity, IAccountClassEntity>> CreateAccountClassBalanceQueries()
        {
            // The key is a tuple of grouping list and account class.
            return _accountClassBalanceQueries ?? (_accountClassBalanceQueries =
                       new AccountClassBalanceQueries(_entityFactory));
        }

        /// <summary>
        /// Create or return the AccountTypeBalanceQueries object.
        /// </summary>
        public IBalanceQueries<Tuple<IGroupingListEntity, IAccountTypeEntity>> CreateAccountTypeBalanceQueries()
        {
            // The key is a tuple of grouping list and account type.
            return _accountTypeBalanceQueries ?? (_accountTypeBalanceQueries =
                       new AccountTypeBalanceQueries(_entityFactory));
        }

        /// <summary>
        /// Create or return the IAoptxQueries object.
        /// </summary>
        public IAoptxQueries CreateAoptxQueries()
        {
            // Aoptx queries are bound to their own AoptxDataContext rather than the trial balance
            // context.
            return _aoptxQueries ?? (_aoptxQueries = new AoptxQueries(_entityFactory, CreateAoptxDataQueries()));
        }

        /// <summary>
        /// Create or return the IAoConvertQueries object.
        /// </summary>
        public IAoConvertQueries CreateAoConvertQueries()
        {
            // AoConvert queries use AoConvertDataContext, which is separate from the other three
            // contexts used in this factory.
            return _aoConvertQueries ?? (_aoConvertQueries = new AoConvertQueries(_entityFactory, CreateAoConvertDataQueries()));
        }

        /// <summary>
        /// Create or return the client queries object.
        /// </summary>
        public IClientEntityQueries CreateClientQueries()
        {
            // Client queries read through WMDataContext, not TBDataContext.
            return _clientQueries ?? (_clientQueries =
                       new ClientEntityQueries(CreateClientDataQueries(), _entityFactory));
        }

        /// <summary>
        /// Create or return the local file room queries object.
        /// </summary>
        public ILocalFileRoomEntityQueries CreateLocalFileRoomQueries()
        {
            // This is the only entity query in this factory built without the entity factory, so
            // it does not depend on Initialize having run.
            return _localFileRoomQueries ?? (_localFileRoomQueries =
                       new LocalFileRoomEntityQueries(CreateLocalFileRoomDataQueries()));
        }

        /// <summary>
        /// Create and return a new ConflictWorkpaperEntityQueries object.
        /// </summary>
        public IConflictWorkpaperEntityQueries CreateConflictWorkpaperEntityQueries()
        {
            // Unlike the cached factories, this one builds a new object on every call and
            // overwrites the field, so each caller gets its own instance and earlier callers keep
            // theirs. It still reuses the cached WorkpaperEntityQueries.
            return _conflictWorkpaperEntityQueries = new ConflictWorkpaperEntityQueries(_entityFactory,
                       this.CreateConflictWorkpaperDataQueries(), CreateWorkpaperEntityQueries());
        }

        /// <summary>
        /// Create and return new conflict workpaper data queries.
        /// </summary>
        private IConflictWorkpaperDataQueries CreateConflictWorkpaperDataQueries()
        {
            // Builds a new object on every call and overwrites the cached field, so the field only
            // ever holds the most recent instance. The context is passed as a lambda, so
            // WMDataContext.Instance is read when a query runs, not when this object is built.
            return _conflictWorkpaperDataQueries = new ConflictWorkpaperDataQueries(() => WMDataContext.Instance);
        }

        /// <summary>
        /// Initialize this instance with the given entity factory.
        /// </summary>
        public void Initialize(IEntityFactory entityFactory)
        {
            // Every cached entity and balance query captures _entityFactory when it is first
            // built. If one is created before this runs, it keeps a null factory for the life of
            // this instance. Calling Initialize again only affects objects that have not been
            // built yet.
            _entityFactory = entityFactory;
            // This flag is set here, but no other member shown here reads it. Nothing in these
            // factories checks it before building.
            _isInitialized = true;
        }

        /// <summary>
        /// Create or return the local file room data queries.
        /// </summary>
        private ILocalFileRoomDataQueries CreateLocalFileRoomDataQueries()
        {
            // Local file room data is read through WMDataContext.
            return _localFileRoomDataQueries ?? (_localFileRoomDataQueries =
                       new LocalFileRoomDataQueries(() => WMDataContext.Instance));
        }

        /// <summary>
        /// Create and return a new WorkpaperDataQueries object.
        /// </summary>
        private IWorkpaperDataQueries CreateWorkpaperDataQueries()
        {
            // This one has no backing field, so every call makes a fresh WorkpaperDataQueries. The
            // cached WorkpaperEntityQueries keeps the single instance it received on its first
            // creation.
            return new WorkpaperDataQueries(() => WMDataContext.Instance);
        }

        /// <summary>
        /// Create or return the Binder data queries object.
        /// </summary>
        private IBinderDataQueries CreateBinderDataQueries()
        {
            // Binder data is read through WMDataContext.
            return _binderDataQueries ?? (_binderDataQueries = new BinderDataQueries(() => WMDataContext.Instance));
        }

        /// <summary>
        /// Create or return the client data queries object.
        /// </summary>
        private IClientDataQueries CreateClientDataQueries()
        {
            // A new SharedDataReaderTranslations is made only when the cached client data queries
            // object is first created.
            return _clientDataQueries ?? (_clientDataQueries = new ClientDataQueries(() => WMDataContext.Instance, new SharedDataReaderTranslations()));
        }

        /// <summary>
        /// Create or return the JournalEntryDataQueries object.
        /// </summary>
        private IJournalEntryDataQueries CreateJournalEntryDataQueries()
        {
            // Each data query gets a lambda rather than the context itself, so
            // TBDataContext.Instance is resolved on every use. Whatever instance the context
            // exposes at call time is what gets used.
            return _journalEntryDataQueries ?? (_journalEntryDataQueries =
                       new JournalEntryDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the WriteUpJournal Entry Queries object.
        /// </summary>
        private IWriteUpJournalEntryDataQueries CreateWriteUpJournalEntryDataQueries()
        {
            // This method is not called by any factory shown here, so its field stays null unless
            // something else calls it.
            return _writeUpJournalEntryDataQueries ?? (_writeUpJournalEntryDataQueries =
                       new WriteUpJournalEntryDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the WriteUpJournal Type Queries object.
        /// </summary>
        private IWriteUpJournalTypeDataQueries CreateWriteUpJournalTypeDataQueries()
        {
            // Shared with CreateTrialBalanceEntityQueries.
            return _writeUpJournalTypeDataQueries ?? (_writeUpJournalTypeDataQueries =
                       new WriteUpJournalTypeDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the WriteUpJournal Setting Queries object.
        /// </summary>
        private IWriteUpJournalSettingsDataQueries CreateWriteUpJournalSettingsDataQueries()
        {
            // Shared with CreateTrialBalanceEntityQueries.
            return _writeUpJournalSettingsDataQueries ?? (_writeUpJournalSettingsDataQueries =
                       new WriteUpJournalSettingsDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the column data queries object.
        /// </summary>
        private IColumnDataQueries CreateBalanceTypePeriodMappingDataQueries()
        {
            // The method name refers to a balance type to period mapping, but it returns and
            // caches the column data queries held in _columnDataQueries.
            return _columnDataQueries ?? (_columnDataQueries = new ColumnDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the prior period data queries object.
        /// </summary>
        private IPriorPeriodDataQueries CreatePriorPeriodDataQueries()
        {
            return _priorPeriodDataQueries ?? (_priorPeriodDataQueries =
                       new PriorPeriodDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the fund subtypes data queries object.
        /// </summary>
        private IFundSubTypeDataQueries CreateFundSubTypeDataQueries()
        {
            return _fundSubTypeDataQueries ?? (_fundSubTypeDataQueries =
                       new FundSubTypeDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the fund data queries object.
        /// </summary>
        private IFundDataQueries CreateFundDataQueries()
        {
            return _fundDataQueries ?? (_fundDataQueries = new FundDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the fund types data queries object.
        /// </summary>
        private IFundTypeDataQueries CreateFundTypeDataQueries()
        {
            return _fundTypeDataQueries ?? (_fundTypeDataQueries = new FundTypeDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the balance types data queries object.
        /// </summary>
        private IBalanceTypeDataQueries CreateBalanceTypeDataQueries()
        {
            return _balanceTypeDataQueries ?? (_balanceTypeDataQueries =
                       new BalanceTypeDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the consolidation data queries object.
        /// </summary>
        private IConsolidationDataQueries CreateConsolidationDataQueries()
        {
            return _consolidationDataQueries ?? (_consolidationDataQueries =
                       new ConsolidationDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the mapaccount data queries object.
        /// </summary>
        private IMapAccountGroupDataQueries CreateMapAccountGroupingDataQueries()
        {
            return _mapAccountGroupingDataQueries ?? (_mapAccountGroupingDataQueries =
                       new MapAccountGroupingDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the grouping data queries object.
        /// </summary>
        private IGroupingDataQueries CreateGroupingDataQueries()
        {
            return _groupingDataQueries ?? (_groupingDataQueries =
                       new GroupingDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the ratioclass data queries object.
        /// </summary>
        private IRatioClassDataQueries CreateRatioClassDataQueries()
        {
            return _ratioClassDataQueries ?? (_ratioClassDataQueries = new RatioClassDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the Account Types data queries object.
        /// </summary>
        private IAccountTypeDataQueries CreateAccountTypeDataQueries()
        {
            return _accountTypeDataQueries ?? (_accountTypeDataQueries =
                       new AccountTypeDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the Account Classes data queries object.
        /// </summary>
        private IAccountClassDataQueries CreateAccountClassesDataQueries()
        {
            return _accountClassDataQueries ?? (_accountClassDataQueries =
                       new AccountClassDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the view data queries object.
        /// </summary>
        private ITbviewDataQueries CreateViewDataQueries()
        {
            return _tbviewDataQueries ?? (_tbviewDataQueries = new TbviewDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the account data queries object.
        /// </summary>
        private IAccountDataQueries CreateAccountDataQueries()
        {
            // A new DocHistoryDataQueries is made only when the cached account data queries object
            // is first created.
            return _accountDataQueries ?? (_accountDataQueries = new AccountDataQueries(() => TBDataContext.Instance,
                       new DocHistoryDataQueries()));
        }

        /// <summary>
        /// Create or return the grouping list data queries object.
        /// </summary>
        private IGroupingListDataQueries CreateGroupingListDataQueries()
        {
            return _groupingListDataQueries ?? (_groupingListDataQueries =
                       new GroupingListDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the view column data queries object.
        /// </summary>
        private IViewColumnDataQueries CreateViewColumnDataQueries()
        {
            return _viewColumnDataQueries ?? (_viewColumnDataQueries =
                       new ViewColumnDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the trial balance data queries object.
        /// </summary>
        private ITrialBalanceDataQueries CreateTrialBalanceDataQueries()
        {
            return _trialBalanceDataQueries ?? (_trialBalanceDataQueries = new TrialBalanceDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the balance data queries object.
        /// </summary>
        private IBalanceDataQueries CreateBalanceDataQueries()
        {
            return _balanceDataQueries ?? (_balanceDataQueries = new BalanceDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the workpaper details data queries object.
        /// </summary>
        private IWorkpaperReferenceDataQueries CreateWorkpaperReferenceDataQueries()
        {
            return _workpaperReferenceDataQueries ?? (_workpaperReferenceDataQueries =
                       new WorkpaperReferenceDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the TrialBalance Last Update data queries object.
        /// </summary>
        private ITrialBalanceLastUpdateDataQueries CreateTrialBalanceLastUpdateDataQueries()
        {
            return _trialBalanceLastUpdateDataQueries ?? (_trialBalanceLastUpdateDataQueries =
                       new TrialBalanceLastUpdateDataQueries(() => TBDataContext.Instance));
        }

        /// <summary>
        /// Create or return the aoptx data queries object.
        /// </summary>
        private IAoptxDataQueries CreateAoptxDataQueries()
        {
            // Binds to AoptxDataContext.
            return _aoptxDataQueries ?? (_aoptxDataQueries = new AoptxDataQueries(() => AoptxDataContext.Instance));
        }

        /// <summary>
        /// Create or return the aoConvert data queries object.
        /// </summary>
        private IAoConvertDataQueries CreateAoConvertDataQueries()
        {
            // Binds to AoConvertDataContext.
            return _aoConvertDataQueries ?? (_aoConvertDataQueries = new AoConvertDataQueries(() => AoConvertDataContext.Instance));
        }

        /// <summary>
        /// Create or return the tax software interface data queries object.
        /// </summary>
        private ITaxSoftwareInterfaceDataQueries CreateTaxSoftwareInterfaceDataQueries()
        {
            // Although TrialBalanceEntityQueries otherwise works against TBDataContext, the tax
            // software interface data comes from WMDataContext.
            return _taxSoftwareInterfaceDataQueries ?? (_taxSoftwareInterfaceDataQueries =
                       new TaxSoftwareInterfaceDataQueries(() => WMDataContext.Instance));
        }
    }
}
