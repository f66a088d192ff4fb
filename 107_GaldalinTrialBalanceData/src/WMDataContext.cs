/*
 * Provides the process-wide SQL data context for the trial balance data layer. A static holder
 * hands out the shared instance, and each instance opens and caches one admin connection and one
 * connection per bin database. The static computer name and central settings are locked once the
 * holder has an instance, so they must be set before Instance is first read. Bin connections are
 * found from file room and binder GUIDs through binder queries, whose results are cached per pair
 * and then mapped to a database name. Dispose releases the request sink and every cached
 * connection and empties both caches.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Common;
using Galdalin.Engagement.Data;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.Data.Queries.WmAdmin;
using Galdalin.TrialBalance.Data.RequestHandlers;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data
{
    public class WMDataContext : ISQLWMDataContext
    {
        #region static stuff

        /// <summary>
        /// Builds the holder and both lazy string properties before any static member is used, so
        /// the setters below can already check Holder.HasInstance.
        /// </summary>
        static WMDataContext()
        {
            Holder = new DisposableSingletonHolder<ISQLWMDataContext, WMDataContext, WmDataContextHandle>();
            ComputerNameProperty = new Galdalin.CommonLibrary.Infrastructure.LazyProperty<String>();

            WorkpaperPathProperty = new Galdalin.CommonLibrary.Infrastructure.LazyProperty<String>();
        }

        private static readonly IDisposableSingletonHolder<ISQLWMDataContext, WmDataContextHandle> Holder;

        /// <summary>
        /// Fetches binder data by file room and binder; its results are kept in _binderDataModels.
        /// </summary>
        private readonly IBinderDataQueries _binderDataQueries;

        /// <summary>
        /// Set to null in Dispose, so RequestSink returns null after disposal.
        /// </summary>
        private IRequestSink _requestSink;

        private SqlConnection _adminConnection;
        /// <summary>
        /// Keyed by bin database name; each entry is an open connection reused by every later
        /// request for that name until Dispose.
        /// </summary>
        private readonly Dictionary<string, SqlConnection> _binConnections;
        /// <summary>
        /// Keyed by (file room GUID, binder GUID); filled on the first request for a pair and kept
        /// until Dispose.
        /// </summary>
        private readonly Dictionary<Tuple<Guid, Guid>, BinderDataModels> _binderDataModels = new Dictionary<Tuple<Guid, Guid>, BinderDataModels>();

        private static readonly Galdalin.CommonLibrary.Infrastructure.LazyProperty<String> ComputerNameProperty;
        private static String _singletonSqlComputerName;

        private static Boolean _singletonIsCentralFlag;

        public static ISQLWMDataContext Instance
        {
            get { return Holder.Instance; }
        }

        #endregion

        /// <summary>
        /// The binder queries get a delegate that reads Instance each time it is called instead of
        /// capturing this object.
        /// </summary>
        public WMDataContext()
            : this(new BinderDataQueries(() => Instance),
                    new RequestSink(new DataRequestHandlerFactory()))
        {
        }

        private WMDataContext(IBinderDataQueries binderQueries, IRequestSink requestSink)
        {
            _binderDataQueries = binderQueries;
            _requestSink = requestSink;

            _binConnections = new Dictionary<string, SqlConnection>();
        }

        /// <summary>
        /// Both connection fields are emptied as they are disposed, so a Get call made after
        /// Dispose opens a new connection instead of returning a disposed one.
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

            if (_binConnections != null)
            {
                foreach (SqlConnection connection in _binConnections.Values)
                {
                    connection.Dispose();
                }

                _binConnections.Clear();
            }

            _binderDataModels.Clear();

            GC.SuppressFinalize(this);
        }

        public IRequestSink RequestSink
        {
            get { return _requestSink; }
        }

        public String SqlInstanceName
        {
            get { return "PROFXENGAGEMENT"; }
        }
        public String SqlComputerName
        {
            get { return SingletonSqlComputerName; }
        }
        public static String SingletonSqlComputerName
        {
            get
            {
                // While the cached name is empty, every read repeats this work. The registry
                // LocalDBServer value is used unless it is empty or "(local)" in any letter case.
                // Either case falls back to Environment.MachineName, so "(Local)" becomes the
                // current machine name.
                if (String.IsNullOrEmpty(_singletonSqlComputerName))
                {
                    string mdfName = WmRegistryLocalMachine.LocalDBServer;

                    if (String.IsNullOrEmpty(mdfName) || mdfName.ToUpper().Equals("(LOCAL)"))
                    {
                        mdfName = Environment.MachineName;
                    }

                    // LazyProperty receives the proxy lookup, the emptiness test and the mdfName
                    // worked out above; whatever it returns is cached here.
                    _singletonSqlComputerName = ComputerNameProperty.Get(Galdalin.Engagement.Infrastructure.AutoAppProxy.GetLogonSqlComputerName,
                        String.IsNullOrEmpty, mdfName);
                }
                return _singletonSqlComputerName;
            }
            set
            {
                // The name is locked once the holder has created an instance, so it must be set
                // before Instance is first read.
                if (Holder.HasInstance)
                {
                    throw new InvalidOperationException("Cannot be toggled");
                }
                _singletonSqlComputerName = value;
            }
        }
        public Boolean IsCentral
        {
            get { return SingletonIsCentral; }
        }
        public static Boolean SingletonIsCentral
        {
            get { return _singletonIsCentralFlag; }
            set
            {
                // Same lock as SingletonSqlComputerName: it can only change before the first
                // instance exists.
                if (Holder.HasInstance)
                {
                    throw new InvalidOperationException("SingletonIsCentralFlagLocked cannot be set after instantiation");
                }
                _singletonIsCentralFlag = value;
            }
        }
        protected string AdminDatabaseName
        {
            // True selects "CentralAdmin" and false selects "LocalAdmin".
            get { return IsCentral ? "CentralAdmin" : "LocalAdmin"; }
        }

        public SqlConnection GetAdminConnection()
        {
            // Opened on the first call only; later calls return the same cached connection.
            if (_adminConnection == null)
            {
                //Create database connections for this client
                SqlConnection adminConn = new SqlConnection(
                    ConnectionStringFactory.GetWmConnectionString(AdminDatabaseName));
                adminConn.Open();

                //if the connection is busy have to be a bit more patient
                if (adminConn.State != System.Data.ConnectionState.Open)
                {
                    // If the first Open leaves the connection in any state other than Open, every
                    // pool is cleared and Open is tried one more time.
                    SqlConnection.ClearAllPools();
                    adminConn.Open();
                }

                // These session options run once on each new connection, before it is cached.
                const string SET_ANSI_PADDING = "SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, "
                                                  + "CONCAT_NULL_YIELDS_NULL, ARITHABORT, "
                                                  + "QUOTED_IDENTIFIER, ANSI_NULLS ON;";
                using (SqlCommand cmd = new SqlCommand(SET_ANSI_PADDING, adminConn))
                {
                    cmd.ExecuteNonQuery();
                }

                _adminConnection = adminConn;
            }
            return _adminConnection;
        }
        public SqlConnection GetBinConnection(FileRoomGuid lfrGuid, BinderGuid binderGuid)
        {
            // For example, file room A and binder B give key (A, B), and a second call with that
            // pair skips the binder query. Two binders whose Bin.BinDBName match share one
            // connection.
            Tuple<Guid, Guid> key = new Tuple<Guid, Guid>(lfrGuid.Guid, binderGuid.Guid);
            BinderDataModels binderDataModel;
            if (!_binderDataModels.TryGetValue(key, out binderDataModel))
            {
                binderDataModel = _binderDataQueries.Get(lfrGuid, binderGuid);
                _binderDataModels[key] = binderDataModel;
            }
            return GetBinConnection(binderDataModel.Bin.BinDBName);
        }
        public SqlConnection GetBinConnection(string binDatabaseName)
        {
            // Uses the same open, retry and session option steps as GetAdminConnection, but keeps
            // one connection per database name.
            if (!_binConnections.TryGetValue(binDatabaseName, out SqlConnection binConn))
            {
                //Create database connections for this client
                binConn = new SqlConnection(
                    ConnectionStringFactory.GetWmConnectionString(binDatabaseName));
                binConn.Open();

                //if the connection is busy have to be a bit more patient
                if (binConn.State != System.Data.ConnectionState.Open)
                {
                    SqlConnection.ClearAllPools();
                    binConn.Open();
                }

                const string SET_ANSI_PADDING = "SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, "
                                                  + "CONCAT_NULL_YIELDS_NULL, ARITHABORT, "
                                                  + "QUOTED_IDENTIFIER, ANSI_NULLS ON;";
                using (SqlCommand cmd = new SqlCommand(SET_ANSI_PADDING, binConn))
                {
                    cmd.ExecuteNonQuery();
                }

                _binConnections[binDatabaseName] = binConn;
            }
            return binConn;
        }

        public String WorkpaperPath
        {
            get
            {
                // The lazy property is static and shared by all instances. It receives the current
                // user document path lookup, the emptiness test and string.Empty.
                return WorkpaperPathProperty.Get(AutoAppProxy.GetCurrentUserDocPath,
                    string.IsNullOrEmpty, string.Empty);
            }
        }

        #region private fields

        private static readonly Galdalin.CommonLibrary.Infrastructure.LazyProperty<String> WorkpaperPathProperty;

        #endregion
    }
}
