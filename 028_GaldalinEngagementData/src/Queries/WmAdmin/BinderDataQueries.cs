/*
 * Loads binder records from the admin database, each with its bin_binder link row and the bin that
 * link points to, and returns them as BinderDataModels triples. Every query opens its own data
 * context from the injected factory. The model-returning queries run one batch of SELECTs in the
 * order binder, bin_binder, bin, and read the results either into dictionary-backed holders (the
 * Cfr path) or list-backed holders (the Lfr path). A matching wire-up step pairs each binder with
 * its link by (lfrguid, bid) and that link with its bin by BinGuid, and it caches every assembled
 * model on the context before returning. The key-only queries skip assembly and return (lfrguid,
 * bid) pairs, optionally one page at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.Binder;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    /// <summary>
    /// Rows are keyed by the pair of file room guid and binder guid. The tuple element names
    /// lfrguid and bid match the binder key columns used in every WHERE and JOIN below.
    /// </summary>
    public class BinderDataQueries: IBinderDataQueries, IDataQueries<(FileRoomGuid lfrguid, BinderGuid bid), BinderDataModels>
    {
        /// <summary>
        /// Invoked once per query, so each method gets its own context, which its using block
        /// disposes when the method ends.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;
        
        public BinderDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }
        
        /// <summary>
        /// Loads every binder with no filter. Bins are fetched through bin_binder, so a bin linked
        /// to several binders comes back once per link, and the dictionary in ReadDataModelsCfr
        /// keeps a single entry per BinGuid.
        /// </summary>
        public List<BinderDataModels> GetAll()
        {
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                // One command returns three result sets, which ReadDataModelsCfr reads in order.
                // Reordering the SELECTs would send rows to the wrong converter.
                using (var cmd = new SqlCommand
                (@"
select 
    * 
from 
    binder with (NOLOCK);
select 
    * 
from 
    bin_binder with (NOLOCK);
select 
    b.* 
from 
    bin b with (NOLOCK), 
    bin_binder bb  with (NOLOCK)
where
    b.binguid = bb.binguid;
", connection))
                using (var dr = cmd.ExecuteReader())
                {
                    var result = ReadDataModelsCfr(dr);
                    return WireUpAndCacheDataModelsCfr(dataContext, result);
                }
            }
        }
        
        /// <summary>
        /// Loads binders for an arbitrary key list. The keys are bulk copied into the session temp
        /// table #keys, and all three SELECTs join against it, so no parameter is needed per key. A
        /// temp table lives only on its connection, so the create, the copy and the select must all
        /// use the connection taken here.
        /// </summary>
        public List<BinderDataModels> GetAll(List<(FileRoomGuid lfrguid, BinderGuid bid)> keys)
        {
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var bulkCopy = new SqlBulkCopy(connection))
                {
                    // The DataTable both describes the temp table's columns and carries the rows.
                    // Unique is false, so a repeated pair in keys is accepted, and it then yields
                    // a repeated binder row from the join.
                    var table = new DataTable();
                    var keyColumn = table.Columns.Add("lfrguid", typeof(Guid));
                    keyColumn.AllowDBNull = false;
                    keyColumn.Unique = false;
                    var rowColumn = table.Columns.Add("bid", typeof(Guid));
                    rowColumn.AllowDBNull = false;
                    rowColumn.Unique = false;

                    // The CREATE statement is generated from the table's columns. It runs before
                    // WriteToServer, which needs the destination table to exist.
                    using (var cmd = new SqlCommand(table.BuildSqlCreateTableStatement("keys"),connection))
                    {
                        cmd.ExecuteNonQuery();
                    }

                    // An empty key list still creates the table and copies nothing, so the joins
                    // match no rows and an empty list is returned.
                    foreach(var key in keys)
                    {
                        var row = table.NewRow();
                        row["lfrguid"] = (Guid)key.lfrguid;
                        row["bid"] = (Guid)key.bid;
                        table.Rows.Add(row);
                    }
                    // The leading # names the SQL Server session temp table that the CREATE above
                    // produced.
                    bulkCopy.DestinationTableName = "#keys";
                    bulkCopy.WriteToServer(table);
                }

                // The three SELECTs keep the binder, bin_binder, bin order that ReadDataModelsCfr
                // expects.
                using (var cmd = new SqlCommand
                (@"
SELECT 
    binder.* 
FROM 
    binder WITH (NOLOCK)
INNER JOIN #keys ON
    binder.lfrguid = #keys.lfrguid AND
    binder.bid = #keys.bid
SELECT 
    bin_binder.* 
FROM 
    bin_binder with (NOLOCK)
INNER JOIN #keys ON
    bin_binder.lfrguid = #keys.lfrguid AND
    bin_binder.bid = #keys.bid
SELECT 
    b.* 
FROM 
    bin b with (NOLOCK), 
    bin_binder bb  with (NOLOCK)
INNER JOIN #keys ON
    bb.lfrguid = #keys.lfrguid AND
    bb.bid = #keys.bid
WHERE
    b.binguid = bb.binguid
", connection))
                using (var dr = cmd.ExecuteReader())
                {
                    var dataModelLists = ReadDataModelsCfr(dr);
                    return WireUpAndCacheDataModelsCfr(dataContext, dataModelLists);
                }
            }
        }

        /// <summary>
        /// Reads only the key columns of every binder, in column order lfrguid then bid. Each Guid
        /// is cast to its typed wrapper.
        /// </summary>
        public List<(FileRoomGuid lfrguid, BinderGuid bid)> GetAllKeys()
        {
            var keys = new List<(FileRoomGuid lfrguid, BinderGuid bid)>();
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand
                (@"
SELECT 
    lfrguid, bid
FROM 
    binder WITH (NOLOCK)
", connection))
                using (var dr = cmd.ExecuteReader())
                {
                    while(dr.Read())
                    {
                        var key = ((FileRoomGuid)dr.GetGuid(0), (BinderGuid)dr.GetGuid(1));
                        keys.Add(key);
                    }
                    return keys;
                }
            }
        }

        /// <summary>
        /// Filters all three result sets by client. The link and bin sets are restricted by joining
        /// back to binder on its clnt column, because they have no client column of their own.
        /// </summary>
        public List<BinderDataModels> GetAll(ClientGuid clientGuid)
        {
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand
                (@"
select 
    * 
from 
    binder with (NOLOCK)
where
    clnt = @clientGuid;

select 
    bb.* 
from
    binder b with (NOLOCK) inner join
    bin_binder bb with (NOLOCK) on b.bid = bb.bid and b.lfrguid = bb.lfrguid
where 
    b.clnt = @clientGuid;

select 
    b.* 
from 
    binder bn with (NOLOCK) inner join 
    bin_binder bb  with (NOLOCK) on bn.bid = bb.bid inner join
    bin b with (NOLOCK) on bb.BinGuid = b.BinGuid 
where
    bn.clnt = @clientGuid
", connection))
                {
                    // The typed guid is cast to Guid and boxed, so the parameter carries a plain
                    // Guid value.
                    cmd.AddWithValue("@clientGuid", (object)(Guid)clientGuid);
                    using (var dr = cmd.ExecuteReader())
                    {
                        var dataModelLists = ReadDataModelsCfr(dr);
                        return WireUpAndCacheDataModelsCfr(dataContext, dataModelLists);
                    }
                }
            }

        }

        /// <summary>
        /// Returns one page of binder keys. PagingHelper adds the paging clause and takes OrderBy
        /// as the source of the ordering. OrderBy returns the same bid, lfrguid ordering every
        /// time, so consecutive pages follow one stable sort whatever hint is passed.
        /// </summary>
        public List<(FileRoomGuid lfrguid, BinderGuid bid)> GetPageKeys(int pageNumber, int pageSize, SortHint hint)
        {
            var keys = new List<(FileRoomGuid lfrguid, BinderGuid bid)>();
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                OrderBy(hint);
                using (var cmd = new SqlCommand
                (PagingHelper.AddPagingClause(@"
SELECT 
    lfrguid, bid
FROM 
    binder WITH (NOLOCK)
", (SortHint)null, new Func<SortHint, string>(OrderBy)), connection))
                {
                    // Adds the page number and page size as command parameters for the paging
                    // clause.
                    PagingHelper.AddPagingParameters(cmd, pageNumber, pageSize);
                    using (var dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            var key = ((FileRoomGuid)dr.GetGuid(0), (BinderGuid)dr.GetGuid(1));
                            keys.Add(key);
                        }
                        return keys;
                    }
                }
            }
        }


        /// <summary>
        /// Loads all binders in one file room. This path uses the list-backed reader and wire-up,
        /// which match links and bins by linear search rather than by dictionary key.
        /// </summary>
        public List<BinderDataModels> GetAll(FileRoomGuid fileRoomGuid)
        {
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand
                (@"
select 
    * 
from 
    binder with (NOLOCK) 
where 
    lfrguid = @lfrguid;

select 
    * 
from 
    bin_binder with (NOLOCK) 
where 
    lfrguid = @lfrguid;

select 
    b.* 
from 
    bin b with (NOLOCK), 
    bin_binder bb  with (NOLOCK)
where  
        bb.lfrguid = @lfrguid 
    and b.binguid = bb.binguid;
", connection))
                {
                    cmd.AddWithValue("@lfrguid", fileRoomGuid);
                    using (var dr = cmd.ExecuteReader())
                    {
                        var dataModelLists = ReadDataModelsLfr(dr);
                        return WireUpAndCacheDataModelsLfr(dataContext, dataModelLists);
                    }
                }
            }
        }
         
        /// <summary>
        /// Narrows the file-room query to one client. The bin_binder and bin sets join to binder on
        /// both bid and lfrguid, so only links of the selected binders come back.
        /// </summary>
        public List<BinderDataModels> GetAll(FileRoomGuid fileRoomGuid, ClientGuid clientGuid)
        {
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand
                (@"
select 
    * 
from 
    binder with (NOLOCK) 
where 
        lfrguid = @lfrguid
    and clnt    = @clientguid;
    
select 
    * 
from 
    bin_binder bb with (NOLOCK) inner join 
    binder bn with (NOLOCK) on bb.bid = bn.bid and bb.lfrguid = bn.lfrguid
where 
        bb.lfrguid  = @lfrguid
    and bn.clnt     = @clientguid;

select 
    b.* 
from 
    binder bn with (NOLOCK) inner join 
    bin_binder bb  with (NOLOCK) on bn.bid = bb.bid and bn.lfrguid = bb.lfrguid inner join
	bin b with (NOLOCK) on bb.BinGuid = b.BinGuid       
where  
        bn.lfrguid  = @lfrguid 
    and bn.clnt     = @clientguid;
", connection))
                {
                    cmd.AddWithValue("@lfrguid", (object)(Guid)fileRoomGuid);
                    cmd.AddWithValue("@clientguid", (object)(Guid)clientGuid);
                    using (var dr = cmd.ExecuteReader())
                    {
                        var dataModelLists = ReadDataModelsLfr(dr);
                        return WireUpAndCacheDataModelsLfr(dataContext, dataModelLists);
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads one binder by its full key. It returns null when the binder row is missing; a
        /// missing link or bin only leaves that property null.
        /// </summary>
        public BinderDataModels Get(FileRoomGuid lfrGuid, BinderGuid id)
        {
            // Created up front and filled from each result set. It reaches the caller only when a
            // binder row exists.
            var result = new BinderDataModels();
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand
                (@"
select 
    * 
from 
    binder  with (NOLOCK) 
where 
        lfrguid = @lfrguid 
    and bid = @bid;
select 
    * 
from 
    bin_binder  with (NOLOCK) 
where 
        lfrguid = @lfrguid 
    and bid = @bid;
select 
    b.* 
from 
    bin b with (NOLOCK), 
    bin_binder bb  with (NOLOCK) 
where  
        bb.lfrguid = @lfrguid 
    and bb.bid = @bid 
    and b.BinGuid = bb.BinGuid;
", connection))
                {
                    cmd.AddWithValue("@lfrguid", lfrGuid);
                    cmd.AddWithValue("@bid", id);
                    using (var dr = cmd.ExecuteReader())
                    {
                        // Only the first row of each result set is used, and any further rows are
                        // ignored.
                        if (dr.Read())
                        {
                            result.AdminBinder = ToAdminBinderDataModel(dr);
                        }
                        else
                        {
                            return null;
                        }
                        // NextResult moves to the bin_binder set. If that set has no row, the bin
                        // set is still tried, but it is empty too, because it is filtered through
                        // the same link.
                        if (dr.NextResult() && dr.Read())
                        {
                            result.BinBinder = ToBinBinderDataModel(dr);
                        }
                        if(dr.NextResult() && dr.Read())
                        {
                            result.Bin = ToBinDataModel(dr);
                        }
                    }
                }
                // Caching happens only after all three sets are read and only for a found binder,
                // since the null return above exits before this point.
                dataContext.CacheBinderDataModels(result);
                return result;
            }
        }
        
        /// <summary>
        /// Returns a fixed ordering on the binder key columns whatever the hint holds. The
        /// surrounding spaces keep it from running into adjacent SQL text.
        /// </summary>
        private string OrderBy(SortHint hint)
        {
            return " order by bid, lfrguid ";
        }
        
        /// <summary>
        /// Holds the three result sets for the Cfr path: binders in row order, links keyed by
        /// (lfrguid, bid) and bins keyed by BinGuid, so wire-up can look them up directly. The
        /// dictionaries are filled by indexer assignment, so a later row with the same key replaces
        /// an earlier one.
        /// </summary>
        public class DataModelLists
        {
            private readonly List<BinderDataModel> _binderDataModels;
            private readonly Dictionary<Tuple<Guid, Guid>, Bin_BinderDataModel> _binBinderDataModels;
            private readonly Dictionary<Guid, BinDataModel> _binDataModels;
            
            public List<BinderDataModel> BinderDataModels
            {
                get { return _binderDataModels; }
            }

            public Dictionary<Tuple<Guid, Guid>, Bin_BinderDataModel> BinBinderDataModels
            {
                get { return _binBinderDataModels; }
            }

            public Dictionary<Guid, BinDataModel> BinDataModels
            {
                get { return _binDataModels; }
            }

            public DataModelLists()
            {
                _binderDataModels = new List<BinderDataModel>();
                _binBinderDataModels = new Dictionary<Tuple<Guid, Guid>, Bin_BinderDataModel>();
                _binDataModels = new Dictionary<Guid, BinDataModel>();
            }
        }
        
        /// <summary>
        /// Pairs each binder with the first link whose Bid and LfrGuid match, then pairs that link
        /// with the first bin that has the same BinGuid. Each lookup scans a whole list, so the
        /// cost grows with the number of binders times the number of links. A binder with no link
        /// gets null for both BinBinder and Bin.
        /// </summary>
        private static List<BinderDataModels> WireUpAndCacheDataModelsLfr(ISqlDataContext dataContext, DataModelListsLfr dataModelLists)
        {
            var result = new List<BinderDataModels>();
            foreach (var binder in dataModelLists.BinderDataModels)
            {
                var dataModel = new BinderDataModels
                {
                    AdminBinder = binder,
                    BinBinder = dataModelLists.BinBinderDataModels.FirstOrDefault(bb => bb.Bid == binder.bid && bb.LfrGuid == binder.lfrguid),
                };
                if (dataModel.BinBinder != null)
                {
                    dataModel.Bin = dataModelLists.BinDataModels.FirstOrDefault(bin => bin.BinGuid == dataModel.BinBinder.BinGuid);
                }
                result.Add(dataModel);
                // Each model is cached as it is built, so the cache receives the same objects the
                // caller gets back.
                dataContext.CacheBinderDataModels(dataModel);
            }
            return result;
        }

        /// <summary>
        /// List-backed counterpart of DataModelLists, used by the file-room queries. It keeps
        /// duplicate rows, and FirstOrDefault in wire-up then picks the earliest one.
        /// </summary>
        public class DataModelListsLfr
        {
            private readonly List<BinderDataModel> _binderDataModels;
            private readonly List<Bin_BinderDataModel> _binBinderDataModels;
            private readonly List<BinDataModel> _binDataModels;
            
            public List<BinderDataModel> BinderDataModels
            {
                get { return _binderDataModels; }
            }

            public List<Bin_BinderDataModel> BinBinderDataModels
            {
                get { return _binBinderDataModels; }
            }

            public List<BinDataModel> BinDataModels
            {
                get { return _binDataModels; }
            }

            public DataModelListsLfr()
            {
                _binderDataModels = new List<BinderDataModel>();
                _binBinderDataModels = new List<Bin_BinderDataModel>();
                _binDataModels = new List<BinDataModel>();
            }
        }
        
        /// <summary>
        /// Reads the result sets in the order the batch emits them: binders, then links, then bins.
        /// If the reader has fewer result sets, the remaining lists simply stay empty.
        /// </summary>
        private DataModelListsLfr ReadDataModelsLfr(SqlDataReader reader)
        {
            var result = new DataModelListsLfr();
            while (reader.Read())
            {
                var binder = ToAdminBinderDataModel(reader);
                result.BinderDataModels.Add(binder);
            }
            if(reader.NextResult())
            {
                while(reader.Read())
                {
                    var bb = ToBinBinderDataModel(reader);
                    result.BinBinderDataModels.Add(bb);
                }
            }
            if (reader.NextResult())
            {
                while (reader.Read())
                {
                    var bin = ToBinDataModel(reader);
                    result.BinDataModels.Add(bin);
                }
            }
            return result;
        }

        /// <summary>
        /// Dictionary-backed wire-up. TryGetValue leaves bb null when a binder has no link, and a
        /// bin is looked up only when a link exists, so either property may end up null. For
        /// example, a binder keyed (F, B) gets bin X only if bin_binder had a row keyed (F, B)
        /// pointing at X and the bin set contains X.
        /// </summary>
        private List<BinderDataModels> WireUpAndCacheDataModelsCfr(ISqlDataContext dataContext, DataModelLists dataModelLists)
        {
            var result = new List<BinderDataModels>();
            foreach (var d in dataModelLists.BinderDataModels)
            {
                // The tuple is built lfrguid first, matching the order used when ReadDataModelsCfr
                // filled the dictionary. Building it in the other order would make every lookup
                // miss.
                dataModelLists.BinBinderDataModels.TryGetValue(new Tuple<Guid, Guid>(d.lfrguid, d.bid),out var bb);
                var dataModel = new BinderDataModels
                {
                    AdminBinder = d,
                    BinBinder = bb,
                };
                BinDataModel bin = null;
                if (bb != null)
                {
                    dataModelLists.BinDataModels.TryGetValue(bb.BinGuid, out bin);
                }
                dataModel.Bin = bin;
                result.Add(dataModel);
                dataContext.CacheBinderDataModels(dataModel);
            }
            return result;
        }

        
        /// <summary>
        /// Uses the same three-pass read as ReadDataModelsLfr, but links and bins go into
        /// dictionaries keyed for the lookups in WireUpAndCacheDataModelsCfr.
        /// </summary>
        private DataModelLists ReadDataModelsCfr(SqlDataReader reader)
        {
            var result = new DataModelLists();
            while (reader.Read())
            {
                var binder = ToAdminBinderDataModel(reader);
                result.BinderDataModels.Add(binder);
            }
            if(reader.NextResult())
            {
                while(reader.Read())
                {
                    var bb = ToBinBinderDataModel(reader);
                    result.BinBinderDataModels[new Tuple<Guid, Guid>(bb.LfrGuid, bb.Bid)] = bb;
                }
            }
            if (reader.NextResult())
            {
                while (reader.Read())
                {
                    var data = ToBinDataModel(reader);
                    result.BinDataModels[data.BinGuid] = data;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Maps the current bin row, reading each column by name, so the column order of select *
        /// does not matter. The Nullable getters are used for columns that can be NULL in the
        /// result.
        /// </summary>
        private BinDataModel ToBinDataModel(SqlDataReader reader)
        {
            var binder = new BinDataModel
            {
                DBFlag = reader.GetShort("DBFlag"),
                BinGuid = reader.GetGuid("BinGuid"),
                CreateDateTime = reader.GetDateTime("CreateDateTime"),
                BinDBName = reader.GetString("BinDBName"),
                BinName = reader.GetString("BinName"),
                Full = reader.GetBool("Full"),
                LastChangedDate = reader.GetNullableDateTime("LastChangedDate"),
                MDBSize = reader.GetNullableInt("MDBSize"),
                MaxBinders = reader.GetInt("MaxBinders"),
                Offline = reader.GetBool("Offline"),
                Path = reader.GetString("Path"),
                ServerGuid = reader.GetNullableGuid("ServerGuid"),
            };
            return binder;
        }
        
        /// <summary>
        /// Maps one bin_binder row. Bid and LfrGuid form the key that wire-up uses to match
        /// binders, and BinGuid is the key used to find the bin.
        /// </summary>
        private Bin_BinderDataModel ToBinBinderDataModel(SqlDataReader reader)
        {
            var binder = new Bin_BinderDataModel
            {
                Bid = reader.GetGuid("Bid"),
                BinGuid = reader.GetGuid("BinGuid"),
                CreateDateTime = reader.GetDateTime("CreateDateTime"),
                DBFlag = reader.GetShort("DBFlag"),
                LfrGuid = reader.GetGuid("LfrGuid")
            };
            return binder;
        }
                
        /// <summary>
        /// Maps one binder row by column name. Its lfrguid and bid become the key that the wire-up
        /// steps match links against.
        /// </summary>
        private BinderDataModel ToAdminBinderDataModel(SqlDataReader reader)
        {
            var binder = new BinderDataModel
            {
                createdby = reader.GetGuid("createdby"),
                dbflag = reader.GetShort("dbflag"),
                lastchangeddate = reader.GetDateTime("lastchangeddate"),
                name = reader.GetString("name"),
                CustomStatus = reader.GetShort("CustomStatus"),
                DCD = reader.GetDateTime("DCD"),
                DCDOverridden = reader.GetBool("DCDOverridden"),
                DCDPeriodDays = reader.GetShort("DCDPeriodDays"),
                DCDPeriodStartDateTypeID = reader.GetShort("DCDPeriodStartDateTypeID"),
                DCDRLastChangedDate = reader.GetDateTime("DCDRLastChangedDate"),
                DateOfReport = reader.GetDateTime("DateOfReport"),
                FinancialStatmtsSubmitDate = reader.GetDateTime("FinancialStatmtsSubmitDate"),
                ReportReleaseDate = reader.GetDateTime("ReportReleaseDate"),
                RetentionOverridden = reader.GetBool("RetentionOverridden"),
                RetentionPeriodEndDate = reader.GetDateTime("RetentionPeriodEndDate"),
                RetentionPeriodStartDateTypeID = reader.GetShort("RetentionPeriodStartDateTypeID"),
                RetentionPeriodYears = reader.GetShort("RetentionPeriodYears"),
                archivedby = reader.GetGuid("archivedby"),
                archivedfilename = reader.GetString("archivedfilename"),
                archivedlocation = reader.GetString("archivedlocation"),
                begdate = reader.GetNullableDateTime("begdate"),
                bid = reader.GetGuid("bid"),
                bndindex = reader.GetString("bndindex"),
                bndtemplateguid = reader.GetGuid("bndtemplateguid"),
                bndtype = reader.GetShort("bndtype"),
                cfrid = reader.GetGuid("cfrid"),
                chrgcode = reader.GetString("chrgcode"),
                clnt = reader.GetGuid("clnt"),
                consolid = reader.GetBool("consolid"),
                converteddate = reader.GetNullableDateTime("converteddate"),
                dbflagex = reader.GetInt("dbflagex"),
                destCFR = reader.GetNullableGuid("destCFR"),
                dtarchived = reader.GetNullableDateTime("dtarchived"),
                dtcreated = reader.GetNullableDateTime("dtcreated"),
                dtdeliv = reader.GetNullableDateTime("dtdeliv"),
                dtfinalized = reader.GetNullableDateTime("dtfinalized"),
                enddate = reader.GetNullableDateTime("enddate"),
                finalizedby = reader.GetGuid("finalizedby"),
                finalizeversion = reader.GetNullableDouble("finalizeversion"),
                firmguid = reader.GetGuid("firmguid"),
                lastchangeddateDestCFR = reader.GetNullableDateTime("lastchangeddateDestCFR"),
                lastchangeddateNewCFR = reader.GetNullableDateTime("lastchangeddateNewCFR"),
                leadpartner = reader.GetNullableGuid("leadpartner"),
                lfrguid = reader.GetGuid("lfrguid"),
                location = reader.GetNullableGuid("location"),
                periodnum = reader.GetInt("periodnum"),
                periodseqtypeid = reader.GetShort("periodseqtypeid"),
                permbinder = reader.GetBool("permbinder"),
                pwd = reader.GetString("pwd"),
                pybid = reader.GetGuid("pybid"),
                rfbndguid = reader.GetGuid("rfbndguid"),
                status = reader.GetShort("status"),
                title = reader.GetString("title"),
                writeup = reader.GetBool("writeup"),
                yedate = reader.GetNullableDateTime("yedate")
            };
            return binder;
        }
    }
}
