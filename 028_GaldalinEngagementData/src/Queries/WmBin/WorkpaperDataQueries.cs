using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Galdalin.Engagement.Data.Queries.WmBin
{
    /// <summary>
    /// Serves every query in two shapes: a pair of Doc and optional TrialBalance under a three-guid
    /// key, or plain Doc models for the filtered search.
    /// </summary>
    public class WorkpaperDataQueries : IWorkpaperDataQueries, IDataQueries<(FileRoomGuid, BinderGuid, WorkpaperGuid), DataModels.WorkpaperDataModels>
    {
        /// <summary>
        /// Takes a factory rather than a context, so each public method creates its own context and
        /// disposes it before returning.
        /// </summary>
        public WorkpaperDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<DataModels.WorkpaperDataModels> GetAll()
        {
            var result = new List<DataModels.WorkpaperDataModels>();
            var docModels = new List<DocDataModel>();
            // Keys are (lfrguid, bid, did). Gathering every bin before pairing means a
            // TrialBalance row can pair with a Doc from another bin if the three guids are equal.
            var tbModels = new Dictionary<Tuple<System.Guid, System.Guid, System.Guid>, TrialBalanceDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                foreach (var bin in dataContext.GetAllBins())
                {
                    var binConn = dataContext.GetBinConnection(bin.BinDBName);
                    if (binConn != null)
                    {
                        // Two SELECTs in one command produce two result sets on one reader, Doc
                        // first and TrialBalance second. The loops below depend on that order.
                        // NOLOCK lets the reads see uncommitted rows.
                        using (SqlCommand cmd = new SqlCommand(@"
select 
    * 
from 
    Doc with (NOLOCK) 
select 
    * 
from 
    TrialBalance tb with (NOLOCK) 
", binConn))
                        {
                            using (var rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    var docData = ToDocDataModel(rdr);
                                    docModels.Add(docData);
                                }
                                // NextResult moves the reader to the TrialBalance set. If it
                                // returns false, this bin adds Docs but no trial balances.
                                if (rdr.NextResult())
                                {
                                    while (rdr.Read())
                                    {
                                        var tbData = ToTbDataModel(rdr);
                                        // Uses the indexer rather than Add, so a repeated key does
                                        // not throw. The row read last overwrites the earlier one.
                                        tbModels[new Tuple<System.Guid, System.Guid, System.Guid>(tbData.LfrGuid, tbData.Bid, tbData.Did)] = tbData;
                                    }
                                }
                            }
                        }
                    }
                }
                // Each Doc becomes exactly one result entry, whether or not a trial balance
                // matches it.
                foreach (var doc in docModels)
                {
                    DataModels.WorkpaperDataModels docModel = new DataModels.WorkpaperDataModels
                    {
                        Doc = doc
                    };
                    result.Add(docModel);
                    // ItemId is read from the bid column and DocumentId from the did column, so a
                    // Doc (F, B, D) picks up the TrialBalance stored under (F, B, D). With no
                    // match, TrialBalance keeps its default.
                    if (tbModels.TryGetValue(new Tuple<System.Guid, System.Guid, System.Guid>(doc.LfrGuid, doc.ItemId, doc.DocumentId), out var tb))
                    {
                        docModel.TrialBalance = tb;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Same result as the parameterless GetAll, limited to the given keys. The whole key list
        /// goes to every bin, so a key returns rows from each bin that holds it.
        /// </summary>
        public List<DataModels.WorkpaperDataModels> GetAll(List<(FileRoomGuid, BinderGuid, WorkpaperGuid)> keys)
        {
            var result = new List<DataModels.WorkpaperDataModels>();
            var docModels = new List<DocDataModel>();
            var tbModels = new Dictionary<Tuple<System.Guid, System.Guid, System.Guid>, TrialBalanceDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                foreach (var bin in dataContext.GetAllBins())
                {
                    var binConn = dataContext.GetBinConnection(bin.BinDBName);
                    if (binConn != null)
                    {
                        // The bulk copy and the later SELECT run on the same binConn. A name
                        // starting with # is a SQL Server local temporary table, which only that
                        // connection's session can see.
                        using (SqlBulkCopy bulk = new SqlBulkCopy(binConn))
                        {
                            // A fresh DataTable is built for each bin, so rows from one bin's
                            // upload never carry over to the next. Its three columns give the
                            // schema for the CREATE statement and hold the rows for the bulk copy.
                            var keysTable = new System.Data.DataTable();
                            var fileRoomGuidColumn = keysTable.Columns.Add("lfrguid", typeof(Guid));
                            fileRoomGuidColumn.AllowDBNull = false;
                            // Unique is false on each column, so the same key may appear more than
                            // once. The INNER JOINs below then return that Doc once for each copy.
                            fileRoomGuidColumn.Unique = false;
                            var binderGuidColumn = keysTable.Columns.Add("bid", typeof(Guid));
                            binderGuidColumn.AllowDBNull = false;
                            binderGuidColumn.Unique = false;
                            var workpaperGuidColumn = keysTable.Columns.Add("did", typeof(Guid));
                            workpaperGuidColumn.AllowDBNull = false;
                            workpaperGuidColumn.Unique = false;
                            // The table has to exist before WriteToServer runs, so this command
                            // comes first.
                            using (var cmd = new SqlCommand(keysTable.BuildSqlCreateTableStatement("keys"), binConn))
                                cmd.ExecuteNonQuery();
                            // Insert keys into temporary table
                            foreach (var key in keys)
                            {
                                var row = keysTable.NewRow();
                                // Item1, Item2 and Item3 fill the lfrguid, bid and did columns,
                                // the same order the joins and dictionary keys use.
                                row["lfrguid"] = key.Item1.ToString();
                                row["bid"] = key.Item2.ToString();
                                row["did"] = key.Item3.ToString();
                                keysTable.Rows.Add(row);
                            }
                            bulk.DestinationTableName = "#keys";
                            // WriteToServer sends every row in one bulk operation. If keys is
                            // empty, #keys stays empty and both joins return nothing.
                            bulk.WriteToServer(keysTable);
                        }

                        // The first result set holds the matching Doc rows and the second the
                        // matching TrialBalance rows, read in the same order as in the
                        // parameterless GetAll.
                        using (SqlCommand cmd = new SqlCommand(@"
SELECT 
    Doc.* 
FROM 
    Doc WITH (NOLOCK) 
INNER JOIN #keys ON
    Doc.lfrguid = #keys.lfrguid AND 
    Doc.bid = #keys.bid AND
    Doc.did = #keys.did
SELECT 
    tb.* 
FROM 
    TrialBalance tb WITH (NOLOCK) 
INNER JOIN #keys ON
    tb.lfrguid = #keys.lfrguid AND 
    tb.bid = #keys.bid AND
    tb.did = #keys.did
", binConn))
                        {
                            using (var rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    var docData = ToDocDataModel(rdr);
                                    docModels.Add(docData);
                                }
                                if (rdr.NextResult())
                                {
                                    while (rdr.Read())
                                    {
                                        var tbData = ToTbDataModel(rdr);
                                        tbModels[new Tuple<System.Guid, System.Guid, System.Guid>(tbData.LfrGuid, tbData.Bid, tbData.Did)] = tbData;
                                    }
                                }
                            }
                        }
                    }
                }
                // Pairs documents with trial balances using the same key rule as the parameterless
                // GetAll.
                foreach (var doc in docModels)
                {
                    DataModels.WorkpaperDataModels docModel = new DataModels.WorkpaperDataModels
                    {
                        Doc = doc
                    };
                    result.Add(docModel);
                    if (tbModels.TryGetValue(new Tuple<System.Guid, System.Guid, System.Guid>(doc.LfrGuid, doc.ItemId, doc.DocumentId), out var tb))
                    {
                        docModel.TrialBalance = tb;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Lists the (lfrguid, bid, did) key of every Doc row across all reachable bins without
        /// loading the other columns. Duplicates across bins are kept.
        /// </summary>
        public List<(FileRoomGuid, BinderGuid, WorkpaperGuid)> GetAllKeys()
        {
            var keys = new List<(FileRoomGuid, BinderGuid, WorkpaperGuid)>();
            using (var dataContext = _dataContextFactory())
            {
                foreach (var bin in dataContext.GetAllBins())
                {
                    var binConn = dataContext.GetBinConnection(bin.BinDBName);
                    if (binConn != null)
                    {
                        using (SqlCommand cmd = new SqlCommand(@"
SELECT 
    lfrguid, bid, did 
FROM 
    Doc WITH (NOLOCK)
", binConn))
                        {
                            using (var rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    // The raw Guid values are cast to the typed guid wrappers in
                                    // the same order as the key tuple used by GetAll(keys).
                                    var key = ((FileRoomGuid)rdr.GetGuid("lfrguid"), (BinderGuid)rdr.GetGuid("bid"), (WorkpaperGuid)rdr.GetGuid("did"));
                                    keys.Add(key);
                                }
                            }
                        }
                    }
                }
                return keys;
            }
        }

        /// <summary>
        /// Searches every bin for Doc rows whose checkout staff, binder and client match all six
        /// patterns. It returns Doc models only, without trial balances.
        /// </summary>
        public List<DocDataModel> GetAll(string firstNameFilter, string lastNameFilter, string binderNameFilter, string binderIdFilter, string clientNameFilter, string clientIdFilter)
        {
            List<DocDataModel> result = new List<DocDataModel>();
            // Trim runs first, so each filter must be non-null. The shell-style wildcards then
            // become LIKE wildcards: " Sm*th? " becomes "Sm%th_". An empty filter matches only
            // empty values, so callers pass "*" to match anything.
            firstNameFilter = firstNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            lastNameFilter = lastNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            binderNameFilter = binderNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            binderIdFilter = binderIdFilter.Trim().Replace("*", "%").Replace("?", "_");
            clientNameFilter = clientNameFilter.Trim().Replace("*", "%").Replace("?", "_");
            clientIdFilter = clientIdFilter.Trim().Replace("*", "%").Replace("?", "_");

            using (var dataContext = _dataContextFactory())
            {
                foreach (var bin in dataContext.GetAllBins())
                {
                    var binConn = dataContext.GetBinConnection(bin.BinDBName);
                    if (binConn != null)
                    {
                        // {0} is filled only with one of two fixed admin database names chosen by
                        // IsCentral. The user-supplied patterns go in as parameters. A Doc
                        // qualifies only if checkoutby is a matching Staff guid and its Bid
                        // belongs to a matching Binder whose Client also matches.
                        using (SqlCommand cmd = new SqlCommand(String.Format(@"
SELECT * 
FROM DOC (NOLOCK) 
WHERE checkoutby IN 
    (
    SELECT StaffGuid 
    FROM {0}.dbo.Staff 
    WHERE Staff.FirstName LIKE @firstName 
    AND Staff.LastName LIKE @lastName
    )

AND Bid IN
    (
SELECT Bid FROM {0}.dbo.Binder WITH (NOLOCK) 
    INNER JOIN {0}.dbo.Client ON Binder.Clnt = Client.ClientGuid
    WHERE Binder.Name LIKE @BinderName 
    AND Binder.BndIndex LIKE @BinderId 
    AND Client.Name LIKE @clientName
    AND Client.ClientId LIKE @clientId
)
", dataContext.IsCentral ? "CentralAdmin" : "LocalAdmin"), binConn))
                        {
                            // One value for each LIKE placeholder in the query text.
                            cmd.AddWithValue("@firstName", firstNameFilter);
                            cmd.AddWithValue("@lastName", lastNameFilter);
                            cmd.AddWithValue("@binderName", binderNameFilter);
                            cmd.AddWithValue("@binderId", binderIdFilter);
                            cmd.AddWithValue("@clientName", clientNameFilter);
                            cmd.AddWithValue("@clientId", clientIdFilter);

                            using (var rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    var doc = ToDocDataModel(rdr);
                                    result.Add(doc);
                                }
                            }
                        }
                    }
                }
            }
            // The context is disposed before the list is returned, and results from all bins are
            // appended in bin order.
            return result;
        }

        /// <summary>
        /// Returns the workpapers of one binder, preferring the data context's in-memory Workpapers
        /// set when it is loaded. Otherwise it falls back to a database read, which creates a
        /// second context while this one is still open.
        /// </summary>
        public List<DataModels.WorkpaperDataModels> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            using (var dataContext = _dataContextFactory())
            {
                if (dataContext.Workpapers.IsLoaded)
                {
                    return dataContext.Workpapers.GetWorkpapers(fileRoomGuid, binderGuid);
                }
                return GetAllFromDatabase(fileRoomGuid, binderGuid);
            }
        }

        /// <summary>
        /// Returns null when no connection resolves for the binder or no Doc row matches.
        /// TrialBalance is null when the second result set is empty.
        /// </summary>
        public DataModels.WorkpaperDataModels Get(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            using (var dataContext = _dataContextFactory())
            {
                var binConn = dataContext.GetBinConnection(fileRoomGuid, binderGuid);
                if (binConn == null)
                {
                    return null;
                }
                using (SqlCommand cmd = new SqlCommand(@"
select 
    * 
from 
    Doc with (NOLOCK) 
where 
        lfrguid = @lfrguid 
    and bid = @bid 
    and did = @did;
select 
    * 
from 
    TrialBalance with (NOLOCK) 
where 
        lfrguid = @lfrguid 
    and bid = @bid 
    and did = @did;
", binConn))
                {
                    cmd.AddWithValue("@lfrguid", fileRoomGuid);
                    cmd.AddWithValue("@bid", binderGuid);
                    cmd.AddWithValue("@did", workpaperGuid);

                    using (var rdr = cmd.ExecuteReader())
                    {
                        // Only the first Doc row is used, and with the three-guid filter at most
                        // one row is expected.
                        DocDataModel doc;
                        if (rdr.Read())
                        {
                            doc = ToDocDataModel(rdr);
                        }
                        else
                        {
                            return null;
                        }
                        TrialBalanceDataModel tb = null;
                        // The short-circuit AND calls Read only if the TrialBalance result set
                        // exists.
                        if (rdr.NextResult() && rdr.Read())
                        {
                            tb = ToTbDataModel(rdr);
                        }

                        return new DataModels.WorkpaperDataModels
                        {
                            Doc = doc,
                            TrialBalance = tb
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Reads one binder's Doc and TrialBalance rows in a single batch and returns an empty
        /// list, not null, when no connection resolves.
        /// </summary>
        private List<DataModels.WorkpaperDataModels> GetAllFromDatabase(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            var result = new List<DataModels.WorkpaperDataModels>();
            var workpapersList = new List<DocDataModel>();
            var tbList = new List<TrialBalanceDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                var binConn = dataContext.GetBinConnection(fileRoomGuid, binderGuid);
                if (binConn == null)
                {
                    return result;
                }

                using (SqlCommand cmd = new SqlCommand(@"
select 
    * 
from 
    Doc with (NOLOCK) 
where 
        lfrguid = @fileRoomGuid 
    and bid = @binderGuid;
select 
    * 
from 
    TrialBalance tb with (NOLOCK) 
where 
        lfrGuid = @fileRoomGuid 
    and bid = @binderGuid;
", binConn))
                {
                    cmd.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    cmd.AddWithValue("@binderGuid", binderGuid);
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            var workpaper = ToDocDataModel(rdr);
                            workpapersList.Add(workpaper);
                        }
                        if (rdr.NextResult())
                        {
                            while (rdr.Read())
                            {
                                var tb = ToTbDataModel(rdr);
                                tbList.Add(tb);
                            }
                        }
                    }
                }
            }

            foreach (var doc in workpapersList)
            {
                var workpaper = new DataModels.WorkpaperDataModels
                {
                    Doc = doc
                };
                result.Add(workpaper);

                // Matches on Did alone, which is enough because both lists are already limited to
                // this file room and binder. FirstOrDefault takes the first match and gives null
                // when none exists, at a cost of one scan of tbList per Doc.
                workpaper.TrialBalance = tbList.FirstOrDefault(tb => tb.Did == doc.DocumentId);
            }

            return result;
        }

        /// <summary>
        /// Maps the current reader row to a TrialBalance model from four guid columns. The reader
        /// must already be positioned on a TrialBalance row.
        /// </summary>
        private TrialBalanceDataModel ToTbDataModel(SqlDataReader reader)
        {
            var tb = new TrialBalanceDataModel
            {
                TrialBalanceGuid = reader.GetGuid("TrialBalanceGuid"),
                Bid = reader.GetGuid("Bid"),
                Did = reader.GetGuid("Did"),
                LfrGuid = reader.GetGuid("LfrGuid"),
            };

            return tb;
        }

        /// <summary>
        /// Maps the current Doc row by column name. Some columns are renamed on the way: bid to
        /// ItemId, did to DocumentId, ee_tbguid to TableGuid, indx to IndexKey and tab to TableId.
        /// The Nullable getters are used for columns whose model properties are nullable.
        /// </summary>
        private DocDataModel ToDocDataModel(SqlDataReader reader)
        {
            var workpaper = new DocDataModel
            {
                dbflag = reader.GetInt("dbflag"),
                title = reader.GetString("title"),
                version = reader.GetDouble("version"),
                name = reader.GetString("name"),
                createdby = reader.GetGuid("createdby"),
                dtcreated = reader.GetNullableDateTime("dtcreated"),
                pwd = reader.GetString("pwd"),
                ItemId = reader.GetGuid("bid"),
                LfrGuid = reader.GetGuid("LfrGuid"),
                KT_OpenedAfterRF = reader.GetBool("KT_OpenedAfterRF"),
                LastSyncFileModifiedDate = reader.GetDateTime("LastSyncFileModifiedDate"),
                LiveEditor = reader.GetGuid("LiveEditor"),
                TB_ID = reader.GetString("TB_ID"),
                assignto = reader.GetGuid("assignto"),
                assigntodate = reader.GetNullableDateTime("assigntodate"),
                assigntolocation = reader.GetNullableGuid("assigntolocation"),
                checkoutby = reader.GetGuid("checkoutby"),
                checkoutlocation = reader.GetGuid("checkoutlocation"),
                deleted = reader.GetBool("deleted"),
                deletedby = reader.GetGuid("deletedby"),
                DocumentId = reader.GetGuid("did"),
                doctype = reader.GetShort("doctype"),
                dtdeleted = reader.GetNullableDateTime("dtdeleted"),
                dtmodified = reader.GetNullableDateTime("dtmodified"),
                ee_fileext = reader.GetString("ee_fileext"),
                ee_rffilepath = reader.GetString("ee_rffilepath"),
                TableGuid = reader.GetGuid("ee_tbguid"),
                freeze = reader.GetNullableBool("freeze"),
                IndexKey = reader.GetString("indx"),
                locked = reader.GetBool("locked"),
                modifiedby = reader.GetGuid("modifiedby"),
                rollforward = reader.GetShort("rollforward"),
                se_grouplinkid = reader.GetGuid("se_grouplinkid"),
                se_paid = reader.GetNullableGuid("se_paid"),
                se_ruletype = reader.GetString("se_ruletype"),
                se_seq = reader.GetShort("se_seq"),
                se_status = reader.GetShort("se_status"),
                signature = reader.GetGuid("signature"),
                TableId = reader.GetGuid("tab")
            };
            return workpaper;
        }

        /// <summary>
        /// Called once in each public method, and once more inside GetAllFromDatabase, so contexts
        /// are never shared between calls.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;
    }
}
