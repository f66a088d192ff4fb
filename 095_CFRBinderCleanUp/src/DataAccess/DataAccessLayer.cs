/*
 * Reads binder, server, CFR, client and document data from SQL Server databases, and repairs or
 * deletes binder rows in the CentralAdmin database of a given server. The read methods each open
 * their own short-lived connection, run one query and map the rows by column position into entity
 * objects. The methods that take a Server object instead share that object's Connection and
 * Command. TryToConnect (or InitializeServer) must run first so both exist and the connection is
 * open. TryToConnect(server, true) begins a transaction that later statements on that Command run
 * under, and CommitTran or RollbackTran ends it. DeleteBinderRecordOnly and
 * DeleteNonHostedBinderRecords open their own connection and commit their own transaction.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using CFRBinderCleanUp.BL.Entity;

using Galdalin.Engagement.Data;

namespace CFRBinderCleanUp.DataAccess
{
    /// <summary>
    /// Holds no fields, so any state carried between calls lives on the Server objects passed in.
    /// </summary>
    public class DataAccessLayer : IDataAccessLayer
    {
        /// <summary>
        /// Returns one entry per Binder row in the server's CentralAdmin database that joins to a
        /// CFR and its CFRServer; the inner joins drop Binder rows with no matching CFR or server
        /// row. Rows are ordered by bid and then LfrGuid, so all rows for one bid come out next to
        /// each other.
        /// </summary>
        public List<BinderCfr> GetAllBinderCfrs(string server)
        {
            var binders = new List<BinderCfr>();

            using (SqlConnection conn = new SqlConnection(GetConnectionString(server, "CentralAdmin")))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    // HasInconsistentLfrCfr is 1 whenever the CASE comparison is not true, which
                    // includes a NULL CfrId. For HasDuplicatesOnSameServer, the subquery keeps
                    // only bids with more than one Binder row, and the left join gives NULL for
                    // every other bid. COALESCE turns that NULL into 1, so the flag is set only
                    // for repeated bids: a bid with three rows gives a count of 3 and a flag of 1.
                    cmd.CommandText =
                    @"
                    SELECT	Binder.bid,  
                            Binder.LfrGuid,
                            Binder.name,
                            Binder.bndindex,
                            CAST(CASE Binder.DestCFR WHEN '00000000-0000-0000-0000-000000000000' THEN 0 ELSE 1 END AS BIT) AS [InIntransitState],
                            CAST(CASE WHEN Binder.LfrGuid = Binder.CfrId THEN 0 ELSE 1 END AS BIT)  AS [HasInconsistentLfrCfr],
						    CFRServer.localflag,
						    CAST(CASE WHEN COALESCE(a.CountDuplicatedBids, 1) > 1
										    THEN 1
										    ELSE 0
								      END	AS BIT)														AS [HasDuplicatesOnSameServer]
				      FROM Binder (NOLOCK)
				      INNER JOIN CFR ON ( cfr.cfrguid = Binder.LfrGuid )
				      INNER JOIN CFRServer ON ( CFRServer.serverguid = cfr.ServerGuid)
				      LEFT OUTER JOIN (
					    SELECT bid, count(bid) AS CountDuplicatedBids
					      FROM binder 
					     GROUP BY bid
					    HAVING COUNT(*) > 1
				     ) a
					    ON ( a.bid = Binder.bid)
                     ORDER BY bid, LfrGuid
                        ";

                    SqlDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        BinderCfr binder = new BinderCfr();
                        // Columns are read by ordinal, so the order here must match the SELECT
                        // list. The direct casts throw InvalidCastException if a column comes back
                        // as DBNull.
                        binder.Bid = (System.Guid)rdr[0];
                        binder.CfrGuid = (System.Guid)rdr[1];
                        // DBNull.ToString() yields an empty string, so a NULL name or index
                        // becomes "" rather than an error.
                        binder.Name = rdr[2].ToString();
                        binder.BinderIndex = rdr[3].ToString();
                        binder.InIntransitState = (bool)rdr[4];
                        binder.HasInconsistentLfrCfr = (bool)rdr[5];
                        binder.IsLocal = (bool)rdr[6];
                        binder.HasDuplicatesOnSameServer = (bool)rdr[7];

                        binders.Add(binder);
                    }
                }

                return binders;
            }
        }

        /// <summary>
        /// Every connection in the class is built through this method, and the database argument
        /// selects the catalog. The defaults apply only when it is called without arguments.
        /// </summary>
        private static string GetConnectionString(string server = "(Local)", string database = "CentralAdmin")
        {
            return ConnectionStringFactory.GetConnectionString(server, database);
        }

        /// <summary>
        /// Creates the Connection, pointed at the server's CentralAdmin database, and the Command
        /// only when they are missing. Existing objects are kept, so repeated calls reuse the same
        /// connection. It does not open the connection. If only Command is missing, the new command
        /// is bound to the Connection already there.
        /// </summary>
        public void InitializeServer(Server server)
        {
            if (server.Connection == null)
            {
                server.Connection = new SqlConnection(GetConnectionString(server.Name, "CentralAdmin"));
            }

            if (server.Command == null)
            {
                server.Command = new SqlCommand();
                server.Command.Connection = server.Connection;
            }
        }

        /// <summary>
        /// The TransactionStarted check stops a second BeginTransaction on a connection that
        /// already has one open, which SqlConnection rejects because it does not support parallel
        /// transactions. The flag is set only after StartATransaction returns, so it stays false if
        /// that call throws.
        /// </summary>
        public void TryToConnect(Server server, bool startTransaction)
        {
            TryToConnect(server);

            if (startTransaction && !server.TransactionStarted)
            {
                this.StartATransaction(server);
                server.TransactionStarted = true;
            }
        }

        /// <summary>
        /// Opens the connection only when its state is not Open, so it can be called before every
        /// operation on the same Server.
        /// </summary>
        public void TryToConnect(Server server)
        {
            this.InitializeServer(server);

            if (server.Connection.State != ConnectionState.Open)
            {
                server.Connection.Open();
            }

            // Rebinds the command in case Command was assigned separately from Connection.
            server.Command.Connection = server.Connection;

            // A transaction left on the command by an earlier operation is rolled back, ignoring a
            // failed rollback, so its work is dropped rather than committed. The open one begun by
            // TryToConnect(server, true) is kept.
            if (server.Command.Transaction != null && !server.TransactionStarted)
            {
                try
                {
                    server.Command.Transaction.Rollback();
                }
                catch { }
            }
        }

        /// <summary>
        /// Putting the transaction on Command.Transaction enlists every later execution of that
        /// command. The connection must already be open, which TryToConnect makes sure of.
        /// </summary>
        private void StartATransaction(Server server)
        {
            server.Command.Transaction = server.Connection.BeginTransaction();
        }

        /// <summary>
        /// Delegates to the four-argument overload with showSqlTrace set to true.
        /// </summary>
        public void DeleteBinderWithBin(Server server, string bid, string lfrGuid)
        {
            this.DeleteBinderWithBin(server, bid, lfrGuid, true);
        }

        /// <summary>
        /// Runs on server.Command, so the caller must already have run TryToConnect. The bin
        /// database name, trial balance GUIDs and KC binder id are looked up on separate
        /// connections. The deletions then run on the shared command in order: trial balances in
        /// TB_CentralAdmin, then the KC binder in KC_CentralAdmin, then the CentralAdmin batch. All
        /// of these run under the command's transaction, if one is open.
        /// </summary>
        public void DeleteBinderWithBin(Server server, string bid, string lfrGuid, bool showSqlTrace)
        {
            var binDB = this.GetCentralBin(server.Name, bid, lfrGuid);

            // An empty name means no Bin_Binder row matched, so the trial balance and KC steps are
            // skipped, but the CentralAdmin binder rows are still deleted below.
            if (binDB.Trim().Length > 0)
            {
                var tbGuids = this.GetTrialBalances(server.Name, binDB, bid, lfrGuid);

                // Parameters are cleared because the command is shared and may still hold @Bid or
                // @LfrGuid from an earlier call. ChangeDatabase switches the whole connection, so
                // it also affects every later statement on it.
                server.Command.Parameters.Clear();
                server.Command.Connection.ChangeDatabase("TB_CentralAdmin");
                server.Command.CommandType = CommandType.StoredProcedure;
                server.Command.CommandText = "USP_TB_Admin_DeleteTrialBalance";
                server.Command.Parameters.Add("@i_iTrialBalanceGuid", SqlDbType.UniqueIdentifier);

                // The parameter is added once and only its value changes on each pass, so three
                // trial balance GUIDs give three calls to the procedure. Guid.Parse throws
                // FormatException on a string not in GUID form, which stops the remaining
                // deletions.
                foreach (var tbGuid in tbGuids)
                {
                    server.Command.Parameters["@i_iTrialBalanceGuid"].Value = System.Guid.Parse(tbGuid);
                    server.Command.ExecuteNonQuery();
                }

                // A null result means no knowledgeCoach row matched, and the KC deletion is
                // skipped.
                var kcString = this.GetKnowledgeCoach(server.Name, binDB, bid, lfrGuid);

                if (kcString != null)
                {
                    server.Command.Parameters.Clear();
                    server.Command.Connection.ChangeDatabase("KC_CentralAdmin");
                    server.Command.CommandType = CommandType.StoredProcedure;
                    server.Command.CommandText = "USP_KC_Admin_BinDeleteBinder";
                    server.Command.Parameters.Add("@i_KCBinderGuid", SqlDbType.UniqueIdentifier);
                    server.Command.Parameters["@i_KCBinderGuid"].Value = System.Guid.Parse(kcString);
                    server.Command.ExecuteNonQuery();
                }
            }

            // The connection may have been left on TB_CentralAdmin or KC_CentralAdmin above. The
            // batch uses unqualified table names, so it must run in CentralAdmin, and CommandType
            // must go back to Text from StoredProcedure.
            server.Command.Connection.ChangeDatabase("CentralAdmin");
            server.Command.CommandType = CommandType.Text;

            // The batch first sets cfrid to lfrguid for this row, then calls USP_BinderDel with
            // the same keys, then deletes the Binder row. Finally it removes every BinderDeleted
            // row for the bid, whatever its LfrGuid.
            server.Command.CommandText = @"
	                UPDATE Binder 
	                   SET cfrid = lfrguid
	                 WHERE bid = @Bid
                       AND LfrGuid = @LfrGuid

	                EXEC USP_BinderDel   @i_Bid = @Bid
						                ,@i_LfrGuid = @LfrGuid

                    DELETE  Binder
                    WHERE   Bid = @Bid
                    AND     LfrGuid = @LfrGuid

                    DELETE BinderDeleted 
                     WHERE Bid = @Bid
                ";

            // The keys are sent as VarChar. SQL Server converts them when comparing against
            // uniqueidentifier columns, and the conversion fails if a string is not in GUID form.
            server.Command.Parameters.Clear();
            server.Command.Parameters.Add("@Bid", SqlDbType.VarChar).Value = bid;
            server.Command.Parameters.Add("@LfrGuid", SqlDbType.VarChar).Value = lfrGuid;

            // Without an open transaction on the command, each statement in the batch commits on
            // its own.
            server.Command.ExecuteNonQuery();
        }

        /// <summary>
        /// Always reads the CFRServer table from the local instance's CentralAdmin database. The
        /// sixth column is bit 0 of dbflag as a BIT, so a dbflag of 5 gives 1 and a dbflag of 4
        /// gives 0.
        /// </summary>
        public List<Server> GetAllServers(bool onlineServersOnly = false)
        {
            var servers = new List<Server>();

            using (var conn = new SqlConnection(GetConnectionString("(Local)", "CentralAdmin")))
            {
                conn.Open();

                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText =
                        @"          
                           SELECT ServerGuid
                                 ,ServerName
                                 ,mainflag
                                 ,localflag
                                 ,offline
                                 ,CAST(dbflag & 0x1 AS BIT)
                             FROM CFRServer (NOLOCK)
                            ";

                    // The WHERE clause is appended after FROM and keeps only rows with offline = 0
                    // and dbflag bit 0 clear. Under this filter a dbflag of 4 is kept and 5 is
                    // dropped.
                    if (onlineServersOnly)
                    {
                        cmd.CommandText += @"    WHERE offline = 0 AND dbflag & 0x1 = 0
                        ";
                    }

                    var rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        // Values go to the Server constructor by position. The bool casts throw if
                        // a flag column is NULL.
                        servers.Add(new Server(rdr[0].ToString(),
                            rdr[1].ToString(),
                            (bool)rdr[2],
                            (bool)rdr[3],
                            (bool)rdr[4],
                            (bool)rdr[5]));
                    }

                    return servers;
                }
            }
        }

        /// <summary>
        /// Reads every CFR row from the local instance with no filter, deriving the dbflag bit in
        /// the same way as GetAllServers.
        /// </summary>
        public List<Cfr> GetAllCfRs()
        {
            var cfrs = new List<Cfr>();

            using (var conn = new SqlConnection(GetConnectionString("(Local)", "CentralAdmin")))
            {
                conn.Open();

                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText =
                        @"
                           SELECT CfrGuid
                                 ,ServerGuid
                                 ,CFRName
                                 ,offline
                                 ,CAST(dbflag & 0x1 AS BIT)
                                 ,CFRSharepath
                             FROM CFR (NOLOCK)
                        ";

                    var rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        cfrs.Add(new Cfr(rdr[0].ToString(),
                            rdr[1].ToString(),
                            rdr[2].ToString(),
                            (bool)rdr[3],
                            (bool)rdr[4],
                            rdr[5].ToString()));
                    }

                    return cfrs;
                }
            }
        }

        /// <summary>
        /// Returns BinDBName from the first Bin row linked through Bin_Binder to the bid and
        /// LfrGuid, or an empty string when none matches. With several matches and no ORDER BY,
        /// which row comes first is not fixed. A NULL name also gives "".
        /// </summary>
        private string GetCentralBin(string server, string bid, string lfrGuid)
        {
            string binDBName = string.Empty;

            using (SqlConnection conn = new SqlConnection(GetConnectionString(server, "CentralAdmin")))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText =
                        @"          
                        

                        SELECT Bin.BinDBName
                          FROM Bin (NOLOCK)
                         INNER JOIN Bin_Binder (NOLOCK)
	                        ON ( Bin.BinGuid = Bin_binder.BinGuid )
                         WHERE Bid = @Bid
                           AND LfrGuid = @LfrGuid
                        ";

                    cmd.Parameters.Add("@Bid", SqlDbType.VarChar).Value = bid;
                    cmd.Parameters.Add("@LfrGuid", SqlDbType.VarChar).Value = lfrGuid;

                    SqlDataReader rdr = cmd.ExecuteReader();
                    if (rdr.Read())
                    {
                        binDBName = rdr[0].ToString();
                    }
                }
            }

            return binDBName;
        }

        /// <summary>
        /// Builds a list of servers from the binders' hosting CFRs, then queries them one at a time
        /// until every binder has a Client with a non-empty Guid. The ref list itself is never
        /// replaced; only its items' Client properties change.
        /// </summary>
        public void GetClients(ref List<ProblemBinder> binders)
        {
            var servers = new List<Server>();

            // For each binder, the hosting CFRs whose Server is not yet listed and whose own
            // Offline flag is false add their Server. Equality in Contains is whatever
            // Server.Equals provides.
            binders.ForEach(b => servers.AddRange(b.HostingCfrs.FindAll(c => !servers.Contains(c.Server)).Where(s => !s.Offline).Select(c => c.Server)));
            
            foreach (var server in servers)
            {
                // Any on the Guid string is true when it has at least one character. Once no
                // binder lacks a client, the loop breaks: if the first server resolves every
                // binder, the second and later servers are never queried.
                if (binders.Exists(b => b.Client == null || !b.Client.Guid.Any()))
                {
                    this.GetClients(server.Name, ref binders);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Creates the #Binder temp table, bulk-copies every binder's Bid into it, and joins it to
        /// Binder and Client. A temp table belongs to its session, so creating it, bulk copying and
        /// the SELECT must all use this same open connection. The table goes away when the
        /// connection closes. Guid.Parse throws on a Bid that is not in GUID form.
        /// </summary>
        private void GetClients(string server, ref List<ProblemBinder> binders)
        {
            using (var conn = new SqlConnection(GetConnectionString(server, "CentralAdmin")))
            {
                // Client objects are kept unique by Guid within this call, so binders with the
                // same client share one instance.
                var clients = new List<Client>();

                conn.Open();

                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "CREATE TABLE #Binder (Bid UNIQUEIDENTIFIER) ";

                    cmd.ExecuteNonQuery();

                    var dt = new DataTable();
                    dt.Columns.Add(new DataColumn("Bid", typeof(System.Guid)));

                    binders.ForEach(b =>
                    {
                        dt.Rows.Add(new object[] { System.Guid.Parse(b.Bid) });
                    });

                    using (var sbc = new SqlBulkCopy(conn))
                    {
                        sbc.DestinationTableName = "#Binder";
                        sbc.ColumnMappings.Add("Bid", "Bid");
                        sbc.WriteToServer(dt);
                    }

                    // All binders are sent, not only those still missing a client, so an
                    // assignment here replaces any Client set from an earlier server. If a bid
                    // maps to several clients, the last row read wins.
                    cmd.CommandText = @"
                        SELECT DISTINCT b.bid, c.clientguid, c.name, c.clientid
                          FROM Client c WITH (NOLOCK)
                         INNER JOIN Binder b WITH (NOLOCK) ON ( b.clnt = c.clientguid )
                         INNER JOIN #Binder t WITH (NOLOCK) ON ( b.bid = t.Bid )";

                    var rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        var bid = rdr[0].ToString();
                        var clientGuid = rdr[1].ToString();
                        var clientName = rdr[2].ToString();
                        var clientId = rdr[3].ToString();

                        if (!clients.Exists(c => c.Guid == clientGuid))
                        {
                            var client = new Client();
                            client.Name = clientName;
                            client.ClientId = clientId;
                            client.Guid = clientGuid;

                            clients.Add(client);
                        }

                        if (binders.Exists(b => b.Bid == bid))
                        {
                            // Find returns only the first binder with this Bid, so if the list
                            // holds the same Bid twice only that first entry is updated.
                            binders.Find(b => b.Bid == bid).Client = clients.Find(c => c.Guid == clientGuid);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Connects to the bin database on the given server and returns every TrialBalanceGuid for
        /// the bid and LfrGuid as a string. The list is empty when there are none.
        /// </summary>
        private List<string> GetTrialBalances(string server, string binDatabase, string bid, string lfrGuid)
        {
            List<string> tbGuids = new List<string>();

            using (SqlConnection conn = new SqlConnection(GetConnectionString(server, binDatabase)))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText =
                        @"          
                        

                        SELECT TrialBalanceGuid
                          FROM TrialBalance (NOLOCK)
                         WHERE Bid = @Bid
                           AND LfrGuid = @LfrGuid
                        ";

                    cmd.Parameters.Add("@Bid", SqlDbType.VarChar).Value = bid;
                    cmd.Parameters.Add("@LfrGuid", SqlDbType.VarChar).Value = lfrGuid;

                    SqlDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        tbGuids.Add(rdr[0].ToString());
                    }

                    return tbGuids;
                }
            }
        }

        /// <summary>
        /// Returns KCBid from the first matching knowledgeCoach row in the bin database, or null
        /// when no row matches.
        /// </summary>
        private string GetKnowledgeCoach(string server, string binDatabase, string bid, string lfrGuid)
        {
            string tbID = null;

            using (SqlConnection conn = new SqlConnection(GetConnectionString(server, binDatabase)))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText =
                        @"          
                        

                        SELECT KCBid
                          FROM knowledgeCoach (NOLOCK)
                         WHERE Bid = @Bid
                           AND LfrGuid = @LfrGuid
                        ";

                    cmd.Parameters.Add("@Bid", SqlDbType.VarChar).Value = bid;
                    cmd.Parameters.Add("@LfrGuid", SqlDbType.VarChar).Value = lfrGuid;

                    SqlDataReader rdr = cmd.ExecuteReader();
                    if (rdr.Read())
                    {
                        tbID = rdr[0].ToString();
                    }

                    return tbID;
                }
            }
        }


        /// <summary>
        /// Does nothing unless TransactionStarted is set. The null-conditional call covers a
        /// flagged server whose command carries no transaction. Clearing the flag lets a later
        /// TryToConnect(server, true) begin a new transaction.
        /// </summary>
        public void RollbackTran(Server server)
        {
            if (server.TransactionStarted)
            {
                server.Command.Transaction?.Rollback();
                server.TransactionStarted = false;
            }
        }

        /// <summary>
        /// Unlike RollbackTran, this does not guard against a null Transaction. It relies on the
        /// flag only being set after StartATransaction has run.
        /// </summary>
        public void CommitTran(Server server)
        {
            if (server.TransactionStarted)
            {
                server.Command.Transaction.Commit();
                server.TransactionStarted = false;
            }
        }

        /// <summary>
        /// Deletes only the Binder row for the bid and LfrGuid, on its own connection. There is no
        /// Bin, trial balance, KC or BinderDeleted cleanup. The command needs its Transaction set
        /// because SqlClient rejects executing on a connection with a pending local transaction
        /// otherwise. If the delete throws, Commit is skipped, and disposing the connection rolls
        /// the transaction back.
        /// </summary>
        public void DeleteBinderRecordOnly(string server, string bid, string lfrGuid)
        {
            using (var conn = new SqlConnection(GetConnectionString(server, "CentralAdmin")))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText =
                        @"               
                        DELETE  Binder
                        WHERE   Bid = @Bid
                        AND     LfrGuid = @LfrGuid
                        ";

                    cmd.Parameters.Add("@Bid", SqlDbType.VarChar).Value = bid;
                    cmd.Parameters.Add("@LfrGuid", SqlDbType.VarChar).Value = lfrGuid;

                    cmd.Transaction = conn.BeginTransaction();

                    cmd.ExecuteNonQuery();

                    cmd.Transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Deletes the bid's Binder rows whose LfrGuid maps through CFR to a CFRServer with
        /// localflag 0, keeping rows hosted on local servers. For example, a bid with one local row
        /// and two non-local rows loses the two. Rows whose LfrGuid has no CFR match are kept
        /// because of the inner joins. The commit follows the same pattern as
        /// DeleteBinderRecordOnly.
        /// </summary>
        public void DeleteNonHostedBinderRecords(string server, string bid)
        {
            using (var conn = new SqlConnection(GetConnectionString(server, "CentralAdmin")))
            {
                conn.Open();

                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText =
                        @"               
                        DELETE Binder
                          FROM Binder b WITH (NOLOCK)
                         INNER JOIN CFR c WITH (NOLOCK)
                            ON ( b.lfrGuid = c.CfrGuid )
                         INNER JOIN CFRServer s WITH (NOLOCK)
                            ON ( s.ServerGuid = c.ServerGuid )
                         WHERE Bid = @Bid
                           AND s.localflag = 0
                        ";

                    cmd.Parameters.Add("@Bid", SqlDbType.VarChar).Value = bid;

                    cmd.Transaction = conn.BeginTransaction();

                    cmd.ExecuteNonQuery();

                    cmd.Transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Connects without starting a transaction, but if one is already flagged it stays on the
        /// command and these statements join it.
        /// </summary>
        public void ResetCfrId(Server server, string bid)
        {
            this.TryToConnect(server);
            // The shared connection may be on another database from an earlier call, for example
            // if DeleteBinderWithBin stopped partway.
            server.Connection.ChangeDatabase("CentralAdmin");

            server.Command.CommandType = CommandType.Text;

            // Sets cfrid to LfrGuid for every row of the bid where they differ. A NULL cfrid fails
            // the <> test and is left unchanged. The second statement stamps lastchangeddate on
            // all of the bid's rows hosted on localflag 1 servers, even rows the first statement
            // did not change.
            server.Command.CommandText =
                @"               
                        UPDATE Binder
                           SET cfrid = LfrGuid
                         WHERE bid = @Bid
                           AND cfrid <> LfrGuid

				        UPDATE Binder
				           SET lastchangeddate = GETUTCDATE()
				          FROM Binder b
				         INNER JOIN CFR c ON ( b.lfrguid = c.cfrguid )
				         INNER JOIN CFRServer s ON ( s.serverguid = c.ServerGuid)
				         WHERE b.bid = @Bid
				           AND s.localflag = 1
                ";

            server.Command.Parameters.Clear();
            server.Command.Parameters.Add("@Bid", SqlDbType.VarChar).Value = bid;

            server.Command.ExecuteNonQuery();
        }

        /// <summary>
        /// Follows the same connection and transaction rules as ResetCfrId.
        /// </summary>
        public void ResetDestCfr(Server server, string bid)
        {
            this.TryToConnect(server);
            server.Connection.ChangeDatabase("CentralAdmin");

            server.Command.CommandType = CommandType.Text;

            // Sets destCFR to the same constant that GetAllBinderCfrs compares against, so
            // afterwards those rows report InIntransitState as false. The lastchangeddate stamp is
            // the same one ResetCfrId applies.
            server.Command.CommandText =
                @"               
                        UPDATE Binder
                           SET destCFR = '00000000-0000-0000-0000-000000000000'
                         WHERE bid = @Bid          
                           AND destCFR <> '00000000-0000-0000-0000-000000000000'

				        UPDATE Binder
				           SET lastchangeddate = GETUTCDATE()
				          FROM Binder b
				         INNER JOIN CFR c ON ( b.lfrguid = c.cfrguid )
				         INNER JOIN CFRServer s ON ( s.serverguid = c.ServerGuid)
				         WHERE b.bid = @Bid
				           AND s.localflag = 1
                ";

            server.Command.Parameters.Clear();
            server.Command.Parameters.Add("@Bid", SqlDbType.VarChar).Value = bid;

            server.Command.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns the Binder rows matching both keys with their CFR and server details, sorted by
        /// cfrname. A Binder row with several matching Bin_Binder rows appears once per match
        /// because of the left join.
        /// </summary>
        public List<ProblemBinderRecord> GetProblemBinderRecords(string server, string bid, string lfrGuid)
        {
            using (SqlConnection conn = new SqlConnection(GetConnectionString(server, "CentralAdmin")))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText =
                        @"               
                SELECT	b.LfrGuid, 
                        b.CFRId,
                        s.ServerName, 
                        cfr.cfrname, 
						  CASE 
						   WHEN bb.BinGuid IS NULL THEN 0
						   ELSE 1
						  END	AS HasBinBinderRecord,
						b.LastChangedDate, 
                        b.DestCFR,
                        b.bid,
                        s.LocalFlag,
                        b.Status
                  FROM Binder b WITH (NOLOCK)
                 INNER JOIN cfr WITH (NOLOCK) ON ( cfr.cfrguid = b.LfrGuid )
                 INNER JOIN CFRServer s WITH (NOLOCK) ON ( cfr.ServerGuid = s.serverguid )
                  LEFT OUTER JOIN Bin_Binder bb WITH (NOLOCK) ON (bb.Bid = b.bid AND bb.LfrGuid = b.LfrGuid )
                 WHERE b.bid = @Bid
                   AND b.LfrGuid = @LfrGuid
                 ORDER BY cfrname
                ";

                    cmd.Parameters.Add("@Bid", SqlDbType.VarChar).Value = bid;
                    cmd.Parameters.Add("@LfrGuid", SqlDbType.VarChar).Value = lfrGuid;

                    var pbs = new List<ProblemBinderRecord>();
                    SqlDataReader rdr = cmd.ExecuteReader();
                    // RecordIndexOnServer numbers the rows 0, 1, 2 in the cfrname order produced
                    // by the query.
                    int index = 0;

                    while (rdr.Read())
                    {
                        ProblemBinderRecord pb = new ProblemBinderRecord();
                        pb.LfrGuid = rdr[0].ToString();
                        pb.CfrId = rdr[1].ToString();
                        pb.CfrServerName = rdr[2].ToString();
                        pb.CfrName = rdr[3].ToString();
                        // The CASE yields 0 or 1, so comparing its text with "1" gives the bool.
                        pb.HasBinBinderRecord = rdr[4].ToString() == "1";
                        // The date goes through its string form and back using the current
                        // culture. A NULL gives "" and DateTime.Parse throws.
                        pb.LastChangedDtTm = System.DateTime.Parse(rdr[5].ToString());
                        pb.DestCfrGuid = rdr[6].ToString();
                        pb.Bid = rdr[7].ToString();
                        pb.IsLocal = (bool)rdr[8];
                        // IsArchived is true only when Status reads as the text "2".
                        pb.IsArchived = rdr[9].ToString() == "2";
                        pb.RecordIndexOnServer = index++;

                        pbs.Add(pb);
                    }

                    return pbs;
                }
            }
        }

        /// <summary>
        /// Looks up the bin database name in the same way as GetCentralBin, qualifying the keys on
        /// the Bin_binder alias. It returns "" when nothing matches.
        /// </summary>
        private string GetBinDBName(string server, string bid, string lfrGuid)
        {
            string binDBName = string.Empty;

            using (SqlConnection conn = new SqlConnection(GetConnectionString(server, "CentralAdmin")))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText =
                        @"               
                        SELECT Bin.BinDBName
                          FROM Bin WITH (NOLOCK)
                         INNER JOIN Bin_binder bb WITH (NOLOCK)
	                        ON ( Bin.BinGuid = bb.BinGuid )
                         WHERE bb.bid = @Bid
                           AND bb.LfrGuid = @LfrGuid
                    ";

                    cmd.Parameters.Add("@Bid", SqlDbType.VarChar).Value = bid;
                    cmd.Parameters.Add("@LfrGuid", SqlDbType.VarChar).Value = lfrGuid;

                    SqlDataReader rdr = cmd.ExecuteReader();
                    if (rdr.Read())
                    {
                        binDBName = rdr[0].ToString();
                    }

                    return binDBName;
                }
            }
        }

        /// <summary>
        /// Returns an empty list without querying when no bin database is found for the bid and
        /// LfrGuid.
        /// </summary>
        public List<Doc> GetDocRecords(string server, string bid, string lfrGuid)
        {
            var docs = new List<Doc>();

            var binDB = this.GetBinDBName(server, bid, lfrGuid);

            if (!binDB.Any())
            {
                return docs;
            }

            using (SqlConnection conn = new SqlConnection(GetConnectionString(server, binDB)))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    // TB_CentralAdmin..TrialBalance is a three-part name on the same instance. The
                    // COALESCE calls make a document with no trial balance come back with
                    // TrialBalanceGuid "" and TrialBalanceIntId 0. All documents are returned
                    // whatever their dbflag, with bit 0 reported as Deleted.
                    cmd.CommandText =
                        @"                                  
                        SELECT d.did, d.doctype, d.ee_fileext,  COALESCE(CAST(t.TrialBalanceGuid AS VARCHAR(40)),  ''), COALESCE(tt.TrialBalanceIntID, 0), d.name, d.indx, CAST(d.dbflag & 0x1 AS BIT)
                          from doc d WITH (NOLOCK)
                          LEFT OUTER JOIN TrialBalance t WITH (NOLOCK)
	                        ON ( d.bid = t.bid AND d.LfrGuid = t.LfrGuid AND d.did = t.did )
                          LEFT OUTER JOIN TB_CentralAdmin..TrialBalance tt WITH (NOLOCK)
	                        ON ( t.TrialBalanceGuid = tt.TrialBalanceGuid )
                         WHERE d.Bid = @Bid
                           AND d.LfrGuid = @LfrGuid
                           --AND d.dbflag & 0x1 = 0
                    ";

                    cmd.Parameters.Add("@Bid", SqlDbType.VarChar).Value = bid;
                    cmd.Parameters.Add("@LfrGuid", SqlDbType.VarChar).Value = lfrGuid;

                    SqlDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        var doc = new Doc(rdr[0].ToString());
                        // Unboxing needs the exact runtime types: doctype must arrive as Int16 and
                        // column 4 as Int64, or the cast throws InvalidCastException.
                        doc.Type = (short)rdr[1];
                        doc.Extension = rdr[2].ToString();
                        doc.TrialBalanceGuid = rdr[3].ToString();
                        doc.TrialBalanceIntId = (long)rdr[4];
                        doc.Name = rdr[5].ToString();
                        doc.Index = rdr[6].ToString();
                        doc.Deleted = (bool)rdr[7];

                        docs.Add(doc);
                    }

                    return docs;
                }
            }
        }
    }
}
