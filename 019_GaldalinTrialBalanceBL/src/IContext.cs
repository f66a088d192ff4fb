/*
 * Declares the context that ties the business layer together. It exposes the entity query factory,
 * product bridge, request sink, and both the trial-balance and WM data contexts. It keeps a
 * timestamp that callers can refresh, can drop its cached data, and is disposable, so whoever owns
 * it must dispose it. Its lookups resolve trial balances, binders, tax vendors and conversion
 * tables.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL
{
    public interface IContext : IFutureContextContainer, IDisposable
    {
        IEntityQueryFactory EntityQueryFactory { get; }
        IBridgeWorkpaperAndTrialBalance ProductBridge { get; }
        CommonLibrary.Infrastructure.Requests.IRequestSink RequestSink { get; }
        DateTime TimeStamp { get; }
        void UpdateTimeStamp();
        void ClearCachedData();
        ITBDataContext TBDataContext { get; }
        /// <summary>
        /// A trial balance can be looked up by its guid alone or with a host workpaper, by a binder
        /// guid paired with a workpaper, alternate workpaper or trial balance guid, or by a
        /// workpaper entity.
        /// </summary>
        ITrialBalanceEntity GetTrialBalance(TrialBalanceGuid trialBalanceGuid);
        ITrialBalanceEntity GetTrialBalance(TrialBalanceGuid trialBalanceGuid, IHostWorkpaperEntity workpaper);
        ITrialBalanceEntity GetTrialBalance(
            Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid,
            Galdalin.TrialBalance.Infrastructure.WorkpaperGuid workpaperGuid);
        ITrialBalanceEntity GetTrialBalance(
            Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid,
            Galdalin.TrialBalance.Infrastructure.AlternateWorkpaperGuid alternateWorkpaperGuid);
        ITrialBalanceEntity GetTrialBalance(
            Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid,
            Galdalin.TrialBalance.Infrastructure.TrialBalanceGuid trialBalanceGuid);
        ITrialBalanceEntity GetTrialBalance(IWorkpaperEntity workpaper);
        List<ITaxVendorEntity> GetAoptxVendors();
        /// <summary>
        /// GetTaxVendor takes a short vendor id, whereas GetAoptxVendors takes no argument and
        /// returns a list.
        /// </summary>
        [LanteLio.RefactoringTask.DoAsDescribed(@"Rename to GetAoptxVendor")]
        ITaxVendorEntity GetTaxVendor(short vendorId);
        List<IConversionTableEntity> GetConversionTables();
        Engagement.Data.IWMDataContext WmDataContext { get; }
        ILocalFileRoomEntity LoggedInLocalFileRoom { get; }
        /// <summary>
        /// GetBinder takes an explicit file room here; the overload below takes only the binder
        /// guid, and LoggedInLocalFileRoom exposes a file room separately.
        /// </summary>
        IBinderEntity GetBinder(Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid,
                                           ILocalFileRoomEntity localFileRoom);
        IBinderEntity GetBinder(Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid);
    }
}
