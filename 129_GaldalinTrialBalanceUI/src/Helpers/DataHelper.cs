/*
 * Loads and saves the fund setup (fund types, subtypes, funds, fund mask), accounts with balances,
 * and account-to-grouping mappings for one trial balance, all through a shared DBManager. Before a
 * load, the trial balance's bin database is found by asking TB_LocalAdmin for the bin's database
 * name, and that connection string is cached in ConnectionString. TrialBalanceIntId must be set,
 * usually through SetTrialBalance, before any row operation, because every insert, update and
 * delete uses it. The SetUp methods fill DataTable properties, which the Update methods then edit
 * and commit with AcceptChanges, so the tables must be loaded first. The class also bulk-imports
 * funds through a temp table in one transaction, and lists trial balance workpapers from a binder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.DataAccess;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Tax;
using Galdalin.TrialBalance.DAL.ADO;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.Helpers
{
    public class DataHelper : IDisposable
    {
        #region Variables and Properties

        /// <summary>
        /// Shared data access object whose target database is switched with SetAttributeRtn before
        /// each load, so its current connection depends on the last call made.
        /// </summary>
        public DBManager DataManager;
        private bool _disposed;
        /// <summary>
        /// Cached bin database connection string; it is filled only by
        /// GetTbBinDatabaseConnectionString when a database name is found.
        /// </summary>
        private string _connectionString;
        /// <summary>
        /// Server\instance string that is built lazily by DataSource; an empty value means it has
        /// not been resolved yet.
        /// </summary>
        private string _dataSource;
        internal BindingSource FundSubTypeBs;
        internal BindingSource FilteredFundSubTypeBs;

        /// <summary>
        /// Trial balance key passed to every DataManager insert, update and delete in this class.
        /// </summary>
        public long TrialBalanceIntId { get; set; }

        /// <summary>
        /// Local database access manager; it is read once in the constructor to get the SQL server
        /// name.
        /// </summary>
        public DBAccessMgr WmDbAccessMgr
        {
            get { return _wmDbAccessMgr; }
        }

        /// <summary>
        /// Set by GetChartOfAccount to the same DataTable object that GetAccountBalances stores in
        /// AccountBalanceTable.
        /// </summary>
        public DataTable AccountTable { get; set; }

        public DataTable AccountBalanceTable { get; set; }

        public DataTable AllAcountsList { get; set; }

        public DataTable FundTypeTable { get; set; }

        public DataTable FundSubTypeTable { get; set; }

        public DataTable FundTypeSubTypeTable { get; set; }

        public DataTable FundTable { get; set; }

        public DataTable FundMaskTable { get; set; }

        /// <summary>
        /// Grouping rows for one grouping list, filled by GetGroupings; InsertMapAccountGroup
        /// searches this table.
        /// </summary>
        public DataTable GroupingTable { get; set; }

        /// <summary>
        /// Start position, length and not-used flag of the fund segment of the account mask, built
        /// by GetFundMask.
        /// </summary>
        public FundMask FundMask { get; set; }

        /// <summary>
        /// The access manager must be created before GetLogonSqlComputerName runs, because that
        /// method reads it through WmDbAccessMgr. The string fields start empty because the lazy
        /// getters use emptiness to mean "not resolved".
        /// </summary>
        public DataHelper()
        {
            _wmDbAccessMgr = new DBAccessMgr();
            DataManager = new DBManager();
            FundSubTypeBs = new BindingSource();
            FilteredFundSubTypeBs = new BindingSource();
            _logonSqlComputerName = string.Empty;
            _connectionString = string.Empty;
            _dataSource = string.Empty;

            GetLogonSqlComputerName();
        }

        #endregion

        #region Disposal Region

        /// <summary>
        /// Standard dispose pattern: Dispose(bool) releases DataManager, and the finalizer is
        /// suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bIgnored)
        {
            // The _disposed flag makes repeated Dispose calls harmless, so DataManager is disposed
            // only once.
            if (_disposed) return;

            if (DataManager != null)
            {
                DataManager.Dispose();
            }

            _disposed = true;
        }

        #endregion

        #region Utility Functions

        /// <summary>
        /// Stores the trial balance key and points DataManager at its bin database. An already
        /// cached ConnectionString is reused as is, even when this id differs from the one it was
        /// resolved for.
        /// </summary>
        public void SetTrialBalance(long trialbalanceid)
        {
            TrialBalanceIntId = trialbalanceid;

            if (string.IsNullOrEmpty(ConnectionString))
            {
                // This call sets ConnectionString as a side effect when the bin database name is
                // found; if it is not found, ConnectionString stays empty.
                GetTbBinDatabaseConnectionString(TrialBalanceIntId);
            }

            DataManager.SetAttributeRtn(DataProviderType.SqlServer, ConnectionString);
        }

        /// <summary>
        /// Parses the text form of value. For example, 42 or "42" returns 42, while "4.2", "abc" or
        /// DBNull (whose text is empty) return defaultValue. value must not be null, because
        /// ToString is called on it.
        /// </summary>
        public long GetlongSafely(object value, long defaultValue)
        {
            if (long.TryParse(value.ToString(), out long result))
            {
                return result;
            }
            return defaultValue;
        }
        
        /// <summary>
        /// Swaps only the Sequence values of the two rows; the rows keep their place in the table,
        /// so the new order shows only where a view is sorted by Sequence.
        /// </summary>
        public void SwapDataSequences(DataRow currentRow, DataRow nextRow)
        {
            object currentSequence = currentRow[GridHelper.ColumnName.Sequence.ToString()];
            object nextSequence = nextRow[GridHelper.ColumnName.Sequence.ToString()];

            currentRow[GridHelper.ColumnName.Sequence.ToString()] = nextSequence;
            nextRow[GridHelper.ColumnName.Sequence.ToString()] = currentSequence;
        }

        /// <summary>
        /// Returns the next free sequence number, that is the largest Sequence plus one. For
        /// example, sequences 1, 3 and 2 give 4. An empty table, or one whose Sequence values are
        /// all null (Compute returns DBNull), gives 1. The cast requires the Sequence column to
        /// hold Int32 values.
        /// </summary>
        public int GetMaxSequence(DataTable dataTable)
        {
            var value = 0;
            if (dataTable.Rows.Count > 0)
            {
                var seqValueObj = dataTable.Compute("Max(Sequence)", string.Empty);

                if (seqValueObj != DBNull.Value)
                {
                    value = (int) seqValueObj;
                }

            }

            return value + 1;
        }

        public bool DoesValueExist(DataTable dataTable, string filterExpression)
        {
            // True when at least one row matches filterExpression, which uses DataTable.Select
            // filter syntax.
            return dataTable.Select(filterExpression).Any();
        }

        /// <summary>
        /// Saves one grid row as an account: it updates the account when UID is set, or inserts it
        /// and writes the new id back into the row. It then saves the fund link and a balance for
        /// the given balance type period mapping.
        /// </summary>
        public void AddOrUpdateAccount(DataRow row, int balanceTypePeriodMappingIntId)
        {
            string account = row["Account"].ToString();
            string description = row["Description"].ToString();

            int accountId;

            if (row["UID"] != DBNull.Value)
            {
                accountId = (int)row["UID"];
                DataManager.UpdateAccount(TrialBalanceIntId, accountId, account, description);
            }
            else
            {
                accountId = DataManager.InsertAccount(TrialBalanceIntId, account, description);
                row["UID"] = accountId;
            }

            int? fundId = null;

            // A fund id that is DBNull, empty or 0 is sent as null. DBNull's text is empty, so the
            // empty-string test below also catches it, and the cast there only runs on non-null
            // values.
            if (row[GridHelper.ColumnName.FundIntID.ToString()] != DBNull.Value)
            {
                fundId = (int?)row[GridHelper.ColumnName.FundIntID.ToString()];
            }

            if (row[GridHelper.ColumnName.FundIntID.ToString()].ToString() == string.Empty)
            {
                fundId = null;
            }
            else
            {
                var value = (int?)row[GridHelper.ColumnName.FundIntID.ToString()];
                var zero = 0;

                if (value == zero)
                {
                    fundId = null;
                }
            }

            DataManager.UpdateChartOfAccountFund(accountId, fundId, TrialBalanceIntId);

            var balance = default(decimal);

            // A missing or empty balance is saved as 0. A set balance must be boxed as decimal for
            // the cast to work.
            if (row["Balance"] != DBNull.Value && row["Balance"].ToString() != string.Empty)
            {
                balance = (decimal)row["Balance"];
            }

            // An account balance is inserted for every row, including updated accounts and zero
            // balances.
            DataManager.InsertAccountBalance(TrialBalanceIntId, accountId, balanceTypePeriodMappingIntId, balance);
        }

        /// <summary>
        /// Maps an account to the grouping found by its first and second level index in
        /// GroupingTable, so GetGroupings must have run for the matching list first. A null
        /// SecondLevelIndex matches groupings whose second level is null.
        /// </summary>
        public void InsertMapAccountGroup(DataRow row, BinderGuid binder, WorkpaperGuid workpaperGuid, int groupingListId)
        {
            string firstLevelindex = row["FirstLevelIndex"].ToString();

            DataRow[] drs = row["SecondLevelIndex"] != DBNull.Value ?
                            GroupingTable.Select("FirstLevelIndex = '" + firstLevelindex + "' AND SecondLevelIndex = '" + row["SecondLevelIndex"] + "'") :
                            GroupingTable.Select("FirstLevelIndex = '" + firstLevelindex + "' AND SecondLevelIndex is null");

            int accountIntId = (int)row["UID"];
            // The first matching grouping is used; the code expects at least one match.
            int groupingIntId = (int)drs[0]["GroupingIntId"];

            DataManager.InsertMapAccountGroup(TrialBalanceIntId, accountIntId, groupingIntId);

            // The grouping id is written back to the row and accepted, so the grid row keeps it
            // without a pending change.
            row["GroupingIntID"] = groupingIntId;
            row.AcceptChanges();

            AccessDataLayer context = null;
            var err = 0;
            // Configures the workpaper's data access for the binder and workpaper before the tax
            // entries are updated.
            AoDB.Configure(binder, workpaperGuid, ref err, ref context);

            var taxHandler = new AOPTX();
            // After the mapping is saved, the federal tax journal entries of the M3 type for this
            // grouping list, first level index and account are updated; the trial balance id is
            // narrowed to int here.
            taxHandler.UpdateFederalTaxJournalEntriesM3Type(binder, workpaperGuid, groupingListId, firstLevelindex, accountIntId, (int) TrialBalanceIntId);
        }

        /// <summary>
        /// Removes the mapping between the row's account (UID) and the given grouping list for the
        /// current trial balance.
        /// </summary>
        public void DeleteMapAccountGroup(DataRow row, int groupingListIntId)
        {
            int accountIntId = (int)row["UID"];

            DataManager.DeleteMapAccountGroup(TrialBalanceIntId, accountIntId, groupingListIntId);
        }

        /// <summary>
        /// Deletes the database record behind a grid row. tableName chooses the id column; the
        /// names match those used by Update and GetDataTable. It returns 1 in every case, even when
        /// tableName matches no case and nothing is deleted.
        /// </summary>
        public int Delete(DataRow row, string tableName)
        {
            int dataAffected = default(int);

            switch (tableName)
            {
                case "Fund Type":
                {
                    object fundTypeId = row[GridHelper.ColumnName.FundTypeIntID.ToString()];

                    DataManager.DeleteFundType(TrialBalanceIntId, (int) fundTypeId);
                }
                    break;
                case "Fund Subtype":
                {
                    object intFundSubTypeIntId = row[GridHelper.ColumnName.FundSubTypeIntID.ToString()];

                    DataManager.DeleteFundSubType(TrialBalanceIntId, (int) intFundSubTypeIntId);
                }
                    break;
                case "Funds":
                {
                    object intFundIntId = row[GridHelper.ColumnName.FundIntID.ToString()];

                    DataManager.DeleteFund(TrialBalanceIntId, (int) intFundIntId);
                }
                    break;
                case "Accounts":
                {
                    DataManager.DeleteAccount(TrialBalanceIntId, (int) row["UID"]);
                }
                    break;
            }

            dataAffected = 1;
            return dataAffected;
        }

        /// <summary>
        /// Passes tbId straight through, so it can differ from TrialBalanceIntId.
        /// </summary>
        public void UpdateFundsForType(long tbId, int fundIntId, int fundTypeIntId)
        {
            DataManager.UpdateFundForTypeIntID(tbId, fundIntId, fundTypeIntId);
        }

        public void UpdateFundsForSubType(long tbId, int fundIntId, int fundSubTypeIntId, int fundTypeIntId)
        {
            DataManager.UpdateFundForSubTypeIntID(tbId, fundIntId, fundSubTypeIntId, fundTypeIntId);
        }

        /// <summary>
        /// Saves a grid row to the table named by tableName, with the same names as Delete; an
        /// unknown name does nothing.
        /// </summary>
        public void Update(DataRow row, string tableName)
        {
            switch (tableName)
            {
                case "Fund Type":
                    UpdateFundType(row);
                    break;
                case "Fund Subtype":
                    UpdateFundSubtype(row);
                    break;
                case "Funds":
                    UpdateFund(row);
                    break;
                case "Accounts":
                    UpdateAccount(row);
                    break;
            }
        }

        /// <summary>
        /// Updates an existing fund type only when both index and description are set. A new row
        /// (no id) is inserted with nulls replaced by empty strings. It gets the new id and the
        /// next sequence from FundTypeTable.
        /// </summary>
        private void UpdateFundType(DataRow row)
        {
            object fundTypeId = row[GridHelper.ColumnName.FundTypeIntID.ToString()];
            object sequence = row[GridHelper.ColumnName.Sequence.ToString()];
            object fundTypeIndex = row[GridHelper.ColumnName.FundTypeIndex.ToString()];
            object description = row[GridHelper.ColumnName.Description.ToString()];

            if (fundTypeId != DBNull.Value)
            {
                if (fundTypeIndex != DBNull.Value &&
                    description != DBNull.Value)
                {
                    // sequence must be non-null here, because it is unboxed to int.
                    DataManager.UpdateFundType(TrialBalanceIntId, (int)fundTypeId, (int)sequence,  fundTypeIndex.ToString(), description.ToString());
                }
            }
            else
            {
                if (fundTypeIndex == DBNull.Value)
                {
                    fundTypeIndex = string.Empty;
                }
                if (description == DBNull.Value)
                {
                    description = string.Empty;
                }

                row[GridHelper.ColumnName.FundTypeIntID.ToString()] = DataManager.InsertFundType(TrialBalanceIntId, fundTypeIndex.ToString(), description.ToString());
                // The sequence is computed after the insert, from the values already in
                // FundTypeTable; Max ignores this row's own null Sequence.
                row[GridHelper.ColumnName.Sequence.ToString()] = GetMaxSequence(FundTypeTable);
            }
            // Accepts all pending changes in FundTypeTable, not only those of this row.
            FundTypeTable.AcceptChanges();
        }

        /// <summary>
        /// Saves a fund subtype row. An update also moves, in FundTable, every fund that has this
        /// subtype to the subtype's possibly changed fund type, so the in-memory fund list matches
        /// the database. An insert writes back the new id and the next sequence. FundTypeIntID must
        /// be set in both cases, because it is cast to int.
        /// </summary>
        private void UpdateFundSubtype(DataRow row)
        {
            object fundSubTypeId = row[GridHelper.ColumnName.FundSubTypeIntID.ToString()];
            
            object fundTypeId = row[GridHelper.ColumnName.FundTypeIntID.ToString()];
            object sequence = row[GridHelper.ColumnName.Sequence.ToString()];
            object fundSubTypeIndex = row[GridHelper.ColumnName.FundSubTypeIndex.ToString()];
            object description = row[GridHelper.ColumnName.Description.ToString()];

            if (fundSubTypeId != DBNull.Value)
            {
                if (fundSubTypeIndex != DBNull.Value &&
                    description != DBNull.Value &&
                    fundSubTypeId != null)
                {
                    DataManager.UpdateFundSubType(TrialBalanceIntId, (int)fundSubTypeId, (int) fundTypeId, (int) sequence, fundSubTypeIndex.ToString(), description.ToString());

                    // A subtype id that is DBNull, empty or 0 counts as none, so such funds never
                    // match.
                    foreach (DataRow fundSubType in FundTable.Rows)
                    {
                        int? subId = null;

                        if (fundSubType[GridHelper.ColumnName.FundSubTypeIntID.ToString()] != DBNull.Value)
                        {
                            subId = (int?)fundSubType[GridHelper.ColumnName.FundSubTypeIntID.ToString()];
                        }

                        if (fundSubType[GridHelper.ColumnName.FundSubTypeIntID.ToString()].ToString() == string.Empty)
                        {
                            subId = null;
                        }
                        else
                        {
                            var value = (int?)fundSubType[GridHelper.ColumnName.FundSubTypeIntID.ToString()];
                            var zero = 0;

                            if (value == zero)
                            {
                                subId = null;
                            }
                        }

                        if (subId == (int)fundSubTypeId)
                        {
                            fundSubType[GridHelper.ColumnName.FundTypeIntID.ToString()] = fundTypeId;
                        }
                    }

                    // Accepts the fund type changes made in the loop, so they are not seen as
                    // pending edits.
                    FundTable.AcceptChanges();
                }
            }
            else
            {
                // Unlike the fund type case, nulls are not checked here; DBNull index or
                // description becomes an empty string through ToString.
                row[GridHelper.ColumnName.FundSubTypeIntID.ToString()] = DataManager.InsertFundSubType(TrialBalanceIntId, (int) fundTypeId, fundSubTypeIndex.ToString(), description.ToString());
                row[GridHelper.ColumnName.Sequence.ToString()] = GetMaxSequence(FundSubTypeTable);
            }

            FundSubTypeTable.AcceptChanges();
        }

        /// <summary>
        /// Saves a fund row: a subtype id that is DBNull, empty or 0 is sent as null, while fund
        /// type and sequence are required ints. An existing fund is updated only when FundCharID
        /// and description are set. A new fund is inserted and gets its id and the next sequence
        /// from FundTable.
        /// </summary>
        private void UpdateFund(DataRow row)
        {
            object fundIntId = row[GridHelper.ColumnName.FundIntID.ToString()];

            int? intFundSubTypeIntId = null;

            if (row[GridHelper.ColumnName.FundSubTypeIntID.ToString()] != DBNull.Value)
            {
                intFundSubTypeIntId = (int?)row[GridHelper.ColumnName.FundSubTypeIntID.ToString()];
            }

            if (row[GridHelper.ColumnName.FundSubTypeIntID.ToString()].ToString() == string.Empty)
            {
                intFundSubTypeIntId = null;
            }
            else
            {
                var value = (int?)row[GridHelper.ColumnName.FundSubTypeIntID.ToString()];
                var zero = 0;

                if (value == zero)
                {
                    intFundSubTypeIntId = null;
                }
            }

            object intFundTypeIntId = row[GridHelper.ColumnName.FundTypeIntID.ToString()];
            object sequence = row[GridHelper.ColumnName.Sequence.ToString()];
            object fundCharId = row[GridHelper.ColumnName.FundCharID.ToString()];
            object description = row[GridHelper.ColumnName.Description.ToString()];

            if (fundIntId != DBNull.Value)
            {
                if (fundCharId != DBNull.Value &&
                    description != DBNull.Value)
                {
                    DataManager.UpdateFund(TrialBalanceIntId, (int)fundIntId, intFundSubTypeIntId, (int) intFundTypeIntId, (int) sequence, fundCharId.ToString(), description.ToString());
                }
            }
            else
            {
                row[GridHelper.ColumnName.FundIntID.ToString()] = DataManager.InsertFund(TrialBalanceIntId, intFundSubTypeIntId, (int) intFundTypeIntId, fundCharId.ToString(), description.ToString());
                row[GridHelper.ColumnName.Sequence.ToString()] = GetMaxSequence(FundTable);
            }

            FundTable.AcceptChanges();

        }

        /// <summary>
        /// For the Accounts grid only the fund link is saved. A fund id of DBNull, empty or 0
        /// clears it (null), and UID must parse as an int.
        /// </summary>
        private void UpdateAccount(DataRow row)
        {
            int? intFundIntId = null;

            if (row[GridHelper.ColumnName.FundIntID.ToString()] != DBNull.Value)
            {
                intFundIntId = (int?)row[GridHelper.ColumnName.FundIntID.ToString()];
            }

            if (row[GridHelper.ColumnName.FundIntID.ToString()].ToString() == string.Empty)
            {
                intFundIntId = null;
            }
            else
            {
                var value = (int?)row[GridHelper.ColumnName.FundIntID.ToString()];
                var zero = 0;

                if (value == zero)
                {
                    intFundIntId = null;
                }
            }

            int accountIntId = int.Parse(row["UID"].ToString());

            DataManager.UpdateChartOfAccountFund(accountIntId, intFundIntId, TrialBalanceIntId);
        }

        /// <summary>
        /// Assigns one fund to many accounts: each row's FundIntID is set in memory, and all UIDs
        /// are sent in a single DataManager call.
        /// </summary>
        public void UpdateFundForAccounts(int fundIntId, DataRow[] accounts)
        {
            var accountIntIDs = new List<int>();

            accounts.ToList().ForEach(a =>
            {
                accountIntIDs.Add((int)a["UID"]);
                a[GridHelper.ColumnName.FundIntID.ToString()] = fundIntId;
            });

            DataManager.UpdateFundForAccounts(TrialBalanceIntId, fundIntId, accountIntIDs);
        }

        /// <summary>
        /// Passes its trial balance id straight through rather than using TrialBalanceIntId.
        /// </summary>
        public void UpdateMask(long trialBalanceIntId, string segmentType, string segmentName, int startPosition, int length, char isMaskOff)
        {
            DataManager.UpdateMask(trialBalanceIntId, segmentType, segmentName, startPosition, length, isMaskOff);
        }

        public void CheckAndInsertNoneFundType(long trialBalanceIntId)
        {
            DataManager.CheckAndInsertNoneFundType(trialBalanceIntId);
        }

        #endregion

        #region SetUp Functions

        /// <summary>
        /// Like the other setup reads below, it first points DataManager at this trial balance's
        /// bin database, which also refreshes the cached ConnectionString, and then maps rows to
        /// objects. A PriorPeriodNo that cannot be parsed throws.
        /// </summary>
        public List<PriorPeriod> GetPriorPeriods(long trialBalanceIntId)
        {
            DataManager.SetAttributeRtn(DataProviderType.SqlServer, GetTbBinDatabaseConnectionString(trialBalanceIntId));

            DataTable dataTable = DataManager.GetPriorPeriods(trialBalanceIntId);

            return dataTable.Rows.Cast<DataRow>().Select(row => new PriorPeriod
            {
                Name = row["name"].ToString(),
                Abbreviation = row["Abbreviation"].ToString(),
                PriorPeriodNo = int.Parse(row["PriorPeriodNo"].ToString())
            }).ToList();
        }

        public List<BalanceType> GetBalanceTypes(long trialBalanceIntId, int priorPeriodNo)
        {
            DataManager.SetAttributeRtn(DataProviderType.SqlServer, GetTbBinDatabaseConnectionString(trialBalanceIntId));

            DataTable dataTable = DataManager.GetbalanceTypes(trialBalanceIntId, priorPeriodNo);

            // Both integer ids must parse, or FormatException is thrown.
            return dataTable.Rows.Cast<DataRow>().Select(row => new BalanceType
            {
                BalanceTypeIntID = int.Parse(row["BalanceTypeIntID"].ToString()),
                BalanceTypePeriodMappingIntID = int.Parse(row["BalanceTypePeriodMappingIntID"].ToString()),
                Abbreviation = row["Abbreviation"].ToString()
            }).ToList();
        }

        /// <summary>
        /// Returns the grouping lists with an extra entry at index 0 (id -1, empty name) that
        /// stands for no grouping list. A null VendorTypeIntID becomes -1, and the other numeric
        /// columns must parse.
        /// </summary>
        public List<GroupingList> GetGroupingLists(long trialBalanceIntId)
        {
            DataManager.SetAttributeRtn(DataProviderType.SqlServer, GetTbBinDatabaseConnectionString(trialBalanceIntId));

            DataTable dataTable = DataManager.GetGroupingLists(trialBalanceIntId);

            dataTable.DefaultView.Sort = "Sequence";

            var groupingListes = new List<GroupingList>();
            var defaultEntry = new GroupingList
            {
                GroupingListIntID = -1,
                Name = string.Empty
            };

            groupingListes.Add(defaultEntry);
            groupingListes.AddRange(dataTable.Rows.Cast<DataRow>().Select(row => new GroupingList
            {
                TrialBalanceIntID = int.Parse(row["TrialBalanceIntID"].ToString()),
                GroupingListIntID = int.Parse(row["GroupingListIntID"].ToString()),
                VendorTypeIntID =
                    row["VendorTypeIntID"] is DBNull ? -1 : int.Parse(row["VendorTypeIntID"].ToString()),
                Name = row["Name"].ToString(),
                TaxEntityNumber = int.Parse(row["TaxEntityNumber"].ToString()),
                SelectedGroupingListFlg = row["SelectedGroupingListFlg"].ToString(),
                Sequence = int.Parse(row["Sequence"].ToString()),
                M3IntStatus = int.Parse(row["M3IntStatus"].ToString()),
                CreationIntYear = int.Parse(row["CreationIntYear"].ToString())
            }));

            return groupingListes;
        }

        /// <summary>
        /// Loads all groupings of one list and keeps them in GroupingTable for later lookups by
        /// InsertMapAccountGroup.
        /// </summary>
        public DataTable GetGroupings(long trialBalanceIntId, int groupingListId)
        {
            DataManager.SetAttributeRtn(DataProviderType.SqlServer, GetTbBinDatabaseConnectionString(trialBalanceIntId));
            var sql = string.Format("exec USP_TB_Bin_GroupingSelByGlidAll {0},{1}", trialBalanceIntId, groupingListId);

            GroupingTable = DataManager.GetDataTable(sql);

            return GroupingTable;
        }

        /// <summary>
        /// Maps a display name to the matching DataManager query for the current trial balance; any
        /// other name returns null. "fundMask" reads the mask segment of type "Fund".
        /// </summary>
        private DataTable GetDataTable(string table)
        {
            switch (table)
            {
                case "Fund Type":
                    return DataManager.GetFundTypesByTBID(TrialBalanceIntId);
                case "Fund Subtype":
                    return DataManager.GetFundSubTypesByTBID(TrialBalanceIntId);
                case "Fund Type/Subtype":
                    return DataManager.GetFundTypeSubTypesByTBID(TrialBalanceIntId);
                case "Funds":
                    return DataManager.GetFundsByTBID(TrialBalanceIntId);
                case "fundMask":
                    return DataManager.GetFundMaskByTBID(TrialBalanceIntId, "Fund");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Of the SetUp methods, only this one resolves ConnectionString when it is empty.
        /// SetUpFundSubType, SetUpFundTypeSubType, SetUpFund, GetFundMask and GetChartOfAccount use
        /// ConnectionString as it is, so this method (or SetTrialBalance) must run first.
        /// </summary>
        public void SetUpFundType()
        {
            if (string.IsNullOrEmpty(ConnectionString))
            {
                GetTbBinDatabaseConnectionString(TrialBalanceIntId);
            }

            DataManager.SetAttributeRtn(DataProviderType.SqlServer, ConnectionString);

            FundTypeTable = GetDataTable("Fund Type");
        }

        public void SetUpFundSubType()
        {
            DataManager.SetAttributeRtn(DataProviderType.SqlServer, ConnectionString);

            FundSubTypeTable = GetDataTable("Fund Subtype");
        }

        public void SetUpFundTypeSubType()
        {
            DataManager.SetAttributeRtn(DataProviderType.SqlServer, ConnectionString);

            FundTypeSubTypeTable = GetDataTable("Fund Type/Subtype");
        }

        /// <summary>
        /// Loads funds and adds a FundBalance decimal column that starts at 0. The view is sorted
        /// by FundCharID.
        /// </summary>
        public void SetUpFund()
        {
            DataManager.SetAttributeRtn(DataProviderType.SqlServer, ConnectionString);

            FundTable = GetDataTable("Funds");

            var fundBalanceColumn = new DataColumn("FundBalance", typeof(decimal)) { DefaultValue = 0 };

            FundTable.Columns.Add(fundBalanceColumn);
            // Accepting after adding the column keeps the new default values from showing as
            // pending changes.
            FundTable.AcceptChanges();

            FundTable.DefaultView.Sort = "FundCharID";
        }

        /// <summary>
        /// With no mask row, the fund segment defaults to position 1, length 1, and not used.
        /// Otherwise, the first row supplies position and length, and an IsDeletedFlg of 'T' marks
        /// it as not used.
        /// </summary>
        public void GetFundMask()
        {
            DataManager.SetAttributeRtn(DataProviderType.SqlServer, ConnectionString);

            FundMask = new FundMask();
            FundMaskTable = GetDataTable("fundMask");

            if (FundMaskTable.Rows.Count == 0)
            {
                FundMask.iStartPosition = 1;
                FundMask.iLength = 1;
                FundMask.bNotUsed = true;
            }
            else
            {
                FundMask.iStartPosition = Convert.ToInt32(FundMaskTable.Rows[0]["StartingPosition"]);
                FundMask.iLength = Convert.ToInt32(FundMaskTable.Rows[0]["Length"]);
                FundMask.bNotUsed = (Convert.ToChar(FundMaskTable.Rows[0]["IsDeletedFlg"]) == 'T');
            }
        }

        /// <summary>
        /// Grouping list id -1 is the same value that GetGroupingLists gives its blank entry.
        /// </summary>
        public void GetChartOfAccount(int balanceTypePeriodMappingId)
        {
            DataManager.SetAttributeRtn(DataProviderType.SqlServer, ConnectionString);
            AccountTable = GetAccountBalances(TrialBalanceIntId, balanceTypePeriodMappingId, -1);
        }

        /// <summary>
        /// Aliases the columns to the grid names (UID, Account, Inactive, RetEarn) that other
        /// methods read. Rounding, bDelete and XBRL are fixed at 0.
        /// </summary>
        public DataTable SelectAllAccountsList(long trialBalanceIntId)
        {
            DataManager.SetAttributeRtn(DataProviderType.SqlServer, GetTbBinDatabaseConnectionString(trialBalanceIntId));
            string sql = string.Format("SELECT   TrialBalanceIntID ,  AccountIntID AS UID,  AccountCharNo AS Account,Description, AccountClassIntID, RatioClassIntID, DivisionIntID, ForeignCurrencyExchangeRateTypeIntID, 0 AS Rounding, 0 AS bDelete, CurrencySymbol, SignFlg, FlipDisplayFlg, InactiveFlg AS Inactive, 0 AS XBRL, IsRetainedEarningsAccountFlg AS RetEarn, LastUpdatedDtTm FROM ACCOUNT WHERE TrialBalanceIntID = {0} ORDER BY AccountCharNo", trialBalanceIntId);
            AllAcountsList = DataManager.GetDataTable(sql);

            return AllAcountsList;
        }

        public void UpdateRetainedEarningsForAccount(long trialBalanceIntId, long accountIntId, char retEarnFlag, char reEarnFlagChgFlg)
        {
            DataManager.UpdateRetainedEarningsForAccount(trialBalanceIntId, accountIntId, retEarnFlag, reEarnFlagChgFlg);
        }

        /// <summary>
        /// The result is also kept in AccountBalanceTable, and GetChartOfAccount gives the same
        /// object to AccountTable, so edits to one show in the other.
        /// </summary>
        public DataTable GetAccountBalances(long trialBalanceIntId, int balanceTypePeriodMappingIntId, int groupingListId)
        {
            DataManager.SetAttributeRtn(DataProviderType.SqlServer, GetTbBinDatabaseConnectionString(trialBalanceIntId));
            var sql = string.Format("exec USP_TB_Bin_GetAllAccountAndBalanceAmounts {0},{1},{2}", trialBalanceIntId, balanceTypePeriodMappingIntId, groupingListId);

            AccountBalanceTable = DataManager.GetDataTable(sql);

            return AccountBalanceTable;
        }

        /// <summary>
        /// Returns the newest LastUpdatedDtTm text for the listed table ids, or an empty string
        /// when there are none. The table is named with its database, so the query does not rely on
        /// which database DataManager is currently pointed at on that server. DataManager is not
        /// reconfigured here.
        /// </summary>
        public string GetTbLastUpdated(long trialBalanceIntId)
        {
            string sql = "SELECT TOP 1 " +
                                        "[TrialBalanceIntID] " +
                                        ",[TableIntID] " +
                                        ",[SQLProcessIntID] " +
                                        ",[LastUpdatedDtTm] " +
                                        "FROM [TB_LocalAdmin].[dbo].[TrialBalanceLastUpdate] " +
                                            "Where TrialBalanceIntID = " + trialBalanceIntId.ToString() +
                                            " and TableIntID in (8,28,29,30) " +
                                            "order by LastUpdatedDtTm desc";

            DataTable dataTable = DataManager.GetDataTable(sql);

            if (dataTable.Rows.Count == 0)
            {
                return string.Empty;
            }
            return dataTable.Rows[0]["LastUpdatedDtTm"].ToString();
        }

        /// <summary>
        /// Does nothing unless overWrite is true. It first clears the fund links of accounts, then
        /// deletes funds, subtypes and types in that order, so rows that hold references are
        /// removed before the rows they point to.
        /// </summary>
        public void DeleteFundIfOverwite(long trialBalanceIntId, bool overWrite)
        {
            if (!overWrite) return;

            string sql = "update Account set FundIntID = null where TrialBalanceIntID = " + trialBalanceIntId.ToString() 
                + " and FundIntID is not null ";
            DataManager.GetDataTable(sql, 600);

            sql = "delete dbo.Fund where TrialBalanceIntID = " + trialBalanceIntId.ToString();
            DataManager.GetDataTable(sql, 600);

            sql = "delete dbo.FundSubType where TrialBalanceIntID = " + trialBalanceIntId.ToString();
            DataManager.GetDataTable(sql, 600);

            sql = "delete dbo.FundType where TrialBalanceIntID = " + trialBalanceIntId.ToString();
            DataManager.GetDataTable(sql, 600);
        }
        
        /// <summary>
        /// Runs the fund import in one transaction on one connection. The rows are bulk-copied into
        /// the session temp table #FundImport, and then USP_TB_BIN_ImportFund runs on the same
        /// connection, where that table is still visible. If any step throws, Commit is not
        /// reached, and disposing the connection rolls back the open transaction. The method
        /// returns true only on success; failures surface as exceptions.
        /// </summary>
        public bool ImportFundsByBulkUpdate(long trialBalanceIntId, DataTable importDataTable)
        {
            using (SqlConnection targetConn = new SqlConnection(GetTbBinDatabaseConnectionString(trialBalanceIntId)))
            using (SqlCommand sqlCmd = new SqlCommand())
            {
                targetConn.Open();
                SqlTransaction sqlTrans = targetConn.BeginTransaction();

                sqlCmd.Connection = targetConn;
                sqlCmd.Transaction = sqlTrans;
                sqlCmd.CommandType = CommandType.Text;

                BulkInsertFromDataTable(importDataTable, targetConn, sqlCmd, sqlTrans);

                sqlCmd.CommandText = "Exec USP_TB_BIN_ImportFund @i_iTrialBalanceIntId=" + trialBalanceIntId.ToString();
                sqlCmd.ExecuteNonQuery();

                sqlTrans.Commit();

                targetConn.Close();
                return true;
            }
        }

        /// <summary>
        /// The command must already be bound to targetConn and sqlTrans, because the temp table
        /// exists only for that connection's session.
        /// </summary>
        public void BulkInsertFromDataTable(DataTable importTable, SqlConnection targetConn, SqlCommand sqlCmd, SqlTransaction sqlTrans)
        {
            //Need the data in a Temp table first
            sqlCmd.CommandText = "IF EXISTS ( SELECT * FROM tempdb.sys.objects WHERE object_id = object_id('tempdb..#FundImport') and type = 'U') " +
                                " BEGIN " +
                                " DROP TABLE #FundImport " +
                                " END";
            sqlCmd.ExecuteNonQuery();

            // Without column mappings, SqlBulkCopy maps by position, so importTable must have
            // these seven columns in this order with compatible types and no nulls.
            sqlCmd.CommandText = "IF NOT EXISTS ( SELECT * FROM tempdb.sys.objects WHERE object_id = object_id('tempdb..#FundImport') and type = 'U') " +
                "BEGIN " +
                "CREATE TABLE #FundImport ( " +
                     "[FundIndex]                      NVARCHAR(16)  NOT NULL, " +
                     "[FundDescription]                NVARCHAR(256) NOT NULL, " +
                     "[FundTypeIndex]                  NVARCHAR(16)  NOT NULL, " +
                     "[FundTypeDescription]            NVARCHAR(256) NOT NULL, " +
                     "[FundSubtypeIndex]               NVARCHAR(16)  NOT NULL, " +
                     "[FundSubtypeDescription]         NVARCHAR(256) NOT NULL, " +
                     "[Sequence]                       INT           NOT NULL" +
                ") END";

            sqlCmd.ExecuteNonQuery();


            // The bulk copy enlists in sqlTrans, so the copied rows commit or roll back with the
            // import procedure.
            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(targetConn, SqlBulkCopyOptions.Default, sqlTrans))
            {
                bulkCopy.DestinationTableName = "#FundImport";

                // Write from the source to the destination.
                bulkCopy.WriteToServer(importTable);
                bulkCopy.Close();
            }
        }

        /// <summary>
        /// Resolved lazily to "&lt;server&gt;\PROFXENGAGEMENT", using the SQL server name from
        /// WmDbAccessMgr or, when that is empty, the local computer name. Assigning a value
        /// overrides this until it is set to empty again.
        /// </summary>
        public string DataSource
        {
            get
            {
                if (string.IsNullOrEmpty(_dataSource))
                {
                    if (string.IsNullOrEmpty(LogonSqlComputerName))
                    {
                        _dataSource = SystemInformation.ComputerName + "\\" + "PROFXENGAGEMENT";
                    }
                    else
                    {
                        _dataSource = LogonSqlComputerName + "\\" + "PROFXENGAGEMENT";
                    }
                }
                return _dataSource;
            }
            set { _dataSource = value; }
        }

        public string LogonSqlComputerName
        {
            get { return _logonSqlComputerName; }
        }

        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        private string GetTbAdminConnectionString()
        {
            return GetConnectionString("TB_LocalAdmin");
        }

        /// <summary>
        /// Points DataManager at TB_LocalAdmin, looks up the bin database name for the trial
        /// balance, and builds its connection string, which is also cached in ConnectionString. It
        /// returns an empty string, leaving the cache as it was, when no name is found. DataManager
        /// stays configured for TB_LocalAdmin, so callers reconfigure it with the result.
        /// </summary>
        private string GetTbBinDatabaseConnectionString(long trialBalanceIntId)
        {
            DataManager.SetAttributeRtn(DataProviderType.SqlServer, GetTbAdminConnectionString());

            try
            {
                DataManager.OpenRtn();
                string sql = "Select DatabaseName from Bin where BinIntID in (select BinIntID from TrialBalance where TrialBalanceIntID = " +
                           trialBalanceIntId.ToString() + ")";

                var dataTable = DataManager.GetDataTable(sql);

                var databaseName = string.Empty;

                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    DataRow r = dataTable.Rows[0];
                    databaseName = r[0].ToString();
                }

                if (!string.IsNullOrEmpty(databaseName))
                {
                    ConnectionString = GetConnectionString(databaseName);
                    return ConnectionString;
                }
                return string.Empty;
            }
            finally
            {
                // The admin connection is closed even when the query throws.
                DataManager.CloseRtn();
            }
        }

        /// <summary>
        /// Takes the server part before the backslash; for example, "SRV01\PROFXENGAGEMENT" gives
        /// "SRV01". A DataSource without a backslash gives an empty server.
        /// </summary>
        private string GetConnectionString(string databaseName)
        {
            var server = DataSource.Contains(@"\") ? DataSource.Split(new[] { '\\' })[0] : string.Empty;
            var connectionString = ConnectionStringFactory.GetConnectionString(server, "PROFXENGAGEMENT", databaseName, 0, short.MaxValue);

            return connectionString;
        }

        private readonly DBAccessMgr _wmDbAccessMgr;
        private string _logonSqlComputerName;

        /// <summary>
        /// Fills the server name once, from the local database access manager, when it is still
        /// empty.
        /// </summary>
        private void GetLogonSqlComputerName()
        {
            if (string.IsNullOrEmpty(_logonSqlComputerName))
            {
                _logonSqlComputerName = WmDbAccessMgr.LocalDBServer;
            }
        }

        #endregion

        /// <summary>
        /// Lists the binder's trial balance workpapers that are neither in the trash nor in
        /// conflict, and, when checkIsCarbon is true, only those that are not read-only. They are
        /// sorted by index and then by name. ToList runs the query inside the using block, before
        /// the context is disposed.
        /// </summary>
        public List<WorkPaperItem> LoadAllTb(string binderGuid, bool checkIsCarbon)
        {
            using (var context = Context.Instance)
            {
                var binder = context.GetBinder((BinderGuid)binderGuid);
                return (from tb in binder.GetTrialBalanceWorkpapers()
                        where !tb.IsInTrashOrConflict
                              && (!checkIsCarbon || !tb.IsReadOnly)
                        select new WorkPaperItem
                        {
                            WPIndex = tb.Index,
                            WPName = tb.Name,
                            WPGuid = (Guid)(EntityGuid)tb.WorkpaperGuid,
                            IntID = tb.GetAsTrialBalance().DataModel.TrialBalanceIntId,
                            Consolidated = tb.IsConsolidatedTrialBalance(),
                            WriteUp = tb.IsWriteUpTrialBalance(),
                            Fund = tb.IsFundTrialBalance()
                        }).OrderBy(wpi => wpi.WPIndex).ThenBy(wpn => wpn.WPName).ToList();
            }
        }

        /// <summary>
        /// Same as LoadAllTb, but keeps only fund trial balances and checks conflict and trash
        /// through separate properties.
        /// </summary>
        public List<WorkPaperItem> LoadAllFundTb(string binderGuid, bool checkIsCarbon)
        {
            using (var context = Context.Instance)
            {
                var binder = context.GetBinder((BinderGuid)binderGuid);
                return (from tb in binder.GetTrialBalanceWorkpapers()
                        where !tb.IsConflict
                              && !tb.IsTrash
                              && tb.IsFundTrialBalance()
                              && (!checkIsCarbon || !tb.IsReadOnly)
                        select new WorkPaperItem
                        {
                            WPIndex = tb.Index,
                            WPName = tb.Name,
                            WPGuid = (Guid)(EntityGuid)tb.WorkpaperGuid,
                            IntID = tb.GetAsTrialBalance().DataModel.TrialBalanceIntId,
                            Consolidated = tb.IsConsolidatedTrialBalance(),
                            WriteUp = tb.IsWriteUpTrialBalance(),
                            Fund = tb.IsFundTrialBalance()
                        }).OrderBy(wpi => wpi.WPIndex).ThenBy(wpn => wpn.WPName).ToList();
            }
        }

        /// <summary>
        /// Returns -1 when the binder has no trial balance with that workpaper guid.
        /// </summary>
        public long GetTrialbalanceIntIdFromTbGuid(string binderGuid, string wpGuid)
        {
            using (var context = Context.Instance)
            {
                var binder = context.GetBinder((BinderGuid)binderGuid);
                var trialbalance = binder.GetTrialBalance((WorkpaperGuid)wpGuid);
                return trialbalance?.DataModel.TrialBalanceIntId ?? -1;
            }
            
        }
    }
}
