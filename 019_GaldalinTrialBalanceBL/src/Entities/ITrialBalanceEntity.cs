/*
 * Declares the trial balance aggregate: its GUID, data model, every child collection (grouping
 * lists, accounts, views, types, classes, funds, periods, columns, journals, write-up data,
 * workpaper references), its tax interface and seven balance cubes. Collections are exposed only
 * as IEnumerable, so the interface offers no way to change them except the Handle overloads, one
 * per request type. Through its base interfaces it also carries the host workpaper's identity and
 * state.
 */
using Galdalin.TrialBalance.BL.EntityLists;
using Galdalin.TrialBalance.BL.Entities.Balances;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.BL.Models.WriteupJournal;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Entities
{
  /// <summary>
  /// Inherits every member of IHostWorkpaperEntity, so the trial balance answers for its host
  /// workpaper's binder, name and trash, conflict and read-only state.
  /// </summary>
  public interface ITrialBalanceEntity : ILazyEntity, IHostWorkpaperEntity
  {
    TrialBalanceGuid TrialBalanceGuid { get; }

    TrialBalanceDataModel DataModel { get; }

    /// <summary>
    /// Each collection is read-only as declared; use the matching Handle request to add, change or
    /// delete items.
    /// </summary>
    IEnumerable<IGroupingListEntity> GroupingLists { get; }

    IEnumerable<IAccountEntity> Accounts { get; }

    IEnumerable<ITbviewEntity> Tbviews { get; }

    IEnumerable<IAccountTypeEntity> AccountTypes { get; }

    IEnumerable<IAccountClassEntity> AccountClasses { get; }

    IEnumerable<IRatioClassEntity> RatioClasses { get; }

    IEnumerable<ISubsidiaryEntity> Subsidiaries { get; }

    IEnumerable<IFundTypeEntity> FundTypes { get; }

    IEnumerable<IFundEntity> Funds { get; }

    IEnumerable<IFundSubTypeEntity> FundSubTypes { get; }

    IEnumerable<IBalanceTypeEntity> BalanceTypes { get; }

    IEnumerable<IPriorPeriodEntity> PriorPeriods { get; }

    IEnumerable<IColumnEntity> Columns { get; }

    IEnumerable<IJournalEntryTypeEntity> JournalEntryTypes { get; }

    IEnumerable<IJournalEntryEntity> JournalEntries { get; }

    IEnumerable<IWriteUpJournalEntryEntity> WriteUpJournalEntries { get; }

    IEnumerable<IWriteUpJournalTypeEntity> WriteUpJournalTypes { get; }

    IEnumerable<IWriteUpJournalSettingEntity> WriteUpJournalSettings { get; }

    IEnumerable<IWorkpaperReferenceEntity> WorkpaperReferences { get; }

    /// <summary>
    /// A single tax interface rather than a collection.
    /// </summary>
    ITaxSoftwareInterfaceEntity TaxSoftwareInterface { get; }

    /// <summary>
    /// Each cube holds one balance list per period balance type column. The cubes differ only in
    /// the key of a balance: account, subgroup, group, or a grouping list paired with a ratio
    /// class, account class or account type.
    /// </summary>
    IBalanceCube<IAccountEntity> AccountBalances { get; }

    IBalanceCube<ISubgroupEntity> SubgroupBalances { get; }

    /// <summary>
    /// Keyed by IGroupEntity like GroupBalances, so the two cubes can hold different balances for
    /// the same group.
    /// </summary>
    IBalanceCube<IGroupEntity> GroupSubgroupNoneBalances { get; }

    IBalanceCube<IGroupEntity> GroupBalances { get; }

    /// <summary>
    /// Tuple keys compare by their items, so a lookup must use a grouping list and class equal to
    /// those stored.
    /// </summary>
    IBalanceCube<Tuple<IGroupingListEntity, IRatioClassEntity>> RatioClassBalances { get; }

    IBalanceCube<Tuple<IGroupingListEntity, IAccountClassEntity>> AccountClassBalances { get; }

    IBalanceCube<Tuple<IGroupingListEntity, IAccountTypeEntity>> AccountTypeBalances { get; }

    /// <summary>
    /// These three flags sit beside TrialBalanceType as separate properties.
    /// </summary>
    bool IsConsolidated { get; }

    bool IsFund { get; }

    bool IsWriteUp { get; }

    bool DynaLinkStatus { get; }

    TrialBalanceType TrialBalanceType { get; }

    DateTime LastUpdateDtTm { get; }

    /// <summary>
    /// A list of last-update data models, separate from the single LastUpdateDtTm above.
    /// </summary>
    List<TrialBalanceLastUpdateDataModel> TablesLastUpdateDtTm { get; }

    void InitializeHostWorkpaper(IHostWorkpaperEntity hostWorkpaper);

    /// <summary>
    /// Grouping list requests: adding a consolidated grouping list and updating one.
    /// </summary>
    void Handle(ConsolidatedGroupingListAddRequest request);

    void Handle(GroupingListUpdateRequest request);

    /// <summary>
    /// Journal entry requests: new, add with lines, delete, and line update and add.
    /// </summary>
    void Handle(JournalEntryNewRequest request);

    void Handle(JournalEntryWithLinesAddRequest request);

    void Handle(JournalEntryDeleteRequest request);

    /// <summary>
    /// Column add and delete requests, which act on the Columns collection.
    /// </summary>
    void Handle(ColumnAddRequest request);

    void Handle(ColumnDeleteRequest request);

    void Handle(JournalEntryLineUpdateRequest request);

    void Handle(JournalEntryLineAddRequest request);

    void Reset();

    void Handle(LeadSheetFormatDeleteRequest request);

    /// <summary>
    /// The Consolidated requests cover the separate steps of consolidation: the round account,
    /// summing prior years, subsidiary columns and processing, prior periods, M-3 journal entries,
    /// grouping, DynaLink, default views, the M-3 booked balance column and accounts.
    /// ConsolidateRequest has its own overload.
    /// </summary>
    void Handle(ConsolidatedMappedAccountEnsureRoundAccountExistsRequest request);

    void Handle(ConsolidatedSumBalanceOfPriorYearsRequest request);

    void Handle(ConsolidatedSubsidiarySourceColumnsDeleteRequest request);

    void Handle(ConsolidatedSubsidiaryProcessRequest request);

    void Handle(ConsolidatedSubsidiariesClearExistingRequest request);

    void Handle(ConsolidatedSubsidiaryColumnsSetupRequest request);

    void Handle(ConsolidatedAddOrUpdatePriorPeriodsAndColumnsRequest request);

    void Handle(ConsolidatedPriorPeriodInsertRequest request);

    void Handle(ConsolidatedJournalEntryForM3ProcessRequest request);

    void Handle(ConsolidatedGroupingResortRequest request);

    void Handle(ConsolidatedGroupingListProcessRequest request);

    void Handle(ConsolidatedDynaLinkProcessRequest request);

    void Handle(ConsolidatedDefaultViewProcessRequest request);

    void Handle(ConsolidatedDefaultViewColumnsProcessRequest request);

    void Handle(ConsolidatedAddM3BookedBalanceColumnRequest request);

    void Handle(ConsolidatedAccountConsolidateRequest request);

    void Handle(ConsolidateRequest request);

    void Handle(ConsolidatedLeadSheetFormatUpdateRequest request);

    /// <summary>
    /// View requests handled at the trial balance level; the copy-all-columns and update requests
    /// also have overloads on ITbviewEntity.
    /// </summary>
    void Handle(TbviewAddRequest request);

    void Handle(TbviewCopyAllColumnsRequest request);

    void Handle(TbviewDeleteRequest request);

    void Handle(TbviewUpdateRequest request);

    /// <summary>
    /// Write-up journal requests: balance updates, type save and delete, options save, and entry
    /// add, update and delete.
    /// </summary>
    void Handle(WriteupJournalUpdateBalancesRequest request);

    void Handle(WriteupJournalTypeDeleteRequest request);

    void Handle(WriteupJournalOptionsSaveRequest request);

    void Handle(WriteupJournalEntryDeleteRequest request);

    void Handle(WriteupJournalTypeSaveRequest request);

    void Handle(WriteupJournalEntryAddRequest request);

    void Handle(WriteupJournalEntryUpdateRequest request);

    void Handle(QuikLinkDynaLinkBreakRequest request);

    /// <summary>
    /// The same request type is also handled by IWorkpaperReferenceEntity.
    /// </summary>
    void Handle(WpRefAddUpdateorDeleteRequest request);

    void Handle(BalanceUpdateRequest request);

    /// <summary>
    /// Bulk account requests: inserting accounts, setting an account's fund and mapping accounts to
    /// groupings.
    /// </summary>
    void Handle(AccountBulkInsertRequest request);

    void Handle(AccountUpdateFundRequest request);

    void Handle(BulkMapAccountGroupingRequest request);
  }
}
