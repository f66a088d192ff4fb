/*
 * Declares the factory that turns stored data models and ids into business entities. Creators are
 * grouped by where their data models come from: WmAdmin for file rooms, clients, binders and
 * workpapers; TbBin for trial balances and what hangs off them; Aoptx for tax vendors, lines and
 * option codes; AoConvert for conversion tables. Most creators take a parent entity as an
 * argument, so the parent has to be built before its children.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities.Balances;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;
using Galdalin.TrialBalance.Data.DataModels.AoConvert;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.DataModels.TaxSoftwareInterface;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Data.DataModels;


namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IEntityFactory
    {
        #region WmAdmin
        ILocalFileRoomEntity CreateLocalFileRoom(FileRoomGuid lfrGuid);
        /// <summary>
        /// A client can be built from its guid alone, or from a ClientDataModel that is already
        /// loaded.
        /// </summary>
        IClientEntity CreateClient(ClientGuid clientGuid);
        IClientEntity CreateClient(ClientDataModel clientDataModel);
        /// <summary>
        /// Binders always need their local file room; the first overload takes only a guid, the
        /// second a Data.DataModels.BinderDataModels instance.
        /// </summary>
        IBinderEntity CreateBinder(ILocalFileRoomEntity localFileRoom, BinderGuid binderGuid);
        IBinderEntity CreateBinder(ILocalFileRoomEntity localFileRoom, Data.DataModels.BinderDataModels binderGuid);
        /// <summary>
        /// Workpapers are created under a binder, either from loaded data models or from a guid.
        /// </summary>
        IWorkpaperEntity CreateWorkpaper(IBinderEntity binder, WorkpaperDataModels dataModels);
        IWorkpaperEntity CreateWorkpaper(IBinderEntity binder, WorkpaperGuid workpaperGuid);
        /// <summary>
        /// Conflict workpapers follow the same binder plus data-or-guid pattern with their own data
        /// models, yet they return the ordinary IWorkpaperEntity.
        /// </summary>
        IWorkpaperEntity CreateConflictWorkpaper(IBinderEntity binder, ConflictWorkpaperDataModels dataModels);
        IWorkpaperEntity CreateConflictWorkpaper(IBinderEntity binder, WorkpaperGuid workpaperGuid);
        #endregion WmAdmin

        #region TbBin
        /// <summary>
        /// The trial balance needs only its guid; most TbBin creators below take it, or one of its
        /// children, as the parent.
        /// </summary>
        ITrialBalanceEntity CreateTrialBalance(TrialBalanceGuid trialBalanceGuid);
        IGroupingListEntity CreateGroupingList(ITrialBalanceEntity trialBalance, GroupingListDataModel groupingListDataModel);
        IAccountEntity CreateAccount(ITrialBalanceEntity trialBalance, AccountDataModel accountDataModel);
        ITbviewEntity CreateView(ITrialBalanceEntity trialBalance, TbviewDataModel tbviewDataModel);
        IViewColumnEntity CreateViewColumn(ITrialBalanceEntity trialBalance, ViewColumnDataModel viewColumnDataModel);
        /// <summary>
        /// Account types and account classes are built from their data models alone, unlike ratio
        /// classes just below, which are tied to a trial balance.
        /// </summary>
        IAccountTypeEntity CreateAccountType(AccountTypeDataModel dataModel);
        IAccountClassEntity CreateAccountClass(AccountClassDataModel accountClassDataModel);
        IRatioClassEntity CreateRatioClass(ITrialBalanceEntity trialBalance, RatioClassDataModel ratioClassDataModel);
        /// <summary>
        /// Builds a top-level group from its own data model, its subgroups' data models and the
        /// account mappings, so one call supplies everything the group and its children are built
        /// from.
        /// </summary>
        IGroupEntity CreateFirstLevelGrouping(IGroupingListEntity groupingList, GroupingDataModel groupingDataModel,
                                              List<GroupingDataModel> subgroupDataModels,
                                              List<MapAccountGroupingDataModel> mapAccounts);
        /// <summary>
        /// Second-level groupings hang off an existing group; the overload with mapAccounts also
        /// receives account mappings for the subgroup.
        /// </summary>
        ISubgroupEntity CreateSecondLevelGrouping(IGroupEntity group, GroupingDataModel groupingDataModel);
        ISubgroupEntity CreateSecondLevelGrouping(IGroupEntity group, GroupingDataModel groupingDataModel,
                                                  List<MapAccountGroupingDataModel> mapAccounts);
        /// <summary>
        /// Fund types need no trial balance, while funds and fund subtypes are each tied to one.
        /// </summary>
        IFundTypeEntity CreateFundType(FundTypeDataModel fundTypeDataModel);
        IFundEntity CreateFund(ITrialBalanceEntity trialBalanceEntity, FundDataModel fundDataModel);
        IFundSubTypeEntity CreateFundSubType(ITrialBalanceEntity trialBalanceEntity,
                                             FundSubTypeDataModel fundSubTypeDataModel);
        IBalanceTypeEntity CreateBalanceType(BalanceTypeDataModel balanceTypeDataModel);
        IPriorPeriodEntity CreatePriorPeriod(ITrialBalanceEntity trialBalanceEntity,
                                             PriorPeriodDataModel priorPeriodDataModel);
        /// <summary>
        /// Builds a column entity for the trial balance from a ColumnDataModel.
        /// </summary>
        IColumnEntity CreateBalanceTypePeriodMapping(ITrialBalanceEntity trialBalanceEntity,
                                                     ColumnDataModel columnDataModel);
        /// <summary>
        /// Takes two trial balances of the same type, the consolidated one first and the subsidiary
        /// second. Passing them in the wrong order still compiles but links them the wrong way
        /// round.
        /// </summary>
        ISubsidiaryEntity CreateSubsidiary(ITrialBalanceEntity consolidatedTrialBalanceEntity,
                                           ITrialBalanceEntity subsidiaryTrialBalance,
                                           ConsolidationDataModel consolidationDataModel);
        IJournalEntryTypeEntity CreateJournalEntryType(ITrialBalanceEntity trialBalanceEntity,
                                                       JournalEntryTypeDataModel journalEntryTypeDataModel);
        /// <summary>
        /// A journal entry header is built together with its detail data models in one call, while
        /// CreateJournalEntryDetail builds a single line under an existing entry.
        /// </summary>
        IJournalEntryEntity CreateJournalEntryHeader(ITrialBalanceEntity trialBalanceEntity,
                                                     JournalEntryHeaderDataModel journalEntryHeaderDataModel,
                                                     List<JournalEntryDetailDataModel> journalEntryLineDataModels);
        IJournalEntryLineEntity CreateJournalEntryDetail(IJournalEntryEntity journalEntryEntity,
                                                         JournalEntryDetailDataModel journalEntryDetailDataModel);
        /// <summary>
        /// Write-up journal types and settings are built from data models alone. Write-up entries
        /// and workpaper references take the trial balance as the second argument, after the data
        /// model.
        /// </summary>
        IWriteUpJournalTypeEntity CreateWriteUpJournalEntryType(WriteUpJournalTypeDataModel dataModel);
        IWriteUpJournalEntryEntity CreateWriteUpJournalEntry(WriteUpJournalEntryDataModel dataModel,
                                                             ITrialBalanceEntity trialBalance);
        IWriteUpJournalSettingEntity CreateWriteUpJournalSetting(
            WriteUpJournalSettingDataModel writeUpJournalSettingDataModel);
        IWorkpaperReferenceEntity CreateWorkpaperReference(WorkPaperReferenceTextDataModel dataModel,
                                                           ITrialBalanceEntity trialBalance);
        /// <summary>
        /// Balance creators are generic over the item being balanced: T is the item itself, such as
        /// an account, group or tuple. The column says which balance is meant, and the second
        /// overload also carries a nullable raw amount.
        /// </summary>
        IBalance<T> CreateBalance<T>(IBalanceList<T> balanceList, T balance, IColumnEntity periodBalanceType);
        IBalance<T> CreateBalance<T>(IBalanceList<T> balanceList, T balance, IColumnEntity periodBalanceType,
                                     decimal? rawBalance);
        /// <summary>
        /// A balance list is built for one column within a cube.
        /// </summary>
        IBalanceList<T> CreateBalanceList<T>(IBalanceCube<T> cube, IColumnEntity periodBalanceType);
        /// <summary>
        /// Each cube creator returns a cube for one trial balance, keyed by a different item type.
        /// The ratio class, account class and account type cubes pair each class with its grouping
        /// list in a Tuple.
        /// </summary>
        IBalanceCube<IAccountEntity> CreateAccountBalanceCube(ITrialBalanceEntity trialBalance);
        IBalanceCube<ISubgroupEntity> CreateSubgroupBalanceCube(ITrialBalanceEntity trialBalance);
        IBalanceCube<IGroupEntity> CreateGroupSubgroupNoneBalanceCube(ITrialBalanceEntity trialBalance);
        IBalanceCube<IGroupEntity> CreateGroupBalanceCube(ITrialBalanceEntity trialBalance);
        IBalanceCube<System.Tuple<IGroupingListEntity, IRatioClassEntity>> CreateRatioClassBalanceCube(
            ITrialBalanceEntity trialBalance);
        IBalanceCube<System.Tuple<IGroupingListEntity, IAccountClassEntity>> CreateAccountClassBalanceCube(
            ITrialBalanceEntity trialBalance);
        IBalanceCube<System.Tuple<IGroupingListEntity, IAccountTypeEntity>> CreateAccountTypeBalanceCube(
            ITrialBalanceEntity trialBalance);
        #endregion TbBin

        #region Aoptx
        /// <summary>
        /// Aoptx creators need only their data models and no parent entity.
        /// </summary>
        ITaxVendorEntity CreateTaxVendor(TaxVendorDataModel dataModel);
        ITaxVendorYearEntity CreateAoptxVendorYear(TaxVendorYearDataModel dataModel);
        ITaxLineEntity CreateTaxLine(TaxLineDataModel dataModel);
        ITaxOptionCodeEntity CreateTaxOptionCode(TaxOptionCodeDataModel dataModel);
        #endregion Aoptx

        #region AoConvert
        /// <summary>
        /// Conversion creators also need no parent, except CreateTaxSoftwareInterface, which ties
        /// its data model to a trial balance.
        /// </summary>
        IConversionTableEntity CreateConversionTable(ConversionTableDataModel dataModel);
        ITaxGroupingConversionEntity CreateTaxGroupingConversion(TaxGroupingConversionDataModel dataModel);
        IClassificationConversionEntity CreateClassificationConversion(ClassificationConversionDataModel dataModel);
        ITaxSoftwareInterfaceEntity CreateTaxSoftwareInterface(ITrialBalanceEntity trialBalance, TaxSoftwareInterfaceDataModel dataModel);
        #endregion
    }
}
