/*
 * Serves as the hub for trial balance business logic. It holds the entity and query factories, the
 * product bridge, the data contexts and the request sink, and caches trial balance, client and
 * binder entities by guid. Each lookup checks its dictionary first, falls back to the entity
 * factory and stores the result, so repeated requests for one guid return the same object until
 * ClearCachedData or Dispose empties the caches. A trial balance reached through a binder is found
 * in the logged-on local file room's binder, its workpaper is wrapped by the product bridge, and
 * that host workpaper is attached to the cached entity. Tax vendor and conversion table lists live
 * in static fields and outlive those clears.
 */
using Autofac;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.RequestHandlers;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL
{
    public class Context : IContext, IFutureContextContainer, IDisposable
    {
        /// <summary>
        /// Static holder behind a shared context; Instance and GetInstance both read through it.
        /// </summary>
        public static readonly IDisposableSingletonHolder<IContext, ContextHandle> Holder =
            new DisposableSingletonHolder<IContext, Context, ContextHandle>();
        private readonly EntityFactory _entityFactory;
        private readonly EntityQueryFactory _entityQueryFactory;
        private readonly IBridgeWorkpaperAndTrialBalance _productBridge;
        private IRequestSink _requestSink;
        private DateTime _timeStamp;
        private ITBDataContext _tbDataContext;
        /// <summary>
        /// Keyed by the Guid of the typed guid passed in; filled lazily by the Get methods and
        /// emptied by ClearCachedData and Dispose.
        /// </summary>
        private readonly Dictionary<Guid, ITrialBalanceEntity> _trialBalances =
            new Dictionary<Guid, ITrialBalanceEntity>();
        private IAoptxDataContext _aoptxDataContext;
        /// <summary>
        /// Static, so every Context in the process shares one list, and neither ClearCachedData nor
        /// Dispose resets it.
        /// </summary>
        private static List<ITaxVendorEntity> _taxVendors;
        private IAoConvertDataContext _aoConvertDataContext;
        /// <summary>
        /// Static like _taxVendors, and likewise never cleared here.
        /// </summary>
        private static List<IConversionTableEntity> _conversionTables;
        private IWMDataContext _wmDataContext;
        private readonly Dictionary<Guid, IClientEntity> _clients =
            new Dictionary<Guid, IClientEntity>();
        private readonly Dictionary<Guid, IBinderEntity> _binders =
            new Dictionary<Guid, IBinderEntity>();
        
        public static IContext Instance
        {
            [Captured]
            get { return Holder.Instance; }
        }


        [Captured]
        public static IContext GetInstance(bool keepCache = false)
        {
            // The holder receives the inverse of keepCache, so GetInstance() passes true and
            // GetInstance(true) passes false.
            return Holder.GetInstance(!keepCache);
        }


        /// <summary>
        /// Wires the default collaborators, including the shared data context Instance objects,
        /// then links the two factories. Each factory needs the other, so linking can only happen
        /// once the chained constructor has stored both.
        /// </summary>
        [Captured]
        public Context()
            : this(
                new EntityFactory(), 
                new EntityQueryFactory(), 
                new WmTbWorkpaperBridge(), 
                WMDataContext.Instance, 
                Galdalin.TrialBalance.Data.TBDataContext.Instance, 
                AoptxDataContext.Instance, 
                AoConvertDataContext.Instance, 
                new RequestSink(new RequestHandlerFactory()))
        {
            // Let EntityFactory know about EntityQueryFactory
            _entityFactory.Initialize(_entityQueryFactory, ProductBridge);

            // Let EntityQueryFactory know about EntityFactory
            _entityQueryFactory.Initialize(_entityFactory);
        }


        /// <summary>
        /// Only stores its arguments and stamps the time; it does not link the factories, so a
        /// caller using this overload directly must call Initialize on them itself.
        /// </summary>
        [Captured]
        public Context(
            EntityFactory entityFactory,
            EntityQueryFactory entityQueryFactory,
            IBridgeWorkpaperAndTrialBalance productBridge,
            IWMDataContext wmDataContext, 
            ITBDataContext tbDataContext,
            IAoptxDataContext aoptxDataContext,
            IAoConvertDataContext aoConvertDataContext, 
            IRequestSink requestSink)
        {
            _entityFactory = entityFactory;
            _entityQueryFactory = entityQueryFactory;
            _wmDataContext = wmDataContext;
            _tbDataContext = tbDataContext;
            _productBridge = productBridge;
            _aoptxDataContext = aoptxDataContext;
            _aoConvertDataContext = aoConvertDataContext;
            _requestSink = requestSink;

            UpdateTimeStamp();
        }

        [Captured]
        public void Dispose()
        {
            // Each disposable is released once and its field nulled, so a second Dispose skips it.
            // With the parameterless constructor these are the shared Instance objects, so
            // disposing this context disposes them too.
            if (_wmDataContext != null)
            {
                _wmDataContext.Dispose();
                _wmDataContext = null;
            }

            if (_tbDataContext != null)
            {
                _tbDataContext.Dispose();
                _tbDataContext = null;
            }


            if (_aoptxDataContext != null)
            {
                _aoptxDataContext.Dispose();
                _aoptxDataContext = null;
            }


            if (_aoConvertDataContext != null)
            {
                _aoConvertDataContext.Dispose();
                _aoConvertDataContext = null;
            }


            if (_requestSink != null)
            {
                _requestSink.Dispose();
                _requestSink = null;
            }

            // Cached entities are dropped, but the static vendor and conversion table lists stay.
            if (_binders != null)
                _binders.Clear();

            if (_clients != null)
                _clients.Clear();

            if (_trialBalances != null)
                _trialBalances.Clear();

            GC.SuppressFinalize(this);
        }


        [Captured, Reentrant]
        public IEntityQueryFactory EntityQueryFactory
        {
            [Captured, Reentrant]
            get { return _entityQueryFactory; }
        }


        [Captured, Reentrant]
        public IBridgeWorkpaperAndTrialBalance ProductBridge
        {
            [Captured, Reentrant]
            get { return _productBridge; }
        }


        [Captured, Reentrant]
        public IRequestSink RequestSink
        {
            [Captured, Reentrant]
            get { return _requestSink; }
        }


        [Captured, Reentrant]
        public DateTime TimeStamp
        {
            [Captured, Reentrant]
            get { return _timeStamp; }
        }


        [Captured,Reentrant]
        public void UpdateTimeStamp()
        {
            // Local time; set at construction and changed afterwards only by calls to this method.
            _timeStamp = DateTime.Now;
        }


        [Captured,Reentrant]
        public void ClearCachedData()
        {
            _binders.Clear();
            _clients.Clear();
            _trialBalances.Clear();
        }

        [Captured, Reentrant]
        public ITBDataContext TBDataContext
        {
            [Captured, Reentrant]
            get { return _tbDataContext; }
        }


        [Captured, Reentrant]
        public ITrialBalanceEntity GetTrialBalance(TrialBalanceGuid trialBalanceGuid)
        {
            // A null or empty guid returns null without touching the cache.
            if (trialBalanceGuid == null || trialBalanceGuid.IsEmptyGuid)
                return null;

            ITrialBalanceEntity trialBalanceEntity;
            // On a cache miss the factory builds the entity and it is stored, so later calls for
            // the same guid return this same object until the cache is cleared.
            if (!_trialBalances.TryGetValue(trialBalanceGuid, out trialBalanceEntity))
            {
                trialBalanceEntity = _entityFactory.CreateTrialBalance(trialBalanceGuid);
                _trialBalances[trialBalanceGuid] = trialBalanceEntity;
            }
            return trialBalanceEntity;

        }

        [Captured, Reentrant]
        public ITrialBalanceEntity GetTrialBalance(TrialBalanceGuid trialBalanceGuid, IHostWorkpaperEntity hostWorkpaper)
        {
            var trialBalance = GetTrialBalance(trialBalanceGuid);

            if (trialBalance == null)
                return null;

            // Runs on every call, including when the entity came from the cache.
            trialBalance.InitializeHostWorkpaper(hostWorkpaper);

            return trialBalance;
        }


        [Captured, Reentrant]
        public ITrialBalanceEntity GetTrialBalance(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            // The binder lookup always uses the logged-on local file room; a null workpaper makes
            // GetTrialBalance(IWorkpaperEntity) return null.
            var binder = GetBinder(binderGuid, LoggedInLocalFileRoom);
            var workpaper = binder?.GetWorkpaper(workpaperGuid);
            return GetTrialBalance(workpaper);
        }


        [Captured, Reentrant]
        public ITrialBalanceEntity GetTrialBalance(BinderGuid binderGuid, AlternateWorkpaperGuid alternateWorkpaperGuid)
        {
            var binder = GetBinder(binderGuid, LoggedInLocalFileRoom);
            // Takes the first workpaper whose alternate guid matches; with no match the workpaper
            // is null and so is the result.
            var workpaper = binder?.Workpapers
                .FirstOrDefault(w => w.AlternateWorkpaperGuid == alternateWorkpaperGuid);
            return GetTrialBalance(workpaper);
        }


        [Captured, Reentrant]
        public ITrialBalanceEntity GetTrialBalance(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid)
        {
            var binder = GetBinder(binderGuid, LoggedInLocalFileRoom);
            var workpaper = binder?.Workpapers
                .FirstOrDefault(w => w.TrialBalanceGuid == trialBalanceGuid);
            return GetTrialBalance(workpaper);
        }


        [Captured, Reentrant]
        public ITrialBalanceEntity GetTrialBalance(IWorkpaperEntity workpaper)
        {
            // Only workpapers flagged as trial balances resolve. The product bridge wraps the
            // workpaper as the host that is attached to the cached trial balance.
            if (workpaper == null || !workpaper.IsTrialBalance)
                return null;
            
            var hostWorkpaper = ProductBridge.From(workpaper);
            return GetTrialBalance(workpaper.TrialBalanceGuid, hostWorkpaper);
        }


        [Captured, Reentrant]
        public List<ITaxVendorEntity> GetAoptxVendors()
        {
            // Loaded on the first call through the Aoptx queries and kept in the static field; if
            // the query yields null, the next call queries again.
            return (_taxVendors ?? (_taxVendors = _entityQueryFactory.CreateAoptxQueries().GetAllTaxVendors()));
        }


        [Captured, Reentrant]
        public ITaxVendorEntity GetTaxVendor(short vendorId)
        {
            var aoptxVendors = GetAoptxVendors();
            // Linear search over the cached list; returns null when no vendor has this id.
            return aoptxVendors.FirstOrDefault(v => v.TaxVendorId == vendorId);
        }


        [Captured, Reentrant]
        public List<IConversionTableEntity> GetConversionTables()
        {
            return _conversionTables ?? (_conversionTables = _entityQueryFactory.CreateAoConvertQueries().GetConversionTables());
        }


        [Captured, Reentrant]
        public IWMDataContext WmDataContext
        {
            [Captured, Reentrant]
            get { return _wmDataContext; }
        }


        [Captured, Reentrant]
        public ILocalFileRoomEntity LoggedInLocalFileRoom
        {
            [Captured, Reentrant]
            get
            {
                // Not cached: each read builds a new local file room entity from the logged-on
                // user's guid.
                var logonLfrGuid = CurrentUserEntity.LogonLfrGuid;
                return _entityFactory.CreateLocalFileRoom(logonLfrGuid);
            }
        }


        [Captured, Reentrant]
        public IClientEntity GetClient(ClientGuid clientGuid)
        {
            // A null guid is replaced by Guid.Empty, so every null lookup shares the one cache
            // entry under that key.
            if (null == clientGuid)
                clientGuid = Guid.Empty;

            IClientEntity client;
            if (!_clients.TryGetValue(clientGuid, out client))
            {
                client = _entityFactory.CreateClient(clientGuid);
                _clients[clientGuid] = client;
            }
            return client;
        }


        [Captured, Reentrant]
        public IBinderEntity GetBinder(
            BinderGuid binderGuid, 
            ILocalFileRoomEntity localFileRoom)
        {
            // A null or empty guid gets a fresh NullBinderEntity each time, never cached and never
            // null.
            if (binderGuid == null || binderGuid.IsEmptyGuid)
                return new NullBinderEntity();

            IBinderEntity binder;
            if (!_binders.TryGetValue(binderGuid, out binder))
            {
                // localFileRoom is used only when the binder is first built; later calls for the
                // same guid return the cached binder whatever room they pass.
                binder = _entityFactory.CreateBinder(localFileRoom, binderGuid);
                _binders[binderGuid] = binder;
            }
            return binder;
        }


        [Captured, Reentrant]
        public IBinderEntity GetBinder(BinderGuid binderGuid)
        {
            // LoggedInLocalFileRoom is read twice here, once for the null test and once for the
            // lookup, and each read builds a new entity.
            return LoggedInLocalFileRoom == null ? null : GetBinder(binderGuid, LoggedInLocalFileRoom);
        }
    }
}
