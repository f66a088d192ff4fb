/*
 * Reads Binder_Team rows, which pair a binder with a team, from the admin database. The
 * whole-table, key-list and per-binder lookups each open a data context from the injected factory
 * and map rows through one shared mapper. The per-binder lookup first tries a cache on the context
 * and goes to the database only when that cache is not loaded. The key-list lookup stages the
 * requested keys in a temporary table by bulk copy and then joins against it, all on one
 * connection.
 */
using Galdalin.CommonLibrary.Data;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data.SqlClient;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public class BinderTeamDataQueries : IBinderTeamDataQueries, IDataQueries<(BinderGuid, TeamGuid), Binder_TeamDataModel>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public BinderTeamDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Returns every row of Binder_Team with no filter, read without locks.
        /// </summary>
        public List<Binder_TeamDataModel> GetAll()
        {
            var results = new List<Binder_TeamDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                var con = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    Binder_Team  with (NOLOCK) 
", con))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var res = ToDataModel(reader);
                            results.Add(res);
                        }
                    }
                    return results;
                }
            }
        }

        #region IDataQueries Members

        /// <summary>
        /// Stages the keys in a session temp table and joins on it, instead of building one
        /// parameter per key. The create, the bulk copy and the select all share one connection
        /// because the temp table exists only for that session. An empty key list writes no rows,
        /// and the join then returns an empty list.
        /// </summary>
        public List<Binder_TeamDataModel> GetAll(List<(BinderGuid, TeamGuid)> keys)
        {
            var results = new List<Binder_TeamDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                var con = dataContext.GetAdminConnection();
                using (var bulkCopy = new SqlBulkCopy(con))
                {
                    // create an ADO.NET DataTable to hold the keys
                    var dt =          new DataTable();
                    // Neither column is unique, so a key pair passed twice is stored twice and the
                    // inner join returns each matching row twice. For example, keys
                    // (b1,t1),(b1,t1) with one matching row give a list of two.
                    var bidColumn =   dt.Columns.Add("bid",       typeof(Guid));
                    bidColumn.AllowDBNull = false;
                    bidColumn.Unique = false;
                    
                    var teamColumn =   dt.Columns.Add("teamguid",       typeof(Guid));
                    teamColumn.AllowDBNull = false;
                    teamColumn.Unique = false;

                    // The table must exist before WriteToServer targets #keys, so this create runs
                    // first.
                    using (var createCmd = new SqlCommand(dt.BuildSqlCreateTableStatement("keys"), con))
                    {
                        createCmd.ExecuteNonQuery();
                    }

                    // Each tuple becomes one DataTable row, with the binder key first and the team
                    // key second.
                    foreach (var (bid, eid) in keys)
                    {
                        var row = dt.NewRow();
                        row["bid"] =          bid.ToString();
                        row["teamguid"] =       eid.ToString();

                        dt.Rows.Add(row);
                    }
                    
                    //Send the datatable to the SQL Server temp table #keys
                    bulkCopy.DestinationTableName = "#keys";
                    bulkCopy.WriteToServer(dt);
                }

                // The join matches on both columns, so a row comes back only when its binder and
                // team keys appear together in one staged pair.
                using (var cmd = new SqlCommand(@"
SELECT 
    Binder_Team.* 
FROM 
    Binder_Team WITH (NOLOCK) 
INNER JOIN #keys ON
    Binder_Team.Bid = #keys.bid AND
    Binder_Team.TeamGuid = #keys.TeamGuid
    
", con))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var res = ToDataModel(reader);
                            results.Add(res);
                        }
                    }
                }
                return results;
            }
        }


        /// <summary>
        /// Returns only the key pairs of every Binder_Team row. Values are read by position, so the
        /// SELECT order (bid, then teamguid) must stay in step with indices 0 and 1.
        /// </summary>
        public List<(BinderGuid, TeamGuid)> GetAllKeys()
        {
            var results = new List<(BinderGuid, TeamGuid)>();
            using (var dataContext = _dataContextFactory())
            {
                var con = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand(@"
SELECT 
    bid, teamguid 
FROM 
    Binder_Team WITH (NOLOCK) 
", con))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var res = (bid: (BinderGuid)reader.GetGuid(0), teamguid: (TeamGuid)reader.GetGuid(1));
                        results.Add(res);
                    }
                    return results;
                }
            }
        }
        #endregion


        /// <summary>
        /// Serves the rows from the context's BinderTeam cache when it reports loaded; otherwise it
        /// falls back to a direct query. The fallback opens a second context of its own while this
        /// one is still open.
        /// </summary>
        public List<Binder_TeamDataModel> GetAll(BinderGuid binderGuid)
        {
            using (var dataContext = _dataContextFactory())
            {
                if (dataContext.BinderTeam.IsLoaded)
                {
                    return dataContext.BinderTeam.GetBinderTeam(binderGuid);
                }

                // not loaded into the cache, so read from the database
                return GetAllFromDatabase(binderGuid);
            }
        }

        private List<Binder_TeamDataModel> GetAllFromDatabase(BinderGuid binderGuid)
        {
            var results = new List<Binder_TeamDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                var con = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    Binder_Team  with (NOLOCK) 
where 
    bid = @binderGuid
", con))
                {
                    cmd.AddWithValue("@binderGuid", binderGuid);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var res = ToDataModel(reader);
                            results.Add(res);
                        }
                    }
                    return results;
                }
            }
        }

        /// <summary>
        /// Every read in this class shares this mapper, so each SELECT must return dbflag,
        /// lastchangeddate, bid and teamguid.
        /// </summary>
        private Binder_TeamDataModel ToDataModel(SqlDataReader reader)
        {
            return new Binder_TeamDataModel
            {
                dbflag =          reader.GetShort("dbflag"),
                lastchangeddate = reader.GetDateTime("lastchangeddate"),
                bid =             reader.GetGuid("bid"),
                teamguid =        reader.GetGuid("teamguid")
            };
        }
    }
}
