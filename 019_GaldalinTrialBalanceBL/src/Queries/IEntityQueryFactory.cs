/*
 * Hands out the query object for each kind of entity from one factory, and the balance queries in
 * it are generic over their key type.
 */
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries.Balances;
using System;

namespace Galdalin.TrialBalance.BL.Queries
{
    public interface IEntityQueryFactory
    {
        IBinderEntityQueries CreateBinderEntityQueries();

        IWorkpaperEntityQueries CreateWorkpaperEntityQueries();

        ITrialBalanceEntityQueries CreateTrialBalanceEntityQueries();

        IGroupingListEntityQueries CreateGroupingListEntityQueries();

        IAccountEntityQueries CreateAccountEntityQueries();

        ITbviewEntityQueries CreateTbviewEntityQueries();

        IViewColumnEntityQueries CreateViewColumnQueries();

        IJournalEntryEntityQueries CreateJournalEntryQueries();

        IAoptxQueries CreateAoptxQueries();

        IAoConvertQueries CreateAoConvertQueries();

        IClientEntityQueries CreateClientQueries();

        ILocalFileRoomEntityQueries CreateLocalFileRoomQueries();

        IConflictWorkpaperEntityQueries CreateConflictWorkpaperEntityQueries();

        IBalanceQueries<IAccountEntity> CreateAccountBalanceQueries();

        IBalanceQueries<ISubgroupEntity> CreateSubgroupBalanceQueries();

        /// <summary>
        /// Returns the same interface type as CreateGroupBalanceQueries, so the type does not tell
        /// the two apart; a caller gets the group-subgroup-none variant only by calling this
        /// method.
        /// </summary>
        IBalanceQueries<IGroupEntity> CreateGroupSubgroupNoneBalanceQueries();

        IBalanceQueries<IGroupEntity> CreateGroupBalanceQueries();

        /// <summary>
        /// Ratio class, account class and account type balances are keyed by a tuple of grouping
        /// list and class or type, so one class can hold a separate balance under each grouping
        /// list.
        /// </summary>
        IBalanceQueries<Tuple<IGroupingListEntity, IRatioClassEntity>> CreateRatioClassBalanceQueries();

        IBalanceQueries<Tuple<IGroupingListEntity, IAccountClassEntity>> CreateAccountClassBalanceQueries();

        IBalanceQueries<Tuple<IGroupingListEntity, IAccountTypeEntity>> CreateAccountTypeBalanceQueries();
    }
}
