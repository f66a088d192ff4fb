/*
 * Reads rows of the Binder_Staff_Assigned table and maps each one to a
 * Binder_Staff_AssignedDataModel. Every query gets a fresh context from the injected factory, runs
 * on that context's admin connection and disposes the context before returning. Work that must
 * share state is kept on one connection: temp tables (#keys, #binder) are created, filled with
 * SqlBulkCopy and then joined or filtered against. The single-binder lookup first checks whether
 * the context already has binder staff loaded, and it goes to the database only when it does not.
 */
namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using CommonLibrary.Data;
    using CommonLibrary.Data.SqlClient;
    using DataModels.WmAdmin;
    using Infrastructure.Guids;

    /// <summary>
    /// provides data queries for the Binder_Staff_Assigned table.
    /// </summary>
    public class BinderStaffDataQueries : IBinderStaffDataQueries
    {
        /// <summary>
        /// Called once per query, so no context or connection is held between calls. A null factory
        /// is not rejected here and only fails on the first query.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="BinderStaffDataQueries"/> class.
        /// </summary>
        /// <param name="dataContextFactory">An ISqlDataContext factory function.</param>
        public BinderStaffDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            this._dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Gets all Binder_Staff_Assigned items from the database.
        /// </summary>
        /// <returns>A List of Binder_Staff_AssignedDataModel instances.</returns>
        public List<Binder_Staff_AssignedDataModel> GetAll()
        {
            var dms = new List<Binder_Staff_AssignedDataModel>();

            using (var context = this._dataContextFactory())
            {
                var connection = context.GetAdminConnection();

                // The rows are read with select *, and ToDataModel picks out its four columns by
                // name, so any extra columns in the table are ignored. NOLOCK reads without taking
                // shared locks, so rows from uncommitted transactions can appear.
                using (var command = new SqlCommand(@"
select 
    * 
from 
    Binder_Staff_Assigned  with (NOLOCK) 
", connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Binder_Staff_AssignedDataModel dm = this.ToDataModel(reader);
                        dms.Add(dm);
                    }
                }
            }

            return dms;
        }

        /// <summary>
        /// Gets all Binder_Staff_Assigned items from the database that match the provided keys.
        /// </summary>
        /// <param name="keys">A list of key values for the Binder_Staff_Assigned table.</param>
        /// <returns>A List of Binder_Staff_AssignedDataModel instances.</returns>
        public List<Binder_Staff_AssignedDataModel> GetAll(List<(BinderGuid BinderGuid, StaffGuid StaffGuid)> keys)
        {
            var dms = new List<Binder_Staff_AssignedDataModel>();

            using (var context = this._dataContextFactory())
            {
                var connection = context.GetAdminConnection();

                // The bulk copy uses the same connection as the later SELECT because a # temp
                // table is visible only to the session that created it.
                using (SqlBulkCopy sbc = new SqlBulkCopy(connection))
                {
                    var table = new DataTable();
                    DataColumn packetColumn;
                    packetColumn = table.Columns.Add("bid", typeof(Guid));
                    packetColumn.AllowDBNull = false;
                    packetColumn.Unique = false;
                    packetColumn = table.Columns.Add("staffguid", typeof(Guid));
                    packetColumn.AllowDBNull = false;
                    packetColumn.Unique = false;

                    // The CREATE TABLE statement is built from the two-column layout above under
                    // the name "keys". It has to run before WriteToServer, since the bulk copy
                    // needs the #keys destination to exist already.
                    using (var tempCommand = new SqlCommand(table.BuildSqlCreateTableStatement("keys"), connection))
                    {
                        tempCommand.ExecuteNonQuery();
                    }

                    // The tuple is deconstructed by position, so its element names do not need to
                    // match those of the parameter type.
                    foreach ((BinderGuid Bid, StaffGuid staffguid) key in keys)
                    {
                        DataRow dataRow = table.NewRow();
                        // The key is written as a string into a Guid column, and the DataTable
                        // converts it back to a Guid when it is stored.
                        dataRow["bid"] = key.Bid.ToString();
                        dataRow["staffguid"] = key.staffguid.ToString();
                        table.Rows.Add(dataRow);
                    }

                    sbc.DestinationTableName = "#keys";
                    sbc.WriteToServer(table);
                }

                // The join matches on both columns, so a row comes back only when its exact (Bid,
                // StaffGuid) pair was supplied. Because the columns allow duplicates, a pair
                // listed twice returns its row twice. An empty list still creates the temp table
                // and returns an empty result.
                var sql = @"
SELECT 
    Binder_Staff_Assigned.* 
FROM 
    Binder_Staff_Assigned WITH (NOLOCK) 
INNER JOIN #keys ON
    Binder_Staff_Assigned.Bid = #keys.bid AND
    Binder_Staff_Assigned.StaffGuid = #keys.StaffGuid
";
                using (var command = new SqlCommand(sql, connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Binder_Staff_AssignedDataModel dm = this.ToDataModel(reader);
                        dms.Add(dm);
                    }
                }
            }

            return dms;
        }
        
        /// <summary>
        /// Gets a list of Binder_Staff_Assigned items used as identifiers for the dataset.
        /// </summary>
        /// <returns>A list of ValueTuples of the Binder_Staff_Assigned item identifiers.</returns>
        public List<(BinderGuid BinderGuid, StaffGuid StaffGuid)> GetAllKeys()
        {
            var keys = new List<(BinderGuid BinderGuid, StaffGuid StaffGuid)>();

            using (var context = this._dataContextFactory())
            {
                var connection = context.GetAdminConnection();

                // Only the two key columns are selected, so ToDataModel cannot be used here. The
                // rows are read by ordinal instead, which means the SELECT must keep bid first and
                // staffguid second.
                using (var command = new SqlCommand(@"
SELECT 
    bid, staffguid 
FROM 
    Binder_Staff_Assigned WITH (NOLOCK) 
", connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        (BinderGuid BinderGuid, StaffGuid StaffGuid) key = ((BinderGuid)reader.GetGuid(0), (StaffGuid)reader.GetGuid(1));
                        keys.Add(key);
                    }
                }
            }

            return keys;
        }
        
        /// <summary>
        /// Gets the Binder_Staff_Assigned items for the provided binder.
        /// This method applies the "PreferIsLoaded" algorithm.
        /// </summary>
        /// <param name="binderGuid">The BinderGuid of the binder.</param>
        /// <returns>A List of Binder_Staff_AssignedDataModel items.</returns>
        public List<Binder_Staff_AssignedDataModel> GetAll(BinderGuid binderGuid)
        {
            using (var context = this._dataContextFactory())
            {
                // The outer context is used only for this check and for the in-memory lookup.
                if (context.BinderStaff.IsLoaded)
                {
                    return context.BinderStaff.GetBinderStaff(binderGuid);
                }
                else
                {
                    // GetAllFromDatabase asks the factory for a second context of its own while
                    // this one is still open.
                    return this.GetAllFromDatabase(binderGuid);
                }
            }
        }

        /// <summary>
        /// Gets all Binder_Staff_Assigned items from the database that match the specified filters. The wildcard characters * and ? are supported.
        /// </summary>
        /// <returns>A List of Binder_Staff_AssignedDataModel instances.</returns>
        public List<Binder_Staff_AssignedDataModel> GetAll(
            string firstNameFilter, 
            string lastNameFilter, 
            string binderNameFilter, 
            string binderIdFilter, 
            string clientNameFilter, 
            string clientIdFilter)
        {
            // Each filter is trimmed and then has its wildcards turned into LIKE syntax. For
            // example, "  Sm*th? " becomes "Sm%th_", and "*" alone becomes "%", which matches any
            // non-null value. A null filter throws before any database work, and an empty filter
            // is sent as an empty pattern rather than as match-all.
            firstNameFilter = firstNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            lastNameFilter = lastNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            binderNameFilter = binderNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            binderIdFilter = binderIdFilter.Trim().Replace("*", "%").Replace("?", "_");
            clientNameFilter = clientNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            clientIdFilter = clientIdFilter.Trim().Replace("*", "%").Replace("?", "_");

            var dms = new List<Binder_Staff_AssignedDataModel>();

            using (var context = this._dataContextFactory())
            {
                var connection = context.GetAdminConnection();

                // A row is returned only when its staff member matches both name patterns and its
                // binder matches all four binder and client patterns. A binder whose client row is
                // missing is excluded by the inner join.
                using (var command = new SqlCommand(@"
SELECT 
    * 
FROM Binder_Staff_Assigned WITH (NOLOCK) 
WHERE StaffGuid IN 
    (
    SELECT StaffGuid 
    FROM Staff WITH (NOLOCK)
    WHERE Staff.FirstName LIKE @firstName 
      AND Staff.LastName LIKE @lastName
    )
    
  AND Bid IN
    (
    SELECT Bid FROM Binder WITH (NOLOCK) 
    INNER JOIN CLIENT WITH (NOLOCK) ON Binder.Clnt = Client.ClientGuid
    WHERE Binder.Name LIKE @BinderName 
      AND Binder.BndIndex LIKE @BinderId 
      AND Client.Name LIKE @clientName
      AND Client.ClientId LIKE @clientId
    )
", connection))
                {
                    command.AddWithValue("@firstName", firstNameFilter);
                    command.AddWithValue("@lastName", lastNameFilter);
                    command.AddWithValue("@binderName", binderNameFilter);
                    command.AddWithValue("@binderId", binderIdFilter);
                    command.AddWithValue("@clientName", clientNameFilter);
                    command.AddWithValue("@clientId", clientIdFilter);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Binder_Staff_AssignedDataModel dm = this.ToDataModel(reader);
                            dms.Add(dm);
                        }
                    }
                }
            }

            return dms;            
        }

        /// <summary>
        /// Gets all Binder_Staff_Assigned items from the database that match the specified filters. The wildcard characters * and ? are supported.
        /// </summary>
        /// <returns>A List of Binder_Staff_AssignedDataModel instances.</returns>
        public List<Binder_Staff_AssignedDataModel> GetAll(
            string teamNameFilter, 
            string binderNameFilter, 
            string binderIdFilter, 
            string clientNameFilter, 
            string clientIdFilter)
        {
            // The wildcards are translated the same way as in the staff-name overload, and a null
            // filter throws in the same way.
            teamNameFilter = teamNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            binderNameFilter = binderNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            binderIdFilter = binderIdFilter.Trim().Replace("*", "%").Replace("?", "_");
            clientNameFilter = clientNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            clientIdFilter = clientIdFilter.Trim().Replace("*", "%").Replace("?", "_");

            var dms = new List<Binder_Staff_AssignedDataModel>();

            using (var context = this._dataContextFactory())
            {
                var connection = context.GetAdminConnection();

                // Staff are selected through their team membership instead of their names, so a
                // staff member in any team whose name matches qualifies. The IN subquery keeps a
                // member of several matching teams from producing duplicate rows.
                using (var command = new SqlCommand(@"
SELECT 
    * 
FROM Binder_Staff_Assigned WITH (NOLOCK) 
WHERE StaffGuid IN 
    (
    SELECT StaffGuid 
    FROM Team WITH (NOLOCK)
    INNER JOIN Staff_Team WITH (NOLOCK) ON Team.TeamGuid = Staff_Team.TeamGuid
    WHERE Team.Name LIKE @teamName 
    )
  AND Bid IN
    (
    SELECT Bid FROM Binder WITH (NOLOCK) 
    INNER JOIN CLIENT WITH (NOLOCK) ON Binder.Clnt = Client.ClientGuid
    WHERE Binder.Name LIKE @BinderName 
      AND Binder.BndIndex LIKE @BinderId 
      AND Client.Name LIKE @clientName
      AND Client.ClientId LIKE @clientId
    )
", connection))
                {
                    command.AddWithValue("@teamName", teamNameFilter);
                    command.AddWithValue("@binderName", binderNameFilter);
                    command.AddWithValue("@binderId", binderIdFilter);
                    command.AddWithValue("@clientName", clientNameFilter);
                    command.AddWithValue("@clientId", clientIdFilter);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Binder_Staff_AssignedDataModel dm = this.ToDataModel(reader);
                            dms.Add(dm);
                        }
                    }
                }
            }

            return dms;            
        }

        /// <summary>
        /// Gets all Binder_Staff_Assigned items from the database that match the provided keys.
        /// </summary>
        /// <param name="binderGuids">A list of binder identifiers.</param>
        /// <returns>A List of Binder_Staff_AssignedDataModel instances.</returns>
        /// <remarks>
        /// Uses a temp table to get around SQL Server's 2100 parameter limit so Binder_Staff_AssignedDataModel gets loaded in one batch.
        /// </remarks>
        public List<Binder_Staff_AssignedDataModel> GetAll(List<BinderGuid> binderGuids)
        {
            var dms = new List<Binder_Staff_AssignedDataModel>();

            using (var context = this._dataContextFactory())
            {
                var connection = context.GetAdminConnection();

                // The temp table is created and filled on this connection before the query runs
                // against it, and all three steps need the same session.
                this.GetAll_ListofBinderGuids_CreateTempTable(connection);
                this.GetAll_ListofBinderGuids_PopulateTempTable(connection, binderGuids);

                // The DROP runs in the same batch after the SELECT, so #binder is removed once the
                // query completes.
                var sql = @"
SELECT 
    * 
FROM Binder_Staff_Assigned WITH (NOLOCK) 
WHERE 
    Bid IN (SELECT Bid FROM #binder)

DROP TABLE #binder";

                using (var command = new SqlCommand(sql, connection))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Binder_Staff_AssignedDataModel dm = this.ToDataModel(reader);
                        dms.Add(dm);
                    }
                }
            }

            return dms;            
        }

        private void GetAll_ListofBinderGuids_CreateTempTable(SqlConnection connection)
        {
            // An existing #binder on this session is dropped first, so a table left over on a
            // reused session does not make the CREATE fail.
            using (var command = new SqlCommand(@"
IF EXISTS (SELECT * FROM tempdb.sys.objects WHERE object_id = object_id('tempdb..#binder'))
BEGIN
    DROP TABLE #binder
END

CREATE TABLE #binder (bid UNIQUEIDENTIFIER NOT NULL)", connection))
            {
                command.ExecuteNonQuery();
            }
        }

        private void GetAll_ListofBinderGuids_PopulateTempTable(SqlConnection connection, List<BinderGuid> binderGuids)
        {
            var table = new DataTable();
            DataColumn column = table.Columns.Add("bid", typeof(Guid));
            column.AllowDBNull = false;
            // Because the column is unique, a binder GUID that appears twice in the list makes
            // Rows.Add throw a ConstraintException. This happens after #binder has been created
            // but before anything is copied to the server.
            column.Unique = true;

            foreach (BinderGuid binderGuid in binderGuids)
            {
                DataRow dataRow = table.NewRow();
                dataRow["bid"] = binderGuid.ToString();
                table.Rows.Add(dataRow);
            }

            // The rows are written with SqlBulkCopy instead of as command parameters, so the size
            // of the list is not limited by the parameter count.
            using (SqlBulkCopy sbc = new SqlBulkCopy(connection))
            {
                sbc.DestinationTableName = "#binder";
                sbc.WriteToServer(table);
            }
        }

        private List<Binder_Staff_AssignedDataModel> GetAllFromDatabase(BinderGuid binderGuid)
        {
            var dms = new List<Binder_Staff_AssignedDataModel>();

            using (var context = this._dataContextFactory())
            {
                var connection = context.GetAdminConnection();

                // Unlike the list overloads, this is a plain parameterised filter on a single
                // binder, with no temp table.
                using (var command = new SqlCommand(@"
select 
    * 
from 
    Binder_Staff_Assigned  with (NOLOCK) 
where 
    Bid = @binderGuid
", connection))
                {
                    command.AddWithValue("@binderGuid", binderGuid);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Binder_Staff_AssignedDataModel dm = this.ToDataModel(reader);
                            dms.Add(dm);
                        }
                    }
                }
            }

            return dms;
        }
        
        /// <summary>
        /// The columns are read by name, so any query that feeds this method must return Bid,
        /// StaffGuid, dbflag and lastchangeddate, whatever their order.
        /// </summary>
        private Binder_Staff_AssignedDataModel ToDataModel(SqlDataReader reader)
        {
            var dm = new Binder_Staff_AssignedDataModel
            {
                Bid = reader.GetGuid("Bid"),
                StaffGuid = reader.GetGuid("StaffGuid"),
                dbflag = reader.GetInt("dbflag"),
                lastchangeddate = reader.GetDateTime("lastchangeddate")
            };

            return dm;
        }
    }
}
