/*
 * Exposes the IContext members through a handle: each property and method of ContextHandle
 * forwards straight to the Instance supplied by its DisposableSingletonHandle<IContext> base, with
 * no logic, caching or checks of its own. Callers holding the handle reach the query factory,
 * product bridge, request sink, data contexts, and the trial balance, binder and vendor lookups of
 * whatever instance that base holds. Nothing is stored here, so each read goes to Instance again
 * and follows the current instance rather than a snapshot.
 */
namespace Galdalin.TrialBalance.BL
{
    using Galdalin.CommonLibrary.Infrastructure;
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.BL.Entities.ProductBridges;
    using Galdalin.TrialBalance.BL.Queries;
    using Galdalin.TrialBalance.Data;
    using Galdalin.TrialBalance.Infrastructure;
    using System.Collections.Generic;

    public class ContextHandle : DisposableSingletonHandle<IContext>, IContext, Galdalin.TrialBalance.Infrastructure.IFutureContextContainer
    {
        public IEntityQueryFactory EntityQueryFactory  {
            get {
                return this.Instance.EntityQueryFactory;
            }
        }

        public IBridgeWorkpaperAndTrialBalance ProductBridge  {
            get {
                return this.Instance.ProductBridge;
            }
        }

        public IRequestSink RequestSink  {
            get {
                return this.Instance.RequestSink;
            }
        }

        /// <summary>
        /// Read afresh from Instance on every access; a DateTime read earlier keeps its old value
        /// after UpdateTimeStamp.
        /// </summary>
        public System.DateTime TimeStamp {
            get {
                return this.Instance.TimeStamp;
            }
        }

        /// <summary>
        /// Forwards the refresh to Instance; TimeStamp shows it only on its next read, since this
        /// handle keeps no copy.
        /// </summary>
        public void UpdateTimeStamp()
        {
            this.Instance.UpdateTimeStamp();
        }

        /// <summary>
        /// Any cached data lives in the wrapped instance, not in this handle, which holds nothing
        /// to clear.
        /// </summary>
        public void ClearCachedData()
        {
            this.Instance.ClearCachedData();
        }

        public ITBDataContext TBDataContext {
            get {
                return this.Instance.TBDataContext;
            }
        }

        /// <summary>
        /// The GetTrialBalance overloads differ only in the key the caller holds; each passes its
        /// arguments unchanged, so lookup by binder with workpaper, alternate workpaper or trial
        /// balance guid happens in Instance.
        /// </summary>
        public ITrialBalanceEntity GetTrialBalance(TrialBalanceGuid trialBalanceGuid)
        {
            return this.Instance.GetTrialBalance(trialBalanceGuid);
        }

        public ITrialBalanceEntity GetTrialBalance(TrialBalanceGuid trialBalanceGuid, IHostWorkpaperEntity workpaper)
        {
            return this.Instance.GetTrialBalance(trialBalanceGuid, workpaper);
        }

        public ITrialBalanceEntity GetTrialBalance(Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid, Galdalin.TrialBalance.Infrastructure.WorkpaperGuid workpaperGuid)
        {
            return this.Instance.GetTrialBalance(binderGuid, workpaperGuid);
        }

        public ITrialBalanceEntity GetTrialBalance(Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid, Galdalin.TrialBalance.Infrastructure.AlternateWorkpaperGuid alternateWorkpaperGuid)
        {
            return this.Instance.GetTrialBalance(binderGuid, alternateWorkpaperGuid);
        }

        public ITrialBalanceEntity GetTrialBalance(Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid)
        {
            return this.Instance.GetTrialBalance(binderGuid, trialBalanceGuid);
        }

        public ITrialBalanceEntity GetTrialBalance(IWorkpaperEntity workpaper)
        {
            return this.Instance.GetTrialBalance(workpaper);
        }

        public List<ITaxVendorEntity> GetAoptxVendors()
        {
            return this.Instance.GetAoptxVendors();
        }

        public ITaxVendorEntity GetTaxVendor(short vendorId)
        {
            return this.Instance.GetTaxVendor(vendorId);
        }

        public List<IConversionTableEntity> GetConversionTables()
        {
            return this.Instance.GetConversionTables();
        }

        public Galdalin.Engagement.Data.IWMDataContext WmDataContext {
            get {
                return this.Instance.WmDataContext;
            }
        }

        public ILocalFileRoomEntity LoggedInLocalFileRoom {
            get {
                return this.Instance.LoggedInLocalFileRoom;
            }
        }

        public IBinderEntity GetBinder(BinderGuid binderGuid, ILocalFileRoomEntity localFileRoom)
        {
            return this.Instance.GetBinder(binderGuid, localFileRoom);
        }

        /// <summary>
        /// The overload without a file room leaves the choice of file room to Instance.
        /// </summary>
        public IBinderEntity GetBinder(BinderGuid binderGuid)
        {
            return this.Instance.GetBinder(binderGuid);
        }
    }
}
