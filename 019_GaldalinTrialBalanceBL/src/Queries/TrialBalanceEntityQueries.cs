using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TaxSoftwareInterface;
using Galdalin.TrialBalance.Data.Queries.TbAdmin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using AccountClassDataModel = Galdalin.TrialBalance.Data.DataModels.TbBin.AccountClassDataModel;
using AccountDataModel = Galdalin.TrialBalance.Data.DataModels.TbBin.AccountDataModel;
using AccountTypeDataModel = Galdalin.TrialBalance.Data.DataModels.TbBin.AccountTypeDataModel;
using BalanceTypeDataModel = Galdalin.TrialBalance.Data.DataModels.TbBin.BalanceTypeDataModel;
using ColumnDataModel = Galdalin.TrialBalance.Data.DataModels.TbBin.ColumnDataModel;
using ConsolidationDataModel = Galdalin.TrialBalance.Data.DataModels.TbBin.ConsolidationDataModel;
using FundDataModel = Galdalin.TrialBalance.Data.DataModels.TbBin.FundDataModel;
using FundSubTypeDataModel = Galdalin.TrialBalance.Data.DataModels.TbBin.FundSubTypeDataModel;
using FundTypeDataModel = Galdalin.TrialBalance.Data.DataModels.TbBin.FundTypeDataModel;
using IAccountClassDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IAccountClassDataQueries;
using IAccountDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IAccountDataQueries;
using IAccountTypeDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IAccountTypeDataQueries;
using IBalanceTypeDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IBalanceTypeDataQueries;
using IColumnDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IColumnDataQueries;
using IConsolidationDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IConsolidationDataQueries;
using IFundDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IFundDataQueries;
using IFundSubTypeDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IFundSubTypeDataQueries;
using IFundTypeDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IFundTypeDataQueries;
using IGroupingListDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IGroupingListDataQueries;
using IJournalEntryDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IJournalEntryDataQueries;
using IPriorPeriodDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IPriorPeriodDataQueries;
using IRatioClassDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IRatioClassDataQueries;
using ITbviewDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.ITbviewDataQueries;
using IWriteUpJournalSettingsDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IWriteUpJournalSettingsDataQueries;
using IWriteUpJournalTypeDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IWriteUpJournalTypeDataQueries;
using IWorkpaperReferenceDataQueries = Galdalin.TrialBalance.Data.Queries.TbBin.IWorkpaperReferenceDataQueries;
using ITrialBalanceDataQueries = Galdalin.TrialBalance.Data.Queries.TbAdmin.ITrialBalanceDataQueries;
using ITrialBalanceLastUpdateDataQueries = Galdalin.TrialBalance.Data.Queries.TbAdmin.ITrialBalanceLastUpdateDataQueries;

#region

// ReSharper disable RedundantNameQualifier

#endregion // using

namespace Galdalin.TrialBalance.BL.Queries
{
    /// <summary>
    /// This class is used to source data for TrialBalanceEntity and most child entities.
    /// Heavily reliant on Galdalin.TrialBalance.Data.
    /// </summary>
    public class TrialBalanceEntityQueries : ITrialBalanceEntityQueries
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TrialBalanceEntityQueries"/> class.
        /// </summary>
        /// <param name="entityFactory">The IBL entity factory.</param>
        /// <param name="dataQueries">Trial Balance data queries.</param>
        /// <param name="groupingListDataQueries">Grouping list data queries.</param>
        /// <param name="accountDataQueries">Account data queries.</param>
        /// <param name="tbViewDataQueries">Trial Balance view data queries.</param>
        /// <param name="accountTypeDataQueries">The account type data queries.</param>
        /// <param name="accountClassDataQueries">The account class data queries.</param>
        /// <param name="ratioClassDataQueries">The ratio class data queries.</param>
        /// <param name="consolidationDataQueries">The consolidation data queries.</param>
        /// <param name="balanceTypeQueries">The balance type queries.</param>
        /// <param name="fundTypeDataQueries">The fund type data queries.</param>
        /// <param name="fundDataQueries">The fund data queries.</param>
        /// <param name="fundSubTypeDataQueries">The fund sub type data queries.</param>
        /// <param name="priorPeriodDataQueries">The prior period data queries.</param>
        /// <param name="balanceTypePeriodDataQueries">The balance type period data queries.</param>
        /// <param name="journalEntryDataQueries">The journal entry data queries.</param>
        /// <param name="writeUpJournalTypeDataQueries">The write up journal type data queries.</param>
        /// <param name="writeUpJournalSettingsDataQueries">The write up journal settings data queries.</param>
        /// <param name="taxSoftwareInterfaceDataQueries">The tax software interface data queries.</param>
        /// <param name="workpaperReferenceDataQueries">The workpaper reference data queries.</param>
        /// <param name="trialBalanceLastUpdateDataQueries">The trial balance last update date queries.</param>
        public TrialBalanceEntityQueries(IEntityFactory entityFactory, ITrialBalanceDataQueries dataQueries,
            IGroupingListDataQueries groupingListDataQueries, IAccountDataQueries accountDataQueries,
            ITbviewDataQueries tbViewDataQueries, IAccountTypeDataQueries accountTypeDataQueries,
            IAccountClassDataQueries accountClassDataQueries, IRatioClassDataQueries ratioClassDataQueries,
            IConsolidationDataQueries consolidationDataQueries, IBalanceTypeDataQueries balanceTypeQueries,
            IFundTypeDataQueries fundTypeDataQueries, IFundDataQueries fundDataQueries,
            IFundSubTypeDataQueries fundSubTypeDataQueries, IPriorPeriodDataQueries priorPeriodDataQueries,
            IColumnDataQueries balanceTypePeriodDataQueries, IJournalEntryDataQueries journalEntryDataQueries,
            IWriteUpJournalTypeDataQueries writeUpJournalTypeDataQueries,
            IWriteUpJournalSettingsDataQueries writeUpJournalSettingsDataQueries,
            ITaxSoftwareInterfaceDataQueries taxSoftwareInterfaceDataQueries,
            IWorkpaperReferenceDataQueries workpaperReferenceDataQueries,
            ITrialBalanceLastUpdateDataQueries trialBalanceLastUpdateDataQueries)
        {
            // set local vars
            _entityFactory = entityFactory;
            // Every dependency is stored as given, and none is checked for null, so a missing one
            // fails only when the method that uses it runs.
            _dataQueries = dataQueries;
            _groupingListDataQueries = groupingListDataQueries;
            _accountDataQueries = accountDataQueries;
            _tbViewDataQueries = tbViewDataQueries;
            _accountTypeDataQueries = accountTypeDataQueries;
            _accountClassDataQueries = accountClassDataQueries;
            _ratioClassDataQueries = ratioClassDataQueries;
            _consolidationDataQueries = consolidationDataQueries;
            _balanceTypeQueries = balanceTypeQueries;
            _fundTypeDataQueries = fundTypeDataQueries;
            _fundDataQueries = fundDataQueries;
            _fundSubTypeDataQueries = fundSubTypeDataQueries;
            _priorPeriodDataQueries = priorPeriodDataQueries;
            _balanceTypePeriodDataQueries = balanceTypePeriodDataQueries;
            _journalEntryDataQueries = journalEntryDataQueries;
            _writeUpJournalTypeDataQueries = writeUpJournalTypeDataQueries;
            _writeUpJournalSettingsDataQueries = writeUpJournalSettingsDataQueries;
            _taxSoftwareInterfaceDataQueries = taxSoftwareInterfaceDataQueries;
            _workpaperReferenceDataQueries = workpaperReferenceDataQueries;
            _trialBalanceLastUpdateDataQueries = trialBalanceLastUpdateDataQueries;
        }

        /// <summary>
        /// Gets the data model.
        /// </summary>
        /// <param name="trialBalanceGuid">The Trial Balance GUID.</param>
        /// <returns>Trialbalance data model.</returns>
        public TrialBalanceDataModel GetDataModel(TrialBalanceGuid trialBalanceGuid)
        {
            // Returns whatever the data layer returns for this GUID; no entity is created here.
            return _dataQueries.Get(trialBalanceGuid);
        }

        private readonly IAccountClassDataQueries _accountClassDataQueries;
        private readonly IAccountDataQueries _accountDataQueries;
        private readonly IAccountTypeDataQueries _accountTypeDataQueries;
        /// <summary>
        /// This column query field keeps its balance type period name, and it is the source
        /// AllColumns reads from.
        /// </summary>
        private readonly IColumnDataQueries _balanceTypePeriodDataQueries;
        private readonly IBalanceTypeDataQueries _balanceTypeQueries;
        private readonly IConsolidationDataQueries _consolidationDataQueries;
        private readonly ITrialBalanceDataQueries _dataQueries;
        private readonly IEntityFactory _entityFactory;
        private readonly IFundDataQueries _fundDataQueries;
        private readonly IFundSubTypeDataQueries _fundSubTypeDataQueries;
        private readonly IFundTypeDataQueries _fundTypeDataQueries;
        private readonly IGroupingListDataQueries _groupingListDataQueries;
        private readonly IJournalEntryDataQueries _journalEntryDataQueries;
        private readonly IPriorPeriodDataQueries _priorPeriodDataQueries;
        private readonly IRatioClassDataQueries _ratioClassDataQueries;
        private readonly ITaxSoftwareInterfaceDataQueries _taxSoftwareInterfaceDataQueries;
        private readonly ITbviewDataQueries _tbViewDataQueries;
        private readonly IWriteUpJournalSettingsDataQueries _writeUpJournalSettingsDataQueries;
        private readonly IWriteUpJournalTypeDataQueries _writeUpJournalTypeDataQueries;
        private readonly IWorkpaperReferenceDataQueries _workpaperReferenceDataQueries;
        private readonly ITrialBalanceLastUpdateDataQueries _trialBalanceLastUpdateDataQueries;

        #region Child Entity Queries

        /// <summary>
        /// Loads the grouping lists as list.
        /// </summary>
        /// <param name="trialBalance">The parent trial balance entity.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model."/></param>
        /// <returns>A list of Data Entity Grouping List.</returns>
        public List<IGroupingListEntity> AllGroupingLists(ITrialBalanceEntity trialBalance,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // return the list
            return _groupingListDataQueries.GetAll(trialBalanceDataModel)
                .Select(dm => _entityFactory.CreateGroupingList(trialBalance, dm)).ToList();
        }

        /// <summary>
        /// Loads the accounts as list.
        /// </summary>
        /// <param name="trialBalance">The parent trial balance entity.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model."/></param>
        /// <returns>A list of Data Entity Accounts.</returns>
        public List<IAccountEntity> AllAccounts(ITrialBalanceEntity trialBalance,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // return the list
            return _accountDataQueries.GetAll(trialBalanceDataModel)
                .Select(dm => _entityFactory.CreateAccount(trialBalance, dm)).ToList();
        }

        /// <summary>
        /// Loads the views as list.
        /// </summary>
        /// <param name="trialBalanceEntity">The trial balance entity.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model."/></param>
        /// <returns>A list of Data Entity Views.</returns>
        public List<ITbviewEntity> AllViews(ITrialBalanceEntity trialBalanceEntity,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // return the list
            return _tbViewDataQueries.GetAll(trialBalanceDataModel)
                .Select(d => _entityFactory.CreateView(trialBalanceEntity, d)).ToList();
        }

        /// <summary>
        /// Loads the account types as list.
        /// </summary>
        /// <param name="trialBalance">The parent trial balance entity.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model.</param>
        /// <returns>A list of AccountType data entities.</returns>
        public List<IAccountTypeEntity> AllAccountTypes(ITrialBalanceEntity trialBalance,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // Account types are built from the data model alone and do not keep a reference to the
            // trial balance entity passed in.
            return _accountTypeDataQueries.GetAll(trialBalanceDataModel)
                .Select(dm => _entityFactory.CreateAccountType(dm)).ToList();
        }

        /// <summary>
        /// Loads the account classes as list.
        /// </summary>
        /// <param name="trialBalance">The parent trial balance entity.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model.</param>
        /// <returns>A list of Account Class Entities.</returns>
        public List<IAccountClassEntity> AllAccountClasses(ITrialBalanceEntity trialBalance,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // Account classes, like account types, are created without a link back to the parent
            // trial balance entity.
            return _accountClassDataQueries.GetAll(trialBalanceDataModel)
                .Select(dm => _entityFactory.CreateAccountClass(dm)).ToList();
        }

        /// <summary>
        /// Loads the ratio classes as list.
        /// </summary>
        /// <param name="trialBalanceEntity">The trial balance entity.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model.</param>
        /// <returns>A list of Ratio Class Entities.</returns>
        public List<IRatioClassEntity> AllRatioClasses(ITrialBalanceEntity trialBalanceEntity,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // return the list
            return _ratioClassDataQueries.GetAll(trialBalanceDataModel)
                .Select(dm => _entityFactory.CreateRatioClass(trialBalanceEntity, dm)).ToList();
        }

        /// <summary>
        /// Loads the subsidiaries as list.
        /// </summary>
        /// <param name="trialBalanceEntity">The trial balance entity.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model."/></param>
        /// <returns>A list of Subsidiary Entities.</returns>
        public List<ISubsidiaryEntity> AllSubsidiaries(ITrialBalanceEntity trialBalanceEntity,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // return the list, empty when the trial balance is not consolidated
            if (trialBalanceEntity.IsConsolidated == false) return new List<ISubsidiaryEntity>();
            // The early return above keeps non-consolidated trial balances from ever reaching the
            // consolidation query; callers get an empty list rather than null.
            return _consolidationDataQueries.GetAll(trialBalanceDataModel).Select(d =>
            {
                // A subsidiary's trial balance is resolved through the parent's binder by the
                // subsidiary document GUID, so each subsidiary must live in the same binder as its
                // consolidating parent.
                var subsidiaryTBEntity = trialBalanceEntity.Binder.GetTrialBalance(d.SubsidiaryDocGuid);
                return _entityFactory.CreateSubsidiary(trialBalanceEntity, subsidiaryTBEntity, d);
            }).ToList();
        }

        /// <summary>
        /// Loads the fund types as list.
        /// </summary>
        /// <param name="trialBalanceEntity">The trial balance entity.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model.</param>
        /// <returns>A list of Fund Type Entities.</returns>
        public List<IFundTypeEntity> AllFundTypes(ITrialBalanceEntity trialBalanceEntity,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // return the list
            return _fundTypeDataQueries.GetAll(trialBalanceDataModel).Select(d => _entityFactory.CreateFundType(d))
                .ToList();
        }

        /// <summary>
        /// Loads the funds as list.
        /// </summary>
        /// <param name="trialBalanceEntity">The trial balance entity.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model.</param>
        /// <returns>A list of Fund Entities.</returns>
        public List<IFundEntity> AllFunds(ITrialBalanceEntity trialBalanceEntity,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // return the list
            return _fundDataQueries.GetAll(trialBalanceDataModel)
                .Select(d => _entityFactory.CreateFund(trialBalanceEntity, d)).ToList();
        }

        /// <summary>
        /// Loads the fund sub types as list.
        /// </summary>
        /// <param name="trialBalanceEntity">The trial balance entity.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model.</param>
        /// <returns>A list of Fund SubType Entities.</returns>
        public List<IFundSubTypeEntity> AllFundSubTypes(ITrialBalanceEntity trialBalanceEntity,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // return the list
            return _fundSubTypeDataQueries.GetAll(trialBalanceDataModel)
                .Select(d => _entityFactory.CreateFundSubType(trialBalanceEntity, d)).ToList();
        }

        /// <summary>
        /// Loads the balance types as list.
        /// </summary>
        /// <param name="trialBalanceEntity">The parent trial balance entity.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model."/></param>
        /// <returns>A list of Balance Type Entities.</returns>
        public List<IBalanceTypeEntity> AllBalanceTypes(ITrialBalanceEntity trialBalanceEntity,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // return the list
            return _balanceTypeQueries.GetAll(trialBalanceDataModel).Select(d => _entityFactory.CreateBalanceType(d))
                .ToList();
        }

        /// <summary>
        /// Loads the prior periods as list.
        /// </summary>
        /// <param name="trialBalanceEntity">The trial balance entity.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model.</param>
        /// <returns>A list of Prior Period Entities.</returns>
        public List<IPriorPeriodEntity> AllPriorPeriods(ITrialBalanceEntity trialBalanceEntity,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // return the list
            return _priorPeriodDataQueries.GetAll(trialBalanceDataModel)
                .Select(d => _entityFactory.CreatePriorPeriod(trialBalanceEntity, d)).ToList();
        }

        /// <summary>
        /// Loads the balance type period mappings as list.
        /// </summary>
        /// <param name="trialBalanceEntity">The trial balance entity.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model.</param>
        /// <returns>A list of _Balance Type Period _Mapping.</returns>
        public List<IColumnEntity> AllColumns(ITrialBalanceEntity trialBalanceEntity,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // return the list
            return _balanceTypePeriodDataQueries.GetAll(trialBalanceDataModel)
                .Select(d => _entityFactory.CreateBalanceTypePeriodMapping(trialBalanceEntity, d)).ToList();
        }

        /// <summary>
        /// Lookup list query when user edits a journal entry.
        /// </summary>
        /// <param name="trialBalanceEntity">The source trial balance.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model.</param>
        /// <returns>List of entity types.</returns>
        public List<IJournalEntryTypeEntity> AllJournalEntryTypes(ITrialBalanceEntity trialBalanceEntity,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // Journal entry types come from the journal entry query set rather than a query set of
            // their own.
            return _journalEntryDataQueries.GetAllTypes(trialBalanceDataModel)
                .Select(d => _entityFactory.CreateJournalEntryType(trialBalanceEntity, d)).ToList();
        }

        /// <summary>
        /// Loads all Journal (Entry) Headers.
        /// </summary>
        /// <param name="trialBalanceEntity">The trial balance entity parent.</param>
        /// <param name="journalEntryLineDataModels">The journal entry line data models, loaded elsewhere.</param>
        /// <returns>A List of JournalEntryEntity.</returns>
        public List<IJournalEntryEntity> AllJournalEntryHeaders(ITrialBalanceEntity trialBalanceEntity,
            List<JournalEntryDetailDataModel> journalEntryLineDataModels)
        {
            // return the list
            return _journalEntryDataQueries.GetAll(trialBalanceEntity.DataModel)
                .Select(d => _entityFactory.CreateJournalEntryHeader(trialBalanceEntity, d, journalEntryLineDataModels))
                .ToList();
        }

        /// <summary>
        /// Loads all Write-Up Journal Entries.
        /// </summary>
        /// <param name="trialBalanceEntity">The trial balance parent.</param>
        /// <param name="trialBalanceDataModel">The parent trial balance data model.</param>
        /// <returns>A List of Write-Up Journal Entry Entities.</returns>
        public List<IWriteUpJournalEntryEntity> AllWriteUpJournalEntries(ITrialBalanceEntity trialBalanceEntity,
            TrialBalanceDataModel trialBalanceDataModel)
        {
            // query Write-Up Journal Entries from DB and create entities
            return _journalEntryDataQueries.GetAllWriteUpJournalEntries(trialBalanceDataModel)
                .Select(d => _entityFactory.CreateWriteUpJournalEntry(d, trialBalanceEntity)).ToList();
        }

        /// <summary>
        /// Loads all Write-Up Journal Types, and creates entities.
        /// </summary>
        /// <param name="trialBalanceEntity">The trial balance parent.</param>
        /// <param name="dataModel">The parent trial balance data model.</param>
        /// <returns>A List of WriteUpJournalTypeEntity.</returns>
        public List<IWriteUpJournalTypeEntity> AllWriteUpJournalTypes(ITrialBalanceEntity trialBalanceEntity,
            TrialBalanceDataModel dataModel)
        {
            // query Write-Up Journal types from DB and create entities
            return _writeUpJournalTypeDataQueries.GetAll(dataModel)
                .Select(d => _entityFactory.CreateWriteUpJournalEntryType(d)).ToList();
        }

        /// <summary>
        /// Loads all Write-Up Journal Settings, and creates entities.
        /// </summary>
        /// <param name="trialBalanceEntity">The trial balance parent.</param>
        /// <param name="dataModel">The parent trial balance data model.</param>
        /// <returns>A List of Write-Up Journal Entry Setting Entities.</returns>
        public List<IWriteUpJournalSettingEntity> AllWriteUpJournalSettings(ITrialBalanceEntity trialBalanceEntity, TrialBalanceDataModel dataModel)
        {
            // query Write-Up Journal settings from DB and create entities
            return _writeUpJournalSettingsDataQueries.GetAll(dataModel)
                .Select(d => _entityFactory.CreateWriteUpJournalSetting(d)).ToList();
        }

        /// <summary>
        /// Loads all Workpaper References.
        /// </summary>
        /// <param name="trialBalance">The trial balance parent.</param>
        /// <returns>A List of Workpaper Reference Entities.</returns>
        public List<IWorkpaperReferenceEntity> AllWorkpaperReferences(ITrialBalanceEntity trialBalance)
        {
            // query Workpaper References from DB and create entities
            return _workpaperReferenceDataQueries.GetAll(trialBalance.DataModel)
                .Select(d => _entityFactory.CreateWorkpaperReference(d, trialBalance)).ToList();
        }

        /// <summary>
        /// Gets the LoadTaxSoftwareInterface level child entities.
        /// </summary>
        /// <param name="trialBalance">The parent trial balance entity.</param>
        /// <returns>The Tax Software Interface Entity.</returns>
        public ITaxSoftwareInterfaceEntity GetTaxSoftwareInterface(ITrialBalanceEntity trialBalance)
        {
            // return the entity
            return _entityFactory.CreateTaxSoftwareInterface(trialBalance,
                _taxSoftwareInterfaceDataQueries.GeTaxSoftwareInterfaceDataModel(trialBalance.BinderGuid,
                    trialBalance.WorkpaperGuid));
        }

        /// <summary>
        /// Gets the host workpaper of a trial balance in the logged in local file room.
        /// </summary>
        /// <param name="trialBalanceGuid">The parent trial balance entity guid.</param>
        /// <returns>The Host Workpaper Entity.</returns>
        public IHostWorkpaperEntity GetHostWorkpaper(TrialBalanceGuid trialBalanceGuid)
        {
            // Context.Instance is disposed at the end of this block, so the workpaper host must be
            // fetched before leaving it; the returned entity is what outlives the context.
            using (var context = Context.Instance)
            {
                // The host lookup is scoped to the local file room the user is logged into, so the
                // same trial balance GUID can yield a different host workpaper in another file
                // room.
                var loggedInLocalFileRoomGuid = context.LoggedInLocalFileRoom.LocalFileRoomGuid;
                var returnWorkpaper = context.ProductBridge.GetWorkpaperHost(loggedInLocalFileRoomGuid, trialBalanceGuid);
                return returnWorkpaper;
            }
        }

        /// <summary>
        /// Gets all Journal Entry Lines.
        /// </summary>
        /// <param name="trialBalance">The parent trial balance entity.</param>
        /// <returns>A List of _Data Model Journal Entry Lines.</returns>
        public List<JournalEntryDetailDataModel> GetJournalEntryLineDataModels(ITrialBalanceEntity trialBalance)
        {
            // Lines are returned as raw data models so that they can be loaded once and handed to
            // AllJournalEntryHeaders, which needs them to build each header.
            return _journalEntryDataQueries.GetAllLines(trialBalance.DataModel);
        }

        #endregion // Child Entity Queries

        #region Child Data Model Queries

        /// <summary>
        /// Deprecated, we should use strongly type entities: Use TrialBalanceEntity.Name.
        /// Gets a Trial Balance Name (or an empty string).
        /// Pass param eInfoWanted as 1, 2 or 3.
        /// </summary>
        /// <param name="binderGuid">The binder GUID.</param>
        /// <param name="workpaperGuid">The workpaper GUID.</param>
        /// <param name="eInfoWanted">The one-based ordinal designating which string to return.</param>
        /// <returns>Trial balance name when ordinal is 1, index when ordinal is 2, workpaper type when ordinal is 3, otherwise an empty string.</returns>
        public static string GetTBInfo(BinderGuid binderGuid, WorkpaperGuid workpaperGuid,
            TrialBalanceInfoIndex eInfoWanted)
        {
            // The binder and trial balance are resolved through a fresh context on each call; this
            // static method holds no state from any instance of this class.
            using (var context = Context.Instance)
            {
                // Both GUIDs must identify an existing binder and a trial balance inside it,
                // because the result is used below with no null check.
                var tbEntity = context.GetBinder(binderGuid).GetTrialBalance(workpaperGuid);
                // Starting from an empty string makes any unlisted TrialBalanceInfoIndex value
                // fall through to an empty result instead of failing.
                var sReturn = string.Empty;

                // filter on requested information
                switch (eInfoWanted)
                {
                    // Ordinal 1 in the summary maps to this case.
                    case TrialBalanceInfoIndex.GetTrialBalanceName:
                        sReturn = tbEntity.Name;
                        break;

                    // Ordinal 2 in the summary maps to this case.
                    case TrialBalanceInfoIndex.GetTrialBalanceIndex:
                        sReturn = tbEntity.Index;
                        break;
                    // Ordinal 3 in the summary maps to this case.
                    case TrialBalanceInfoIndex.GetWorkpaperType:
                        // The workpaper type enum is returned as its underlying integer text,
                        // formatted with the invariant culture so the digits do not depend on the
                        // user's regional settings.
                        sReturn = ((int)tbEntity.WorkpaperType).ToString(CultureInfo.InvariantCulture);
                        break;
                }

                // Returned inside the using block so the entity is read before the context is
                // disposed.
                return sReturn;
            }
        }

        /// <summary>
        /// Loads all trial balance last update data models.
        /// </summary>
        /// <param name="trialBalanceDataModel">The parent trial balance data model.</param>
        /// <returns>A list of _Trial Balance Last Update (DataModels).</returns>
        public List<TrialBalanceLastUpdateDataModel> GetAllTrialBalanceLastUpdates(TrialBalanceDataModel trialBalanceDataModel)
        {
            // Last update rows are returned as data models without wrapping them in entities.
            return _trialBalanceLastUpdateDataQueries.GetAll(trialBalanceDataModel);
        }
        #endregion // Child Data Model Queries

        #region HelperMethods and LinqQueries

        /// <summary>
        /// The private helpers below only forward to the entity factory; each mirrors the lambda
        /// used in the matching All method.
        /// </summary>
        IAccountTypeEntity GetAccountType(AccountTypeDataModel dm)
        {
            return _entityFactory.CreateAccountType(dm);
        }

        IAccountClassEntity GetAccountClass(AccountClassDataModel dm)
        {
            return _entityFactory.CreateAccountClass(dm);
        }

        IFundTypeEntity GetFundType(FundTypeDataModel d)
        {
            return _entityFactory.CreateFundType(d);
        }

        IBalanceTypeEntity GetBalanceType(BalanceTypeDataModel d)
        {
            return _entityFactory.CreateBalanceType(d);
        }

        IWriteUpJournalTypeEntity GetWriteUpJournalType(WriteUpJournalTypeDataModel d)
        {
            return _entityFactory.CreateWriteUpJournalEntryType(d);
        }

        IWriteUpJournalSettingEntity GetWriteUpJournalSetting(WriteUpJournalSettingDataModel d)
        {
            return _entityFactory.CreateWriteUpJournalSetting(d);
        }

        #endregion
    }
}
