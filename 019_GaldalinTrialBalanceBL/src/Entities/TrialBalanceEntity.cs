/*
 * Represents one trial balance whose related data (accounts, grouping lists, views, columns,
 * funds, journal entries, write-up journal data and balance cubes) is read through lazy
 * properties. Most lists come from ITrialBalanceEntityQueries, which is given this entity and
 * usually DataModel, so DataModel is loaded before any of them. The balance cubes are built by
 * IEntityFactory from this entity. Handle methods respond to request types by calling Reset on the
 * properties whose data the request changes, and some reset everything. The host workpaper members
 * forward to a workpaper that is either passed in or fetched by query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Aspects;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Entities.Balances;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.BL.EntityLists;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.BL.Models.WriteupJournal;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Entities
{
	public class TrialBalanceEntity : LazyEntity<TrialBalanceGuid>,
	                                  ITrialBalanceEntity,
	                                  ILazyEntity,
	                                  IHostWorkpaperEntity
	{
		/// <summary>
		/// Builds the balance cubes; each factory call receives this entity as its source.
		/// </summary>
		private readonly IEntityFactory _entityFactory;
		/// <summary>
		/// Supplies every list loader; most loaders also receive DataModel, so that model is
		/// fetched first.
		/// </summary>
		private readonly ITrialBalanceEntityQueries _entityQueries;

		/// <summary>
		/// Each lazy list is read only through its public property's Get call with a loader, and
		/// Reset is called on it when a handled request changes its data.
		/// </summary>
		private readonly LazyProperty<List<IAccountClassEntity>> _accountClasses;
		private readonly LazyProperty<List<IAccountEntity>> _accounts;
		private readonly LazyProperty<List<IAccountTypeEntity>> _accountTypes;
		private readonly LazyProperty<List<IBalanceTypeEntity>> _balanceTypes;
		private readonly LazyProperty<List<IColumnEntity>> _columns;
		private readonly LazyProperty<TrialBalanceDataModel> _dataModel;
		private readonly LazyProperty<List<IFundEntity>> _funds;
		private readonly LazyProperty<List<IFundSubTypeEntity>> _fundSubTypes;
		private readonly LazyProperty<List<IFundTypeEntity>> _fundTypes;
		private readonly LazyProperty<List<IGroupingListEntity>> _groupingLists;
		/// <summary>
		/// Can be filled directly through Initialize by the four-argument constructor or
		/// InitializeHostWorkpaper; otherwise the HostWorkpaper getter supplies a query loader.
		/// </summary>
		private readonly SemiEagerProperty<IHostWorkpaperEntity> _hostWorkpaper;
		/// <summary>
		/// Raw detail rows, kept private; JournalEntries builds its headers from these rows.
		/// </summary>
		private readonly LazyProperty<List<JournalEntryDetailDataModel>> _journalEntryLines;
		private readonly LazyProperty<List<IJournalEntryEntity>> _journalEntries;
		private readonly LazyProperty<List<IJournalEntryTypeEntity>> _journalEntryTypes;
		private readonly LazyProperty<List<IPriorPeriodEntity>> _priorPeriods;
		private readonly LazyProperty<List<IRatioClassEntity>> _ratioClasses;
		private readonly LazyProperty<List<ISubsidiaryEntity>> _subsidiaries;
		private readonly LazyProperty<ITaxSoftwareInterfaceEntity> _taxSoftwareInterface;
		private readonly LazyProperty<List<ITbviewEntity>> _tbviews;
		private readonly LazyProperty<List<IWriteUpJournalEntryEntity>> _writeUpJournalEntries;
		private readonly LazyProperty<List<IWriteUpJournalSettingEntity>> _writeUpJournalSettings;
		private readonly LazyProperty<List<IWriteUpJournalTypeEntity>> _writeUpJournalTypes;
		private readonly LazyProperty<List<IWorkpaperReferenceEntity>> _workpaperReferences;

		/// <summary>
		/// Balance cubes keyed by account, subgroup, group, or a grouping list paired with a ratio
		/// class, account class or account type.
		/// </summary>
		private readonly LazyProperty<IBalanceCube<IAccountEntity>> _accountBalances;
		private readonly LazyProperty<IBalanceCube<ISubgroupEntity>> _subgroupBalances;
		private readonly LazyProperty<IBalanceCube<IGroupEntity>> _groupSubgroupNoneBalances;
		private readonly LazyProperty<IBalanceCube<IGroupEntity>> _groupBalances;
		private readonly LazyProperty<IBalanceCube<Tuple<IGroupingListEntity, IRatioClassEntity>>> _ratioclassBalances;
		private readonly LazyProperty<IBalanceCube<Tuple<IGroupingListEntity, IAccountClassEntity>>> _accountClassBalances;
		private readonly LazyProperty<IBalanceCube<Tuple<IGroupingListEntity, IAccountTypeEntity>>>
			_accountTypeBalances;


		#region Constructors

		/// <summary>
		/// Runs the three-argument constructor first so _hostWorkpaper exists, then sets it
		/// directly, so HostWorkpaper does not need the GetHostWorkpaper query.
		/// </summary>
		public TrialBalanceEntity(
			TrialBalanceGuid trialBalanceGuid,
			IEntityFactory entityFactory,
			ITrialBalanceEntityQueries tbEntityQueries,
			IHostWorkpaperEntity hostWorkpaper) : this(trialBalanceGuid, entityFactory, tbEntityQueries) =>
			_hostWorkpaper.Initialize(hostWorkpaper);

		/// <summary>
		/// Only creates empty property holders; no query or factory call runs during construction.
		/// </summary>
		public TrialBalanceEntity(TrialBalanceGuid trialBalanceGuid, IEntityFactory entityFactory, ITrialBalanceEntityQueries tbEntityQueries)
			: base(trialBalanceGuid)
		{
			_entityFactory = entityFactory;
			_entityQueries = tbEntityQueries;

			_accountClasses = new LazyProperty<List<IAccountClassEntity>>();
			_accounts = new LazyProperty<List<IAccountEntity>>();
			_accountTypes = new LazyProperty<List<IAccountTypeEntity>>();
			_balanceTypes = new LazyProperty<List<IBalanceTypeEntity>>();
			_columns = new LazyProperty<List<IColumnEntity>>();
			_dataModel = new LazyProperty<TrialBalanceDataModel>();
			_funds = new LazyProperty<List<IFundEntity>>();
			_fundSubTypes = new LazyProperty<List<IFundSubTypeEntity>>();
			_fundTypes = new LazyProperty<List<IFundTypeEntity>>();
			_groupingLists = new LazyProperty<List<IGroupingListEntity>>();
			_hostWorkpaper = new SemiEagerProperty<IHostWorkpaperEntity>();
			_journalEntryLines = new LazyProperty<List<JournalEntryDetailDataModel>>();
			_journalEntries = new LazyProperty<List<IJournalEntryEntity>>();
			_journalEntryTypes = new LazyProperty<List<IJournalEntryTypeEntity>>();
			_priorPeriods = new LazyProperty<List<IPriorPeriodEntity>>();
			_ratioClasses = new LazyProperty<List<IRatioClassEntity>>();
			_subsidiaries = new LazyProperty<List<ISubsidiaryEntity>>();
			_taxSoftwareInterface = new LazyProperty<ITaxSoftwareInterfaceEntity>();
			_tbviews = new LazyProperty<List<ITbviewEntity>>();
			_writeUpJournalEntries = new LazyProperty<List<IWriteUpJournalEntryEntity>>();
			_writeUpJournalSettings = new LazyProperty<List<IWriteUpJournalSettingEntity>>();
			_writeUpJournalTypes = new LazyProperty<List<IWriteUpJournalTypeEntity>>();
			_workpaperReferences = new LazyProperty<List<IWorkpaperReferenceEntity>>();

			_accountBalances = new LazyProperty<IBalanceCube<IAccountEntity>>();
			_subgroupBalances = new LazyProperty<IBalanceCube<ISubgroupEntity>>();
			_groupSubgroupNoneBalances = new LazyProperty<IBalanceCube<IGroupEntity>>();
			_groupBalances = new LazyProperty<IBalanceCube<IGroupEntity>>();
			_ratioclassBalances = new LazyProperty<IBalanceCube<Tuple<IGroupingListEntity, IRatioClassEntity>>>();
			_accountClassBalances = new LazyProperty<IBalanceCube<Tuple<IGroupingListEntity, IAccountClassEntity>>>();
			_accountTypeBalances = new LazyProperty<IBalanceCube<Tuple<IGroupingListEntity, IAccountTypeEntity>>>();
		}

		#endregion // Constructors
		
		#region Lazy Reset
		
		/// <summary>
		/// Resets every lazy property, the host workpaper and all seven balance cubes included; the
		/// consolidation handlers below that rebuild broad parts of the trial balance call this.
		/// </summary>
		public void Reset()
		{	_accountClasses.Reset();
			_accounts.Reset();
			_accountTypes.Reset();
			_balanceTypes.Reset();
			_columns.Reset();
			_dataModel.Reset();
			_funds.Reset();
			_fundSubTypes.Reset();
			_fundTypes.Reset();
			_groupingLists.Reset();
			_hostWorkpaper.Reset();
			_journalEntryLines.Reset();
			_journalEntries.Reset();
			_journalEntryTypes.Reset();
			_priorPeriods.Reset();
			_ratioClasses.Reset();
			_subsidiaries.Reset();
			_taxSoftwareInterface.Reset();
			_tbviews.Reset();
			_writeUpJournalEntries.Reset();
			_writeUpJournalSettings.Reset();
			_writeUpJournalTypes.Reset();
			_workpaperReferences.Reset();
			
			_accountBalances.Reset();
			_subgroupBalances.Reset();
			_groupSubgroupNoneBalances.Reset();
			_groupBalances.Reset();
			_ratioclassBalances.Reset();
			_accountClassBalances.Reset();
			_accountTypeBalances.Reset();
		}
		#endregion // Lazy Reset

		/// <summary>
		/// The Initialized check means the first workpaper set wins; a later call with a different
		/// workpaper is ignored.
		/// </summary>
		public void InitializeHostWorkpaper(IHostWorkpaperEntity hostWorkpaper)
		{
			if (!_hostWorkpaper.Initialized) _hostWorkpaper.Initialize(hostWorkpaper);
		}

		#region methods

        /// <summary>
        /// Handled with no Reset call, so no cached data changes for this request.
        /// </summary>
        public void Handle(LeadSheetFormatDeleteRequest request) { }

        /// <summary>
        /// Resets only the accounts and grouping lists; the balance cubes are left as they are.
        /// </summary>
        public void Handle(ConsolidatedMappedAccountEnsureRoundAccountExistsRequest request)
        {
            _accounts.Reset();
            _groupingLists.Reset();
        }

        /// <summary>
        /// Clears everything, since summing prior-year balances touches data held by many
        /// properties.
        /// </summary>
        public void Handle(Models.Consolidate.ConsolidatedSumBalanceOfPriorYearsRequest request)
        {
            Reset();
        }

        public void Handle(ConsolidatedSubsidiarySourceColumnsDeleteRequest request)
        {
            Reset();
        }

        /// <summary>
        /// Only the subsidiary list is reset for subsidiary processing and clearing.
        /// </summary>
        public void Handle(ConsolidatedSubsidiaryProcessRequest request)
        {
            _subsidiaries.Reset();
        }

        public void Handle(ConsolidatedSubsidiariesClearExistingRequest request)
        {
            _subsidiaries.Reset();
        }

        public void Handle(ConsolidatedSubsidiaryColumnsSetupRequest request)
        {
            Reset();
        }

        public void Handle(ConsolidatedAddOrUpdatePriorPeriodsAndColumnsRequest request)
        {
            Reset();
        }

        public void Handle(ConsolidatedPriorPeriodInsertRequest request)
        {
            Reset();
        }

        public void Handle(ConsolidatedJournalEntryForM3ProcessRequest request)
        {
            Reset();
        }

        /// <summary>
        /// Resorting or processing groupings affects only the grouping lists here.
        /// </summary>
        public void Handle(ConsolidatedGroupingResortRequest request)
        {
            _groupingLists.Reset();
        }

        public void Handle(ConsolidatedGroupingListProcessRequest request)
        {
            _groupingLists.Reset();
        }

        public void Handle(ConsolidatedDynaLinkProcessRequest request)
        {
            Reset();
        }

        /// <summary>
        /// Default view changes reset only the views list.
        /// </summary>
        public void Handle(ConsolidatedDefaultViewProcessRequest request)
        {
            _tbviews.Reset();
        }

        public void Handle(ConsolidatedDefaultViewColumnsProcessRequest request)
        {
            _tbviews.Reset();
        }

        public void Handle(ConsolidatedAddM3BookedBalanceColumnRequest request)
        {
            Reset();
        }

        public void Handle(ConsolidatedAccountConsolidateRequest request)
        {
            Reset();
        }

        public void Handle(ConsolidateRequest request)
        {
            Reset();
        }
       
        public void Handle(ConsolidatedLeadSheetFormatUpdateRequest request) { }
		
		#endregion

		/// <summary>
		/// Loaded from the entity and this entity only; reading JournalEntries calls this first, so
		/// headers are built from the current lines.
		/// </summary>
		private List<JournalEntryDetailDataModel> JournalEntryLines => _journalEntryLines.Get(() => _entityQueries.GetJournalEntryLineDataModels(this));
	    /// <summary>
	    /// Every journal-entry handler below resets both this and JournalEntryLines together, so
	    /// headers are rebuilt from reloaded lines.
	    /// </summary>
	    public IEnumerable<IJournalEntryEntity> JournalEntries => _journalEntries.Get(() => _entityQueries.AllJournalEntryHeaders(this, JournalEntryLines));
	    public IEnumerable<IJournalEntryTypeEntity> JournalEntryTypes => _journalEntryTypes.Get(() => _entityQueries.AllJournalEntryTypes(this, DataModel));
	    public TrialBalanceGuid TrialBalanceGuid => base.Guid;

		#region interface implementation
		/// <summary>
		/// The null check runs inside the loader, so the exception reaches whichever property first
		/// needs DataModel, and most list properties do.
		/// </summary>
		public TrialBalanceDataModel DataModel => _dataModel.Get(() =>
		{
			TrialBalanceDataModel dm = _entityQueries.GetDataModel(base.Guid);
			if (null == dm) throw new Exception($"no data model for {TrialBalanceGuid}");
			return dm;
		});

		public IEnumerable<IGroupingListEntity> GroupingLists => _groupingLists.Get(() => _entityQueries.AllGroupingLists(this, DataModel));
		public IEnumerable<IAccountEntity> Accounts => _accounts.Get(() => _entityQueries.AllAccounts(this, DataModel));
		public IEnumerable<ITbviewEntity> Tbviews => _tbviews.Get(() => _entityQueries.AllViews(this, DataModel));
		public IEnumerable<IAccountTypeEntity> AccountTypes => _accountTypes.Get(() => _entityQueries.AllAccountTypes(this, DataModel));
		public IEnumerable<IAccountClassEntity> AccountClasses => _accountClasses.Get(() => _entityQueries.AllAccountClasses(this, DataModel));
		public IEnumerable<IRatioClassEntity> RatioClasses => _ratioClasses.Get(() => _entityQueries.AllRatioClasses(this, DataModel));

		/// <summary>
		/// The factory receives the whole entity, so the cube can draw on the other properties of
		/// this trial balance.
		/// </summary>
		public IBalanceCube<IAccountEntity> AccountBalances => _accountBalances.Get(() => _entityFactory.CreateAccountBalanceCube(this));
		
		public IBalanceCube<ISubgroupEntity> SubgroupBalances => _subgroupBalances.Get(() => _entityFactory.CreateSubgroupBalanceCube(this));
		
		public IBalanceCube<IGroupEntity> GroupSubgroupNoneBalances =>_groupSubgroupNoneBalances.Get(() =>  _entityFactory.CreateGroupSubgroupNoneBalanceCube(this));

		
		public IBalanceCube<IGroupEntity> GroupBalances => _groupBalances.Get(() => _entityFactory.CreateGroupBalanceCube(this));

		
		public IBalanceCube<Tuple<IGroupingListEntity, IRatioClassEntity>> RatioClassBalances => _ratioclassBalances.Get(() =>_entityFactory.CreateRatioClassBalanceCube(this));
		
		public IBalanceCube<Tuple<IGroupingListEntity, IAccountClassEntity>> AccountClassBalances => _accountClassBalances.Get(() =>_entityFactory.CreateAccountClassBalanceCube(this));
		

		public IBalanceCube<Tuple<IGroupingListEntity, IAccountTypeEntity>> AccountTypeBalances => _accountTypeBalances.Get(() =>_entityFactory.CreateAccountTypeBalanceCube(this));
		
		/// <summary>
		/// Derived from TrialBalanceType on each read, so it follows DataModel.
		/// </summary>
		public bool IsConsolidated => TrialBalanceType == TrialBalanceType.Consolidated;
		
		public IEnumerable<ISubsidiaryEntity> Subsidiaries => _subsidiaries.Get(() => _entityQueries.AllSubsidiaries(this, DataModel));

		public IEnumerable<IFundTypeEntity> FundTypes => _fundTypes.Get(() => _entityQueries.AllFundTypes(this, DataModel));
		public IEnumerable<IFundEntity> Funds => _funds.Get(() => _entityQueries.AllFunds(this, DataModel));
		public IEnumerable<IFundSubTypeEntity> FundSubTypes => _fundSubTypes.Get(() => _entityQueries.AllFundSubTypes(this, DataModel));

		public IEnumerable<IBalanceTypeEntity> BalanceTypes => _balanceTypes.Get(() => _entityQueries.AllBalanceTypes(this, DataModel));

		public IEnumerable<IPriorPeriodEntity> PriorPeriods => _priorPeriods.Get(() => _entityQueries.AllPriorPeriods(this, DataModel));

		public IEnumerable<IColumnEntity> Columns => _columns.Get(() => _entityQueries.AllColumns(this, DataModel));

		/// <summary>
		/// A null type id casts to a null TrialBalanceType?, and the ?? falls back to Regular; for
		/// example a data model with no type id is treated as a regular trial balance.
		/// </summary>
		public TrialBalanceType TrialBalanceType =>
			(TrialBalanceType?) DataModel.TrialBalanceTypeIntId ?? TrialBalanceType.Regular;

		/// <summary>
		/// Not cached: the query runs on every read, and Max throws if it returns no rows.
		/// </summary>
		public DateTime LastUpdateDtTm => _entityQueries.GetAllTrialBalanceLastUpdates(DataModel).Max(lrf => lrf.LastUpdatedDtTm);

		/// <summary>
		/// Keeps the newest row per table: rows for table 3 at an earlier and a later time plus one
		/// row for table 5 give two entries, table 3 at its later time and table 5 as is. Not
		/// cached, so the query runs on each read.
		/// </summary>
		public List<TrialBalanceLastUpdateDataModel> TablesLastUpdateDtTm => 
				_entityQueries.GetAllTrialBalanceLastUpdates(DataModel)
				.GroupBy(dm => dm.TableIntId)
				.Select(dmsForTable => dmsForTable.OrderByDescending(dm => dm.LastUpdatedDtTm).First())
				.ToList();

		public IEnumerable<IWriteUpJournalEntryEntity> WriteUpJournalEntries => _writeUpJournalEntries.Get(() => _entityQueries.AllWriteUpJournalEntries(this, DataModel));

		public IEnumerable<IWriteUpJournalTypeEntity> WriteUpJournalTypes => _writeUpJournalTypes.Get(() => _entityQueries.AllWriteUpJournalTypes(this, DataModel));

		public IEnumerable<IWriteUpJournalSettingEntity> WriteUpJournalSettings => _writeUpJournalSettings.Get(() => _entityQueries.AllWriteUpJournalSettings(this, DataModel));

		/// <summary>
		/// This loader and the tax software loader receive only the entity, not DataModel.
		/// </summary>
		public IEnumerable<IWorkpaperReferenceEntity> WorkpaperReferences => _workpaperReferences.Get(() => _entityQueries.AllWorkpaperReferences(this));

		public ITaxSoftwareInterfaceEntity TaxSoftwareInterface => _taxSoftwareInterface.Get(() => _entityQueries.GetTaxSoftwareInterface(this));

		public bool IsFund => TrialBalanceType == TrialBalanceType.Fund;

        #endregion // interface implementation


        /// <summary>
        /// Compared against the Writeup type, which the write-up journal handlers below feed.
        /// </summary>
        public bool IsWriteUp => TrialBalanceType == TrialBalanceType.Writeup;


        #region EntityLists

        /// <summary>
        /// Adding or updating a grouping list resets only the grouping lists.
        /// </summary>
        public void Handle(ConsolidatedGroupingListAddRequest request) { _groupingLists.Reset(); }

        public void Handle(GroupingListUpdateRequest request)         { _groupingLists.Reset(); }


        /// <summary>
        /// New entries, entries with lines, deletions and line edits all reset both the lines and
        /// the headers.
        /// </summary>
        public void Handle(JournalEntryNewRequest request)
        {
            _journalEntryLines.Reset();
            _journalEntries.Reset();
        }    
        

        public void Handle(JournalEntryWithLinesAddRequest request)
        {
            _journalEntryLines.Reset();
            _journalEntries.Reset();
        }

        public void Handle(JournalEntryDeleteRequest request) 
        {
            _journalEntryLines.Reset();
            _journalEntries.Reset();
        }

        /// <summary>
        /// Column adds and deletes reset only the columns list.
        /// </summary>
        public void Handle(ColumnAddRequest request)          { _columns.Reset(); }
        public void Handle(ColumnDeleteRequest request)       { _columns.Reset(); }


        public void Handle(JournalEntryLineUpdateRequest request)
        {
            _journalEntryLines.Reset();
            _journalEntries.Reset();
        }

        public void Handle(JournalEntryLineAddRequest request)
        {
            _journalEntryLines.Reset();
            _journalEntries.Reset();
        }

        /// <summary>
        /// Each view request resets the whole views list.
        /// </summary>
        public void Handle(TbviewAddRequest request)          { _tbviews.Reset(); }
        public void Handle(TbviewCopyAllColumnsRequest request) { _tbviews.Reset(); }
        public void Handle(TbviewDeleteRequest request)        { _tbviews.Reset(); }
        public void Handle(TbviewUpdateRequest request)        { _tbviews.Reset(); }

        /// <summary>
        /// Balance updates from the write-up journal reset nothing here.
        /// </summary>
        public void Handle(WriteupJournalUpdateBalancesRequest request) { }
        /// <summary>
        /// Deleting a type can affect its settings and entries, so all three write-up lists are
        /// reset.
        /// </summary>
        public void Handle(WriteupJournalTypeDeleteRequest request)
        {
            _writeUpJournalTypes.Reset();
            _writeUpJournalSettings.Reset();
            _writeUpJournalEntries.Reset();
        }

        public void Handle(WriteupJournalOptionsSaveRequest request)   { _writeUpJournalSettings.Reset(); }
        public void Handle(WriteupJournalEntryDeleteRequest request)   { _writeUpJournalEntries.Reset(); }
        public void Handle(WriteupJournalTypeSaveRequest request)      { _writeUpJournalTypes.Reset(); }
        public void Handle(WriteupJournalEntryAddRequest request)      { _writeUpJournalEntries.Reset(); }
        public void Handle(WriteupJournalEntryUpdateRequest request)   { _writeUpJournalEntries.Reset(); }

        /// <summary>
        /// Resets the interface that DynaLinkStatus reads, so the next status check loads it again.
        /// </summary>
        public void Handle(QuikLinkDynaLinkBreakRequest request)       { _taxSoftwareInterface.Reset(); }

        public void Handle(WpRefAddUpdateorDeleteRequest request)      { _workpaperReferences.Reset(); }

        /// <summary>
        /// Marks the account cube dirty instead of resetting it; reading AccountBalances here
        /// builds the cube first if it has not been built.
        /// </summary>
        public void Handle(BalanceUpdateRequest request)               { AccountBalances.SetDirty(); }
		/// <summary>
		/// New accounts change accounts and the account, subgroup and group cubes; the ratio class,
		/// account class and account type cubes are not reset.
		/// </summary>
		public void Handle(AccountBulkInsertRequest request)
		{
			_accounts.Reset();
			_accountBalances.Reset();
			_subgroupBalances.Reset();
			_groupSubgroupNoneBalances.Reset();
    		_groupBalances.Reset();
		}

		/// <summary>
		/// Remapping groupings affects only the group and subgroup cubes; the accounts and account
		/// cube stay.
		/// </summary>
		public void Handle(BulkMapAccountGroupingRequest request)
		{
			_groupBalances.Reset();
			_subgroupBalances.Reset();
			_groupSubgroupNoneBalances.Reset();
		}

		/// <summary>
		/// Fund changes on accounts reset the three fund lists and the accounts that refer to them.
		/// </summary>
		public void Handle(AccountUpdateFundRequest request)
		{
			_fundSubTypes.Reset();
			_fundTypes.Reset();
			_funds.Reset();
			_accounts.Reset();
		}


		#endregion // EntityLists

		#region IHostWorkpaperEntity

		/// <summary>
		/// Each member forwards to HostWorkpaper, so the first read can run GetHostWorkpaper when
		/// no workpaper was supplied.
		/// </summary>
		public BinderGuid         BinderGuid         => HostWorkpaper.BinderGuid;
		public string             Index              => HostWorkpaper.Index;
		public string             Name               => HostWorkpaper.Name;
		public IBinderEntity      Binder             => HostWorkpaper.Binder;
		public WorkpaperGuid      WorkpaperGuid      => HostWorkpaper.WorkpaperGuid;
		public AlternateWorkpaperGuid AlternateWorkpaperGuid => HostWorkpaper.AlternateWorkpaperGuid;
		public bool               IsTrash            => HostWorkpaper.IsTrash;
		public bool               IsConflict         => HostWorkpaper.IsConflict;
		public bool               IsInTrashOrConflict=> HostWorkpaper.IsInTrashOrConflict;
		public bool               IsReadOnly         => HostWorkpaper.IsReadOnly;
		public WorkpaperType      WorkpaperType      => HostWorkpaper.WorkpaperType;
		public string             FilePath           => HostWorkpaper.FilePath;

		#endregion // IHostWorkpaper

		#region props and methods

		/// <summary>
		/// Reading this loads TaxSoftwareInterface on first use.
		/// </summary>
		public bool                     DynaLinkStatus => TaxSoftwareInterface.IsDynaLinked;

		/// <summary>
		/// The loader queries by TrialBalanceGuid; a workpaper set through Initialize takes the
		/// place of that query.
		/// </summary>
		IHostWorkpaperEntity HostWorkpaper =>
			_hostWorkpaper.Get(() => _entityQueries.GetHostWorkpaper(TrialBalanceGuid));

		#endregion // props and methods
	}
}
