/*
 * Reads tab rows from the Tab table of bin databases into TabDataModel objects, or into bare key
 * triples. Each public method gets a new data context from the injected factory and disposes it
 * when it returns. The unfiltered GetAll, the keyed GetAll and GetAllKeys walk every bin the
 * context lists and add up the rows from each bin that yields a connection. Get and
 * GetAllFromDatabase query only the connection resolved from one file room and binder. Every
 * database query that returns models maps its rows through ToDataModel.
 */
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Galdalin.Engagement.Data.Queries.WmBin
{
    public class TabDataQueries : ITabDataQueries
    {
        /// <summary>
        /// Called once per public method call, so contexts are not shared between calls; the
        /// file-room-and-binder GetAll holds two contexts at once because it delegates to
        /// GetAllFromDatabase.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public TabDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<TabDataModel> GetAll()
        {
            var res = new List<TabDataModel>();
            using (var context = _dataContextFactory())
            {
                foreach (BinDataModel bin in context.GetAllBins())
                {
                    SqlConnection conn = context.GetBinConnection(bin.BinDBName);
                    // A bin with no connection is skipped without error, so the result can
                    // silently leave out bins; if no bin connects, the list is empty.
                    if (conn != null)
                    {
                        // No filter: every row of every reachable bin's Tab table is returned, and
                        // NOLOCK lets the read see rows from uncommitted transactions.
                        using (SqlCommand command = new SqlCommand(@"
select 
    * 
from 
    Tab with (NOLOCK) 
", conn))
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var tabData = ToDataModel(reader);
                                res.Add(tabData);
                            }
                        }
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// For each bin, stages the requested keys in a temporary table and joins Tab against it,
        /// so matching happens on the server instead of one query per key.
        /// </summary>
        public List<TabDataModel> GetAll(List<(FileRoomGuid, BinderGuid, TabGuid)> keys)
        {
            var res = new List<TabDataModel>();
            using (var context = _dataContextFactory())
            {
                foreach (BinDataModel bin in context.GetAllBins())
                {
                    SqlConnection conn = context.GetBinConnection(bin.BinDBName);
                    if (conn != null)
                    {
                        // The temporary table is created, filled and joined on the same
                        // connection; a # table lives only in its session, so the join below must
                        // reuse conn.
                        using (SqlBulkCopy bulkCopy = new SqlBulkCopy(conn))
                        {                            
                            // The column names here must match the Tab columns used in the join
                            // condition below.
                            DataTable dt = new DataTable();
                            DataColumn column = dt.Columns.Add("lfrguid", typeof(Guid));
                            column.AllowDBNull = false;
                            column.Unique = false;
                            column = dt.Columns.Add("bid", typeof(Guid));
                            column.AllowDBNull = false;
                            column.Unique = false;
                            column = dt.Columns.Add("tab", typeof(Guid));
                            column.AllowDBNull = false;
                            column.Unique = false;

                            // The bulk copy writes to #keys, so this statement must create the
                            // table under that name on conn before WriteToServer runs.
                            using (var command = new SqlCommand(dt.BuildSqlCreateTableStatement("keys"), conn))
                            {
                                command.ExecuteNonQuery();
                            }

                            // The same key list is written into each bin's temporary table. A
                            // triple found in two bins is returned from both, and an empty list
                            // leaves the table empty, so the join finds nothing.
                            foreach (var key in keys)
                            {
                                DataRow row = dt.NewRow();
                                row["lfrguid"] = key.Item1.ToString();
                                row["bid"] = key.Item2.ToString();
                                row["tab"] = key.Item3.ToString();

                                dt.Rows.Add(row);
                            }

                            bulkCopy.DestinationTableName = "#keys";
                            bulkCopy.WriteToServer(dt);
                        }

                        // Inner join on all three columns. Duplicate triples in the key list
                        // duplicate results: passing one key twice returns its tab twice.
                        using (SqlCommand command = new SqlCommand(@"
SELECT 
    Tab.* 
FROM 
    Tab WITH (NOLOCK) 
INNER JOIN #keys ON
    Tab.lfrguid = #keys.lfrguid AND 
    Tab.bid = #keys.bid AND
    Tab.tab = #keys.tab
", conn))
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var tabData = ToDataModel(reader);
                                res.Add(tabData);
                            }
                        }
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Reads only the three key columns. The result has the same tuple shape that the keyed
        /// GetAll accepts, so its keys can be passed back to fetch full rows.
        /// </summary>
        public List<(FileRoomGuid, BinderGuid, TabGuid)> GetAllKeys()
        {
            var res = new List<(FileRoomGuid, BinderGuid, TabGuid)>();
            using (var context = _dataContextFactory())
            {
                foreach (BinDataModel bin in context.GetAllBins())
                {
                    SqlConnection conn = context.GetBinConnection(bin.BinDBName);
                    if (conn != null)
                    {
                        using (SqlCommand command = new SqlCommand(@"
SELECT 
    lfrguid, bid, tab 
FROM 
    Tab WITH (NOLOCK)
", conn))
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var tabKey = (reader.GetGuid("lfrguid"), reader.GetGuid("bid"), reader.GetGuid("tab"));
                                res.Add(tabKey);
                            }
                        }
                    }
                }

                return res;
            }
        }




        /// <summary>
        /// Gets a list of TabDataModels from a file room and binder.
        /// </summary>
        /// <param name="fileRoomGuid">The file room GUID.</param>
        /// <param name="binderGuid">The binder GUID.</param>
        /// <returns>A list of TabDataModel's found in specified binder.</returns>
        public List<TabDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            using (var context = _dataContextFactory())
            {
                // When the context's Tabs set is already loaded, the answer comes from it and no
                // query runs; otherwise the bin database is read.
                if (context.Tabs.IsLoaded)
                {
                    return context.Tabs.GetTabs(fileRoomGuid, binderGuid);
                }
                else
                {
                    // GetAllFromDatabase opens its own context; the one created above stays open
                    // until this call returns.
                    return GetAllFromDatabase(fileRoomGuid, binderGuid);
                }
            }
        }

        /// <summary>
        /// Gets a TabDataModel with a specific file room, binder, and tab GUIDS.
        /// </summary>
        /// <param name="fileRoomGuid">The file room GUID.</param>
        /// <param name="binderGuid">The binder GUID.</param>
        /// <param name="tabGuid">The tab GUID.</param>
        /// <returns>The TabDataModel found for the given GUIDS.</returns>
        public TabDataModel Get(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, TabGuid tabGuid)
        {
            using (var context = _dataContextFactory())
            {
                SqlConnection connection = context.GetBinConnection(fileRoomGuid, binderGuid);
                // A missing bin connection returns null, the same result as a tab that does not
                // exist, so callers cannot tell the two cases apart.
                if (connection == null) return null;
                using (SqlCommand command = new SqlCommand(@"
select 
    * 
from 
    Tab with (NOLOCK) 
where 
    LfrGuid = @fileRoomGuid 
    and BID = @binderGuid 
    and Tab = @tabGuid
", connection))
                {
                    command.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    command.AddWithValue("@binderGuid", binderGuid);
                    command.AddWithValue("@tabGuid", tabGuid);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // Only the first matching row is read; if the three GUIDs match more than
                        // one row, the others are ignored.
                        if (reader.Read())
                        {
                            return ToDataModel(reader);
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Directly quries all of the tabs within the target file room, binder, from the database.
        /// </summary>
        /// <param name="fileRoomGuid">The file room GUID.</param>
        /// <param name="binderGuid">The binder GUID.</param>
        /// <returns>A list of TabDataModels.</returns>
        public List<TabDataModel> GetAllFromDatabase(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            var res = new List<TabDataModel>();
            using (var context = _dataContextFactory())
            {
                SqlConnection connection = context.GetBinConnection(fileRoomGuid, binderGuid);
                // Unlike Get, a missing connection gives an empty list rather than null.
                if (connection == null) return res;
                using (SqlCommand command = new SqlCommand(@"
select 
    * 
from 
    Tab with (NOLOCK) 
where 
    LfrGuid = @fileRoomGuid 
    and BID = @binderGuid
", connection))
                {
                    command.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    command.AddWithValue("@binderGuid", binderGuid);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var tabData = ToDataModel(reader);
                            res.Add(tabData);
                        }
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Converts a SqlDataReader into a TabDataModel.
        /// </summary>
        /// <param name="reader">The SqlDataReader to convert into a data model.</param>
        /// <returns>The data model holding the values read by the passed SqlDataReader.</returns>
        private TabDataModel ToDataModel(SqlDataReader reader)
        {
            // Columns are looked up by name, so every query that feeds this method must return all
            // of them. ParentTab, Name, TabIndex, Version and DBFlag are read with non-nullable
            // getters, while deleted, createdby, createddt, changedby and lastchangeddate accept
            // NULL.
            return new TabDataModel {
                BID = reader.GetGuid("BID"),
                LfrGuid = reader.GetGuid("LfrGuid"),
                _Tab = reader.GetGuid("Tab"),
                ParentTab = reader.GetGuid("ParentTab"),
                Name = reader.GetString("Name"),
                TabIndex = reader.GetString("TabIndex"),
                Version = reader.GetDouble("Version"),
                DBFlag = reader.GetShort("DBFlag"),
                deleted = reader.GetNullableBool("deleted"),
                createdby = reader.GetNullableGuid("createdby"),
                createddt = reader.GetNullableDateTime("createddt"),
                changedby = reader.GetNullableGuid("changedby"),
                lastchangeddate = reader.GetNullableDateTime("lastchangeddate")
            };
        }
    }
}
