/*
 * Loads a trial balance's data model by guid and builds each collection of its entities from it.
 * Most builders take the trial balance entity together with its data model, so a caller fetches
 * the model once with GetDataModel and passes it to each call. Journal entry headers are the
 * exception: they are built from journal entry line data models, which
 * GetJournalEntryLineDataModels supplies for the same trial balance.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Infrastructure;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.BL.Queries
{
    public interface ITrialBalanceEntityQueries
    {
        TrialBalanceDataModel GetDataModel(TrialBalanceGuid trialBalanceGuid);

        List<IGroupingListEntity> AllGroupingLists(ITrialBalanceEntity trialBalance, TrialBalanceDataModel trialBalanceDataModel);

        List<IAccountEntity> AllAccounts(ITrialBalanceEntity trialBalance, TrialBalanceDataModel trialBalanceDataModel);

        List<ITbviewEntity> AllViews(ITrialBalanceEntity trialBalanceEntity, TrialBalanceDataModel trialBalance);

        List<IAccountTypeEntity> AllAccountTypes(ITrialBalanceEntity trialBalance, TrialBalanceDataModel trialBalanceDataModel);

        List<IAccountClassEntity> AllAccountClasses(ITrialBalanceEntity trialBalance, TrialBalanceDataModel trialBalanceDataModel);

        List<IRatioClassEntity> AllRatioClasses(ITrialBalanceEntity trialBalanceEntity, TrialBalanceDataModel trialBalanceDataModel);

        List<ISubsidiaryEntity> AllSubsidiaries(ITrialBalanceEntity trialBalanceEntity, TrialBalanceDataModel trialBalanceDataModel);

        List<IFundTypeEntity> AllFundTypes(ITrialBalanceEntity trialBalanceEntity, TrialBalanceDataModel trialBalanceDataModel);

        List<IFundEntity> AllFunds(ITrialBalanceEntity trialBalanceEntity, TrialBalanceDataModel trialBalanceDataModel);

        List<IFundSubTypeEntity> AllFundSubTypes(ITrialBalanceEntity trialBalanceEntity, TrialBalanceDataModel trialBalanceDataModel);

        List<IBalanceTypeEntity> AllBalanceTypes(ITrialBalanceEntity trialBalanceEntity, TrialBalanceDataModel trialBalanceDataModel);

        List<IPriorPeriodEntity> AllPriorPeriods(ITrialBalanceEntity trialBalanceEntity, TrialBalanceDataModel trialBalanceDataModel);

        List<IColumnEntity> AllColumns(ITrialBalanceEntity trialBalanceEntity, TrialBalanceDataModel trialBalanceDataModel);

        List<IJournalEntryTypeEntity> AllJournalEntryTypes(ITrialBalanceEntity trialBalanceEntity, TrialBalanceDataModel trialBalanceDataModel);

        /// <summary>
        /// Takes line data models rather than the trial balance data model, so pass the list
        /// returned by GetJournalEntryLineDataModels for this trial balance.
        /// </summary>
        List<IJournalEntryEntity> AllJournalEntryHeaders(ITrialBalanceEntity trialBalanceEntity,
            List<JournalEntryDetailDataModel> journalEntryLineDataModels);

        List<IWriteUpJournalEntryEntity> AllWriteUpJournalEntries(ITrialBalanceEntity trialBalanceEntity,
            TrialBalanceDataModel dataModel);

        List<IWriteUpJournalTypeEntity> AllWriteUpJournalTypes(ITrialBalanceEntity trialBalanceEntity, TrialBalanceDataModel dataModel);

        List<IWriteUpJournalSettingEntity> AllWriteUpJournalSettings(ITrialBalanceEntity trialBalanceEntity, TrialBalanceDataModel dataModel);

        /// <summary>
        /// Unlike the builders above, this method and the next take only the trial balance entity
        /// and need no data model from the caller.
        /// </summary>
        List<IWorkpaperReferenceEntity> AllWorkpaperReferences(ITrialBalanceEntity trialBalance);

        ITaxSoftwareInterfaceEntity GetTaxSoftwareInterface(ITrialBalanceEntity trialBalance);

        /// <summary>
        /// Keyed by trial balance guid alone, so it can be called before any entity or data model
        /// for that trial balance is loaded.
        /// </summary>
        IHostWorkpaperEntity GetHostWorkpaper(TrialBalanceGuid trialBalanceGuid);

        /// <summary>
        /// Works from the data model alone and returns raw last-update data models, not entities.
        /// </summary>
        List<TrialBalanceLastUpdateDataModel> GetAllTrialBalanceLastUpdates(TrialBalanceDataModel trialBalance);

        /// <summary>
        /// Returns raw line data models rather than entities; this is the input
        /// AllJournalEntryHeaders expects.
        /// </summary>
        List<JournalEntryDetailDataModel> GetJournalEntryLineDataModels(ITrialBalanceEntity trialBalance);
    }
}
