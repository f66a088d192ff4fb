/*
 * Reads the sign-off records of one workpaper from a binder's SQL Server database. `GetAll` asks a
 * new context for the connection of the given file room and binder and returns an empty list when
 * there is none. Otherwise it runs a parameterised query filtered by the three ids and maps each
 * row through `ToDataModel`.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Data;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels.WmBin;
using Galdalin.TrialBalance.Infrastructure;
using Trace = Galdalin.CommonLibrary.Tracing.GaldalinTrace;

namespace Galdalin.TrialBalance.Data.Queries.WmBin
{
    public class WorkpaperSignOffDataQueries : IWorkpaperSignOffDataQueries
    {
        /// <summary>
        /// Invoked once per `GetAll` call, and the context is disposed before the method returns.
        /// </summary>
        private readonly Func<ISQLWMDataContext> _dataContextFactory;

        public WorkpaperSignOffDataQueries(Func<ISQLWMDataContext> dataContextFactory)
        {
            try
            {
                _dataContextFactory = dataContextFactory;
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
                throw;
            }
        }

        public List<DocSignOffDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            try
            {
                var result = new List<DocSignOffDataModel>();

                using (var cntx = _dataContextFactory())
                {
                    var cnn = cntx.GetBinConnection(fileRoomGuid, binderGuid);

                    // A missing binder connection gives an empty list, not an exception, so
                    // callers cannot tell it apart from a workpaper with no sign-offs.
                    if (cnn == null)
                    {
                        return result;
                    }

                    // NOLOCK lets SQL Server return rows from uncommitted transactions, so results
                    // may include changes that are later rolled back.
                    const string sql = @"
select 
    * 
from 
     DocSignOff with (NOLOCK) 
where 
    lfrguid = @fileRoomGuid 
    and bid = @binderGuid 
    and did = @workpaperGuid;
";
                    using (var cmd = new SqlCommand(sql, cnn))
                    {
                        // The three ids are bound as parameters, not written into the SQL text.
                        cmd.AddWithValue("@fileRoomGuid", fileRoomGuid);
                        cmd.AddWithValue("@binderGuid", binderGuid);
                        cmd.AddWithValue("@workpaperGuid", workpaperGuid);

                        using (var rdr = cmd.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                var row = ToDataModel(rdr);

                                result.Add(row);
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
                throw;
            }
        }

        #region Private Methods

        private DocSignOffDataModel ToDataModel(SqlDataReader reader)
        {
            try
            {
                // Columns are read by name. Every field except `lastchangeddate` is read through a
                // non-nullable getter, and `signofftypeid` is read as a short.
                var result = new DocSignOffDataModel
                {
                    BusinessId = reader.GetGuid("bid"),
                    LfrGuid = reader.GetGuid("LfrGuid"),
                    DocumentId = reader.GetGuid("did"),
                    signofftypeid = reader.GetShort("signofftypeid"),
                    signoffby = reader.GetGuid("signoffby"),
                    dtsignoff = reader.GetDateTime("dtsignoff"),
                    disabled = reader.GetBool("disabled"),
                    lastchangeddate = reader.GetNullableDateTime("lastchangeddate")
                };

                return result;
            }
            catch (Exception ex)
            {
                Trace.WriteException(ex);
                throw;
            }
        }

        #endregion
    }
}
