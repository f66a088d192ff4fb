/*
 * Builds the business-layer entities of the trial balance module by pairing each data model, guid
 * or parent entity with the query objects that entity needs. These entities include binders,
 * workpapers, trial balances and their parts, journal entries, balance cubes, tax and conversion
 * records, clients and local file rooms. Query objects come from an IEntityQueryFactory supplied
 * through Initialize, so Initialize must be called before any method that reads it. Trial
 * balances, balance lists and balance cubes receive this factory itself, so the entities they
 * build come through the same factory. Binders, workpapers, conflict workpapers and clients can be
 * created either from a guid or from already loaded data models.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities.Balances;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;
using Galdalin.TrialBalance.Data.DataModels.AoConvert;
using Galdalin.TrialBalance.Data.DataModels.TaxSoftwareInterface;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Entities
{
    /// <summary>
    /// Holds no entity state of its own; each call builds a new entity object, and its only state
    /// is the query factory and bridge set in Initialize.
    /// </summary>
    public class EntityFactory : IEntityFactory
    {
        /// <summary>
        /// Stored by Initialize alongside the query factory; no create method here passes it to an
        /// entity.
        /// </summary>
        private IBridgeWorkpaperAndTrialBalance _productBridge;
        /// <summary>
        /// Null until Initialize runs; every method that calls it throws a NullReferenceException
        /// before then, while methods that build entities from a data model alone do not depend on
        /// it.
        /// </summary>
        private IEntityQueryFactory _entityQueryFactory;
        /// <summary>
        /// Set to true by Initialize; nothing else in this class reads or resets it.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Creates a binder identified only by its guid, leaving the binder to load its own data
        /// through the query objects it is given.
        /// </summary>
        public IBinderEntity CreateBinder(ILocalFileRoomEntity localFileRoom, BinderGuid binderGuid)
        {
            // Asks for five query objects, covering binder, client, workpaper, trial balance and
            // conflict workpaper, because a binder reaches all of these kinds of records.
            IBinderEntityQueries binderEntityQueries = _entityQueryFactory.CreateBinderEntityQueries();
            IClientEntityQueries clientEntityQueries = _entityQueryFactory.CreateClientQueries();
            IWorkpaperEntityQueries workpaperEntityQueries = _entityQueryFactory.CreateWorkpaperEntityQueries();
            ITrialBalanceEntityQueries tbEntityQueries = _entityQueryFactory.CreateTrialBalanceEntityQueries();
            IConflictWorkpaperEntityQueries conflictWorkpaperEntityQueries =
                _entityQueryFactory.CreateConflictWorkpaperEntityQueries();

            // The query arguments follow the constructor's order, which is the same in both binder
            // overloads, so a new query parameter must be added to both.
            return new BinderEntity(localFileRoom, binderGuid, binderEntityQueries, clientEntityQueries,
                workpaperEntityQueries, tbEntityQueries, conflictWorkpaperEntityQueries);
        }

        /// <summary>
        /// Same as the guid overload, but the binder starts from already loaded data models rather
        /// than a guid.
        /// </summary>
        public IBinderEntity CreateBinder(ILocalFileRoomEntity localFileRoom, BinderDataModels dataModels)
        {
            IBinderEntityQueries binderEntityQueries = _entityQueryFactory.CreateBinderEntityQueries();
            IClientEntityQueries clientEntityQueries = _entityQueryFactory.CreateClientQueries();
            IWorkpaperEntityQueries workpaperEntityQueries = _entityQueryFactory.CreateWorkpaperEntityQueries();
            ITrialBalanceEntityQueries tbEntityQueries = _entityQueryFactory.CreateTrialBalanceEntityQueries();
            IConflictWorkpaperEntityQueries conflictWorkpaperEntityQueries =
                _entityQueryFactory.CreateConflictWorkpaperEntityQueries();

            return new BinderEntity(localFileRoom, dataModels, binderEntityQueries, clientEntityQueries,
                workpaperEntityQueries, tbEntityQueries, conflictWorkpaperEntityQueries);
        }

        /// <summary>
        /// Creates a workpaper within the given binder from its guid; only workpaper queries are
        /// needed.
        /// </summary>
        public IWorkpaperEntity CreateWorkpaper(IBinderEntity binder, WorkpaperGuid workpaperGuid)
        {
            IWorkpaperEntityQueries queries = _entityQueryFactory.CreateWorkpaperEntityQueries();

            IWorkpaperEntity worksheetrEntity = new WorkpaperEntity(binder,
                workpaperGuid, queries);

            return worksheetrEntity;
        }

        /// <summary>
        /// Workpaper variant for data models that are already loaded.
        /// </summary>
        public IWorkpaperEntity CreateWorkpaper(IBinderEntity binder, WorkpaperDataModels dataModels)
        {
            IWorkpaperEntityQueries queries = _entityQueryFactory.CreateWorkpaperEntityQueries();

            IWorkpaperEntity worksheetrEntity = new WorkpaperEntity(binder,
                dataModels, queries);

            return worksheetrEntity;
        }

        /// <summary>
        /// A conflict workpaper is returned through the ordinary IWorkpaperEntity interface, so
        /// callers can treat it like any other workpaper.
        /// </summary>
        public IWorkpaperEntity CreateConflictWorkpaper(IBinderEntity binder, ConflictWorkpaperDataModels dataModels)
        {
            IConflictWorkpaperEntityQueries queries = _entityQueryFactory.CreateConflictWorkpaperEntityQueries();
            // Workpaper queries are requested as well as conflict queries, so the conflict entity
            // has access to both kinds of records.
            IWorkpaperEntityQueries workpaperQueries = _entityQueryFactory.CreateWorkpaperEntityQueries();

            IWorkpaperEntity worksheetrEntity = new ConflictWorkpaperEntity(binder,
                dataModels, queries, workpaperQueries);

            return worksheetrEntity;
        }

        /// <summary>
        /// Loads the conflict workpaper's data model first, keyed by the binder's local file room
        /// guid, the binder guid and the workpaper guid, then hands it to the data-model overload.
        /// </summary>
        public IWorkpaperEntity CreateConflictWorkpaper(IBinderEntity binder, WorkpaperGuid workpaperGuid)
        {
            IConflictWorkpaperEntityQueries queries = _entityQueryFactory.CreateConflictWorkpaperEntityQueries();
            ConflictWorkpaperDataModels dataModels = queries.GetDataModel(binder.LocalFileRoom.LocalFileRoomGuid, binder.BinderGuid, workpaperGuid);

            // The overload asks the query factory for its own conflict workpaper queries, so this
            // path requests that query object twice.
            return CreateConflictWorkpaper(binder, dataModels);
        }

        /// <summary>
        /// Passes this factory to the trial balance so it has access to the factory, along with the
        /// trial balance queries.
        /// </summary>
        public ITrialBalanceEntity CreateTrialBalance(TrialBalanceGuid trialBalanceGuid)
        {
            ITrialBalanceEntityQueries queries = _entityQueryFactory.CreateTrialBalanceEntityQueries();

            ITrialBalanceEntity tbEntity = new TrialBalanceEntity(trialBalanceGuid, this, queries);

            return tbEntity;
        }

        /// <summary>
        /// A grouping list belongs to the given trial balance and gets its own grouping list
        /// queries.
        /// </summary>
        public IGroupingListEntity CreateGroupingList(ITrialBalanceEntity trialBalance, GroupingListDataModel groupingListDataModel)
        {
            IGroupingListEntityQueries queries = _entityQueryFactory.CreateGroupingListEntityQueries();

            IGroupingListEntity groupingListEntity = new GroupingListEntity(trialBalance, groupingListDataModel, queries);

            return groupingListEntity;
        }

        /// <summary>
        /// Account entities take no query object; they are built only from the trial balance and
        /// the account data model.
        /// </summary>
        public IAccountEntity CreateAccount(ITrialBalanceEntity trialBalance, AccountDataModel accountDataModel)
        {
            IAccountEntity accountEntity = new AccountEntity(trialBalance, accountDataModel);

            return accountEntity;
        }

        /// <summary>
        /// The view receives a tbview query object requested from the query factory inline.
        /// </summary>
        public ITbviewEntity CreateView(ITrialBalanceEntity trialBalance, TbviewDataModel tbviewDataModel)
        {
            ITbviewEntity tbViewEntity = new TbviewEntity(trialBalance, tbviewDataModel, _entityQueryFactory.CreateTbviewEntityQueries());

            return tbViewEntity;
        }

        /// <summary>
        /// The view column receives view column queries requested from the query factory inline.
        /// </summary>
        public IViewColumnEntity CreateViewColumn(ITrialBalanceEntity trialBalance, ViewColumnDataModel viewColumnDataModel)
        {
            IViewColumnEntity viewColumnEntity = new ViewColumnEntity(trialBalance, viewColumnDataModel, _entityQueryFactory.CreateViewColumnQueries());

            return viewColumnEntity;
        }

        /// <summary>
        /// Account types are built from their data model alone, with no trial balance or query
        /// object.
        /// </summary>
        public IAccountTypeEntity CreateAccountType(AccountTypeDataModel dataModel)
        {
            IAccountTypeEntity accountTypeEntity = new AccountTypeEntity(dataModel);

            return accountTypeEntity;
        }

        /// <summary>
        /// Account classes, like account types, need only their data model.
        /// </summary>
        public IAccountClassEntity CreateAccountClass(AccountClassDataModel accountClassDataModel)
        {
            IAccountClassEntity accountClassEntity = new AccountClassEntity(accountClassDataModel);

            return accountClassEntity;
        }

        /// <summary>
        /// Ratio classes belong to a trial balance but take no query object.
        /// </summary>
        public IRatioClassEntity CreateRatioClass(ITrialBalanceEntity trialBalance, RatioClassDataModel ratioClassDataModel)
        {
            IRatioClassEntity ratioClassEntity = new RatioClassEntity(trialBalance, ratioClassDataModel);

            return ratioClassEntity;
        }

        /// <summary>
        /// A first-level group receives its subgroup data models and account mappings up front,
        /// together with grouping list queries; the constructor takes the grouping data model
        /// before the parent grouping list.
        /// </summary>
        public IGroupEntity CreateFirstLevelGrouping(IGroupingListEntity groupingList, GroupingDataModel groupingDataModel, List<GroupingDataModel> subgroupDataModels, List<MapAccountGroupingDataModel> mapAccounts)
        {
            IGroupEntity groupEntity = new GroupEntity(groupingDataModel, groupingList, _entityQueryFactory.CreateGroupingListEntityQueries(), subgroupDataModels, mapAccounts);

            return groupEntity;
        }

        /// <summary>
        /// Second-level grouping without account mappings; it receives the same grouping list query
        /// object as first-level groups.
        /// </summary>
        public ISubgroupEntity CreateSecondLevelGrouping(IGroupEntity group, GroupingDataModel groupingDataModel)
        {
            ISubgroupEntity subgroupEntity = new SubgroupEntity(group, groupingDataModel, _entityQueryFactory.CreateGroupingListEntityQueries());

            return subgroupEntity;
        }

        /// <summary>
        /// Same as the overload above, but passes the subgroup's account mapping data models as
        /// well.
        /// </summary>
        public ISubgroupEntity CreateSecondLevelGrouping(IGroupEntity group, GroupingDataModel groupingDataModel, List<MapAccountGroupingDataModel> accountMappingDataModels)
        {
            ISubgroupEntity subgroupEntity = new SubgroupEntity(group, groupingDataModel, _entityQueryFactory.CreateGroupingListEntityQueries(), accountMappingDataModels);

            return subgroupEntity;
        }

        /// <summary>
        /// Fund types are built from their data model alone.
        /// </summary>
        public IFundTypeEntity CreateFundType(FundTypeDataModel fundTypeDataModel)
        {
            IFundTypeEntity fundTypeEntity = new FundTypeEntity(fundTypeDataModel);

            return fundTypeEntity;
        }

        /// <summary>
        /// A fund belongs to the given trial balance and needs no query object.
        /// </summary>
        public IFundEntity CreateFund(ITrialBalanceEntity trialBalanceEntity, FundDataModel fundDataModel)
        {
            IFundEntity fundEntity = new FundEntity(trialBalanceEntity, fundDataModel);

            return fundEntity;
        }

        /// <summary>
        /// Fund subtypes are tied to a trial balance as well as their data model.
        /// </summary>
        public IFundSubTypeEntity CreateFundSubType(ITrialBalanceEntity trialBalanceEntity,
            FundSubTypeDataModel fundSubTypeDataModel)
        {
            IFundSubTypeEntity fundSubTypeEntity = new FundSubTypeEntity(trialBalanceEntity, fundSubTypeDataModel);

            return fundSubTypeEntity;
        }

        /// <summary>
        /// Balance types are built from their data model alone.
        /// </summary>
        public IBalanceTypeEntity CreateBalanceType(BalanceTypeDataModel balanceTypeDataModel)
        {
            IBalanceTypeEntity balanceTypeEntity = new BalanceTypeEntity(balanceTypeDataModel);

            return balanceTypeEntity;
        }

        /// <summary>
        /// Prior periods are tied to the trial balance they belong to.
        /// </summary>
        public IPriorPeriodEntity CreatePriorPeriod(ITrialBalanceEntity trialBalanceEntity, PriorPeriodDataModel priorPeriodDataModel)
        {
            IPriorPeriodEntity priorPeriodEntity = new PriorPeriodEntity(trialBalanceEntity, priorPeriodDataModel);

            return priorPeriodEntity;
        }

        /// <summary>
        /// The mapping is represented as an IColumnEntity, the same type that CreateBalance and
        /// CreateBalanceList take as periodBalanceType.
        /// </summary>
        public IColumnEntity CreateBalanceTypePeriodMapping(ITrialBalanceEntity trialBalanceEntity, ColumnDataModel columnDataModel)
        {
            IColumnEntity balanceTypePeriodMapping = new ColumnEntity(trialBalanceEntity, columnDataModel);

            return balanceTypePeriodMapping;
        }

        /// <summary>
        /// The constructor takes the data model first, then the consolidated trial balance, then
        /// the subsidiary trial balance; keep that order, since both trial balance arguments share
        /// one type and a swap would still compile.
        /// </summary>
        public ISubsidiaryEntity CreateSubsidiary(ITrialBalanceEntity consolidatedTrialBalanceEntity, ITrialBalanceEntity subsidiaryTrialBalance, ConsolidationDataModel consolidationDataModel)
        {
            ISubsidiaryEntity subsidiaryEntity = new SubsidiaryEntity(consolidationDataModel, consolidatedTrialBalanceEntity, subsidiaryTrialBalance);

            return subsidiaryEntity;
        }

        public IJournalEntryTypeEntity CreateJournalEntryType(ITrialBalanceEntity trialBalanceEntity,
            JournalEntryTypeDataModel journalEntryTypeDataModel)
        {
            // Built from the journal entry type data model.
            IJournalEntryTypeEntity journalEntryTypeEntity = new JournalEntryTypeEntity(journalEntryTypeDataModel);

            return journalEntryTypeEntity;
        }

        /// <summary>
        /// The header entity receives all its detail data models at once, together with journal
        /// entry queries.
        /// </summary>
        public IJournalEntryEntity CreateJournalEntryHeader(ITrialBalanceEntity trialBalanceEntity,
            JournalEntryHeaderDataModel journalEntryHeaderDataModel, List<JournalEntryDetailDataModel> journalEntryLineDataModels)
        {
            IJournalEntryEntity journalEntryEntity = new JournalEntryEntity(trialBalanceEntity,
                journalEntryHeaderDataModel, journalEntryLineDataModels, _entityQueryFactory.CreateJournalEntryQueries());

            return journalEntryEntity;
        }

        /// <summary>
        /// A journal entry line is attached to its parent journal entry entity rather than directly
        /// to a trial balance.
        /// </summary>
        public IJournalEntryLineEntity CreateJournalEntryDetail(IJournalEntryEntity journalEntryEntity,
            JournalEntryDetailDataModel journalEntryDetailDataModel)
        {
            IJournalEntryLineEntity journalEntryLineEntity = new JournalEntryLineEntity(journalEntryEntity,
                journalEntryDetailDataModel);

            return journalEntryLineEntity;
        }

        /// <summary>
        /// Write-up journal types are built from their data model alone.
        /// </summary>
        public IWriteUpJournalTypeEntity CreateWriteUpJournalEntryType(WriteUpJournalTypeDataModel dataModel)
        {
            IWriteUpJournalTypeEntity entity = new WriteUpJournalTypeEntity(dataModel);

            return entity;
        }

        /// <summary>
        /// Unlike most methods here, this one and CreateWorkpaperReference take the data model
        /// before the trial balance.
        /// </summary>
        public IWriteUpJournalEntryEntity CreateWriteUpJournalEntry(WriteUpJournalEntryDataModel dataModel, ITrialBalanceEntity trialBalance)
        {
            IWriteUpJournalEntryEntity entity = new WriteUpJournalEntryEntity(dataModel, trialBalance);

            return entity;
        }

        /// <summary>
        /// Write-up journal settings are built from their data model alone.
        /// </summary>
        public IWriteUpJournalSettingEntity CreateWriteUpJournalSetting(WriteUpJournalSettingDataModel dataModel)
        {
            IWriteUpJournalSettingEntity entity = new WriteUpJournalSettingEntity(dataModel);

            return entity;
        }

        /// <summary>
        /// Workpaper references take the reference text data model first, then the trial balance.
        /// </summary>
        public IWorkpaperReferenceEntity CreateWorkpaperReference(WorkPaperReferenceTextDataModel dataModel, ITrialBalanceEntity trialBalance)
        {
            IWorkpaperReferenceEntity entity = new WorkpaperReferenceEntity(dataModel, trialBalance);

            return entity;
        }

        /// <summary>
        /// Wraps one value of type T as a balance in the given list, tagged with the column that
        /// says which period and balance type it belongs to.
        /// </summary>
        public IBalance<T> CreateBalance<T>(IBalanceList<T> balanceList, T balance,
            IColumnEntity periodBalanceType)
        {
            return new BalanceImpl<T>(balanceList, balance, periodBalanceType);
        }

        /// <summary>
        /// Same as above but also carries rawBalance, which is nullable and passed through
        /// unchanged.
        /// </summary>
        public IBalance<T> CreateBalance<T>(IBalanceList<T> balanceList, T balance, IColumnEntity periodBalanceType, decimal? rawBalance)
        {
            return new BalanceImpl<T>(balanceList, balance, periodBalanceType, rawBalance);
        }

        /// <summary>
        /// Passes this factory into the list, together with the cube and the column that the list
        /// belongs to.
        /// </summary>
        public IBalanceList<T> CreateBalanceList<T>(IBalanceCube<T> cube, IColumnEntity periodBalanceType)
        {
            return new BalanceListImpl<T>(cube, this, periodBalanceType);
        }

        /// <summary>
        /// Each cube method builds the same BalanceCube type; they differ only in the element type
        /// T and the balance query object chosen.
        /// </summary>
        public IBalanceCube<IAccountEntity> CreateAccountBalanceCube(ITrialBalanceEntity trialBalance)
        {
            return new BalanceCube<IAccountEntity>(trialBalance, this, _entityQueryFactory.CreateAccountBalanceQueries());
        }

        public IBalanceCube<ISubgroupEntity> CreateSubgroupBalanceCube(
            ITrialBalanceEntity trialBalance)
        {
            // Subgroup cubes use subgroup balance queries.
            return new BalanceCube<ISubgroupEntity>(trialBalance, this, _entityQueryFactory.CreateSubgroupBalanceQueries());
        }

        public IBalanceCube<IGroupEntity> CreateGroupSubgroupNoneBalanceCube(ITrialBalanceEntity trialBalance)
        {
            // Shares the IGroupEntity element type with CreateGroupBalanceCube but uses a
            // different query object, so the two cubes differ only in how balances are queried.
            return new BalanceCube<IGroupEntity>(trialBalance, this, _entityQueryFactory.CreateGroupSubgroupNoneBalanceQueries());
        }

        public IBalanceCube<IGroupEntity> CreateGroupBalanceCube(
            ITrialBalanceEntity trialBalance)
        {
            return new BalanceCube<IGroupEntity>(trialBalance, this, _entityQueryFactory.CreateGroupBalanceQueries());
        }

        /// <summary>
        /// Ratio class balances are keyed by a pair of grouping list and ratio class.
        /// </summary>
        public IBalanceCube<Tuple<IGroupingListEntity, IRatioClassEntity>>
            CreateRatioClassBalanceCube(ITrialBalanceEntity trialBalance)
        {
            return new BalanceCube<Tuple<IGroupingListEntity, IRatioClassEntity>>(trialBalance, this, _entityQueryFactory.CreateRatioClassBalanceQueries());
        }

        /// <summary>
        /// Account class balances are keyed by a pair of grouping list and account class.
        /// </summary>
        public IBalanceCube<Tuple<IGroupingListEntity, IAccountClassEntity>>
            CreateAccountClassBalanceCube(ITrialBalanceEntity trialBalance)
        {
            return new BalanceCube<Tuple<IGroupingListEntity, IAccountClassEntity>>(trialBalance, this, _entityQueryFactory.CreateAccountClassBalanceQueries());
        }

        /// <summary>
        /// Account type balances are keyed by a pair of grouping list and account type.
        /// </summary>
        public IBalanceCube<Tuple<IGroupingListEntity, IAccountTypeEntity>>
            CreateAccountTypeBalanceCube(ITrialBalanceEntity trialBalance)
        {
            return new BalanceCube<Tuple<IGroupingListEntity, IAccountTypeEntity>>(trialBalance, this, _entityQueryFactory.CreateAccountTypeBalanceQueries());
        }

        /// <summary>
        /// Tax vendors receive the queries returned by CreateAoptxQueries.
        /// </summary>
        public ITaxVendorEntity CreateTaxVendor(TaxVendorDataModel dataModel)
        {
            var entity = new TaxVendorEntity(dataModel, _entityQueryFactory.CreateAoptxQueries());
            return entity;
        }

        /// <summary>
        /// Vendor years use the same Aoptx query kind as tax vendors.
        /// </summary>
        public ITaxVendorYearEntity CreateAoptxVendorYear(TaxVendorYearDataModel dataModel)
        {
            var entity = new TaxVendorYearEntity(dataModel, _entityQueryFactory.CreateAoptxQueries());
            return entity;
        }

        /// <summary>
        /// Tax lines need only their data model.
        /// </summary>
        public ITaxLineEntity CreateTaxLine(TaxLineDataModel dataModel)
        {
            var entity = new TaxLineEntity(dataModel);
            return entity;
        }

        /// <summary>
        /// Tax option codes need only their data model.
        /// </summary>
        public ITaxOptionCodeEntity CreateTaxOptionCode(TaxOptionCodeDataModel dataModel)
        {
            var entity = new TaxOptionCodeEntity(dataModel);
            return entity;
        }

        /// <summary>
        /// Conversion tables receive the queries returned by CreateAoConvertQueries.
        /// </summary>
        public IConversionTableEntity CreateConversionTable(ConversionTableDataModel dataModel)
        {
            var entity = new ConversionTableEntity(dataModel, _entityQueryFactory.CreateAoConvertQueries());
            return entity;
        }

        /// <summary>
        /// Tax grouping conversions use the same AoConvert query kind as conversion tables.
        /// </summary>
        public ITaxGroupingConversionEntity CreateTaxGroupingConversion(TaxGroupingConversionDataModel dataModel)
        {
            var entity = new TaxGroupingConversionEntity(dataModel, _entityQueryFactory.CreateAoConvertQueries());
            return entity;
        }

        /// <summary>
        /// Classification conversions also use AoConvert queries.
        /// </summary>
        public IClassificationConversionEntity CreateClassificationConversion(ClassificationConversionDataModel dataModel)
        {
            var entity = new ClassificationConversionEntity(dataModel, _entityQueryFactory.CreateAoConvertQueries());
            return entity;
        }

        /// <summary>
        /// The tax software interface is tied to a trial balance and takes no query object.
        /// </summary>
        public ITaxSoftwareInterfaceEntity CreateTaxSoftwareInterface(ITrialBalanceEntity trialBalance, TaxSoftwareInterfaceDataModel dataModel)
        {
            var entity = new TaxSoftwareInterfaceEntity(trialBalance, dataModel);
            return entity;
        }

        /// <summary>
        /// Creates a client from its guid, leaving loading to the client through client queries.
        /// </summary>
        public IClientEntity CreateClient(ClientGuid clientGuid)
        {
            var clientEntity = new ClientEntity(clientGuid, _entityQueryFactory.CreateClientQueries());

            return clientEntity;
        }

        /// <summary>
        /// Client variant for a data model that is already loaded.
        /// </summary>
        public IClientEntity CreateClient(ClientDataModel clientDataModel)
        {
            var clientEntity = new ClientEntity(clientDataModel, _entityQueryFactory.CreateClientQueries());

            return clientEntity;
        }

        public ILocalFileRoomEntity CreateLocalFileRoom(FileRoomGuid lfrGuid)
        {
            // A local file room receives binder queries as well as its own, so it can reach the
            // binders it contains.
            ILocalFileRoomEntity clientEntity = new LocalFileRoomEntity(lfrGuid, _entityQueryFactory.CreateLocalFileRoomQueries(), _entityQueryFactory.CreateBinderEntityQueries());

            return clientEntity;
        }

        /// <summary>
        /// Must run before any create method that reads _entityQueryFactory; calling it again
        /// replaces both dependencies for every entity created afterwards.
        /// </summary>
        public void Initialize(IEntityQueryFactory entityQueryFactory, IBridgeWorkpaperAndTrialBalance productBridge)
        {
            _entityQueryFactory = entityQueryFactory;
            _productBridge = productBridge;
            _isInitialized = true;
        }
    }
}
