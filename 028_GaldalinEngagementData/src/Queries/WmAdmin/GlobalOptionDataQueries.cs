/*
 * Reads global option rows from the admin database and maps them into GlobalOptionDataModel
 * objects or GlobalOptionIds keys. Each public method creates its own data context from the
 * injected factory, takes its admin connection, runs one query and streams the rows through a
 * reader. Full rows go through ToGlobalOptionDataModel, while the key queries cast the optionid
 * column to GlobalOptionIds. The filtered GetAll first bulk-copies the requested ids into a
 * session temp table and then joins against it, so those steps must share one connection and run
 * in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Enums;
using PostSharp.Patterns.Diagnostics;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public class GlobalOptionDataQueries : IGlobalOptionDataQueries
    {
        /// <summary>
        /// The factory is called once per query, so each method owns and disposes its own context
        /// instead of sharing one across calls.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public GlobalOptionDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        [Log(AttributePriority = DataConstants.LogPriority)]
        public List<GlobalOptionDataModel> GetAll()
        {
            var output = new List<GlobalOptionDataModel>();
            // The using declarations are disposed in reverse order at method exit, so the reader
            // and command close before this context does.
            using var dataContext = _dataContextFactory();
            var dbConnection = dataContext.GetAdminConnection();
            const string sql = @"
select 
    * 
from 
    GlobalOption with (NOLOCK) 
";
            using var command = new SqlCommand(sql, dbConnection);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var dm = ToGlobalOptionDataModel(reader);
                output.Add(dm);
            }

            return output;
        }

        [Log(AttributePriority = DataConstants.LogPriority)]
        public List<GlobalOptionDataModel> GetAll(List<GlobalOptionIds> keys)
        {
            var output = new List<GlobalOptionDataModel>();
            using var dataContext = _dataContextFactory();
            var dbConnection = dataContext.GetAdminConnection();

            using (var bulkCopy = new SqlBulkCopy(dbConnection))
            {
                // This table has two roles: its schema produces the create statement for the temp
                // table, and its rows are the payload for the bulk copy.
                var table = new DataTable();
                DataColumn column;

                column = table.Columns.Add("optionid", typeof(int));
                column.AllowDBNull = false;
                // Duplicate ids are allowed, so keys 3, 3, 5 put three rows in #keys, and the join
                // returns option 3 twice and option 5 once.
                column.Unique = false;

                // The create, the bulk copy and the join all run on the same connection, because a
                // # table exists only within that session.
                using (var createTempTable = new SqlCommand(table.BuildSqlCreateTableStatement("keys"), dbConnection))
                {
                    createTempTable.ExecuteNonQuery();
                }
                // An empty keys list copies zero rows, so the join matches nothing and the method
                // returns an empty list.
                foreach (var key in keys)
                {
                    var dr = table.NewRow();
                    // The enum is cast to int so the value fits the int column declared above.
                    dr["optionid"] = (int)key;
                    table.Rows.Add(dr);
                }
                bulkCopy.DestinationTableName = "#keys";

                bulkCopy.WriteToServer(table);
            }

            const string sql = @"
SELECT 
    GlobalOption.* 
FROM 
    GlobalOption WITH (NOLOCK)
INNER JOIN #keys ON
    GlobalOption.optionid = #keys.optionid
";
            using var command = new SqlCommand(sql, dbConnection);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var dm = ToGlobalOptionDataModel(reader);
                output.Add(dm);
            }
            return output;
        }

        [Log(AttributePriority = DataConstants.LogPriority)]
        public List<GlobalOptionIds> GetAllKeys()
        {
            var output = new List<GlobalOptionIds>();
            using var dataContext = _dataContextFactory();
            var dbConnection = dataContext.GetAdminConnection();
            const string sql = @"
SELECT 
    optionid 
FROM 
    GlobalOption WITH (NOLOCK)
";
            using var command = new SqlCommand(sql, dbConnection);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                // The column is read by position, which works because the select returns only
                // optionid.
                var key = (GlobalOptionIds)reader.GetInt(0);
                output.Add(key);
            }

            return output;
        }

        [Log(AttributePriority = DataConstants.LogPriority)]
        public GlobalOptionDataModel Get(GlobalOptionIds key)
        {
            var output = new List<GlobalOptionDataModel>();
            using var dataContext = _dataContextFactory();
            var dbConnection = dataContext.GetAdminConnection();
            const string sql = @"
select 
    * 
from 
    GlobalOption with (NOLOCK)
where
    optionid = @key
";
            using var command = new SqlCommand(sql, dbConnection);
            command.AddWithValue("@key", key);
            using var reader = command.ExecuteReader();
            // Every matching row is mapped, but only the first is returned, and no match gives
            // null.
            while (reader.Read())
            {
                var dm = ToGlobalOptionDataModel(reader);
                output.Add(dm);
            }

            return output.FirstOrDefault();
        }

        [Log(AttributePriority = DataConstants.LogPriority)]
        public List<GlobalOptionIds> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint)
        {
            var output = new List<GlobalOptionIds>();
            using var dataContext = _dataContextFactory();
            var dbConnection = dataContext.GetAdminConnection();
            // The base query, the sort hint and the OrderBy callback are handed to the paging
            // helper, which builds the final statement.
            var sql = PagingHelper.AddPagingClause(@"
SELECT 
    optionid 
FROM 
    GlobalOption WITH (NOLOCK)
", sortHint, OrderBy);
            using var command = new SqlCommand(sql, dbConnection);
            // The page number and page size are bound as command parameters rather than
            // concatenated into the SQL text.
            PagingHelper.AddPagingParameters(command, pageNumber, pageSize);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var key = (GlobalOptionIds)reader.GetInt(0);
                output.Add(key);
            }

            return output;
        }
        /// <summary>
        /// The argument is ignored, so every sort hint gives the same optionid order and successive
        /// pages follow one stable sequence.
        /// </summary>
        private string OrderBy(SortHint arg)
        {
            return " order by optionid ";
        }
        /// <summary>
        /// Columns are read by name, so the query must return all six of them; select * and
        /// GlobalOption.* supply them. Three of the columns are read as nullable values.
        /// </summary>
        private GlobalOptionDataModel ToGlobalOptionDataModel(SqlDataReader reader)
        {
            return new GlobalOptionDataModel
            {
    dbflag = reader.GetNullableShort("dbflag"),
    enableflag = reader.GetNullableBool("enableflag"),
    lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
    OptionValue = reader.GetString("OptionValue"),
    optionid = reader.GetInt("optionid"),
    XMLData = reader.GetString("XMLData"),
            };
        }
    }
}
