/*
 * Hands out open SQL Server connections for trial balance data, with one admin database connection
 * and one connection per bin database. Each connection is opened on first request and then reused
 * until Dispose. A caller passes any of several data models. The context looks up that model's
 * trial balance, through a query object that resolves this same context lazily, to find the bin
 * database name. It then returns the cached or newly opened connection for that name. Static
 * settings for computer name and central mode can only be changed before the shared instance is
 * first created.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbAdmin;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data.RequestHandlers;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Common;

namespace Galdalin.TrialBalance.Data
{
    /// <summary>
    /// TrialBalanceを取得できる（リーダー）DataContextです。
    /// </summary>
    public class TBDataContext : ISQLTBDataContext
    {
        /// <summary>
        /// Backs the static Instance property; setters below check HasInstance so static
        /// configuration is frozen once the shared context exists.
        /// </summary>
        private static readonly IDisposableSingletonHolder<ISQLTBDataContext, TbDataContextHandle> Holder = new DisposableSingletonHolder<ISQLTBDataContext, TBDataContext, TbDataContextHandle>();
        public static ISQLTBDataContext Instance
        {
            get
            {
                return Holder.Instance;
            }
        }

        /// <summary>
        /// Created lazily by GetAdminConnection and set back to null by Dispose, so a later call
        /// would open a fresh one.
        /// </summary>
        private SqlConnection _adminConnection;
        private readonly ITrialBalanceDataQueries _trialBalanceDataQueries;

        /// <summary>
        /// Cache from trial balance id to its model, filled on first lookup and kept until Dispose,
        /// so each id is queried at most once per context.
        /// </summary>
        private readonly Dictionary<long, TrialBalanceDataModel> _trialBalances;

        /// <summary>
        /// Keyed by bin database name rather than trial balance id, so trial balances stored in the
        /// same bin database share one connection.
        /// </summary>
        private readonly Dictionary<string, SqlConnection> _binConnections;
        /// <summary>
        /// The queries receive a lambda rather than the instance itself, so Instance is not read
        /// while this constructor is still running.
        /// </summary>
        public TBDataContext() : this(new TrialBalanceDataQueries(() => Instance), new RequestSink(new DataRequestHandlerFactory()))
        {
        }
        private TBDataContext(ITrialBalanceDataQueries trialBalanceDataQueries, IRequestSink requestSync)
        {
            _trialBalanceDataQueries = trialBalanceDataQueries;
            _requestSink = requestSync;
            _trialBalances = new Dictionary<long, TrialBalanceDataModel>();
            _binConnections = new Dictionary<string, SqlConnection>();
        }
        /// <summary>
        /// Releases the request sink, the admin connection and every bin connection, then empties
        /// both caches; afterwards RequestSink returns null.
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
                foreach (var binConnection in _binConnections.Values)
                {
                    binConnection.Dispose();
                }
                _binConnections.Clear();
            }
            if (_trialBalances != null)
            {
                _trialBalances.Clear();
            }

            GC.SuppressFinalize(this);
        }
        private IRequestSink _requestSink;
        public IRequestSink RequestSink
        {
            get
            {
                return _requestSink;
            }
        }
        public string SqlInstanceName
        {
            get
            {
                return "PROFXENGAGEMENT";
            }
        }
        public string SqlComputerName
        {
            get
            {
                return SingletonSqlComputerName;
            }
        }
        private static readonly Galdalin.CommonLibrary.Infrastructure.LazyProperty<string> ComputerNameProperty = new Galdalin.CommonLibrary.Infrastructure.LazyProperty<string>();
        private static string _singletonSqlComputerName;
        /// <summary>
        /// Resolved on the first read while the cached value is null or empty, and read again later
        /// if it is still empty.
        /// </summary>
        public static string SingletonSqlComputerName
        {
            get
            {
                if (string.IsNullOrEmpty(_singletonSqlComputerName))
                {
                    // The fallback is the registry's local DB server, or the machine name when
                    // that is empty or equals "(LOCAL)" in any letter case.
                    var computerName = WmRegistryLocalMachine.LocalDBServer;
                    if (string.IsNullOrEmpty(computerName) || computerName.ToUpper().Equals("(LOCAL)"))
                    {
                        computerName = Environment.MachineName;
                    }
                    // The logon lookup, the IsNullOrEmpty test and the fallback are all handed to
                    // ComputerNameProperty.Get, and whatever it returns is cached.
                    _singletonSqlComputerName = ComputerNameProperty.Get(() => Galdalin.Engagement.Infrastructure.AutoAppProxy.GetLogonSqlComputerName(), string.IsNullOrEmpty, computerName);
                }
                return _singletonSqlComputerName;
            }
            set
            {
                // Throws once the shared instance exists, so this must be set before the first
                // read of Instance.
                if (Holder.HasInstance) throw new InvalidOperationException("Cannot be toggled");
                _singletonSqlComputerName = value;
            }
        }
        public bool IsCentral
        {
            get
            {
                return SingletonIsCentral;
            }
        }
        /// <summary>
        /// Defaults to false, which selects the local admin database.
        /// </summary>
        private static bool _singletonIsCentralFlag = false;
        public static bool SingletonIsCentral
        {
            get
            {
                return _singletonIsCentralFlag;
            }
            set
            {
                if (Holder.HasInstance) throw new InvalidOperationException("Cannot be toggled");
                _singletonIsCentralFlag = value;
            }
        }
        protected string AdminDatabaseName
        {
            get
            {
                // For example, IsCentral false gives "TB_LocalAdmin" and true gives
                // "TB_CentralAdmin".
                return !IsCentral ? "TB_LocalAdmin" : "TB_CentralAdmin";
            }
        }

        /// <summary>
        /// Opens the connection on the first call and returns the same object afterwards. If the
        /// state is not Open after Open, all pools are cleared and Open is tried once more. The
        /// field is assigned only after the session options succeed, so a failure leaves it null
        /// and the next call starts over.
        /// </summary>
        public SqlConnection GetAdminConnection()
        {
            if (_adminConnection == null)
            {
                var adminConnection = new SqlConnection(ConnectionStringFactory.GetTbConnectionString(AdminDatabaseName));
                adminConnection.Open();
                if (adminConnection.State != System.Data.ConnectionState.Open)
                {
                    SqlConnection.ClearAllPools();
                    adminConnection.Open();
                }
                // These are the session options SQL Server requires when indexed views or indexes
                // on computed columns are used, applied once per physical connection.
                using (var command = new SqlCommand("SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON;", adminConnection))
                {
                    command.ExecuteNonQuery();
                }
                _adminConnection = adminConnection;
            }
            return _adminConnection;
        }
        /// <summary>
        /// Each overload only extracts the model's trial balance id; where that id is not already
        /// long, it is cast so all paths reach the same private lookup.
        /// </summary>
        public SqlConnection GetBinConnection(TrialBalanceDataModel trialBalance)
        {
            return GetBinConnection(trialBalance.TrialBalanceIntId);
        }
        public SqlConnection GetBinConnection(GroupingDataModel group)
        {
            return GetBinConnection(group.TrialBalanceId);
        }
        public SqlConnection GetBinConnection(TbviewDataModel tbview)
        {
            return GetBinConnection((long)tbview.TrialBalanceIntId);
        }
        public SqlConnection GetBinConnection(ViewColumnDataModel viewColumn)
        {
            return GetBinConnection((long)viewColumn.TrialBalanceIntId);
        }
        public SqlConnection GetBinConnection(ColumnDataModel column)
        {
            return GetBinConnection(column.TrialBalanceId);
        }
        public SqlConnection GetBinConnection(GroupingListDataModel groupingList)
        {
            return GetBinConnection(groupingList.TrialBalanceId);
        }
        public SqlConnection GetBinConnection(JournalEntryHeaderDataModel journalEntryHeader)
        {
            return GetBinConnection((long)journalEntryHeader.TrialBalanceIntId);
        }
        public SqlConnection GetBinConnection(JournalEntryDetailDataModel journalEntryDetail)
        {
            return GetBinConnection((long)journalEntryDetail.TrialBalanceIntId);
        }
        public SqlConnection GetBinConnection(RptLeadSheetFormatDataModel rptLeadSheetFormat)
        {
            return GetBinConnection((long)rptLeadSheetFormat.TrialBalanceIntId);
        }
        public SqlConnection GetBinConnection(ConsolidationDataModel consolidation)
        {
            return GetBinConnection((long)consolidation.TrialBalanceIntId);
        }

        public SqlConnection GetBinConnection(PriorPeriodDataModel priorPeriod)
        {
            return GetBinConnection((long)priorPeriod.TrialBalanceIntId);
        }
        public SqlConnection GetBinConnection(PeriodDataModel period)
        {
            return GetBinConnection((long)period.TrialBalanceIntId);
        }
        public SqlConnection GetBinConnection(AccountDataModel account)
        {
            return GetBinConnection((long)account.TrialBalanceIntId);
        }
        public SqlConnection GetBinConnection(MapAccountGroupingDataModel model)
        {
            return GetBinConnection((long)model.TrialBalanceIntId);
        }
        public SqlConnection GetBinConnection(UpdateInputMapGroupingDataModel model)
        {
            return GetBinConnection((long)model.TrialBalanceIntId);
        }
        public SqlConnection GetBinConnection(WorkPaperReferenceTextDataModel wpRef)
        {
            return GetBinConnection((long)wpRef.TrialBalanceIntId);
        }
        /// <summary>
        /// Two-level lookup: id to trial balance model (queried once), then bin database name to
        /// connection. For example, ids 5 and 9 whose models name the same bin database end up with
        /// one shared connection.
        /// </summary>
        private SqlConnection GetBinConnection(long trialBalanceIntId)
        {
            TrialBalanceDataModel trialBalance;
            if (!_trialBalances.TryGetValue(trialBalanceIntId, out trialBalance))
            {
                trialBalance = _trialBalanceDataQueries.Get(trialBalanceIntId);
                // Stored before the connection is opened, so a failed open does not repeat the
                // query on the next call.
                _trialBalances[trialBalanceIntId] = trialBalance;
            }
            return GetBinConnection(trialBalance.BinDatabaseName);
        }
        /// <summary>
        /// Follows the same open, retry and session-option sequence as GetAdminConnection, caching
        /// the connection only after setup completes.
        /// </summary>
        private SqlConnection GetBinConnection(string binDatabaseName)
        {
            SqlConnection binConnection;
            if (!_binConnections.TryGetValue(binDatabaseName, out binConnection))
            {
                binConnection = new SqlConnection(ConnectionStringFactory.GetTbConnectionString(binDatabaseName));
                binConnection.Open();
                if (binConnection.State != System.Data.ConnectionState.Open)
                {
                    SqlConnection.ClearAllPools();
                    binConnection.Open();
                }
                using (var command = new SqlCommand("SET NUMERIC_ROUNDABORT OFF; SET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON;", binConnection))
                {
                    command.ExecuteNonQuery();
                }
                _binConnections[binDatabaseName] = binConnection;
            }
            return binConnection;
        }
    }
}
