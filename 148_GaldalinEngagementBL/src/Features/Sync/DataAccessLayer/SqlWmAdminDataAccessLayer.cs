/*
 * Reads and updates a SQL Server admin database for the sync feature, either LocalAdmin or
 * CentralAdmin, on top of a base data access class that supplies the connection, transaction,
 * GetData, GetSchema, CopyBulk and row counting. The constructor picks the database by a flag, and
 * that choice, read back through IsLocalFileRoom and IsCentralFileRoom, decides between LFR and
 * CFR tables in many methods or makes them return early. Each SqlCommand built here runs on the
 * shared Connection and Transaction. GetBinder returns a DataRow that the IsBinder and GetBinder
 * helpers then read. Binder tables are split into hex-prefix sections for large syncs.
 */
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer.Exceptions;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Services.Version;

namespace Galdalin.Engagement.BL.Features.Sync.DataAccessLayer
{
    /// <summary>
    /// Bin databases are not read here: GetBinDataAccessLayer hands out a SqlWmBinDataAccessLayer
    /// on the same computer for a bin database named in this admin database.
    /// </summary>
    public class SqlWmAdminDataAccessLayer : SqlDataAccessLayer, IWmAdminDataAccessLayer
    {
        #region Constructors
        /// <summary>
        /// localOrCentral true selects LocalAdmin and false selects CentralAdmin. The connection
        /// string is built only after ComputerName and DatabaseName are set, so GetConnectionString
        /// sees both, and shortConnectionTimeout is passed through to it.
        /// </summary>
        public SqlWmAdminDataAccessLayer(string computerName, bool localOrCentral, bool shortConnectionTimeout = false)
        {
            try
            {
                this.ComputerName = computerName;
                this.DatabaseName = localOrCentral ? "LocalAdmin" : "CentralAdmin";
                this.ConnectionString = this.GetConnectionString(shortConnectionTimeout);
            }
            catch { throw; }
        }
        #endregion

        #region Protected Properties
        /// <summary>
        /// Returns true for every table, because the value does not depend on the table or on the
        /// local or central choice.
        /// </summary>
        protected override bool IgnoreForeignKeyConstraints
        {
            get
            {
                bool result;

                try
                {
                    result = true;
                }
                catch { throw; }

                return result;
            }
        }

        /// <summary>
        /// The same constant key is handed to the base class's version compatibility handling for
        /// both the local and the central admin database.
        /// </summary>
        protected override string VersionCompatibilityKey
        {
            get
            {
                string result;

                try
                {
                    result = "Wm_Admin_Sync";
                }
                catch { throw; }

                return result;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Binder and its two named variants are split by size. A row count of at most 500000 gives
        /// one section, and anything larger gives 16: 600000 rows become 16 sections of about 37500
        /// each if bids are spread evenly. The 16 matches the 16 hex digits that GetSectionFilter
        /// uses as bid prefixes. Every other table keeps the base class count.
        /// </summary>
        public override int GetSectionCount(string tableName, ISubsetPattern subset)
        {
            int result;

            try
            {
                // Note: Binder is special and can go large. So get it down to
                // chunks of 500k max. Anything higher than 500k we'll do 16
                // chucks. There's a lot of over head in columns we're not
                // syncing but we need for the table sync.
                if (tableName == "Binder" || tableName == "Binder:DCDR" || tableName == "Binder:DestCfr")
                    result = this.GetRowCount(tableName, subset) <= 500000 ? 1 : 16;
                else
                    result = base.GetSectionCount(tableName, subset);
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// True only when the constructor chose LocalAdmin. With the constructor's two choices,
        /// exactly one of this and IsCentralFileRoom is true.
        /// </summary>
        public bool IsLocalFileRoom
        {
            get
            {
                bool result;

                try { result = this.DatabaseName == "LocalAdmin"; }
                catch { throw; }

                return result;
            }
        }

        /// <summary>
        /// Central counterpart of IsLocalFileRoom. IsClientInFileRoom uses this one to choose the
        /// CFR_Client query over the LFR_Client one.
        /// </summary>
        public bool IsCentralFileRoom
        {
            get
            {
                bool result;

                try { result = this.DatabaseName == "CentralAdmin"; }
                catch { throw; }

                return result;
            }
        }

        public string GetServerVersion()
        {
            SqlCommand command;
            SqlDataReader reader;
            string result;

            try
            {
                result = string.Empty;

                using (command = new SqlCommand("SELECT sql_version =@@version", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    using (reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                            result = reader.GetString("sql_version");
                    }
                }
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Reads the yDBVersion row with VersionID 2 and parses its VersionName into
        /// System.Version. A missing row fails at Rows[0], and text that is not a version fails in
        /// Version.Parse.
        /// </summary>
        public override System.Version GetDatabaseVersion()
        {
            ISubsetPattern subset;
            System.Version result;

            try
            {
                subset = new SubsetPattern();
                subset.AddColumnValue("VersionID", 2);
                result = System.Version.Parse(this.GetData("yDBVersion", subset).Rows[0]["VersionName"].ToString());
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Same lookup as GetDatabaseVersion, but for the yDBVersion row with VersionID 1, with the
        /// same failures on a missing row or unparsable text.
        /// </summary>
        public System.Version GetBinDatabaseVersion()
        {
            ISubsetPattern subset;
            System.Version result;

            try
            {
                subset = new SubsetPattern();
                subset.AddColumnValue("VersionID", 1);
                result = System.Version.Parse(this.GetData("yDBVersion", subset).Rows[0]["VersionName"].ToString());
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Takes ProductID from the first Product row, with no filter. The unboxing cast requires
        /// the column to come back as a 16-bit integer, and an empty table fails at Rows[0].
        /// </summary>
        public short GetProduct()
        {
            short result;

            try { result = (short)this.GetData("Product", null).Rows[0]["ProductID"]; }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Returns Guid.Empty rather than failing when the Firm table is empty. Otherwise it
        /// returns the first row's firmguid, with no filter on which row that is.
        /// </summary>
        public System.Guid GetFirmGuid()
        {
            DataTable firmTable;
            System.Guid result;

            try
            {
                firmTable = this.GetData("Firm");

                if (firmTable.Rows.Count == 0)
                    result = System.Guid.Empty;
                else
                    result = (System.Guid)firmTable.Rows[0]["firmguid"];
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Asks the version client for the admin and bin versions it reports for ComputerName and
        /// passes both to USP_CheckDBVersion. A negative return value raises an exception saying
        /// that this database, named with its version from GetDatabaseVersion, requires a higher
        /// software version.
        /// </summary>
        public override void CheckApplicationVersionAgainstDatabase()
        {
            SqlCommand command;
            SqlParameter returnParam;
            IVersionClient versionClient;

            try
            {
                // The client is created for the same ComputerName as the connection, and the using
                // block disposes of it together with the command.
                versionClient = new VersionClientFactory().CreateVersionClient(this.ComputerName);

                using (versionClient)
                using (command = new SqlCommand("USP_CheckDBVersion", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@AdminVersion", versionClient.GetVersionOf(VersionDatabaseType.WorkpaperManagementAdmin));
                    command.Parameters.AddWithValue("@BinderVersion", versionClient.GetVersionOf(VersionDatabaseType.WorkpaperManagementBin));

                    returnParam = new SqlParameter
                    {
                        Direction = ParameterDirection.ReturnValue
                    };

                    command.Parameters.Add(returnParam);
                    command.ExecuteNonQuery();

                    // Zero and positive return values pass silently. The error message calls
                    // GetDatabaseVersion, which is a second query on the same connection and
                    // transaction, run after the procedure has finished.
                    if ((int)returnParam.Value < 0)
                        throw new System.Exception(string.Format("Database [{0}, {1}] requires a higher software version.", this.DatabaseName, this.GetDatabaseVersion()));
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// A null or empty name yields null instead of a bin layer. Otherwise a new
        /// SqlWmBinDataAccessLayer is built for this ComputerName and the given database name.
        /// </summary>
        public IWmBinDataAccessLayer GetBinDataAccessLayer(string binDatabaseName)
        {
            IWmBinDataAccessLayer result;

            try
            {
                result = string.IsNullOrEmpty(binDatabaseName) ? null : new SqlWmBinDataAccessLayer(this.ComputerName, binDatabaseName);
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Resolves the bin database name through GetBinDatabaseName, so any failure code from
        /// USP_BAL_GetBinInfo surfaces here as an exception. Only an empty returned name leads to a
        /// null layer.
        /// </summary>
        public IWmBinDataAccessLayer GetBinDataAccessLayer(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            string binDatabaseName;
            IWmBinDataAccessLayer result;

            try
            {
                binDatabaseName = this.GetBinDatabaseName(fileRoomGuid, binderGuid);
                result = this.GetBinDataAccessLayer(binDatabaseName);
            }
            catch { throw; }

            return result;
        }

        public string GetBinDatabaseName(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            SqlCommand command;
            SqlParameter returnParam;
            SqlParameter binDBNameParam;
            int result;
            string binDBName;

            try
            {
                using (command = new SqlCommand("USP_BAL_GetBinInfo", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@LFRID", (System.Guid)fileRoomGuid);
                    command.Parameters.AddWithValue("@BinderID", (System.Guid)binderGuid);

                    binDBNameParam = new SqlParameter()
                    {
                        ParameterName = "@BinDBName",
                        SqlDbType = SqlDbType.VarChar,
                        Size = 255,
                        Direction = ParameterDirection.Output
                    };

                    command.Parameters.Add(binDBNameParam);

                    returnParam = new SqlParameter
                    {
                        Direction = ParameterDirection.ReturnValue
                    };

                    command.Parameters.Add(returnParam);
                    command.ExecuteNonQuery();

                    // The catch below wraps every exception from this block, the specific ones
                    // included, in a generic Exception with the message 'Error getting bin
                    // database name.'. To tell BinIsOfflineException (-9225) from
                    // BinIsFullException (-9226), a caller must look at InnerException.
                    try
                    {
                        result = (int)returnParam.Value;
                        switch(result)
                        {
                            case 0:
                                // A DBNull output value with return code 0 fails this cast and is
                                // wrapped by the same catch as the coded failures.
                                binDBName = (string)binDBNameParam.Value;
                                break;
                            case -9221:
                                throw new BinderDoesNotExistException();
                            case -9222:
                                throw new BinderIsArchivedException();
                            case -9223:
                                throw new NoBinAssociatedWithBinderException();
                            case -9224:
                                throw new InvalidBinDatabaseNameException();
                            case -9225:
                                throw new BinIsOfflineException();
                            case -9226:
                                throw new BinIsFullException();
                            case -9227:
                                throw new BinderRecordMissingInBinException();
                            case -9228:
                                throw new BinderIsNotConvertedFrom3XException();
                            case -9229:
                                throw new BinderBelongsToAnotherOfficeServerException();
                            default:
                                throw new System.Exception(string.Format("Unknown error {0}.", result));
                        }
                    }
                    catch (System.Exception ex)
                    {
                        throw new System.Exception("Error getting bin database name.", ex);
                    }
                }
            }
            catch { throw; }

            return binDBName;
        }

        /// <summary>
        /// Joins BinConfiguration to Bin on ActiveBin = BinGuid and returns the first BinDBName
        /// read. It returns null when no configuration row matches an existing bin. NOLOCK reads
        /// without taking shared locks, so uncommitted changes by other sessions can be seen.
        /// </summary>
        public string GetDefaultBinDatabaseName()
        {
            SqlCommand command;
            SqlDataReader reader;
            string result;

            try
            {
                result = null;

                using (command = new SqlCommand("SELECT BinDBName FROM BinConfiguration (NOLOCK) INNER JOIN Bin (NOLOCK) ON BinConfiguration.ActiveBin = Bin.BinGuid", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    using (reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                            result = reader.GetString("BinDBName");
                    }
                }
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Maps a bin database name back to its BinGuid in the Bin table. An unknown name gives
        /// Guid.Empty rather than an exception.
        /// </summary>
        public System.Guid GetBinGuid(string binDatabaseName)
        {
            SqlCommand command;
            SqlDataReader reader;
            System.Guid result;

            try
            {
                result = System.Guid.Empty;

                using (command = new SqlCommand("SELECT BinGuid FROM Bin (NOLOCK) WHERE BinDBName = @binDatabaseName", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@binDatabaseName", binDatabaseName);

                    using (reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                            result = reader.GetGuid("BinGuid");
                    }
                }
            }
            catch { throw; }

            return result;
        }

        public void PrepareAdminTableForSync(string tableName, ClientGuid clientGuid)
        {
            SqlCommand command;

            try
            {
                if (tableName == "BinderDeleted")
                    return;

                using (command = new SqlCommand("USP_SyncPrepareAdmin", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@Table", tableName);

                    if (clientGuid != null)
                        command.Parameters.AddWithValue("@ClientGuid", (System.Guid)clientGuid);

                    command.ExecuteNonQuery();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Runs USP_SYNC_ProcessTeamAssignmentForBinder and then four UPDATEs in one batch, so the
        /// procedure has finished before any flag is reset. The UPDATEs set dbflag to 0 only on the
        /// binder's rows in Binder_Team, Binder_Staff_Assigned, Binder_Staff_Signoff and
        /// Binder_Staff_AltRightsGroup whose dbflag is exactly 64: a row at 64 becomes 0, while a
        /// row at 65 or 192 is left as it is.
        /// </summary>
        public void PrepareBinderAssignmentTablesForSync(BinderGuid binderGuid)
        {
            SqlCommand command;

            try
            {
                // The procedure call works without EXEC only because it is the first statement of
                // the batch. Putting any statement in front of it would require adding EXEC.
                using (command = new SqlCommand(@"
USP_SYNC_ProcessTeamAssignmentForBinder @BinderGuid
UPDATE Binder_Team SET dbflag = 0 WHERE bid = @BinderGuid AND dbflag = 64
UPDATE Binder_Staff_Assigned SET dbflag = 0 WHERE bid = @BinderGuid AND dbflag = 64
UPDATE Binder_Staff_Signoff SET dbflag = 0 WHERE bid = @BinderGuid AND dbflag = 64
UPDATE Binder_Staff_AltRightsGroup SET dbflag = 0 WHERE bid = @BinderGuid AND dbflag = 64",
                        this.Connection,
                        this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@BinderGuid", (System.Guid)binderGuid);
                    command.ExecuteNonQuery();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Removes every Client_ClientGroup row of the group, whatever client it links to. A group
        /// with no rows deletes nothing and raises no error.
        /// </summary>
        public void CleanupDeletedClientGroup(System.Guid clientGroupGuid)
        {
            SqlCommand command;

            try
            {
                using (command = new SqlCommand("DELETE Client_ClientGroup WHERE ClientGroupGuid = @clientGroupGuid", Connection, Transaction))
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.Parameters.AddWithValue("@clientGroupGuid", clientGroupGuid);
                    command.ExecuteNonQuery();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Links a client to a file room through USP_SyncUpdateLFR_Client. Return values 0 and 1
        /// are both accepted and anything else throws, and the method does not report which of the
        /// two came back.
        /// </summary>
        public void UpdateFileRoomClient(FileRoomGuid fileRoomGuid, ClientGuid clientGuid)
        {
            SqlCommand command;
            SqlParameter returnParam;
            int result;

            try
            {
                using (command = new SqlCommand("USP_SyncUpdateLFR_Client", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@LFRguid", (System.Guid)fileRoomGuid);
                    command.Parameters.AddWithValue("@Clientguid", (System.Guid)clientGuid);

                    returnParam = new SqlParameter
                    {
                        Direction = ParameterDirection.ReturnValue
                    };

                    command.Parameters.Add(returnParam);
                    command.ExecuteNonQuery();

                    result = (int)returnParam.Value;

                    if (result != 0 && result != 1)
                        throw new System.Exception("Unknown error executing stored procedure USP_SyncUpdateLFR_Client");
                }
            }
            catch { throw; }
        }

        public void InsertSyncHist(bool success, System.Guid syncId, System.Guid fileRoomOrServerGuid, bool scheduledAdminSync, string description)
        {
            SqlCommand command;
            SqlParameter returnParam;

            try
            {
                using (command = new SqlCommand("USP_SyncHistIns", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@SyncHistGuid", syncId);
                    command.Parameters.AddWithValue("@FileRoomGuid", fileRoomOrServerGuid);
                    command.Parameters.AddWithValue("@SyncDate", System.DateTime.UtcNow);
                    command.Parameters.AddWithValue("@SuccessFlag", success ? 1 : 0);
                    command.Parameters.AddWithValue("@InitiateSource", scheduledAdminSync);
                    command.Parameters.AddWithValue("@FileRoomType", true);
                    command.Parameters.AddWithValue("@Description", description);

                    returnParam = new SqlParameter
                    {
                        Direction = ParameterDirection.ReturnValue
                    };

                    command.Parameters.Add(returnParam);
                    command.ExecuteNonQuery();

                    if ((int)returnParam.Value != 0)
                        throw new System.Exception("Unknown error executing stored procedure USP_SyncHistIns");
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Sets lastsyncdate on the CFRServer row for the server to the time the caller supplies. A
        /// server id that matches no row updates nothing, without error.
        /// </summary>
        public void UpdateOfficeServerLastSyncTime(OfficeServerGuid officeServerGuid, System.DateTime syncDateTime)
        {
            SqlCommand command;

            try
            {
                using (command = new SqlCommand("UPDATE CFRServer SET lastsyncdate=@syncDateTime WHERE serverguid = @officeServerGuid", Connection, Transaction))
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.Parameters.AddWithValue("@syncDateTime", syncDateTime);
                    command.Parameters.AddWithValue("@officeServerGuid", (System.Guid)officeServerGuid);
                    command.ExecuteNonQuery();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Local mode returns null. Central mode returns the serverguid of the first CFRServer row
        /// with localflag set, or an id wrapping Guid.Empty when no such row exists, so callers see
        /// null and empty as different outcomes.
        /// </summary>
        public OfficeServerGuid GetLocalOfficeServerGuid()
        {
            ISubsetPattern subset;
            DataTable fileRoomsTable;
            OfficeServerGuid result;

            try
            {
                // If this is a local file room, there is no local office server.
                if (IsLocalFileRoom)
                {
                    result = null;
                }
                else
                {
                    subset = new SubsetPattern();
                    subset.AddColumnValue("localflag", true);

                    fileRoomsTable = this.GetData("CFRServer", subset);
                    if (fileRoomsTable.Rows.Count == 0)
                        result = (OfficeServerGuid)System.Guid.Empty;
                    else
                        result = (OfficeServerGuid)(System.Guid)fileRoomsTable.Rows[0]["serverguid"];
                }
            }
            catch (System.Exception) { throw; }

            return result;
        }

        /// <summary>
        /// Reads the offline bit of the CFRServer row with that serverguid. An unknown server fails
        /// at Rows[0] instead of returning false.
        /// </summary>
        public bool IsOfficeServerOffline(OfficeServerGuid officeServerGuid)
        {
            ISubsetPattern subset;
            bool result;

            try
            {
                subset = new SubsetPattern();
                subset.AddColumnValue("serverguid", (System.Guid)officeServerGuid);

                result = (bool)this.GetData("CFRServer", subset).Rows[0]["offline"];
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Local mode searches LFR by lfrguid and keeps only rows whose disabled is 0. Central mode
        /// searches CFR by cfrguid and skips rows whose dbflag has bit 1 set. The first match is
        /// returned, or null, and its columns follow the table chosen, which GetFileRoomPath relies
        /// on.
        /// </summary>
        public DataRow GetFileRoom(FileRoomGuid fileRoomGuid)
        {
            ISubsetPattern subset;
            DataTable fileRoomsTable;
            DataRow result;

            try
            {
                subset = new SubsetPattern();

                // If this is a local file room, grab the local one.
                if (IsLocalFileRoom)
                {
                    subset.AddColumnValue("lfrguid", (System.Guid)fileRoomGuid);
                    subset.AddColumnValue("disabled", 0);

                    fileRoomsTable = this.GetData("LFR", subset);
                }
                else
                {
                    subset.AddColumnValue("cfrguid", (System.Guid)fileRoomGuid);
                    subset.AddExpression("(dbflag & 1) = 0");

                    fileRoomsTable = this.GetData("CFR", subset);
                }

                if (fileRoomsTable.Rows.Count > 0)
                    result = fileRoomsTable.Rows[0];
                else
                    result = null;
            }
            catch (System.Exception) { throw; }

            return result;
        }

        /// <summary>
        /// Reads cfrsharepath or lfrsharepath according to the current mode, so the row must come
        /// from GetFileRoom on the same instance. A null row gives null.
        /// </summary>
        public string GetFileRoomPath(DataRow fileRoom)
        {
            string result;

            try
            {
                if (fileRoom == null)
                    result = null;
                else if (!this.IsLocalFileRoom)
                    result = (string)fileRoom["cfrsharepath"];
                else
                    result = (string)fileRoom["lfrsharepath"];
            }
            catch (System.Exception) { throw; }

            return result;
        }

        /// <summary>
        /// Joins CFR to CFRServer on ServerGuid to get the ServerName that hosts a central file
        /// room. An empty string means no match.
        /// </summary>
        public string GetCentralFileRoomComputerName(FileRoomGuid fileRoomGuid)
        {
            SqlCommand command;
            SqlDataReader reader;
            string result;

            try
            {
                result = string.Empty;

                using (command = new SqlCommand(@"
SELECT ServerName
FROM CFRServer (NOLOCK) 
INNER JOIN CFR (NOLOCK) ON
CFRServer.ServerGuid = CFR.ServerGuid
WHERE 
cfrguid = @fileRoomGuid", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@fileRoomGuid", (System.Guid)fileRoomGuid);

                    using (reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                            result = reader.GetString("ServerName");
                    }
                }
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// A null row counts as not offline. Otherwise the row's offline column is cast to bool, so
        /// it must be present and not DBNull.
        /// </summary>
        public bool IsCentralFileRoomOffline(DataRow fileRoom)
        {
            bool result;

            try
            {
                if (fileRoom == null)
                    result = false;
                else
                    result = (bool)fileRoom["offline"];
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// The out path is assigned first, so local mode and a missing row both return false with
        /// an empty path. In central mode USP_SYNC_GetCFRLocalFlag supplies cfrsharepath and
        /// localflag from its first result row.
        /// </summary>
        public bool IsCentralFileRoomLocalToServer(FileRoomGuid fileRoomGuid, out string fileRoomPath)
        {
            SqlCommand command;
            SqlDataReader reader;
            bool result;

            try
            {
                fileRoomPath = string.Empty;
                result = false;

                if (!IsLocalFileRoom)
                {
                    using (command = new SqlCommand("USP_SYNC_GetCFRLocalFlag", this.Connection, this.Transaction))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@cfrid ", (System.Guid)fileRoomGuid);

                        using (reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                fileRoomPath = reader.GetString("cfrsharepath");
                                result = reader.GetBool("localflag");
                            }
                        }
                    }
                }
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Formats the name as last name, first name and optional middle name: lastname L,
        /// firstname F and middlename M give "L, F M". A null or empty middle name, as returned by
        /// the reader, gives "L, F", and an unknown staff id returns null.
        /// </summary>
        public string GetStaffName(StaffGuid staffGuid)
        {
            SqlCommand command;
            SqlDataReader reader;
            string result;
            string firstName;
            string middleName;
            string lastName;

            try
            {
                result = null;

                using (command = new SqlCommand(@"
SELECT firstname, middlename, lastname
FROM Staff (NOLOCK)
WHERE staffguid=@StaffGuid", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@StaffGuid ", (System.Guid)staffGuid);

                    using (reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            firstName = reader.GetString("firstname");
                            middleName = reader.GetString("middlename");
                            lastName = reader.GetString("lastname");

                            result = string.IsNullOrEmpty(middleName) ?
                                $"{lastName}, {firstName}" :
                                $"{lastName}, {firstName} {middleName}";
                        }
                    }
                }
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Always filters Binder by bid. In local mode it also filters by lfrguid, so a local admin
        /// database returns the binder only when it belongs to that file room. Central mode returns
        /// the first row for the bid.
        /// </summary>
        public DataRow GetBinder(BinderGuid binderGuid, FileRoomGuid fileRoomGuid)
        {
            ISubsetPattern subset;
            DataTable binderDataTable;
            DataRow result;

            try
            {
                subset = new SubsetPattern();
                subset.AddColumnValue("bid", (System.Guid)binderGuid);

                if (IsLocalFileRoom)
                    subset.AddColumnValue("lfrguid", (System.Guid)fileRoomGuid);

                binderDataTable = this.GetData("Binder", subset);
                if (binderDataTable.Rows.Count > 0)
                    result = binderDataTable.Rows[0];
                else
                    result = null;
            }
            catch (System.Exception) { throw; }

            return result;
        }

        /// <summary>
        /// status 1 counts as finalized. The column is unboxed as short, and a null row counts as
        /// not finalized.
        /// </summary>
        public bool IsBinderFinalized(DataRow binder)
        {
            bool result;

            try
            {
                result = binder == null ? false : (short)binder["status"] == 1;
            }
            catch (System.Exception) { throw; }

            return result;
        }

        /// <summary>
        /// A null row gives 0. Otherwise finalizeversion is unboxed as double, so the column must
        /// hold a double value.
        /// </summary>
        public double GetBinderFinalizeVersion(DataRow binder)
        {
            double result;

            try
            {
                result = binder == null ? 0 : (double)binder["finalizeversion"];
            }
            catch (System.Exception) { throw; }

            return result;
        }

        /// <summary>
        /// Archived means status 2, and only a central database reports it. In local mode the
        /// answer is false even for a row with status 2.
        /// </summary>
        public bool IsBinderArchived(DataRow binder)
        {
            bool result;

            try
            {
                if (this.IsLocalFileRoom)
                    result = false;
                else
                    result = binder == null ? false : (short)binder["status"] == 2;
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Only central mode can report a move. With a row, the destination is its cfrid, and the
        /// binder counts as moved when that differs from fileRoomGuid. Without a row, BinderDeleted
        /// is searched for the bid under another lfrguid; a hit becomes the destination and counts
        /// as moved only if GetFileRoom finds it. The destination can be set while false is
        /// returned, as with a Binder row whose cfrid equals fileRoomGuid.
        /// </summary>
        public bool IsBinderMoved(DataRow binder, BinderGuid binderGuid, FileRoomGuid fileRoomGuid, out FileRoomGuid destinationFileRoomGuid)
        {
            ISubsetPattern subset;
            DataTable binderDeletedDataTable;
            bool result;

            try
            {
                // Set first so that the local path and the not-found path both return Guid.Empty
                // as the destination.
                destinationFileRoomGuid = (FileRoomGuid)System.Guid.Empty;

                if (IsLocalFileRoom)
                {
                    result = false;
                }
                else if (binder != null)
                {
                    destinationFileRoomGuid = (FileRoomGuid)(System.Guid)binder["cfrid"];
                    result = (System.Guid)binder["cfrid"] != (System.Guid)fileRoomGuid;
                }
                else
                {
                    subset = new SubsetPattern();
                    subset.AddColumnValue("bid", (System.Guid)binderGuid);
                    // Compares lfrguid with the Guid's default text form, so only BinderDeleted
                    // rows recorded under a different file room match.
                    subset.AddExpression($"lfrguid != '{fileRoomGuid}'");

                    binderDeletedDataTable = this.GetData("BinderDeleted", subset);
                    if (binderDeletedDataTable.Rows.Count > 0)
                    {
                        destinationFileRoomGuid = (FileRoomGuid)(System.Guid)binderDeletedDataTable.Rows[0]["lfrguid"];
                        // In central mode GetFileRoom searches CFR, so a destination that is
                        // missing, or whose dbflag has bit 1 set, does not count as a move.
                        result = this.GetFileRoom(destinationFileRoomGuid) != null;
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            catch (System.Exception) { throw; }

            return result;
        }

        /// <summary>
        /// A non-empty destcfr on the row marks the binder as in transition. Local mode and a null
        /// row both give false.
        /// </summary>
        public bool IsBinderInTransition(DataRow binder)
        {
            bool result;

            try
            {
                if (IsLocalFileRoom)
                    result = false;
                else
                    result = binder == null ?
                        false :
                        (System.Guid)binder["destcfr"] != System.Guid.Empty;
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Unlike IsBinderInTransition, this does not check the mode: it reads destcfr from any row
        /// it is given and returns an empty id for a null row.
        /// </summary>
        public FileRoomGuid GetBinderMoveDestinationCentralFileRoom(DataRow binder)
        {
            FileRoomGuid result;

            try
            {
                result = (FileRoomGuid)(binder == null ?
                    System.Guid.Empty : (System.Guid)binder["destcfr"]);
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// A null row gives an empty string, and DBNull.ToString also gives an empty string, so a
        /// missing bndindex looks the same as a missing binder.
        /// </summary>
        public string GetBinderIndex(DataRow binder)
        {
            string result;

            try
            {
                if (binder == null)
                    result = string.Empty;
                else
                    result = binder["bndindex"].ToString();
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Same null handling as GetBinderIndex, reading the name column, so a DBNull name also
        /// comes back as an empty string.
        /// </summary>
        public string GetBinderName(DataRow binder)
        {
            string result;

            try
            {
                if (binder == null)
                    result = string.Empty;
                else
                    result = binder["name"].ToString();
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Returns null both for a null row and for an enddate holding DBNull. Any other value is
        /// unboxed as DateTime.
        /// </summary>
        public System.Nullable<System.DateTime> GetBinderEndDate(DataRow binder)
        {
            System.Nullable<System.DateTime> result;

            try
            {
                if (binder == null || !(binder["enddate"].GetType() != typeof(System.DBNull)))
                    result = null;
                else
                    result = (System.DateTime)binder["enddate"];
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// First removes the binder from its bin through DeleteBinderBinInformation, then runs
        /// USP_SYNC_BinderDel_Childs for the file room. The Binder admin row is deleted last, and
        /// only when deleteAdminRecord is true, so that row still exists while the earlier steps
        /// run. When Transaction is set, all three steps share it.
        /// </summary>
        public void DeleteBinder(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, bool deleteAdminRecord)
        {
            SqlCommand command;

            try
            {
                // Need to clear out some tables first.
                DeleteBinderBinInformation(fileRoomGuid, binderGuid);

                using (command = new SqlCommand("USP_SYNC_BinderDel_Childs", Connection, Transaction))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@lfrguid", (System.Guid)fileRoomGuid);
                    command.Parameters.AddWithValue("@bid", (System.Guid)binderGuid);
                    command.ExecuteNonQuery();
                }

                if (deleteAdminRecord == true)
                    this.DeleteBinderAdminRecord(binderGuid);
            }
            catch { throw; }
        }

        /// <summary>
        /// Deletes by bid alone, so the Binder rows for that binder in every file room go at once.
        /// </summary>
        public void DeleteBinderAdminRecord(BinderGuid binderGuid)
        {
            SqlCommand command;

            try
            {
                using (command = new SqlCommand("DELETE Binder WHERE bid= @bid", Connection, Transaction))
                {
                    command.CommandType = System.Data.CommandType.Text;
                    command.Parameters.AddWithValue("@bid", (System.Guid)binderGuid);
                    command.ExecuteNonQuery();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Deletes the binder's BinderHist and Prior rows for one file room in a single batch, with
        /// both statements filtered by bid and lfrguid.
        /// </summary>
        public void DeleteBinderAdminInformation(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            SqlCommand command;

            try
            {
                using (command = new SqlCommand(@"
DELETE BinderHist 
WHERE bid = @binderGuid 
  AND lfrguid = @fileRoomGuid

DELETE Prior 
WHERE bid = @binderGuid 
  AND lfrguid = @fileRoomGuid",
                    Connection,
                    Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@fileRoomGuid", (System.Guid)fileRoomGuid);
                    command.Parameters.AddWithValue("@binderGuid", (System.Guid)binderGuid);
                    command.ExecuteNonQuery();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Calls USP_Admin_DeleteBinderFromBin with the file room and binder. DeleteBinder calls
        /// this before its other steps.
        /// </summary>
        public void DeleteBinderBinInformation(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            SqlCommand command;

            try
            {
                using (command = new SqlCommand("USP_Admin_DeleteBinderFromBin", Connection, Transaction))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("@i_lfrguid", (System.Guid)fileRoomGuid);
                    command.Parameters.AddWithValue("@i_bid", (System.Guid)binderGuid);
                    command.ExecuteNonQuery();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Looks up the BinGuid for the bin layer's database name, builds one row on the Bin_Binder
        /// schema and bulk copies it. The row carries the current UTC time as CreateDateTime and a
        /// DBFlag of 0. An unknown bin name gives a Guid.Empty BinGuid, which is written as it is.
        /// </summary>
        public void InsertBinBinder(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, IWmBinDataAccessLayer binDataAccessLayer)
        {
            System.Guid binGuid;
            DataTable binderTable;
            DataRow binderRow;

            try
            {
                binGuid = this.GetBinGuid(binDataAccessLayer.DatabaseName);
                binderTable = this.GetSchema("Bin_Binder");

                binderRow = binderTable.NewRow();
                binderRow["BinGuid"] = binGuid;
                binderRow["Bid"] = (System.Guid)binderGuid;
                binderRow["LfrGuid"] = (System.Guid)fileRoomGuid;
                binderRow["CreateDateTime"] = System.DateTime.UtcNow;
                binderRow["DBFlag"] = 0;

                binderTable.Rows.Add(binderRow);
                this.CopyBulk("Bin_Binder", binderTable);
            }
            catch { throw; }
        }

        /// <summary>
        /// Only a central database is updated. The method points the existing BinderDeleted row for
        /// the bid at the given file room, sets deletedflag to 1 or 0 and stamps lastchangeddate
        /// with the server's UTC time. No row is inserted when none exists for the bid.
        /// </summary>
        public void UpdateBinderDeleted(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, bool deleted)
        {
            SqlCommand command;

            try
            {
                if (this.IsLocalFileRoom)
                    return;

                using (command = new SqlCommand(@"
UPDATE BinderDeleted 
SET lfrguid = @fileRoomGuid,
    deletedflag = @deleted,
    lastchangeddate = GETUTCDATE()
WHERE bid = @binderGuid", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@fileRoomGuid", (System.Guid)fileRoomGuid);
                    command.Parameters.AddWithValue("@binderGuid", (System.Guid)binderGuid);
                    command.Parameters.AddWithValue("@deleted", deleted == true ? 1 : 0);
                    command.ExecuteNonQuery();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Only a central database is updated: every Binder row with the bid gets the given
        /// lfrguid. Local mode returns without any change.
        /// </summary>
        public void SetBinderFileRoom(BinderGuid binderGuid, FileRoomGuid fileRoomGuid)
        {
            SqlCommand command;

            try
            {
                if (this.IsLocalFileRoom)
                    return;

                using (command = new SqlCommand(@"
UPDATE Binder 
SET lfrguid = @fileRoomGuid 
WHERE bid = @binderGuid", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@fileRoomGuid", (System.Guid)fileRoomGuid);
                    command.Parameters.AddWithValue("@binderGuid", (System.Guid)binderGuid);
                    command.ExecuteNonQuery();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Returns the lastchangeddate of the BinderDeleted row for the binder and file room, or
        /// null when no such row exists.
        /// </summary>
        public System.Nullable<System.DateTime> GetBinderDeletedDateTime(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            SqlCommand command;
            SqlDataReader reader;
            System.Nullable<System.DateTime> result;

            try
            {
                result = null;

                using (command = new SqlCommand(@"
SELECT lastchangeddate
FROM BinderDeleted (NOLOCK)  
WHERE bid = @binderGuid 
  AND lfrguid = @fileRoomGuid", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@fileRoomGuid", (System.Guid)fileRoomGuid);
                    command.Parameters.AddWithValue("@binderGuid", (System.Guid)binderGuid);

                    using (reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                            result = reader.GetDateTime("lastchangeddate");
                    }
                }
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// ORs 256 into the dbflag of the binder's row for this file room and keeps all other bits.
        /// A dbflag of 0 becomes 256, and 300 stays 300 because that bit is already set, so
        /// repeating the call changes nothing.
        /// </summary>
        public void SetBinderSyncStarted(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            SqlCommand command;

            try
            {
                using (command = new SqlCommand(string.Format(@"
UPDATE Binder
SET dbflag = dbflag | {0}
WHERE bid = @binderGuid 
  AND lfrguid = @fileRoomGuid", 256), this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@fileRoomGuid", (System.Guid)fileRoomGuid);
                    command.Parameters.AddWithValue("@binderGuid", (System.Guid)binderGuid);
                    command.ExecuteNonQuery();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Sets bit 16384 and clears bits 32 and 8192 in one statement, keeping all other bits. The
        /// OR is applied before the two ANDs, so a dbflag of 8224 (8192 plus 32) becomes (8224 |
        /// 16384) &amp; ~32 &amp; ~8192 = 16384.
        /// </summary>
        public void SetBinderPostSyncFlags(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            int unsetFlag1;
            int unsetFlag2;
            int setFlags;
            SqlCommand command;

            try
            {
                unsetFlag1 = 32;
                unsetFlag2 = 8192;
                setFlags = 16384;

                using (command = new SqlCommand(@"
UPDATE Binder
SET dbflag = (dbflag | @setFlags) & (~@unsetFlag1) & (~@unsetFlag2) 
WHERE bid = @binderGuid 
  AND lfrguid = @fileRoomGuid", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@fileRoomGuid", (System.Guid)fileRoomGuid);
                    command.Parameters.AddWithValue("@binderGuid", (System.Guid)binderGuid);
                    command.Parameters.AddWithValue("@unsetFlag1", unsetFlag1);
                    command.Parameters.AddWithValue("@unsetFlag2", unsetFlag2);
                    command.Parameters.AddWithValue("@setFlags", setFlags);
                    command.ExecuteNonQuery();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Returns lastchangeddate from a single Prior row of the binder and file room, or null
        /// when there is none. The query has no ORDER BY, so the query itself does not fix which
        /// row TOP 1 picks.
        /// </summary>
        public System.Nullable<System.DateTime> GetPriorPeriodsLastChangedDate(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            SqlCommand command;
            SqlDataReader reader;
            System.Nullable<System.DateTime> result;

            try
            {
                result = null;

                using (command = new SqlCommand(@"
SELECT Top 1 lastchangeddate 
FROM Prior  WITH (NOLOCK)
WHERE bid = @binderGuid 
  AND lfrguid = @fileRoomGuid", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@fileRoomGuid", (System.Guid)fileRoomGuid);
                    command.Parameters.AddWithValue("@binderGuid", (System.Guid)binderGuid);

                    using (reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                            result = reader.GetDateTime("lastchangeddate");
                    }
                }
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Deletes all Prior rows of the binder in this file room. DeleteBinderAdminInformation
        /// deletes these same rows together with BinderHist.
        /// </summary>
        public void DeletePriorPeriods(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            SqlCommand command;

            try
            {
                using (command = new SqlCommand(@"
DELETE Prior
WHERE bid = @binderGuid 
  AND lfrguid = @fileRoomGuid", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@fileRoomGuid", (System.Guid)fileRoomGuid);
                    command.Parameters.AddWithValue("@binderGuid", (System.Guid)binderGuid);
                    command.ExecuteNonQuery();
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Returns the clientid column of the Client row for the client, or null when no row
        /// matches.
        /// </summary>
        public string GetClientIndex(ClientGuid clientGuid)
        {
            SqlCommand command;
            SqlDataReader reader;
            string result;

            try
            {
                result = null;

                using (command = new SqlCommand(@"
SELECT clientid
FROM Client (NOLOCK)
WHERE clientGuid=@ClientGuid", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@ClientGuid ", (System.Guid)clientGuid);

                    using (reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                            result = reader.GetString("clientid");
                    }
                }
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Same lookup as GetClientIndex, but returns the name column, again null when the client
        /// is unknown.
        /// </summary>
        public string GetClientName(ClientGuid clientGuid)
        {
            SqlCommand command;
            SqlDataReader reader;
            string result;

            try
            {
                result = null;

                using (command = new SqlCommand(@"
SELECT name
FROM Client (NOLOCK)
WHERE clientGuid=@ClientGuid", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@ClientGuid ", (System.Guid)clientGuid);

                    using (reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                            result = reader.GetString("name");
                    }
                }
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Central mode checks CFR_Client and skips rows whose dbflag has bit 1 set. Local mode
        /// checks LFR_Client with no flag test. Any returned row means true.
        /// </summary>
        public bool IsClientInFileRoom(ClientGuid clientGuid, FileRoomGuid fileRoomGuid)
        {
            SqlCommand command;
            SqlDataReader reader;
            bool result;

            try
            {
                result = false;

                using (command = new SqlCommand(this.IsCentralFileRoom ? 
                    @"SELECT clientguid
                    FROM CFR_Client (NOLOCK)
                    WHERE clientGuid=@ClientGuid 
                      AND cfrguid=@FileRoomGuid
                      AND  dbflag & 1 = 0" :
                    @"SELECT clientguid
                    FROM LFR_Client (NOLOCK)
                    WHERE clientGuid=@ClientGuid 
                      AND lfrguid=@FileRoomGuid", this.Connection, this.Transaction))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.AddWithValue("@ClientGuid ", (System.Guid)clientGuid);
                    command.Parameters.AddWithValue("@FileRoomGuid ", (System.Guid)fileRoomGuid);

                    using (reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                            result = true;
                    }
                }
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// Decides a functional right in three lookups. First, any Binder_Staff_AltRightsGroup row
        /// with rights_no 1 for this staff member and binder, and dbflag bit 1 clear, switches on
        /// alternate rights. Next, one rights group is picked from the staff's Staff_RightsGroup
        /// rows, or -1 if none qualifies. Finally that group's rights bytes from LU_RightsGroup go
        /// to RightsBuilder, and a missing LU_RightsGroup row gives false.
        /// </summary>
        public bool IsAuthorized(
            StaffGuid staffGuid,
            BinderGuid binderGuid,
            FunctionalRightCategory rightCategory,
            FunctionalRights right)
        {
            ISubsetPattern staffBinderSubset;
            DataTable staffBinderDataTable;
            ISubsetPattern staffSubset;
            short groupId;
            ISubsetPattern groupSubset;
            DataTable groupDataTable;
            byte[] groupRights;
            bool result;

            try
            {
                staffBinderSubset = new SubsetPattern();
                staffBinderSubset.AddColumnValue("staffguid", (System.Guid)staffGuid);
                staffBinderSubset.AddColumnValue("bid", (System.Guid)binderGuid);
                staffBinderSubset.AddColumnValue("rights_no", (short)1);
                staffBinderSubset.AddExpression("(dbflag & 1) = 0");

                staffBinderDataTable = this.GetData("Binder_Staff_AltRightsGroup", staffBinderSubset);

                // If we have a record for the staff and binder, we need to be using altrightsgroup, not staff_rightsgroup.
                bool useAlternateRightsIfAvailable = staffBinderDataTable.Rows.Count > 0;

                // We're going to get all of the staff rightsgroups for this guy, and we're going to say 
                // that the highest rightsgroup that has rights == 0 or rights == 1.
                staffSubset = new SubsetPattern();
                staffSubset.AddColumnValue("staffguid", (System.Guid)staffGuid);
                staffSubset.AddExpression("(dbflag & 1) = 0");
                // Rows are sorted by rights_no descending and then filtered. Without an alternate
                // row only rights_no 0 survives; with one every row does, so the first row has the
                // highest rights_no. For rows (rights_no 0, group 5) and (rights_no 1, group 9),
                // the choice is 5 without an alternate row and 9 with one.
                groupId = this.GetData("Staff_RightsGroup", staffSubset).Rows
                    .OfType<DataRow>()
                    .OrderByDescending(dr => (byte)dr["rights_no"])
                    // This is required because the alt and staff rightsgroups are different.
                    .Where(dr => (byte)dr["rights_no"] == 0 | useAlternateRightsIfAvailable)
                    .Select(dr => (short)dr["rightsgroupid"])
                    .DefaultIfEmpty((short)-1)
                    .First();

                // Now we will retrieve the rightsgroup(s) that is required, which is rightsgroup detected from 
                // the staff's assigned staff_rightsgroup OR from the alternative rightsgroup requirement.
                groupSubset = new SubsetPattern();
                groupSubset.AddColumnValue("rightsgroupid", groupId);

                groupDataTable = this.GetData("LU_RightsGroup", groupSubset);
                if (groupDataTable.Rows.Count == 0)
                {
                    result = false;
                }
                else
                {
                    groupRights = (byte[])groupDataTable.Rows[0]["rights"];

                    // The chosen group id and the raw rights bytes go to RightsBuilder, and its
                    // Check on the category and right is the answer.
                    result = ((IRightsBuilder)new RightsBuilder())
                        .BuildGroupRights(groupId, groupRights)
                        .Check(rightCategory, right);
                }
            }
            catch { throw; }

            return result;
        }

        /// <summary>
        /// A direct Binder_Staff_Assigned row for the staff member and binder gives true at once.
        /// Otherwise the staff's Staff_Team rows and the binder's Binder_Team rows are loaded, and
        /// false is returned if either set is empty. All three queries skip rows whose dbflag has
        /// bit 1 set.
        /// </summary>
        public bool IsStaffAssignedToBinder(StaffGuid staffGuid, BinderGuid binderGuid)
        {
            ISubsetPattern staffBinderSubset;
            DataTable staffBinderDataTable;
            ISubsetPattern staffSubset;
            DataTable staffTeamDataTable;
            DataTable binderTeamDataTable;
            bool result;

            try
            {
                staffBinderSubset = new SubsetPattern();
                staffBinderSubset.AddColumnValue("staffguid", (System.Guid)staffGuid);
                staffBinderSubset.AddColumnValue("bid", (System.Guid)binderGuid);
                staffBinderSubset.AddExpression("(dbflag & 1) = 0");

                staffBinderDataTable = this.GetData("Binder_Staff_Assigned", staffBinderSubset);
                if (staffBinderDataTable.Rows.OfType<DataRow>().Any())
                    return true;

                staffSubset = new SubsetPattern();
                staffSubset.AddColumnValue("staffguid", (System.Guid)staffGuid);
                staffSubset.AddExpression("(dbflag & 1) = 0");

                staffTeamDataTable = this.GetData("Staff_Team", staffSubset);
                if (!staffTeamDataTable.Rows.OfType<DataRow>().Any())
                    return false;

                staffBinderSubset = new SubsetPattern();
                staffBinderSubset.AddColumnValue("bid", (System.Guid)binderGuid);
                staffBinderSubset.AddExpression("(dbflag & 1) = 0");

                binderTeamDataTable = this.GetData("Binder_Team", staffBinderSubset);
                if (!binderTeamDataTable.Rows.OfType<DataRow>().Any())
                    return false;

                // Compares every binder team with every staff team, so the work grows with the
                // product of the two row counts. For a binder on teams A and B and a staff member
                // on team B, the match on B gives true.
                result = binderTeamDataTable.Rows.OfType<DataRow>().Any(
                    binderTeamRow => staffTeamDataTable.Rows.OfType<DataRow>().Any(
                        staffTeamRow => (System.Guid)staffTeamRow["teamguid"] == (System.Guid)binderTeamRow["teamguid"]));
            }
            catch { throw; }

            return result;
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Binder and its two variants are split by the first character of the bid's text. The
        /// section number is formatted as uppercase hexadecimal, so section 10 gives Binder.bid
        /// LIKE 'A%' and section 15 gives 'F%'. Other tables use the base class filter.
        /// </summary>
        protected override string GetSectionFilter(string tableName, int section)
        {
            string result;

            try
            {
                if (tableName == "Binder" || tableName == "Binder:DCDR" || tableName == "Binder:DestCfr")
                    result = $"Binder.bid LIKE '{section:X}%'";
                else
                    result = base.GetSectionFilter(tableName, section);
            }
            catch { throw; }

            return result;
        }
        #endregion
    }
}
