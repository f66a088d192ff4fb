/*
 * Reads rows of the Binder_Staff_AltRightsGroup table, each identified by a binder GUID and staff
 * GUID pair, over the admin connection and maps each one to a data model. Each public method
 * creates its own data context from the injected factory, runs its query, and passes every row
 * through ToDataModel. The key-list overload first bulk-copies the requested pairs into a
 * temporary table and then joins against it on the same connection. The binder-only lookup uses an
 * already-loaded set in the data context when there is one, and otherwise queries the database.
 * The filter overloads turn user wildcards into LIKE patterns and bind them as parameters; all
 * reads use NOLOCK, so they can see uncommitted data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Infrastructure;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public class BinderStaffAlternateRightsGroupDataQueries : IBinderStaffAlternateRightsGroupDataQueries,
        IDataQueries<(BinderGuid bid, StaffGuid staffguid), Binder_Staff_AltRightsGroupDataModel>
    {
        /// <summary>
        /// Called once per method call, and each context it returns is disposed before that method
        /// returns, so no connection is held between calls.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public BinderStaffAlternateRightsGroupDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Returns every row in the table, unfiltered; an empty table gives an empty list.
        /// </summary>
        public List<Binder_Staff_AltRightsGroupDataModel> GetAll()
        {
            var dm = new List<Binder_Staff_AltRightsGroupDataModel>();

            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    Binder_Staff_AltRightsGroup  with (NOLOCK) 
", connection))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                       var dataModel = ToDataModel(reader);
                       dm.Add(dataModel);
                    }
                }
            }

            return dm;
        }

        /// <summary>
        /// Returns only the rows whose (bid, staffguid) pair appears in keys. An empty keys list
        /// bulk-copies nothing, so the join matches nothing and the result is empty. A pair listed
        /// twice gives its matching row twice, because the inner join pairs the row with each key
        /// row.
        /// </summary>
        public List<Binder_Staff_AltRightsGroupDataModel> GetAll(List<(BinderGuid bid, StaffGuid staffguid)> keys)
        {
            var dm = new List<Binder_Staff_AltRightsGroupDataModel>();

            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();

                using (var bulk = new SqlBulkCopy(connection))
                {
                    var keysTable = new DataTable();
                    // Both key columns reject nulls but allow repeated values, because only the
                    // combination of the two identifies a row.
                    var c = keysTable.Columns.Add("bid", typeof(Guid));
                    c.AllowDBNull = false;
                    c.Unique = false;
                    var c1 = keysTable.Columns.Add("staffguid", typeof(Guid));
                    c1.AllowDBNull = false;
                    c1.Unique = false;

                    // The temporary table has to exist before WriteToServer can copy into it. It
                    // also has to be created on this same connection, because a # temporary table
                    // is visible only to the session that made it.
                    using (var createKeysTableCmd = new SqlCommand(keysTable.BuildSqlCreateTableStatement("keys"), connection))
                        createKeysTableCmd.ExecuteNonQuery();

                    foreach (var key in keys)
                    {
                        var row = keysTable.NewRow();
                        row["bid"] = key.bid.ToString();
                        row["staffguid"] = key.staffguid.ToString();
                        keysTable.Rows.Add(row);
                    }

                    bulk.DestinationTableName = "#keys";
                    bulk.WriteToServer(keysTable);
                }

                // Runs on the connection that still holds #keys. Matching on both columns means a
                // row is returned only when its bid and its staffguid belong to the same key row.
                using (var cmd = new SqlCommand(@"
SELECT 
    Binder_Staff_AltRightsGroup.* 
FROM 
    Binder_Staff_AltRightsGroup WITH (NOLOCK)
INNER JOIN #keys ON
    Binder_Staff_AltRightsGroup.Bid = #keys.bid AND
    Binder_Staff_AltRightsGroup.StaffGuid = #keys.StaffGuid
", connection))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dataModel = ToDataModel(reader);
                        dm.Add(dataModel);
                    }
                }
            }

            return dm;
        }

        /// <summary>
        /// Reads just the two key columns and takes them by ordinal, so the select list has to stay
        /// in the order bid, staffguid. Each value is cast to its typed GUID wrapper.
        /// </summary>
        public List<(BinderGuid bid, StaffGuid staffguid)> GetAllKeys()
        {
            var dm = new List<(BinderGuid bid, StaffGuid staffguid)>();

            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand(@"
SELECT 
    bid, staffguid 
FROM 
    Binder_Staff_AltRightsGroup WITH (NOLOCK) 
", connection))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var key = ((BinderGuid)reader.GetGuid(0), (StaffGuid)reader.GetGuid(1));
                        dm.Add(key);
                    }
                }
            }

            return dm;
        }

        /// <summary>
        /// The context created here only serves to check whether the in-memory set is loaded and to
        /// read it. On the fallback path, GetAllFromDatabase opens a second context of its own
        /// while this one is still undisposed.
        /// </summary>
        public List<Binder_Staff_AltRightsGroupDataModel> GetAll(BinderGuid binderGuid)
        {
            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                if (dataContext.BinderStaffAlternateRightsGroup.IsLoaded)
                    return dataContext.BinderStaffAlternateRightsGroup.GetBinderStaffAlternateRightsGroup(binderGuid);
                else
                    return GetAllFromDatabase(binderGuid);
            }
        }

        /// <summary>
        /// Staff are matched by first and last name, and binders by binder name, binder index,
        /// client name and client id. Every filter must be non-null, since Trim is called on it. In
        /// each filter, * becomes % and ? becomes _, so " Sm?th* " becomes "Sm_th%". A % or _ that
        /// the caller types stays as it is and also acts as a wildcard. To leave a field
        /// unconstrained, the caller passes "*", which becomes "%".
        /// </summary>
        public List<Binder_Staff_AltRightsGroupDataModel> GetAll(string firstNameFilter, string lastNameFilter, 
            string binderNameFilter, string binderIdFilter, string clientNameFilter, string clientIdFilter)
        {
            firstNameFilter = firstNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            lastNameFilter = lastNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            binderNameFilter = binderNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            binderIdFilter = binderIdFilter.Trim().Replace("*", "%").Replace("?", "_");
            clientNameFilter = clientNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            clientIdFilter = clientIdFilter.Trim().Replace("*", "%").Replace("?", "_");


            var dm = new List<Binder_Staff_AltRightsGroupDataModel>();

            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                // A row is returned only when its staff member matches both name patterns and its
                // binder, joined to that binder's client, matches all four binder and client
                // patterns.
                using (var cmd = new SqlCommand(@"
SELECT 
    * 
FROM Binder_Staff_AltRightsGroup WITH (NOLOCK) 
WHERE StaffGuid in 
    (
    SELECT StaffGuid 
    FROM Staff WITH (NOLOCK)
    WHERE Staff.FirstName LIKE @firstName 
    AND Staff.LastName LIKE @lastName
    )

 AND Bid in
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
                    // Parameter values come from the converted filters above and are never
                    // concatenated into the SQL text.
                    cmd.AddWithValue("@firstName", firstNameFilter);
                    cmd.AddWithValue("@lastName", lastNameFilter);
                    cmd.AddWithValue("@binderName", binderNameFilter);
                    cmd.AddWithValue("@binderId", binderIdFilter);
                    cmd.AddWithValue("@clientName", clientNameFilter);
                    cmd.AddWithValue("@clientId", clientIdFilter);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dataModel = ToDataModel(reader);
                            dm.Add(dataModel);
                        }
                    }
                }
            }

            return dm;
        }

        /// <summary>
        /// Works like the name-based overload, but the staff side is matched by team name through
        /// Staff_Team, with the same wildcard conversion and the same requirement that filters are
        /// non-null.
        /// </summary>
        public List<Binder_Staff_AltRightsGroupDataModel> GetAll(string teamNameFilter,
            string binderNameFilter, string binderIdFilter, string clientNameFilter, string clientIdFilter)
        {
            teamNameFilter = teamNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            binderNameFilter = binderNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            binderIdFilter = binderIdFilter.Trim().Replace("*", "%").Replace("?", "_");
            clientNameFilter = clientNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            clientIdFilter = clientIdFilter.Trim().Replace("*", "%").Replace("?", "_");

            var dm = new List<Binder_Staff_AltRightsGroupDataModel>();

            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                // A staff member who belongs to several matching teams still yields each of their
                // rows only once, because IN only tests whether the StaffGuid is present.
                using (var cmd = new SqlCommand(@"
SELECT 
    * 
FROM Binder_Staff_AltRightsGroup WITH (NOLOCK) 
WHERE StaffGuid in 
    (
    SELECT StaffGuid 
    FROM Team WITH (NOLOCK)
    INNER JOIN Staff_Team WITH (NOLOCK) ON Team.TeamGuid = Staff_Team.TeamGuid
    WHERE Team.Name LIKE @teamName 
    )

 AND Bid in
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
                    cmd.AddWithValue("@teamName", teamNameFilter);
                    cmd.AddWithValue("@binderName", binderNameFilter);
                    cmd.AddWithValue("@binderId", binderIdFilter);
                    cmd.AddWithValue("@clientName", clientNameFilter);
                    cmd.AddWithValue("@clientId", clientIdFilter);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dataModel = ToDataModel(reader);
                            dm.Add(dataModel);
                        }
                    }
                }
            }

            return dm;
        }

        /// <summary>
        /// The direct database path behind GetAll(BinderGuid): every row for one binder, across all
        /// staff.
        /// </summary>
        private List<Binder_Staff_AltRightsGroupDataModel> GetAllFromDatabase(BinderGuid binderGuid)
        {
            var dm = new List<Binder_Staff_AltRightsGroupDataModel>();

            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    Binder_Staff_AltRightsGroup  with (NOLOCK) 
where 
    Bid = @binderGuid
", connection))
                {
                    // The binder GUID is cast to EntityGuid before it is bound to the parameter.
                    cmd.AddWithValue("@binderGuid", (EntityGuid)binderGuid);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dataModel = ToDataModel(reader);
                            dm.Add(dataModel);
                        }
                    }
                }
            }

            return dm;
        }

        /// <summary>
        /// Reads columns by name, so the order of columns returned by SELECT * does not matter, and
        /// any columns other than these five are ignored.
        /// </summary>
        private Binder_Staff_AltRightsGroupDataModel ToDataModel(SqlDataReader reader)
        {
            return new Binder_Staff_AltRightsGroupDataModel
            {
                Bid = reader.GetGuid("Bid"), StaffGuid = reader.GetGuid("StaffGuid"), dbflag = reader.GetInt("dbflag"),
                lastchangeddate = reader.GetDateTime("lastchangeddate"), rights_no = reader.GetByte("rights_no")
            };
        }
    }
}
