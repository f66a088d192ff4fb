/*
 * Reads a single local file room record from the admin database and turns it into an LFRDataModel.
 * Get opens a fresh context from the factory, queries the LFR table by key and hands the matched
 * row to ToLfrDataModel. The other private mappers convert sync-backup rows and
 * file-room-to-client link rows in the same column-by-name way.
 */
using System;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Attributes;
using Galdalin.TrialBalance.Infrastructure.Extensions;
using Galdalin.TrialBalance.Infrastructure.Logging;

namespace Galdalin.TrialBalance.Data.Queries.WmAdmin
{
    [TraceAspect]
    [ExceptionAspect]
    public class LocalFileRoomDataQueries : ILocalFileRoomDataQueries
    {
        /// <summary>
        /// The factory is called on each Get, so the context and its connection live only for that
        /// call.
        /// </summary>
        private readonly Func<ISQLWMDataContext> _dataContextFactory;

        public LocalFileRoomDataQueries(Func<ISQLWMDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Returns the first row whose lfrguid matches, or null when none does. The NOLOCK hint
        /// lets the read proceed without shared locks, so uncommitted changes may be seen.
        /// </summary>
        public LFRDataModel Get(FileRoomGuid id)
        {
            using (var context = _dataContextFactory())
            {
                {
                    var conn = context.GetAdminConnection();
                    {
						const string sql = @"
select 
    * 
from 
    LFR with (NOLOCK) 
where 
    lfrguid = @lfrguid;
";
                        
                        using (var command = new SqlCommand(sql, conn))
                        {
                            command.AddWithValue("@lfrguid", id);
                            using (var reader = command.ExecuteReader())
                            {
                                if (reader.Read())
                                {
                                    return ToLfrDataModel(reader);
                                }
                            }
                        }
                    }                 
                }
            }

            return null;
        }

        /// <summary>
        /// Maps the four backup columns of the reader's current row, so the reader must already be
        /// positioned on a row that has them.
        /// </summary>
        private LFRSyncBackup ToSyncBackup(SqlDataReader reader)
        {
            return new LFRSyncBackup()
                {
                    BackupLFRGuid = reader.GetGuid("BackupLFRGuid"),
                    CreatedDtTm = reader.GetDateTime("CreatedDtTm"),
                    LFRGuid = reader.GetGuid("LFRGuid"),
                    LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
                };
        }

        private LFR_ClientDataModel ToClientDataModel(SqlDataReader reader)
        {
            return new LFR_ClientDataModel(){
                clientguid = reader.GetGuid("clientguid"),
                lfrguid = reader.GetGuid("lfrguid")
            };
        }
        /// <summary>
        /// Maps the current row of the LFR query by column name, so the row must carry every listed
        /// column. Columns such as lastchangeddate, dbflag, version and localflag use nullable
        /// getters. The DefaultLFR, ShareLFRFlag and disabled flags and staffguid use non-nullable
        /// ones.
        /// </summary>
        private LFRDataModel ToLfrDataModel(SqlDataReader reader)
        {
            return new LFRDataModel()
            {
                lfrguid = reader.GetGuid("lfrguid"),
                lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
                dbflag = reader.GetNullableShort("dbflag"),
                version = reader.GetNullableDouble("version"),
                location = reader.GetString("location"),
                title = reader.GetString("title"),
                DefaultLFR = reader.GetBool("DefaultLFR"),
                LastLogOnDate = reader.GetNullableDateTime("LastLogOnDate"),
                ShareLFRFlag = reader.GetBool("ShareLFRFlag"),
                disabled = reader.GetBool("disabled"),
                lfrname = reader.GetString("lfrname"),
                lfrsharepath = reader.GetString("lfrsharepath"),
                localflag = reader.GetNullableBool("localflag"),
                staffguid = reader.GetGuid("staffguid")             
            };
        }
    }
}
