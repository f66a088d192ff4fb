/*
 * Keeps one SQL Server data context, usually reached through a static singleton holder, that opens
 * connections to the admin, KC admin, master and per-binder bin databases on demand and reuses
 * them, and that owns a set of data caches filled by query objects from an injected factory. Each
 * stored connection is created on its first request and opened, reopened once after clearing pools
 * if it is not open, given a fixed set of session SET options, and then kept for later calls.
 * Binder lookups go through in-memory model maps that resolve a binder to a bin database name,
 * whose connection is then fetched or opened. The static central flag and SQL machine name are
 * shared by every instance and can change only while the singleton has no stored connection.
 * Dispose closes the stored connections and empties the binder model map and the data caches
 * cleared by ClearCachedData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Common;
using Galdalin.Engagement.Data.Caches;
using Galdalin.Engagement.Data.Caches.WmAdmin;
using Galdalin.Engagement.Data.Caches.WmBin;
using Galdalin.Engagement.Data.DataModels.Binder;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Generated;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmBin;
using Galdalin.Engagement.Data.RequestHandlers;
using Galdalin.Engagement.Infrastructure.Guids;
using FileRoomGuid = Galdalin.Engagement.Infrastructure.Guids.FileRoomGuid;
using BinderGuid = Galdalin.Engagement.Infrastructure.Guids.BinderGuid;
using ClientAddressDataCache = Galdalin.Engagement.Data.Caches.WmAdmin.ClientAddressDataCache;
using ClientContactDataCache = Galdalin.Engagement.Data.Caches.WmAdmin.ClientContactDataCache;
using ClientContactPhoneDataCache = Galdalin.Engagement.Data.Caches.WmAdmin.ClientContactPhoneDataCache;
using ClientPhoneDataCache = Galdalin.Engagement.Data.Caches.WmAdmin.ClientPhoneDataCache;
using StaffPhoneDataCache = Galdalin.Engagement.Data.Caches.WmAdmin.StaffPhoneDataCache;
using CentralFileRoomClientDataCache = Galdalin.Engagement.Data.Caches.WmAdmin.CentralFileRoomClientDataCache;
using LocalFileRoomClientDataCache = Galdalin.Engagement.Data.Caches.WmAdmin.LocalFileRoomClientDataCache;

namespace Galdalin.Engagement.Data
{
    // ReSharper disable AccessToDisposedClosure
    public class DataContext : ISqlDataContext
    {
        /// <summary>
        /// Process-wide holder for the shared context; Instance reads from it, and the static
        /// setters below check it for open connections before changing shared settings.
        /// </summary>
        public static readonly IDisposableSingletonHolder<ISqlDataContext, DataContextHandle> Holder =
            new DisposableSingletonHolder<ISqlDataContext, DataContext, DataContextHandle>();

        /// <summary>
        /// Returned as-is by SqlInstanceName; no code here sets or changes it.
        /// </summary>
        private const string DefaultSqlInstanceName = "PROFXENGAGEMENT";

        /// <summary>
        /// Source of every query object the caches and lookup methods use; it is set once in the
        /// constructor.
        /// </summary>
        private readonly IDataQueryFactory _dataQueryFactory;
        /// <summary>
        /// Nulled by Dispose after being disposed, so RequestSink returns null afterwards.
        /// </summary>
        private IRequestSink _requestSink;
        // cache

        private SqlConnection _adminConnection;
        /// <summary>
        /// Each connection field stays null until its getter first runs.
        /// HasDatabaseConnectionBeenOpened treats any non-null field as a connection in use.
        /// </summary>
        private SqlConnection _trustedAdminConnection;
        private SqlConnection _kcAdminConnection;
        private SqlConnection _trustedMasterConnection;
        /// <summary>
        /// Keyed by database name and shared by the bin and KC bin getters, so a bin and a KC bin
        /// with the same database name get the same connection.
        /// </summary>
        private readonly Dictionary<string, SqlConnection> _binConnections;

        /// <summary>
        /// Keyed by the pair (file room guid, binder guid). Filled by CacheBinderDataModels and by
        /// misses in GetBinConnection.
        /// </summary>
        private readonly Dictionary<Tuple<Guid, Guid>, BinderDataModels> _binderDataModels
            = new Dictionary<Tuple<Guid, Guid>, Engagement.Data.DataModels.Binder.BinderDataModels>();

        /// <summary>
        /// Static, so the value is shared by all instances. Null or empty means it is still
        /// unresolved and will be looked up on the next read.
        /// </summary>
        private static string _singletonSqlComputerName;
        private static bool _singletonIsCentralFlag;

        /// <summary>
        /// Searched linearly by KC binder guid in GetKCBinConnection. Dispose does not empty it.
        /// </summary>
        private readonly List<KCBinderDataModels> _kCBinderDataModels = new List<KCBinderDataModels>();

        public static ISqlDataContext Instance {
            get {
                // Every static setter below goes through this same instance, so the "already
                // opened" check is about the singleton and not about other instances.
                return Holder.Instance;
            }
        }
        /// <summary>
        /// The public constructor builds its own query factory and request sink. The private
        /// constructor below accepts them as parameters.
        /// </summary>
        public DataContext() : this(new DataQueryFactory(), new RequestSink(new DataRequestHandlerFactory()))
        {
        }

        private DataContext(IDataQueryFactory dataQueryFactory, IRequestSink requestSink)
        {
            _dataQueryFactory = dataQueryFactory;
            _requestSink = requestSink;

            // Must exist before the caches are built, because HasDatabaseConnectionBeenOpened
            // reads it without a null check.
            _binConnections = new Dictionary<string, SqlConnection>();

            // Bins are keyed by each model's BinGuid; the other caches are built from their own
            // types and the matching query-factory method.
            Bins = new DataCache<Guid, BinDataModel>(_dataQueryFactory.CreateBinDataQueries, dm => dm.BinGuid, true);

            // WmBin
            BinderLastSyncDate = new BinderLastSyncDateDataCache(_dataQueryFactory.CreateBinderLastSyncDateDataQueries, true);

            // WmAdmin
            BinderStaff = new BinderStaffDataCache(_dataQueryFactory.CreateBinderStaffDataQueries, true);
            // Each cache gets a factory method, not a query object, so it can create its own query
            // instance when it loads data.
            BinderStaffAlternateRightsGroup = new BinderStaffAlternateRightsGroupDataCache(_dataQueryFactory.CreateBinderStaffAlternateRightsGroupDataQueries, true);
            BinderTeam = new BinderTeamDataCache(_dataQueryFactory.CreateBinderTeamDataQueries, true);
            StaffRightsGroupAssignment = new StaffRightsGroupAssignmentDataCache(_dataQueryFactory.CreateStaffRightsGroupAssignmentDataQueries, true);

            // WmBin
            Workpapers = new WorkpapersDataCache(_dataQueryFactory.CreateWorkpaperDataQueries, true);
            Tabs = new TabsDataCache(_dataQueryFactory.CreateTabDataQueries, true);

            // WmAdmin
            ClientContact = new ClientContactDataCache(_dataQueryFactory.CreateClientContactDataQueries, true);
            ClientContactPhone = new ClientContactPhoneDataCache(_dataQueryFactory.CreateClientContactPhoneDataQueries, true);
            ClientAddress = new ClientAddressDataCache(_dataQueryFactory.CreateClientAddressDataQueries, true);
            ClientPhone = new ClientPhoneDataCache(_dataQueryFactory.CreateClientPhoneDataQueries, true);
            StaffPhone = new StaffPhoneDataCache(_dataQueryFactory.CreateStaffPhoneDataQueries, true);
            CentralFileRoomClient = new CentralFileRoomClientDataCache(_dataQueryFactory.CreateCentralFileRoomClientDataQueries, true);
            LocalFileRoomClient = new LocalFileRoomClientDataCache(_dataQueryFactory.CreateLocalFileRoomClientDataQueries, true);
        }

        /// <summary>
        /// Each call returns a new query object from the factory. It is not tied to the BinderStaff
        /// cache.
        /// </summary>
        public IBinderStaffDataQueries GetBinderStaffDataQueries()
        {
            return _dataQueryFactory.CreateBinderStaffDataQueries();
        }

        public IBinderStaffAlternateRightsGroupDataQueries GetBinderStaffAlternateRightsGroupDataQueries()
        {
            return _dataQueryFactory.CreateBinderStaffAlternateRightsGroupDataQueries();
        }

        public IWorkpaperDataQueries GetWorkpaperDataQueries()
        {
            return _dataQueryFactory.CreateWorkpaperDataQueries();
        }

        /// <summary>
        /// Order: the request sink first, then each stored connection, then the model and data
        /// caches. Each field is nulled, so a later getter call would open a new connection rather
        /// than return a disposed one.
        /// </summary>
        public void Dispose()
        {
            if (_requestSink != null)
            {
                _requestSink.Dispose();
                _requestSink = null;
            }

            if (_adminConnection != null)
            {
                _adminConnection.Dispose();
                _adminConnection = null;
            }

            if (_trustedAdminConnection != null)
            {
                _trustedAdminConnection.Dispose();
                _trustedAdminConnection = null;
            }

            if (_kcAdminConnection != null)
            {
                _kcAdminConnection.Dispose();
                _kcAdminConnection = null;
            }

            if (_trustedMasterConnection != null)
            {
                _trustedMasterConnection.Dispose();
                _trustedMasterConnection = null;
            }

            if (_binConnections != null)
            {
                // Bin and KC bin connections share this dictionary, so this loop closes both
                // kinds.
                foreach (var connection in _binConnections.Values)
                {
                    connection.Dispose();
                }

                _binConnections.Clear();
            }
            _binderDataModels.Clear();
            // After this, HasDatabaseConnectionBeenOpened returns false, so the static setters
            // accept new values again.
            ClearCachedData();

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empties cached rows only. The cache objects stay in place and can reload on their next
        /// access.
        /// </summary>
        private void ClearCachedData()
        {
            Bins.Clear();

            BinderLastSyncDate.Clear();

            BinderStaff.Clear();
            BinderStaffAlternateRightsGroup.Clear();
            BinderTeam.Clear();
            StaffRightsGroupAssignment.Clear();

            Workpapers.Clear();
            Tabs.Clear();

            ClientContact.Clear();
            ClientContactPhone.Clear();
            ClientAddress.Clear();
            ClientPhone.Clear();
            StaffPhone.Clear();
            LocalFileRoomClient.Clear();
        }

        /// <summary>
        /// Null after Dispose.
        /// </summary>
        public IRequestSink RequestSink { get { return _requestSink; } }
        public IDataCache<Guid, BinDataModel> Bins
        { get; private set; }

        public BinderStaffDataCache BinderStaff
        { get; private set; }
        public BinderLastSyncDateDataCache BinderLastSyncDate
        { get; private set; }
        public BinderTeamDataCache BinderTeam
        { get; private set; }
        public BinderStaffAlternateRightsGroupDataCache BinderStaffAlternateRightsGroup
        { get; private set; }
        public StaffRightsGroupAssignmentDataCache StaffRightsGroupAssignment
        { get; private set; }

        public WorkpapersDataCache Workpapers
        { get; private set; }
        public TabsDataCache Tabs
        { get; private set; }
        public ClientContactDataCache ClientContact
        { get; private set; }
        public ClientContactPhoneDataCache ClientContactPhone
        { get; private set; }
        public ClientAddressDataCache ClientAddress
        { get; private set; }
        public ClientPhoneDataCache ClientPhone
        { get; private set; }
        public StaffPhoneDataCache StaffPhone
        { get; private set; }
        public CentralFileRoomClientDataCache CentralFileRoomClient
        {
            get; private set;
        }
        public LocalFileRoomClientDataCache LocalFileRoomClient
        {
            get; private set;
        }

        /// <summary>
        /// Loads the whole BinderStaff cache through its own GetAll.
        /// </summary>
        public void EagerLoadBinderStaff()
        {
            BinderStaff.GetAll();
        }
        public void EagerLoadBinderLastSyncDate()
        {
            BinderLastSyncDate.GetAll();
        }
        /// <summary>
        /// Loads only the given binders: a new query object fetches their rows, and each model is
        /// pushed into the BinderStaff cache one at a time instead of a full load. An empty list
        /// adds nothing.
        /// </summary>
        public void EagerLoadBinderStaff(List<BinderGuid> binderGuids)
        {
            GetBinderStaffDataQueries().GetAll(binderGuids).ForEach(dm => BinderStaff.Cache(dm));
        }
        public void EagerLoadBinderTeam()
        {
            BinderTeam.GetAll();
        }
        public void EagerLoadBinderStaffAlternateRightsGroup()
        {
            BinderStaffAlternateRightsGroup.GetAll();
        }
        public void EagerLoadStaffRightsGroupAssignment()
        {
            StaffRightsGroupAssignment.GetAll();
        }
        public void EagerLoadWorkpapers()
        {
            Workpapers.GetAll();
        }
        public void EagerLoadTabs()
        {
            Tabs.GetAll();
        }
        public void EagerLoadClientContact()
        {
            ClientContact.GetAll();
        }
        public void EagerLoadClientContactPhone()
        {
            ClientContactPhone.GetAll();
        }
        public void EagerLoadClientAddress()
        {
            ClientAddress.GetAll();
        }
        public void EagerLoadClientPhone()
        {
            ClientPhone.GetAll();
        }
        public void EagerLoadStaffPhone()
        {
            StaffPhone.GetAll();
        }
        public void EagerLoadCentralFileRoomClient()
        {
            CentralFileRoomClient.GetAll();
        }
        public void EagerLoadLocalFileRoomClient()
        {
            LocalFileRoomClient.GetAll();
        }

        /// <summary>
        /// Fixed value taken from DefaultSqlInstanceName.
        /// </summary>
        public string SqlInstanceName
        {
            get { return DefaultSqlInstanceName; }
        }

        /// <summary>
        /// Instance-level view of the shared static name.
        /// </summary>
        public string SqlComputerName
        {
            get { return SingletonSqlComputerName; }
        }

        public static string SingletonSqlComputerName
        {
            get
            {
                // Resolved lazily. The source depends on SingletonIsCentral at the moment of the
                // first read: central reads the admin registry machine name, otherwise the current
                // session's machine name. The flag should therefore be set before this is first
                // read.
                if (string.IsNullOrEmpty(_singletonSqlComputerName))
                {
                    _singletonSqlComputerName = SingletonIsCentral
                        ? AdminRegistryLocalMachine.SqlMachineName
                        : CurrentWmDataSession.SqlMachineName;
                }
                return _singletonSqlComputerName;
            }
            set
            {
                // Setting the current value returns early without touching Instance.
                if (_singletonSqlComputerName == value)
                    return;
                using (var dataContext = Instance)
                {
                    // Refuses the change once the singleton holds a stored connection, because
                    // those connections were opened against the previous machine.
                    if (dataContext.HasDatabaseConnectionBeenOpened())
                    {
                        throw new InvalidOperationException("SingletonSqlComputerName cannot be changed after use");
                    }
                }
                // Setting null or empty makes the next read resolve the name again.
                _singletonSqlComputerName = value;
            }
        }

        public bool IsCentral
        {
            get { return SingletonIsCentral; }
        }

        public static bool SingletonIsCentral
        {
            get
            {
                return _singletonIsCentralFlag;
            }
            set
            {
                // Same early return as the machine-name setter. The same "no stored connection"
                // rule applies, because the database names below depend on this flag.
                if (_singletonIsCentralFlag == value)
                    return;
                using (var dataContext = Instance)
                {
                    if (dataContext.HasDatabaseConnectionBeenOpened())
                    {
                        throw new InvalidOperationException("SingletonIsCentral cannot be changed after use");
                    }
                }
                _singletonIsCentralFlag = value;
            }
        }

        // Get Admin Connection Methods //

        protected string AdminDatabaseName
        {
            // For example, with IsCentral true this returns "CentralAdmin", and with false it
            // returns "LocalAdmin".
            get { return !IsCentral ? "LocalAdmin" : "CentralAdmin"; }
        }

        protected string KcAdminDatabaseName
        {
            // Same pattern with a "KC_" prefix: central gives "KC_CentralAdmin".
            get { return !IsCentral ? "KC_LocalAdmin" : "KC_CentralAdmin"; }
        }

        public bool HasDatabaseConnectionBeenOpened()
        {
            // Looks only at stored connections. Connections returned by GetKCConnection are not
            // tracked and do not count.
            return _adminConnection != null
                   || _trustedAdminConnection != null
                   || _kcAdminConnection != null
                   || _trustedMasterConnection != null
                   || _binConnections.Any();
        }

        /// <summary>
        /// Opens the admin database chosen by AdminDatabaseName on the first call and returns the
        /// same object on every later call until Dispose.
        /// </summary>
        public SqlConnection GetAdminConnection()
        {
            if (_adminConnection == null)
            {
                _adminConnection = new SqlConnection(ConnectionStringFactory.GetWmConnectionString(AdminDatabaseName));
                _adminConnection.Open();

                // Moving the projects to .NET 4.0 caused problems with the first Open,
                // so the connection is reopened after clearing the pools.
                // For more info on this -- google "SqlConnection.Open broken with clearpool".
                if (_adminConnection.State != ConnectionState.Open)
                {
                    SqlConnection.ClearAllPools();
                    _adminConnection.Open();
                }

                // Puts the session into the SET-option combination SQL Server requires for indexed
                // views and indexes on computed columns; data changes to such tables fail under
                // other settings. Every getter here runs the same batch once, right after opening.
                using (var cmd = new SqlCommand("SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON;", _adminConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            return _adminConnection;
        }

        /// <summary>
        /// Same lazy pattern as GetAdminConnection, on the same admin database but with the trusted
        /// connection string.
        /// </summary>
        public SqlConnection GetTrustedAdminConnection()
        {
            if (_trustedAdminConnection == null)
            {
                _trustedAdminConnection = new SqlConnection(ConnectionStringFactory.GetTrustedtWmConnectionString(AdminDatabaseName));

                _trustedAdminConnection.Open();

                // See GetAdminConnection for explanation of this odd check.
                if (_trustedAdminConnection.State != ConnectionState.Open)
                {
                    SqlConnection.ClearAllPools();
                    _trustedAdminConnection.Open();
                }

                using (var cmd = new SqlCommand("SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON;", _trustedAdminConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            return _trustedAdminConnection;
        }

        /// <summary>
        /// Connects to the server's master database with the trusted connection string, and is
        /// cached like the admin connections.
        /// </summary>
        public SqlConnection GetTrustedMasterConnection()
        {
            if (_trustedMasterConnection == null)
            {
                _trustedMasterConnection = new SqlConnection(ConnectionStringFactory.GetTrustedtWmConnectionString("master"));

                _trustedMasterConnection.Open();

                // See GetAdminConnection for explanation of this odd check.
                if (_trustedMasterConnection.State != ConnectionState.Open)
                {
                    SqlConnection.ClearAllPools();
                    _trustedMasterConnection.Open();
                }

                using (var cmd = new SqlCommand("SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON;", _trustedMasterConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            return _trustedMasterConnection;
        }

        // Get BinderQueryConnections //

        public void CacheBinderDataModels(BinderDataModels models)
        {
            // Key from the admin binder's file-room guid and binder id, the same pair
            // GetBinConnection builds from its arguments.
            Tuple<Guid, Guid> lfrBinderKey = new Tuple<Guid, Guid>(models.AdminBinder.lfrguid, models.AdminBinder.bid);

            if (!_binderDataModels.ContainsKey(lfrBinderKey))
            {
                _binderDataModels.Remove(lfrBinderKey);
            }

            // The indexer assignment adds a new entry or replaces an existing one, so the latest
            // models for a binder win.
            _binderDataModels[lfrBinderKey] = models;
        }

        public SqlConnection GetBinConnection(FileRoomGuid lfrGuid, BinderGuid binderGuid)
        {
            Tuple<Guid, Guid> lfrBinderKey = new Tuple<Guid, Guid>(lfrGuid.Guid, binderGuid.Guid);
            BinderDataModels models;

            // On a miss the models are fetched from the database and stored, so later calls for
            // the same binder skip the query.
            if (!_binderDataModels.TryGetValue(lfrBinderKey, out models))
            {
                models = _dataQueryFactory.CreateBinderDataQueries().Get(lfrGuid, binderGuid);
                _binderDataModels[lfrBinderKey] = models;
            }

            // Returns null when the binder's models have no Bin. Otherwise the database name is
            // handed to the name-based overload, which reuses an existing connection.
            return models.Bin != null ? GetBinConnection(models.Bin.BinDBName) : null;
        }

        public SqlConnection GetBinConnection(string binDatabaseName)
        {
            // A missing name opens, prepares and stores a new connection. A stored name returns
            // the stored object with no state check.
            if (!_binConnections.TryGetValue(binDatabaseName, out var binConnection))
            {
                binConnection = new SqlConnection(ConnectionStringFactory.GetWmConnectionString(binDatabaseName));
                binConnection.Open();

                // See GetAdminConnection for explanation of this odd check.
                if (binConnection.State != ConnectionState.Open)
                {
                    SqlConnection.ClearAllPools();
                    binConnection.Open();
                }

                using (var cmd = new SqlCommand("SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON;", binConnection))
                {
                    cmd.ExecuteNonQuery();
                }

                // Stored only after the SET batch has run, so an exception while opening or
                // preparing leaves nothing in the dictionary.
                _binConnections[binDatabaseName] = binConnection;
            }

            return binConnection;
        }

        /// <summary>
        /// Same lazy pattern as GetAdminConnection, on the database chosen by KcAdminDatabaseName.
        /// </summary>
        public SqlConnection GetKcAdminConnection()
        {
            if (_kcAdminConnection == null)
            {
                _kcAdminConnection = new SqlConnection(ConnectionStringFactory.GetWmConnectionString(KcAdminDatabaseName));
                _kcAdminConnection.Open();

                // See GetAdminConnection for explanation of this odd check.
                if (_kcAdminConnection.State != ConnectionState.Open)
                {
                    SqlConnection.ClearAllPools();
                    _kcAdminConnection.Open();
                }

                using (var cmd = new SqlCommand("SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON;", _kcAdminConnection))
                {
                    cmd.ExecuteNonQuery();
                }
            }

            return _kcAdminConnection;
        }

        public void CacheKCBinderDataModels(KCBinderDataModels models)
        {
            // Removes one equal entry and appends the new one, so the given models move to the end
            // of the list.
            if (_kCBinderDataModels.Contains(models))
            {
                _kCBinderDataModels.Remove(models);
            }
            _kCBinderDataModels.Add(models);
        }

        public SqlConnection GetKCBinConnection(Guid KCbinderGuid)
        {
            KCBinderDataModels kCBinderDataModel = null;
            // Takes the first cached model whose KC binder guid matches. Earlier entries win if
            // duplicates exist.
            kCBinderDataModel = _kCBinderDataModels
                .FirstOrDefault(k => k.KC_Binder.KCBinderGuid == KCbinderGuid);

            if (kCBinderDataModel == null)
            {
                // On a miss, one query fetches the model; a null result is returned as null and
                // not cached, so the next call queries again.
                kCBinderDataModel = _dataQueryFactory.CreateKCBinderDataQueries().Get(KCbinderGuid);
                if (kCBinderDataModel != null)
                    _kCBinderDataModels.Add(kCBinderDataModel);
            }

            // The null check covers only a missing model. A model whose KC_Bin is null would throw
            // here. The Get result is added to the list only when it is not null.
            return kCBinderDataModel != null ? GetKCBinConnection(kCBinderDataModel.KC_Bin.DataBaseName) : null;
        }

        public SqlConnection GetKCBinConnection(string kcbinDatabaseName)
        {
            // Shares _binConnections with GetBinConnection(string), so a KC bin database and a bin
            // database with the same name return one connection.
            if (!_binConnections.TryGetValue(kcbinDatabaseName, out var binConnection))
            {
                binConnection = new SqlConnection(ConnectionStringFactory.GetWmConnectionString(kcbinDatabaseName));
                binConnection.Open();

                // See GetAdminConnection for explanation of this odd check.
                if (binConnection.State != ConnectionState.Open)
                {
                    SqlConnection.ClearAllPools();
                    binConnection.Open();
                }

                using (var cmd = new SqlCommand("SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON;", binConnection))
                {
                    cmd.ExecuteNonQuery();
                }

                _binConnections[kcbinDatabaseName] = binConnection;
            }

            return binConnection;
        }

        /// <summary>
        /// Unlike the other getters, this opens a new connection on every call and stores nothing.
        /// Dispose and HasDatabaseConnectionBeenOpened never see it, so closing it is left to the
        /// caller.
        /// </summary>
        public SqlConnection GetKCConnection(string dbName)
        {
            var kcadminConnection = new SqlConnection(ConnectionStringFactory.GetWmConnectionString(dbName));
            kcadminConnection.Open();

            // See GetAdminConnection for explanation of this odd check.
            if (kcadminConnection.State != ConnectionState.Open)
            {
                SqlConnection.ClearAllPools();
                kcadminConnection.Open();
            }

            using (var cmd = new SqlCommand("SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON;", kcadminConnection))
            {
                cmd.ExecuteNonQuery();
            }
            return kcadminConnection;
        }

        /// <summary>
        /// Delegates to the Bins cache, which does its own loading.
        /// </summary>
        public List<BinDataModel> GetAllBins()
        {
            return Bins.GetAll();
        }
    }
}
