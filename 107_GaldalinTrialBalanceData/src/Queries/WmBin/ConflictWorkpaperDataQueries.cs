/*
 * Loads workpaper conflict records for one binder from the bin database and attaches each record's
 * trial balance row. Both public methods create a data context from the injected factory, get the
 * binder's connection from it, and run a two-statement batch. The first statement returns
 * DocConflict rows. The second joins DocConflict to TrialBalance on lfrguid, bid and did. The
 * reader goes through the first result set, then moves to the second with NextResult, and the two
 * private mappers turn the current row into a model.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.Data.DataModels.WmBin;
using Galdalin.TrialBalance.Data.SqlClient.Connections;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Queries.WmBin
{
    public class ConflictWorkpaperDataQueries : IConflictWorkpaperDataQueries
    {
        /// <summary>
        /// Called once per query. The resulting context is disposed when that query's using block
        /// ends, so no context outlives a single call.
        /// </summary>
        private readonly Func<ISQLWMDataContext> _dataContextFactory;

        public ConflictWorkpaperDataQueries(Func<ISQLWMDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Returns one entry per DocConflict row in the binder, or an empty list when there are
        /// none. Trial balances are paired with their documents in memory after the reader and
        /// context are closed.
        /// </summary>
        public List<ConflictWorkpaperDataModels> GetAll(FileRoomGuid lfrGuid, BinderGuid binderGuid)
        {
            var conflictWorkpaperDataModelsList = new List<ConflictWorkpaperDataModels>();
            var conflictDocs = new List<DocConflictDataModel>();
            var conflictTbs = new List<TrialBalanceDataModel>();

            using (var wmDataContext = _dataContextFactory())
            {
                var cn = wmDataContext.GetBinConnection(lfrGuid, binderGuid);
                // Both statements use NOLOCK, so SQL Server reads without shared locks and may
                // return uncommitted rows. Each statement filters on the same file room and
                // binder, which keeps the two result sets consistent with each other.
                using(var cmd = new SqlCommand(@"
select 
    * 
from 
    DocConflict  with (NOLOCK)
where 
        lfrguid = @lfrguid 
    and bid = @bid;
select 
    tb.lfrguid, tb.bid, tb.did, newdocguid as TrialBalanceGuid
from 
    DocConflict dc  with (NOLOCK) inner join TrialBalance tb  with (NOLOCK) on
        tb.lfrguid = dc.lfrguid 
    and tb.bid = dc.bid 
    and tb.did = dc.did
where         
        dc.lfrguid = @lfrguid 
    and dc.bid = @bid;  
", cn))
                {
                    // One parameter set serves both statements in the batch.
                    cmd.AddWithValue("@lfrguid", lfrGuid);
                    cmd.AddWithValue("@bid", binderGuid);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var doc = ToDocDataModel(reader);
                            conflictDocs.Add(doc);
                        }

                        // If there is no second result set, conflictTbs stays empty and every
                        // entry's TrialBalance is left null.
                        if (reader.NextResult())
                        {
                            while (reader.Read())
                            {
                                var tb = ToTbDataModel(reader);
                                conflictTbs.Add(tb);
                            }
                        }
                    }
                }
            }

            foreach(var doc in conflictDocs)
            {
                var conflictDoc = new ConflictWorkpaperDataModels {ConflictDoc = doc};
                conflictWorkpaperDataModelsList.Add(conflictDoc);

                conflictDoc.TrialBalance = conflictTbs.FirstOrDefault(tb=>tb.DivisionId == doc.DocumentIdentifier);
            }

            return conflictWorkpaperDataModelsList;
        }

        /// <summary>
        /// Narrows both statements to one newdocguid. Returns null when no DocConflict row matches.
        /// Even if several rows match, only the first row of each result set is read.
        /// </summary>
        public ConflictWorkpaperDataModels Get(
            FileRoomGuid lfrGuid,
            BinderGuid binderGuid,
            WorkpaperGuid workpaperGuid)
        {
            using (var wmDataContext = _dataContextFactory())
            {
                var cn = wmDataContext.GetBinConnection(lfrGuid, binderGuid);
                using (var cmd = new SqlCommand(
                    @"
select 
    * 
from DocConflict  with (NOLOCK)
where 
        lfrguid = @lfrguid 
    and bid = @bid 
    and newdocguid = @newdocguid;
select 
    tb.lfrguid, tb.bid, tb.did, newdocguid as TrialBalanceGuid
from DocConflict dc with (NOLOCK) inner join TrialBalance tb with (NOLOCK) on
        tb.lfrguid = dc.lfrguid 
    and tb.bid = dc.bid 
    and tb.did = dc.did
where         
        dc.lfrguid = @lfrguid 
    and dc.bid = @bid 
    and dc.newdocguid = @newdocguid;    
",
                    cn))
                {
                    cmd.AddWithValue("@lfrguid", lfrGuid);
                    cmd.AddWithValue("@bid", binderGuid);
                    cmd.AddWithValue("@newdocguid", workpaperGuid);

                    using (var reader = cmd.ExecuteReader())
                    {
                        // The model is built before the first read and is discarded when the
                        // method returns null.
                        var tb = new ConflictWorkpaperDataModels();
                        if (reader.Read())
                            tb.ConflictDoc = ToDocDataModel(reader);
                        else
                            return null;

                        // The && short-circuits, so Read is called only when a second result set
                        // exists. If the join finds nothing, the conflict document is returned
                        // with a null TrialBalance.
                        if (reader.NextResult() && reader.Read())
                            tb.TrialBalance = ToTbDataModel(reader);
                        
                        return tb;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the aliased columns of the second statement. Bid maps to BatchId and Did maps to
        /// DivisionId, and newdocguid arrives under the TrialBalanceGuid alias.
        /// </summary>
        private TrialBalanceDataModel ToTbDataModel(SqlDataReader reader)
        {
            return new TrialBalanceDataModel
            {
                TrialBalanceGuid = reader.GetGuid("TrialBalanceGuid"),
                BatchId = reader.GetGuid("Bid"),
                DivisionId = reader.GetGuid("Did"),
                LfrGuid = reader.GetGuid("LfrGuid"),
            };
        }

        /// <summary>
        /// Maps a row of the first statement's select *, so every column named here must exist in
        /// DocConflict. Some columns are renamed: pwd becomes Password, ee_tbguid becomes
        /// TrialBalanceGuid, did becomes DocumentIdentifier, indx becomes IndexKey and tab becomes
        /// TabIdentifier. The nullable getters are used for the date columns, assigntolocation,
        /// se_paid and freeze.
        /// </summary>
        private DocConflictDataModel ToDocDataModel(SqlDataReader reader)
        {
            return new DocConflictDataModel
            {
                NewDocGuid = reader.GetGuid("newdocguid"),
                lastsyncwith = reader.GetGuid("lastsyncwith"),
                dbflag = reader.GetInt("dbflag"),
                title = reader.GetString("title"),
                version = reader.GetDouble("version"),
                name = reader.GetString("name"),
                createdby = reader.GetGuid("createdby"),
                dtcreated = reader.GetNullableDateTime("dtcreated"),
                Password = reader.GetString("pwd"),
                BidIdentifier = reader.GetGuid("bid"),
                LfrGuid = reader.GetGuid("LfrGuid"),
                KT_OpenedAfterRF = reader.GetBool("KT_OpenedAfterRF"),
                LiveEditor = reader.GetGuid("LiveEditor"),
                assignto = reader.GetGuid("assignto"),
                assigntodate = reader.GetNullableDateTime("assigntodate"),
                assigntolocation = reader.GetNullableGuid("assigntolocation"),
                checkoutby = reader.GetGuid("checkoutby"),
                checkoutlocation = reader.GetGuid("checkoutlocation"),
                deleted = reader.GetBool("deleted"),
                deletedby = reader.GetGuid("deletedby"),
                DocumentIdentifier = reader.GetGuid("did"),
                doctype = reader.GetShort("doctype"),
                dtdeleted = reader.GetNullableDateTime("dtdeleted"),
                dtmodified = reader.GetNullableDateTime("dtmodified"),
                ee_fileext = reader.GetString("ee_fileext"),
                ee_rffilepath = reader.GetString("ee_rffilepath"),
                TrialBalanceGuid = reader.GetGuid("ee_tbguid"),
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
                TabIdentifier = reader.GetGuid("tab")
            };
        }
    }
}
