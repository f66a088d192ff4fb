/*
 * Looks up rows of the LU_SystemBinderStatus table over the admin connection: all rows, all
 * StatusID keys, or the rows whose StatusID appears in a caller-supplied list. The keyed lookup
 * first creates a temporary #keys table, then bulk-loads the keys into it and joins against it, so
 * those three steps must run in that order on one connection. Every path builds a fresh data
 * context from the factory per call and maps rows through ToDataModel.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Diagnostics.Logging.Serilog;
using Galdalin.CommonLibrary.Extensions.POSTSHARP;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Data;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Data.Database;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    [Log]
    [ExceptionTransform]
    public class SystemBinderStatusDataQueries : ISystemBinderStatusDataQueries, IDataQueries<short, LU_SystemBinderStatusDataModel>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public SystemBinderStatusDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<LU_SystemBinderStatusDataModel> GetAll()
        {
            var items = new List<LU_SystemBinderStatusDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                const string query = @"
select 
    * 
from 
    LU_SystemBinderStatus with (NOLOCK)
";
                using (var cmd = new SqlCommand(query, conn))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dm = ToDataModel(reader);

                        items.Add(dm);
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Keys are filtered on the server by a join rather than an IN list, so the list length
        /// does not change the query text. An empty list loads no rows and returns an empty result,
        /// and a key with no matching status is simply absent. Because the key column is not
        /// unique, passing 4 twice returns the status 4 row twice.
        /// </summary>
        public List<LU_SystemBinderStatusDataModel> GetAll(List<short> keys)
        {
            var items = new List<LU_SystemBinderStatusDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();

                using (var bulkCopy = new SqlBulkCopy(conn))
                {
                    var keysTable = new DataTable();

                    var StatusIDcol = keysTable.Columns.Add("StatusID", typeof(short));
                    StatusIDcol.AllowDBNull = false;
                    StatusIDcol.Unique = false;

                    // The temporary table belongs to this connection's session, which is why it is
                    // created, filled and joined through the same conn.
                    using (var createCmd =
                      new SqlCommand(keysTable.BuildSqlCreateTableStatement("keys"), conn))
                    {
                        createCmd.ExecuteNonQuery();
                    }

                    foreach (var i in keys)
                    {
                        var row = keysTable.NewRow();

                        row["StatusID"] = i;

                        keysTable.Rows.Add(row);
                    }

                    // Copies every staged row into #keys in one bulk operation before the select
                    // below reads it.
                    bulkCopy.DestinationTableName = "#keys";
                    bulkCopy.WriteToServer(keysTable);
                }

                // There is no ORDER BY, so rows come back in whatever order the server produces,
                // not in the order of the keys.
                const string query = @"
SELECT 
    LU_SystemBinderStatus.* 
FROM 
    LU_SystemBinderStatus WITH (NOLOCK)
INNER JOIN #keys ON
    LU_SystemBinderStatus.StatusID = #keys.StatusID
";
                using (var cmd = new SqlCommand(query, conn))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dm = ToDataModel(reader);

                        items.Add(dm);
                    }
                }
            }

            return items;
        }

        public List<short> GetAllKeys()
        {
            var items = new List<short>();

            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();
                const string query = @"
SELECT 
    StatusID 
FROM 
    LU_SystemBinderStatus WITH (NOLOCK)
";
                using (var cmd = new SqlCommand(query, conn))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Ordinal 0 is StatusID because the query selects only that column.
                        var StatusID = reader.GetShort(0);

                        items.Add(StatusID);
                    }
                }
            }

            return items;
        }


        #region IDataQueries Methods

        /// <summary>
        /// Maps by column name, so it relies on the LU_SystemBinderStatus.* and * selects returning
        /// these columns; every field is read through a non-nullable getter.
        /// </summary>
        private LU_SystemBinderStatusDataModel ToDataModel(SqlDataReader reader)
        {
            var dm = new LU_SystemBinderStatusDataModel
                       {
                           dbflag = reader.GetInt("dbflag"),
                           lastchangeddate = reader.GetDateTime("lastchangeddate"),
                           Name = reader.GetString("Name"),
                           StatusID = reader.GetShort("StatusID"),
                           sequence = reader.GetShort("sequence")
                       };
            return dm;
        }

        #endregion
    }
}
