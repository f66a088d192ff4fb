/*
 * Reads the latest successful sync date per file room and binder pair from the SyncHist table that
 * each bin database holds. Every public method opens its own data context from the factory and
 * disposes it on return. Get serves a single pair from the context's BinderLastSyncDate cache when
 * it is loaded and otherwise queries the one bin connection that the context resolves for that
 * pair. The GetAll overloads and GetAllKeys instead walk every bin from GetAllBins, skip those
 * without a connection, and concatenate each bin's rows into one list. The keyed overload first
 * bulk-copies the requested keys into a #keys temp table and joins against it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Infrastructure;
using System.Runtime.CompilerServices;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Data;

namespace Galdalin.Engagement.Data.Queries.WmBin
{
    public class BinderLastSyncDateDataQueries : IBinderLastSyncDateDataQueries
    {
        /// <summary>
        /// Called once per operation, so no context or connection is kept between calls.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public BinderLastSyncDateDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public LastSyncDateDataModel Get(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            using (var dataContext = _dataContextFactory())
            {
                // The cache is keyed by a (file room, binder) tuple in that order.
                if (dataContext.BinderLastSyncDate.IsLoaded)
                {
                    return dataContext.BinderLastSyncDate.Get((fileRoomGuid, binderGuid));
                }
                // GetFromDatabase opens a second context from the factory while this one is still
                // open.
                return GetFromDatabase(fileRoomGuid, binderGuid);
            }
        }

        public List<LastSyncDateDataModel> GetAll()
        {
            var results = new List<LastSyncDateDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                var bins = dataContext.GetAllBins();

                foreach (BinDataModel bin in bins)
                {
                    // A bin whose connection resolves to null is skipped, so the results cover
                    // only bins that return a connection.
                    var binConn = dataContext.GetBinConnection(bin.BinDBName);

                    if(binConn == null)
                    {
                        continue;
                    }

                    // Groups by binder and file room, so each bin yields one row per pair with the
                    // newest successful date. A pair found in two bins appears twice in the
                    // combined list.
                    using(var cmd = new SqlCommand(@"
SELECT 
    Bid AS BinderGuid, LfrGuid AS FileRoomGuid, MAX(LastSyncDate) AS LastSyncDate
FROM 
    SyncHist with (NOLOCK) 
WHERE 
    successflag = 1
GROUP BY Bid, LfrGuid
", binConn))
                    {
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var dataModel = ToDataModel(reader);

                                results.Add(dataModel);
                            }
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// The same key list is sent to every bin, and each bin returns rows only for the pairs it
        /// holds.
        /// </summary>
        public List<LastSyncDateDataModel> GetAll(List<(FileRoomGuid, BinderGuid)> keys) 
        {
            var results = new List<LastSyncDateDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                var bins = dataContext.GetAllBins();

                foreach (BinDataModel bin in bins)
                {
                    var binConn = dataContext.GetBinConnection(bin.BinDBName);

                    if (binConn == null)
                    {
                        continue;
                    }

                    using (var bulkCopy = new SqlBulkCopy(binConn))
                    {
                        // These columns define both the temp table's schema and the source rows
                        // for the bulk copy, so the two always match.
                        var keysTable = new DataTable();

                        var lfrguidCol = keysTable.Columns.Add("lfrguid", typeof(Guid));
                        lfrguidCol.AllowDBNull = false;
                        lfrguidCol.Unique = false;
                        var bidCol = keysTable.Columns.Add("bid", typeof(Guid));
                        bidCol.AllowDBNull = false;
                        bidCol.Unique = false;

                        // The create, the bulk copy and the join below all run on binConn, because
                        // a #-prefixed temp table is visible only to the session that created it.
                        using (var cmd = new SqlCommand(keysTable.BuildSqlCreateTableStatement("keys"), binConn))
                        {
                            cmd.ExecuteNonQuery();
                        }

                        // Duplicate keys produce duplicate join rows, but the GROUP BY below folds
                        // them back into one row per pair. An empty key list leaves #keys empty,
                        // so that bin returns nothing.
                        foreach (var key in keys)
                        {
                            var row = keysTable.NewRow();
                            row["lfrguid"] = key.Item1.ToString();
                            row["bid"] = key.Item2.ToString();
                            keysTable.Rows.Add(row);
                        }

                        bulkCopy.DestinationTableName = "#keys";
                        bulkCopy.WriteToServer(keysTable);
                    }

                    // The inner join keeps only the SyncHist rows whose file room and binder match
                    // a key, for example one pair in #keys yields at most one result row.
                    using (var cmd = new SqlCommand(@"
SELECT 
    SyncHist.Bid AS BinderGuid, SyncHist.LfrGuid AS FileRoomGuid, MAX(LastSyncDate) AS LastSyncDate
FROM 
    SyncHist WITH (NOLOCK) 
INNER JOIN #keys ON
    SyncHist.lfrguid = #keys.lfrguid AND 
    SyncHist.bid = #keys.bid
WHERE 
    successflag = 1
GROUP BY SyncHist.Bid, SyncHist.LfrGuid
", binConn))
                    {
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var dataModel = ToDataModel(reader);

                                results.Add(dataModel);
                            }
                        }
                    }
                }
            }
            
            return results;
        }

        public List<(FileRoomGuid, BinderGuid)> GetAllKeys()
        {
            var results = new List<(FileRoomGuid, BinderGuid)>();

            using (var dataContext = _dataContextFactory())
            {
                var bins = dataContext.GetAllBins();

                foreach (BinDataModel bin in bins)
                {
                    var binConn = dataContext.GetBinConnection(bin.BinDBName);

                    if (binConn == null)
                    {
                        continue;
                    }

                    // This is the same grouping as GetAll but without the date, giving the
                    // distinct pairs that have at least one successful sync.
                    using (var cmd = new SqlCommand(@"
SELECT 
    Bid AS BinderGuid, LfrGuid AS FileRoomGuid
FROM 
    SyncHist WITH (NOLOCK) 
WHERE 
    successflag = 1
GROUP BY Bid, LfrGuid
", binConn))
                    {
                        using (IDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // The raw Guids are cast to the typed FileRoomGuid and BinderGuid
                                // keys in (file room, binder) order.
                                var key = ((FileRoomGuid)reader.GetGuid("FileRoomGuid"), (BinderGuid)reader.GetGuid("BinderGuid"));

                                results.Add(key);
                            }
                        }
                    }
                }
            }

            return results;
        }

        #region Private methods
        /// <summary>
        /// Returns null when the pair resolves to no bin connection or has no successful sync rows.
        /// </summary>
        private LastSyncDateDataModel GetFromDatabase(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetBinConnection(fileRoomGuid, binderGuid);
                if (connection == null)
                {
                    return null;
                }

                using (SqlCommand cmd = new SqlCommand(@"
SELECT 
    Bid AS BinderGuid, LfrGuid AS FileRoomGuid, MAX(LastSyncDate) AS LastSyncDate
FROM 
    SyncHist with (NOLOCK) 
WHERE  
    LfrGuid = @fileRoomGuid 
AND    
    Bid = @binderGuid
AND 
    successflag = 1
GROUP BY Bid, LfrGuid",
                connection))
                {
                    cmd.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    cmd.AddWithValue("@binderGuid", binderGuid);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // Filtering on both grouped columns leaves at most one row, so this
                        // returns on the first read.
                        while (reader.Read())
                        {
                            return ToDataModel(reader);
                        }
                        return null;
                    }

                }
            }
        }


        /// <summary>
        /// LastSyncDate is read as a nullable value, so a null MAX comes back as null rather than
        /// throwing.
        /// </summary>
        private LastSyncDateDataModel ToDataModel(SqlDataReader reader)
        {
            var dataModel = new LastSyncDateDataModel()
            {
                BinderGuid = reader.GetGuid("BinderGuid"),
                FileRoomGuid = reader.GetGuid("FileRoomGuid"),
                LastSyncDate = reader.GetNullableDateTime("LastSyncDate"),
            };

            return dataModel;
        }

        #endregion
    }
}
