// Interfaces that 019's entity and query classes implement and that its factories and callers use; their source is
// not in the tree. Each holds the members its implementing class gives and its callers call.
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.EntityLists
{
    /// <summary>An entity that loads its data when first asked (items of a LazyEntityList).</summary>
    public interface ILazyEntity
    {
    }
}

namespace Galdalin.TrialBalance.BL.Entities
{
    /// <summary>The user signed in to the product (members are static on CurrentUserEntity).</summary>
    public interface ICurrentUserEntity
    {
    }

    /// <summary>The firm a file room belongs to.</summary>
    public interface IFirmEntity
    {
    }

    /// <summary>One subsidiary trial balance that feeds a consolidated trial balance.</summary>
    public interface IConsolidatedSubsidiaryEntity
    {
        long SubsidiaryGroupingListIntId { get; }
        short SubsidiaryBalanceTypePeriodMappingIntId { get; }
        short ConsolidateBalanceTypePeriodMappingIntId { get; }
        short ConsolidationLevel { get; }
        string UseNameInThisTrialBalanceFlg { get; }
        short NumberOfPriorPeriodsToImport { get; }
        short Sequence { get; }
        short RoundToNearestDigit { get; }
        AlternateWorkpaperGuid SubsidiaryDocGuid { get; }
        ITrialBalanceEntity ConsolidatedTrialBalance { get; }
        ITrialBalanceEntity SubsidiaryTrialBalance { get; }
        IGroupingListEntity SubsidiaryGroupingList { get; }
    }
}

namespace Galdalin.TrialBalance.BL.Queries
{
    /// <summary>Queries of the view column entities.</summary>
    public interface IViewColumnEntityQueries
    {
    }

    /// <summary>Queries of the account entities.</summary>
    public interface IAccountEntityQueries
    {
    }

    /// <summary>Queries of the write-up journal entry entities.</summary>
    public interface IWriteUpJournalEntryQueries
    {
    }

    /// <summary>Queries of the staff (current user) entity (members are static on CurrentUserEntityQueries).</summary>
    public interface IStaffEntityQueries
    {
    }
}
