/*
 * Answers questions about binders in two ways. Instance methods pass lookups to the injected
 * binder data queries and, for a local file room, turn each data model into a binder entity
 * through the entity factory. Static helpers either ask AutoAppProxy for rights, access and the
 * last-sync text, or open a Context, find the binder by GUID and read its trial balance
 * workpapers. Each Context-based helper works inside a using block, so only GUIDs or booleans
 * leave the block. The four trial-balance list methods share one private helper that takes a
 * selector over the binder entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.Queries.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Queries
{
    public class BinderEntityQueries : IBinderEntityQueries
    {
        private readonly Galdalin.TrialBalance.Data.Queries.WmAdmin.IBinderDataQueries _binderDataQueries;
        private readonly Galdalin.TrialBalance.BL.Entities.IEntityFactory _entityFactory;
        private readonly Galdalin.TrialBalance.BL.Queries.IWorkpaperEntityQueries _workpaperEntityQueries;

        public BinderEntityQueries(IBinderDataQueries binderDataQueries, IWorkpaperEntityQueries workpaperEntityQueries, IEntityFactory entityFactory)
        {
            _binderDataQueries = binderDataQueries;
            _workpaperEntityQueries = workpaperEntityQueries;
            _entityFactory = entityFactory;
        }

        [Obsolete("try using entity graph")]
        bool IBinderEntityQueries.HasWriteupTB(BinderGuid binderGuid)
        {
            using (IContext context = Context.Instance)
            {
                // The answer is computed inside the using block, so the binder is read before the
                // context is disposed.
                return context.GetBinder(binderGuid).HasWriteUpTrialBalanceNotInTrashOrConflict();
            }
        }

        public Galdalin.TrialBalance.Data.DataModels.BinderDataModels GetDataModels(FileRoomGuid lfrGuid, BinderGuid binderGuid)
        {
            return _binderDataQueries.Get(lfrGuid, binderGuid);
        }

        public List<IBinderEntity> GetAllBinders(ILocalFileRoomEntity localFileRoom)
        {
            // One binder entity is built per data model returned for the file room's GUID, each
            // with the same localFileRoom, in the order the data query returns them.
            return _binderDataQueries.GetAll(localFileRoom.LocalFileRoomGuid).Select(dm => _entityFactory.CreateBinder(localFileRoom, dm)).ToList();
        }

        public static bool GetUserFreezeRight(BinderGuid binderGuid)
        {
            // The freeze and unfreeze checks both query the Workpaper right category and differ
            // only in which right they ask for.
            return AutoAppProxy.GetRight(binderGuid, UserRightCategory.Workpaper, UserRightWorkpaper.FreezeWorkpaper);
        }

        public static bool GetUserUnFreezeRight(BinderGuid binderGuid)
        {
            return AutoAppProxy.GetRight(binderGuid, UserRightCategory.Workpaper, UserRightWorkpaper.UnfreezeWorkpaper);
        }

        public static bool HasAccessRights(BinderGuid binderGuid)
        {
            return AutoAppProxy.HasBinderAccessRights(binderGuid);
        }

        public static WorkpaperGuid GetFirstTrialBalance(BinderGuid binderGuid)
        {
            using (IContext context = Context.Instance)
            {
                var firstTb = context.GetBinder(binderGuid).GetFirstTrialBalance();
                // The null-conditional operator makes a binder without a first trial balance
                // return null instead of throwing.
                return firstTb?.WorkpaperGuid;
            }
        }

        /// <summary>
        /// The binder's trial balance workpapers (all, consolidated, other than fund, write-up), as the binder entity
        /// lists them.
        /// </summary>
        public static WorkpaperGuidList GetAllTBs(BinderGuid binderGuid)
        {
            return GetTBs(binderGuid, binder => binder.GetTrialBalanceWorkpapers());
        }

        public static WorkpaperGuidList GetConsolTBs(BinderGuid binderGuid)
        {
            return GetTBs(binderGuid, binder => binder.GetConsolidatedTrialBalanceWorkpapers());
        }

        public static WorkpaperGuidList GetNonFundTBs(BinderGuid binderGuid)
        {
            // This selector starts from the full trial balance list and drops fund trial balances.
            // ToList is needed because GetTBs expects a List.
            return GetTBs(binderGuid, binder => binder.GetTrialBalanceWorkpapers().Where(w => !w.IsFundTrialBalance()).ToList());
        }

        public static WorkpaperGuidList GetWriteupTBs(BinderGuid binderGuid)
        {
            return GetTBs(binderGuid, binder => binder.GetWriteUpTrialBalanceWorkpapers());
        }

        private static WorkpaperGuidList GetTBs(BinderGuid binderGuid, Func<IBinderEntity, List<IWorkpaperEntity>> workpapers)
        {
            using (IContext context = Context.Instance)
            {
                // The selector runs while the context is still open. Each workpaper GUID is turned
                // into a string before the array is wrapped, and a binder with no matching
                // workpapers gives an empty list.
                return new WorkpaperGuidList(workpapers(context.GetBinder(binderGuid)).Select(w => w.WorkpaperGuid.ToString()).ToArray());
            }
        }

        /// <summary>
        /// get the date, time from ws table in the database.
        /// the date, time indicates when it is last synchcronized by the wizauto addin.
        /// </summary>
        public static DateTime? GetLastSyncDate(BinderGuid binderGuid)
        {
            DateTime dt;
            // A string that does not parse, including a null one, makes TryParse return false, so
            // the method returns null instead of throwing.
            if (!DateTime.TryParse(AutoAppProxy.GetBinderLastSync(binderGuid), out dt))
            {
                return null;
            }
            return dt;
        }
    }
}
