/*
 * Reads rows of the LU_IndustryType table over the admin connection and maps each one to an
 * LU_IndustryTypeDataModel. Every public method opens its own data context from the injected
 * factory, runs its query, copies the results into a list and disposes the context before
 * returning. Paging works in two steps: GetPageKeys returns one page of industryid values ordered
 * by industryid, and a caller can pass those keys to the keyed GetAll to load the full rows. All
 * row mapping goes through ToDataModel. The reads use NOLOCK, so they can see uncommitted data.
 */
using Galdalin.CommonLibrary;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Diagnostics;
using Galdalin.CommonLibrary.Web;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Queries.WmAdmin {
    /// <summary>
    ///     IndustryType DataQueries
    /// </summary>
    public class IndustryTypeDataQueries : IIndustryTypeDataQueries, IDataQueries<short, LU_IndustryTypeDataModel> {
        /// <summary>
        /// The factory is called once per query, and each context it returns is disposed at the end
        /// of that query, so no connection is held between calls.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        /// <summary>
        ///     IndustryType DataQueries Constructor
        /// </summary>
        /// <param name="dataContextFactory"></param>
        public IndustryTypeDataQueries(Func<ISqlDataContext> dataContextFactory) {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        ///     Return all IndustryType DataModel items.
        /// </summary>
        /// <returns></returns>
        public List<LU_IndustryTypeDataModel> GetAll() {
            var dms = new List<LU_IndustryTypeDataModel>();

            // Every row must be copied into dms inside this block, because the reader, command and
            // context are disposed when it ends.
            using (var context = _dataContextFactory()) {
                var connection = context.GetAdminConnection();
                using (var command = new SqlCommand(@"
select 
    * 
from 
    LU_IndustryType  with (NOLOCK)
", connection))
                using (var reader = command.ExecuteReader()) {
                    while (reader.Read()) {
                        var lU_IndustryType = ToDataModel(reader);
                        dms.Add(lU_IndustryType);
                    }
                }
            }

            // If the table has no rows, this returns an empty list rather than null.
            return dms;
        }

        /// <summary>
        ///     Returns IndustryType DataModel items based on a table of given keys.
        /// </summary>
        /// <param name="keys"></param>
        /// <returns></returns>
        public List<LU_IndustryTypeDataModel> GetAll(List<short> keys) {
            var dms = new List<LU_IndustryTypeDataModel>();

            using (var context = _dataContextFactory()) {
                var connection = context.GetAdminConnection();

                // The join query below reads #keys on this same connection, so the keys must be
                // staged here first: create the table, then bulk-copy the rows into it.
                using (var bulkCopy = new SqlBulkCopy(connection)) {
                    var dt = new System.Data.DataTable();
                    var col_industryid = dt.Columns.Add("industryid", typeof(short));
                    // Unique is false, so duplicate keys are accepted and each copy joins
                    // separately. For example, keys [3, 3] return the row for industry 3 twice.
                    col_industryid.AllowDBNull = false; col_industryid.Unique = false;

                    using (var command = new SqlCommand(dt.BuildSqlCreateTableStatement("keys"), connection)) {
                        command.ExecuteNonQuery();
                    }


                    // An empty list still creates the table and runs the join, which then returns
                    // an empty list. A null list throws here.
                    foreach (var key in keys)
                    {
                        System.Data.DataRow dr = dt.NewRow();
                        dr["industryid"] = key;
                        dt.Rows.Add(dr);
                    }

                    bulkCopy.DestinationTableName = "#keys";
                    // The rows must be on the server before the select runs. Otherwise the inner
                    // join finds no matches.
                    bulkCopy.WriteToServer(dt);
                }

                using (var command = new SqlCommand(@"
SELECT 
    LU_IndustryType.* 
FROM 
    LU_IndustryType WITH (NOLOCK)
INNER JOIN #keys ON
    LU_IndustryType.industryid = #keys.industryid
", connection))
                using (var reader = command.ExecuteReader()) {
                    while (reader.Read()) {
                        var lU_IndustryType = ToDataModel(reader);
                        dms.Add(lU_IndustryType);
                    }
                }
            }

            return dms;
        }

        /// <summary>
        ///     Retrieves all IndustryType Keys.
        /// </summary>
        /// <returns></returns>
        public List<short> GetAllKeys() {
            var keys = new List<short>();

            using (var context = _dataContextFactory()) {
                var connection = context.GetAdminConnection();
                using (var command = new SqlCommand(@"
SELECT 
    industryid 
FROM 
    LU_IndustryType WITH (NOLOCK)
", connection))
                using (var reader = command.ExecuteReader()) {
                    while (reader.Read()) {
                        // The value is read by ordinal because the query selects only the
                        // industryid column.
                        var key = reader.GetShort(0);
                        keys.Add(key);
                    }
                }
            }

            return keys;
        }


        /// <summary>
        ///     Return a single IndustryType DataModel Item from the key.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public LU_IndustryTypeDataModel Get(short key) {
            // A list is used and FirstOrDefault is returned, so a key with no matching row gives
            // null. If several rows matched, only the first one read is returned.
            var dms = new List<LU_IndustryTypeDataModel>();

            using (var context = _dataContextFactory()) {
                var connection = context.GetAdminConnection();
                using (var command = new SqlCommand(@"
select 
    * 
from 
    LU_IndustryType  with (NOLOCK)
where
    industryid = @key
", connection)) {
                    // The key is bound as a parameter instead of being placed in the SQL text.
                    command.AddWithValue("@key", key);
                    using (var reader = command.ExecuteReader()) {
                        while (reader.Read()) {
                            var lU_IndustryType = ToDataModel(reader);
                            dms.Add(lU_IndustryType);
                        }
                    }
                }
            }

            return dms.FirstOrDefault();
        }


        /// <summary>
        ///     Returns PageKeys that can then be retrieved using GetAll.
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <param name="pageSize"></param>
        /// <param name="sortHint"></param>
        /// <returns></returns>
        public List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint) {
            var keys = new List<short>();

            using (var context = _dataContextFactory()) {
                var connection = context.GetAdminConnection();
                // OrderBy is passed as a callback together with sortHint, so the paging clause
                // gets its ordering from this class.
                var sql = PagingHelper.AddPagingClause(@"
SELECT 
    industryid 
FROM 
    LU_IndustryType WITH (NOLOCK)
", sortHint, OrderBy);

                using (var command = new SqlCommand(sql, connection)) {
                    // pageNumber and pageSize are bound on the command here instead of being
                    // written into the SQL built above.
                    command.AddPagingParameters(pageNumber, pageSize);
                    using (var reader = command.ExecuteReader()) {
                        while (reader.Read()) {
                            var key = reader.GetShort(0);
                            keys.Add(key);
                        }
                    }
                }
            }
            return keys;
        }

        /// <summary>
        ///     Default ordering for IndustryType List Queries.
        /// </summary>
        /// <param name="sortHint"></param>
        /// <returns></returns>
        string OrderBy(SortHint sortHint) {

            // sortHint is ignored and every page is sorted by industryid. This gives a fixed
            // order, so successive pages neither overlap nor skip keys.
            return " order by industryid ";
        }

        /// <summary>
        ///     Utility function to assign IndustryType DataModel data from a SqlDataReader Row.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        LU_IndustryTypeDataModel ToDataModel(SqlDataReader reader) {
            // The column names must match the table exactly. Only dbflag and lastchangeddate are
            // read with nullable readers.
            var dm = new LU_IndustryTypeDataModel {
				industryid = reader.GetShort("industryid"),
				title = reader.GetString("title"),
				description = reader.GetString("description"),
				dbflag = reader.GetNullableShort("dbflag"),
				lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
				ProductID = reader.GetShort("ProductID")
            };
            return dm;
        }
    }
}
