/*
 * Reads department rows from the LU_Department table over the admin connection, and every query is
 * limited to the current Localization.ProductId. Each public method opens its own data context
 * from the injected factory, runs its SQL, and either maps each row through ToDataModel or
 * collects the first column as a short key. The keyed lookup first creates a temporary key table,
 * bulk-loads it and then joins against it, all on one connection. Paged key retrieval passes
 * OrderBy to the paging helper to supply the sort clause.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.CommonLibrary.Infrastructure.Logging;
using Galdalin.CommonLibrary.Infrastructure;
using PostSharp.Aspects;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public class DepartmentDataQueries : IDepartmentDataQueries, IDataQueries<short, LU_DepartmentDataModel>
    {
        /// <summary>
        /// Called once per public method, and the context it returns is disposed when that method
        /// returns, so no connection is held between calls.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public DepartmentDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <inheritdoc />
        [Log()]
        public List<LU_DepartmentDataModel> GetAll()
        {
            var results = new List<LU_DepartmentDataModel>();

            using (var ds = _dataContextFactory())
            {
                var db = ds.GetAdminConnection();

                // The select * result is mapped column by column by name in ToDataModel, so the
                // column order of the table does not matter here.
                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    LU_Department  with (NOLOCK)
where 
    ProductID = @ProductID 
", db))
                {
                    // This product filter appears in every query in the class, so rows for other
                    // products are never returned.
                    cmd.AddWithValue("@ProductID", Localization.ProductId);
                    
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            LU_DepartmentDataModel dm = ToDataModel(reader);

                            results.Add(dm);
                        }
                    }                        
                }
            }

            return results;
        }

        /// <inheritdoc />
        [Log()]
        public List<LU_DepartmentDataModel> GetAll(List<short> keys)
        {
            var results = new List<LU_DepartmentDataModel>();

            using (var ds = _dataContextFactory())
            {
                var db = ds.GetAdminConnection();

                // The bulk copy uses the same connection as the later join, because a # temporary
                // table is visible only to the session that created it.
                using (var bulkCopy = new SqlBulkCopy(db))
                {
                    var dataTable = new DataTable();

                    // define table columns based on columns in the key
                    {
                        DataColumn idColumn = dataTable.Columns.Add("departmentid", typeof(short));
                        idColumn.AllowDBNull = false;
                        // Uniqueness is off, so duplicate keys load without error; since the join
                        // is an inner join, keys [3, 3] return department 3 twice.
                        idColumn.Unique = false;
                    }

                    // This must run before WriteToServer, because the bulk copy below targets
                    // #keys and needs that table to exist on this connection.
                    using (var cmd = new SqlCommand(dataTable.BuildSqlCreateTableStatement("keys"), db))
                    {
                        cmd.ExecuteNonQuery();
                    }
                    
                    // fill the data table with the keys
                    {
                        // An empty list leaves the temp table empty, so the join returns no rows
                        // and the method returns an empty list; a null list throws here, after the
                        // table was already created.
                        foreach (var id in keys)
                        {
                            DataRow row = dataTable.NewRow();
                            row["departmentid"] = id;
                            dataTable.Rows.Add(row);
                        }
                    }

                    bulkCopy.DestinationTableName = "#keys";

                    // copy the data to our temporary table
                    bulkCopy.WriteToServer(dataTable);
                }

                // Keys with no matching department for this product are left out silently, and
                // with no ORDER BY the rows can come back in any order.
                using (var cmd = new SqlCommand($@"
SELECT 
    LU_Department.* 
FROM 
    LU_Department WITH (NOLOCK)
INNER JOIN #keys ON
    LU_Department.departmentid = #keys.departmentid
WHERE 
    ProductID    = @ProductID
", db))
                {
                    cmd.AddWithValue("@ProductID", Localization.ProductId);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            LU_DepartmentDataModel dm = ToDataModel(reader);

                            results.Add(dm);
                        }
                    }                        
                }
            }

            return results;
        }

        /// <inheritdoc />
        [Log()]
        public List<short> GetAllKeys()
        {
            var results = new List<short>();

            using (var ds = _dataContextFactory())
            {
                var db = ds.GetAdminConnection();

                using (var cmd = new SqlCommand(@"
SELECT 
    departmentid 
FROM 
    LU_Department WITH (NOLOCK)
WHERE 
    ProductID    = @ProductID
", db))
                {
                    cmd.AddWithValue("@ProductID", Localization.ProductId);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Column 0 is departmentid, the only column selected.
                            short id = reader.GetShort(0);

                            results.Add(id);
                        }
                    }                        
                }
            }

            return results;
        }

        /// <inheritdoc />
        [Log()]
        public LU_DepartmentDataModel Get(short key)
        {
            // Rows go into a list and only the first is returned, so the result is the default
            // value when no row matches, and any extra matches are dropped.
            var results = new List<LU_DepartmentDataModel>();

            using (var ds = _dataContextFactory())
            {
                var db = ds.GetAdminConnection();

                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    LU_Department  with (NOLOCK)
where 
    ProductID    = @ProductID and
    departmentid = @key
", db))
                {
                    cmd.AddWithValue("@ProductID", Localization.ProductId);
                    cmd.AddWithValue("@key", key);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            LU_DepartmentDataModel dm = ToDataModel(reader);

                            results.Add(dm);
                        }
                    }                        
                }
            }

            return results.FirstOrDefault();
        }

        /// <inheritdoc />
        [Log()]
        public List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint)
        {
            var results = new List<short>();

            const string sql = @"
SELECT 
    departmentid 
FROM 
    LU_Department WITH (NOLOCK)
WHERE 
    ProductID    = @ProductID
";
            
            using (var ds = _dataContextFactory())
            {
                var db = ds.GetAdminConnection();

                // The base query has no ORDER BY; AddPagingClause gets the OrderBy method as a
                // callback to build the sort clause from sortHint.
                using (var cmd = new SqlCommand(sql.AddPagingClause(sortHint, OrderBy), db))
                {
                    // The paging parameters are added before ProductID; both must be set before
                    // ExecuteReader runs.
                    cmd.AddPagingParameters(pageNumber, pageSize);

                    cmd.AddWithValue("@ProductID", Localization.ProductId);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            short id = reader.GetShort(0);

                            results.Add(id);
                        }
                    }                        
                }
            }

            return results;
        }

        [Log()]
        private string OrderBy(SortHint sortHint)
        {
            // Only the default branch exists, so every sortHint, whatever its Column, sorts by
            // departmentid in SQL's default ascending order; a null sortHint throws when Column is
            // read.
            switch (sortHint.Column)
            {
                default:
                    return " order by departmentid ";
            }
        }

        /// <summary>
        /// Fields are read by column name, so this works for both select * queries and the joined
        /// LU_Department.* query; dbflag, version and lastchangeddate use the nullable readers,
        /// while the other fields use the non-nullable ones.
        /// </summary>
        private LU_DepartmentDataModel ToDataModel(SqlDataReader reader)
        {
            return new LU_DepartmentDataModel
            {
                departmentid           = reader.GetShort("departmentid")         ,
                accams_acctnum   = reader.GetString("accams_acctnum")   ,
                name   = reader.GetString("name")   ,
                description   = reader.GetString("description")   ,
                dbflag      = reader.GetNullableShort("dbflag")     ,
                version     = reader.GetNullableDouble("version")   ,
                lastchangeddate     = reader.GetNullableDateTime("lastchangeddate")   ,
                ProductID    = reader.GetShort("ProductID")    
            };
        }
    }
}
