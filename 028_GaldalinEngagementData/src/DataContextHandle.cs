#region Using Directives

using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.Caches.WmAdmin;
using Galdalin.Engagement.Data.Caches.WmBin;
using Galdalin.Engagement.Data.DataModels.Binder;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmBin;

#endregion

namespace Galdalin.Engagement.Data
{
    /// <summary>
    /// Acts as an abstraction layer between resources and the singleton service,
    /// maintaining reference counting on the singleton, acquiring resources if 
    /// necessary, and disposing/destroying resource.
    /// </summary>
    public class DataContextHandle :
        DisposableSingletonHandle<ISqlDataContext>, ISqlDataContext
    {
        #region IDataContext Members

        /// <summary>
        /// Returns the SQL Server machine name.
        /// </summary>
        public string SqlComputerName
        {
            // Every member of this handle forwards to Instance, the shared singleton held by
            // DisposableSingletonHandle. A handle adds no state or caching of its own, so two
            // handles over the same singleton see the same caches and connections.
            get { return this.Instance.SqlComputerName; }
        }

        /// <summary>
        /// Returns the SQL Server instance name.
        /// </summary>
        public string SqlInstanceName
        {
            get { return this.Instance.SqlInstanceName; }
        }

        /// <summary>
        /// Returns true if the data context is a Central file room, false if Local.
        /// </summary>
        public bool IsCentral
        {
            // True means a Central file room and false means Local. Code that chooses between the
            // central and local file room client caches can branch on this.
            get { return this.Instance.IsCentral; }
        }

        /// <summary>
        /// Gets the data context's request sink.
        /// </summary>
        public IRequestSink RequestSink
        {
            // The request sink belongs to the shared context, so requests sent through it are not
            // limited to this handle.
            get { return this.Instance.RequestSink; }
        }

        /// <summary>
        /// Gets the binder staff data cache.
        /// </summary>
        public BinderStaffDataCache BinderStaff
        {
            // Cache properties hand back the context's own cache objects, so changes made through
            // them show up for every holder of the singleton.
            get { return this.Instance.BinderStaff; }
        }

        /// <summary>
        /// Gets the binder last sync date data cache.
        /// </summary>
        public BinderLastSyncDateDataCache BinderLastSyncDate
        {
            get { return this.Instance.BinderLastSyncDate; }
        }

        /// <summary>
        /// Gets the Binder Staff Alternate Rights Group Data Cache
        /// </summary>
        public BinderStaffAlternateRightsGroupDataCache BinderStaffAlternateRightsGroup
        {
            get { return this.Instance.BinderStaffAlternateRightsGroup; }
        }

        /// <summary>
        /// Gets the binder team data cache.
        /// </summary>
        public BinderTeamDataCache BinderTeam
        {
            get { return this.Instance.BinderTeam; }
        }

        /// <summary>
        /// Gets the staff rights group assignment data cache.
        /// </summary>
        public StaffRightsGroupAssignmentDataCache StaffRightsGroupAssignment
        {
            get { return this.Instance.StaffRightsGroupAssignment; }
        }

        /// <summary>
        /// Gets the client workpapers data cache.
        /// </summary>
        public WorkpapersDataCache Workpapers
        {
            get { return this.Instance.Workpapers; }
        }

        /// <summary>
        /// Gets the tabs data cache.
        /// </summary>
        public TabsDataCache Tabs
        {
            get { return this.Instance.Tabs; }
        }

        /// <summary>
        /// Gets the client contact phone data cache.
        /// </summary>
        public ClientContactPhoneDataCache ClientContactPhone
        {
            get { return this.Instance.ClientContactPhone; }
        }

        /// <summary>
        /// Gets the client phone data cache.
        /// </summary>
        public ClientPhoneDataCache ClientPhone
        {
            get { return this.Instance.ClientPhone; }
        }

        /// <summary>
        /// Gets the client address data cache.
        /// </summary>
        public ClientAddressDataCache ClientAddress
        {
            get { return this.Instance.ClientAddress; }
        }

        /// <summary>
        /// Gets the client contact data cache.
        /// </summary>
        public ClientContactDataCache ClientContact
        {
            get { return this.Instance.ClientContact; }
        }

        /// <summary>
        /// Gets the staff phone data cache.
        /// </summary>
        public StaffPhoneDataCache StaffPhone
        {
            get { return this.Instance.StaffPhone; }
        }

        /// <summary>
        /// Gets the central file room client data cache.
        /// </summary>
        public CentralFileRoomClientDataCache CentralFileRoomClient
        {
            get { return this.Instance.CentralFileRoomClient; }
        }

        /// <summary>
        /// Gets the local file room client data cache.
        /// </summary>
        public LocalFileRoomClientDataCache LocalFileRoomClient
        {
            get { return this.Instance.LocalFileRoomClient; }
        }

        /// <summary>
        /// Returns true if a database connection has been opened.
        /// </summary>
        public bool HasDatabaseConnectionBeenOpened()
        {
            // This reports on the shared singleton, so it is true once any holder of that context
            // has opened a connection, not only this handle.
            return this.Instance.HasDatabaseConnectionBeenOpened();
        }

        /// <summary>
        /// Gets an admin/central SQL connection.
        /// </summary>
        /// <returns>Admin/Central SQL Server connection.</returns>
        /// <exception cref="System.InvalidOperationException">Thrown when the connection cannot be created.</exception>
        public SqlConnection GetAdminConnection()
        {
            // The connection comes from the shared context, so its lifetime belongs to that
            // context, not to this handle. Members must be called while the handle is alive,
            // because each one reaches the singleton through Instance.
            return this.Instance.GetAdminConnection();
        }

        /// <summary>
        /// Returns a connection to the trusted admin SQL database.
        /// </summary>
        /// <returns>Trusted Admin/Central SQL Server connection.</returns>
        public SqlConnection GetTrustedAdminConnection()
        {
            return this.Instance.GetTrustedAdminConnection();
        }

        /// <summary>
        /// Returns a connection to the <b>KC</b> database
        /// </summary>
        /// <returns><b>KC</b> SQL connection</returns>
        public SqlConnection GetKcAdminConnection()
        {
            return this.Instance.GetKcAdminConnection();
        }

        /// <summary>
        /// Returns a connection to the trusted master database.
        /// </summary>
        /// <returns>Trusted Master SQL Server connection.</returns>
        public SqlConnection GetTrustedMasterConnection()
        {
            return this.Instance.GetTrustedMasterConnection();
        }

        /// <summary>
        /// Caches the binder data models.
        /// </summary>
        /// <param name="models">The binder data models.</param>
        public void CacheBinderDataModels(BinderDataModels models)
        {
            // Caching here writes into the shared context, so every other holder of the singleton
            // sees the cached binder models.
            this.Instance.CacheBinderDataModels(models);
        }

        /// <summary>
        /// Gets an Bin SQL connection, lazily creating and opening a connection if needed.
        /// </summary>
        /// <param name="lfrGuid">The guid of the local file room, if omitted then Current business context LFR is used.</param>
        /// <param name="binderGuid">The guid of the binder to open the connection for, if omitted then Current business context binder is used.</param>
        /// <returns>Bin SQL Server connection.</returns>
        public SqlConnection GetBinConnection(FileRoomGuid lfrGuid, BinderGuid binderGuid)
        {
            // This passes both guids through unchanged, so how an omitted file room or binder
            // resolves to the current business context is decided by the shared context.
            // Connections opened here are created lazily and shared through that context.
            return this.Instance.GetBinConnection(lfrGuid, binderGuid);
        }

        /// <summary>
        /// Gets an Bin SQL connection, lazily creating and opening a connection if needed.
        /// </summary>
        /// <param name="binDatabaseName">Name of the bin database to open. Required value.</param>
        /// <returns>Bin SQL Server connection.</returns>
        public SqlConnection GetBinConnection(string binDatabaseName)
        {
            // This overload picks the bin by database name instead of by file room and binder
            // guid. The summary marks the name as a required value.
            return this.Instance.GetBinConnection(binDatabaseName);
        }

        /// <summary>
        /// Gets all the bins for this file room
        /// </summary>
        ///  <returns>List of BinDataModel</returns>
        public List<BinDataModel> GetAllBins()
        {
            return this.Instance.GetAllBins();
        }

        /// <summary>
        /// Gets BinderStaffDataQueries
        /// </summary>
        ///  <returns>IBinderStaffDataQueries</returns>
        public IBinderStaffDataQueries GetBinderStaffDataQueries()
        {
            // The query objects come from the shared context and are passed on as they are.
            return this.Instance.GetBinderStaffDataQueries();
        }

        /// <summary>
        /// Gets BinderStaffAlternateRightsGroupDataQueries
        /// </summary>
        /// <returns>IBinderStaffAlternateRightsGroupDataQueries</returns>
        public IBinderStaffAlternateRightsGroupDataQueries GetBinderStaffAlternateRightsGroupDataQueries()
        {
            return this.Instance.GetBinderStaffAlternateRightsGroupDataQueries();
        }

        /// <summary>
        /// Gets WorkpaperDataQueries
        /// </summary>
        /// <returns>IWorkpaperDataQueries</returns>
        public IWorkpaperDataQueries GetWorkpaperDataQueries()
        {
            return this.Instance.GetWorkpaperDataQueries();
        }

        /// <summary>
        /// Eagerly loads the binder staff data cache if it has not been loaded yet.
        /// </summary>
        public void EagerLoadBinderStaff()
        {
            // Each EagerLoad call preloads a cache on the shared context, so one holder's preload
            // serves all the others. Per the summaries, the no-argument forms load only if the
            // cache is not loaded yet, so calling them again is meant to be harmless.
            this.Instance.EagerLoadBinderStaff();
        }

        /// <summary>
        /// Eagerly loads the binder last sync date data cache if it has not been 
        /// loaded yet.
        /// </summary>
        public void EagerLoadBinderLastSyncDate()
        {
            this.Instance.EagerLoadBinderLastSyncDate();
        }

        /// <summary>
        /// Eagerly loads the binder staff data cache for the given binders even
        /// if already cached.
        /// </summary>
        /// <param name="binderGuids">BinderGuids of the binders to load.</param>
        public void EagerLoadBinderStaff(List<BinderGuid> binderGuids)
        {
            // Unlike the no-argument overload, the summary says this reloads the listed binders
            // even if they are already cached. Passing the same binders again repeats the load.
            this.Instance.EagerLoadBinderStaff(binderGuids);
        }

        /// <summary>
        /// Eagerly loads the staff alternate rights group data cache if the cache 
        /// does not exist. Only eagerly fetches not previously fetched Guids not in 
        /// the dictionary cache.
        /// </summary>
        public void EagerLoadBinderStaffAlternateRightsGroup()
        {
            // Per the summary, this loads only guids not already in the dictionary cache, so the
            // work is spread over several calls rather than done once.
            this.Instance.EagerLoadBinderStaffAlternateRightsGroup();
        }

        /// <summary>
        /// Eagerly loads the binder team data cache if it has not been loaded yet.
        /// </summary>
        public void EagerLoadBinderTeam()
        {
            this.Instance.EagerLoadBinderTeam();
        }

        /// <summary>
        /// Eagerly loads the staff rights group assignment data cache if it has 
        /// not been loaded yet.
        /// </summary>
        public void EagerLoadStaffRightsGroupAssignment()
        {
            this.Instance.EagerLoadStaffRightsGroupAssignment();
        }

        /// <summary>
        /// Eagerly loads the client workpapers data cache if it has not been 
        /// loaded yet.
        /// </summary>
        public void EagerLoadWorkpapers()
        {
            this.Instance.EagerLoadWorkpapers();
        }

        /// <summary>
        /// Eagerly loads the tabs data cache if it has not been loaded yet.
        /// </summary>
        public void EagerLoadTabs()
        {
            this.Instance.EagerLoadTabs();
        }

        /// <summary>
        /// Eagerly loads the client contact data cache if it has not been loaded yet.
        /// </summary>
        public void EagerLoadClientContact()
        {
            this.Instance.EagerLoadClientContact();
        }

        /// <summary>
        /// Eagerly loads the client contact phone data cache if it has not been loaded yet.
        /// </summary>
        public void EagerLoadClientContactPhone()
        {
            this.Instance.EagerLoadClientContactPhone();
        }

        /// <summary>
        /// Eagerly loads the client address data cache if it has not been loaded yet.
        /// </summary>
        public void EagerLoadClientAddress()
        {
            this.Instance.EagerLoadClientAddress();
        }

        /// <summary>
        /// Eagerly loads the client phone data cache if it has not been loaded yet.
        /// </summary>
        public void EagerLoadClientPhone()
        {
            this.Instance.EagerLoadClientPhone();
        }

        /// <summary>
        /// Eagerly loads the staff phone data cache if it has not been loaded yet.
        /// </summary>
        public void EagerLoadStaffPhone()
        {
            this.Instance.EagerLoadStaffPhone();
        }

        /// <summary>
        /// Eagerly loads the central file room client data cache if it is not 
        /// loaded already.
        /// </summary>
        public void EagerLoadCentralFileRoomClient()
        {
            // Which file room client cache applies depends on IsCentral. The central and local
            // file room client caches are loaded separately.
            this.Instance.EagerLoadCentralFileRoomClient();
        }

        /// <summary>
        /// Eagerly loads the local file room client data cache if it is not 
        /// loaded already.
        /// </summary>
        public void EagerLoadLocalFileRoomClient()
        {
            this.Instance.EagerLoadLocalFileRoomClient();
        }

        /// <summary>
        /// Gets an <b>KC</b> Bin SQL connection, lazily creating 
        /// and opening a connection if needed.
        /// </summary>
        /// <param name="KCbinderGuid">The Guid of the bin to open the connection for, if omitted it is the current business context binder.</param>
        /// <returns>Bin SQL Server connection.</returns>
        public SqlConnection GetKCBinConnection(Guid KCbinderGuid)
        {
            // This takes a plain Guid rather than a BinderGuid. That keeps KC bin lookups apart
            // from the typed file room and binder overloads of GetBinConnection.
            return this.Instance.GetKCBinConnection(KCbinderGuid);
        }

        /// <summary>
        /// Gets an <b>KC</b> Bin SQL connection, lazily creating 
        /// and opening a connection if needed.
        /// </summary>
        /// <param name="kcbinDatabaseName">Name of the bin database to open. Required value.</param>
        /// <returns>Bin SQL Server connection.</returns>
        public SqlConnection GetKCBinConnection(string kcbinDatabaseName)
        {
            return this.Instance.GetKCBinConnection(kcbinDatabaseName);
        }

        /// <summary>
        /// Caches the KC binder data models.
        /// </summary>
        /// <param name="models">The <b>KC</b> binder data models.</param>
        public void CacheKCBinderDataModels(KCBinderDataModels models)
        {
            // KC binder models are cached in the same shared context, apart from the ones given to
            // CacheBinderDataModels.
            this.Instance.CacheKCBinderDataModels(models);
        }

        /// <summary>
        /// Gets an KC SqlConnection, lazily creating and opening a
        /// connection if needed.
        /// </summary>
        /// <returns>SqlConnection to KC</returns>
        public SqlConnection GetKCConnection(string dbName)
        {
            // The database name is passed straight through, so this handle does no check on it.
            return this.Instance.GetKCConnection(dbName);
        }

        #endregion
    }
}
