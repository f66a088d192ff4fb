/*
 * Records a new history row for one document of a binder by copying the document's current name
 * and index into DocHist with the next version number. The insert runs as one INSERT ... SELECT
 * inside a transaction on the binder's connection, so the version lookup and the write happen in
 * the same statement. The transaction is committed on success, or rolled back before the exception
 * is rethrown.
 */
using System;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Infrastructure.Attributes;
using Galdalin.TrialBalance.Infrastructure.Extensions;
using Galdalin.TrialBalance.Infrastructure.Logging;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    [ExceptionAspect]
    public class DocHistoryDataQueries : IDocHistoryDataQueries
    {
        public void UpdateDocHistTable(Guid fileroomGuid, Guid binderGuid, Guid workpaperGuid)
        {
            using (var context = DataContext.Instance)
            {
                var conn = context.GetBinConnection((FileRoomGuid)fileroomGuid, (BinderGuid)binderGuid);
                using (var tran = conn.BeginTransaction())
                {
                    try
                    {
                        // The LEFT JOIN gathers all earlier history rows of the same document, and
                        // grouping by indx and name yields one inserted row per distinct pair. The
                        // version is one more than the highest existing version, or 1 when none
                        // exists; for example, history versions 1 and 2 give a new row with
                        // version 3. If no undeleted Doc row matches, nothing is inserted and the
                        // commit still runs.
                        const string sql = @"
            INSERT INTO DocHist (
	            dochistguid,
                did, 
                bid, 
                LfrGuid, 
                trantype, 
                dttran, 
                docname, 
                docindex, 
                performedby,
                dbflag,
                version) 
            SELECT 
                NEWID(),
                @i_did,
                @i_bid,
                @i_LfrGuid, 
	            24,
                GETUTCDATE(),
                name,
                indx,
                '00000000-0000-0000-0000-000000000000',
                4,
                CASE WHEN MAX(DocHist.Version) IS NULL 
                    THEN 1 
                    ELSE MAX(DocHist.Version) + 1 
                END 

            FROM Doc 
            LEFT JOIN DocHist 
                ON (Doc.bid = DocHist.bid 
                AND Doc.LfrGuid = DocHist.LfrGuid 
                AND Doc.did = DocHist.did) 
            WHERE Doc.lfrguid = @i_LfrGuid 
              AND Doc.bid = @i_bid 
              AND Doc.did = @i_did
              AND Doc.deleted = 0
            group by indx, name";

                        using (var cmd = conn.CreateCommand())
                        {
                            // SqlClient rejects a command that is not enlisted in the connection's
                            // pending transaction, so the transaction has to be attached before
                            // execution.
                            cmd.Transaction = tran;
                            cmd.CommandText = sql;
                            cmd.Parameters.AddWithValue("@i_did", workpaperGuid);
                            cmd.Parameters.AddWithValue("@i_bid", binderGuid);
                            cmd.Parameters.AddWithValue("@i_LfrGuid", fileroomGuid);

                            cmd.ExecuteNonQuery();
                        }
                        
                        tran.Commit();
                    }
                    catch (Exception)
                    {
                        tran.Rollback();
                        throw;
                    }
                }
            }
        }   
    }
};
