/*
 * Reads license type rows from the admin database table LU_LicenseType and maps them into
 * LU_LicenseTypeDataModel objects. Each public method opens its own data context from the factory
 * and runs its commands on that context's admin connection. Almost every query is limited to the
 * current product and brand taken from Localization; GetAccountNumber is the exception. The
 * row-returning lookups group rows by licensetypeid, and the keyed lookup first loads its keys
 * into a temporary table that it then joins on the same connection.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Infrastructure.Telemetry.Aspects;


namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    /// <summary>
    /// The class is marked with a PostSharp logging aspect. It holds no per-call state beyond the
    /// factory, so any number of its methods can run independently.
    /// </summary>
    [Log]
    public class LicenseTypeDataQueries : ILicenseTypeDataQueries
    {
        #region Init

        /// <summary>
        /// The factory is called once per method call. The context it returns is disposed by the
        /// using block at the end of that call, so no connection stays open between calls.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public LicenseTypeDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        #endregion

        #region IDataQueries

        /// <summary>
        /// Returns every row for the current product and brand, grouped by licensetypeid. For
        /// example, rows with ids A, A, B become [[A, A], [B]], with groups in order of each id's
        /// first appearance in the reader. If nothing matches, the result is an empty list.
        /// </summary>
        public List<List<LU_LicenseTypeDataModel>> GetAll()
        {
            var dataModels = new List<LU_LicenseTypeDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var command = new SqlCommand(@"
select 
    * 
from 
    LU_LicenseType with (NOLOCK)
where 
    ProductID = @ProductID 
    and BrandID = @BrandID
", connection))
                {
                    command.AddWithValue("@ProductID", Localization.ProductId);
                    // BrandID is 1 on a corp system and 0 otherwise. Every filtered query here
                    // uses the same rule, so the filters agree across methods.
                    command.AddWithValue("@BrandID", Localization.IsCorpSystem ? 1 : 0);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dataModel = ToDataModel(reader);

                            dataModels.Add(dataModel);
                        }
                    }
                }
            }

            var groupedDataModels =
                dataModels.GroupBy(dm => (dm.licensetypeid))
                    .Select(enumDm => enumDm.ToList());

            return groupedDataModels.ToList();
        }

        /// <summary>
        /// Same as GetAll, but limited to the given keys. The keys travel to the server through a
        /// bulk-copied temporary table rather than as one parameter each. An empty key list writes
        /// no rows, the join matches nothing, and an empty list is returned.
        /// </summary>
        public List<List<LU_LicenseTypeDataModel>> GetAll(List<LicenseGuid> keys)
        {
            var dataModels = new List<LU_LicenseTypeDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();

                using (var bulkCopy = new SqlBulkCopy(connection))
                {
                    var dataTable = new DataTable();
                    // The table has a single non-null Guid column that allows duplicates. A key
                    // listed twice is joined twice, so its group would hold each matching row
                    // twice.
                    var licensetypeid = dataTable.Columns.Add("licensetypeid", typeof(Guid));
                    licensetypeid.AllowDBNull = false;
                    licensetypeid.Unique = false;

                    // The table must exist before WriteToServer runs. Its statement is built from
                    // dataTable itself, so the server table's columns match the rows being copied.
                    using (var tableCommand = new SqlCommand(dataTable.BuildSqlCreateTableStatement("keys"),
                        connection))
                    {
                        tableCommand.ExecuteNonQuery();
                    }

                    foreach (var key in keys)
                    {
                        var row = dataTable.NewRow();
                        // Each LicenseGuid is converted to a plain Guid to fit the column's
                        // declared type.
                        row["licensetypeid"] = (Guid) key;

                        dataTable.Rows.Add(row);
                    }

                    // The # prefix makes this a SQL Server local temporary table, which only the
                    // session that created it can see. That is why the bulk copy and the join
                    // below must both run on the connection obtained above.
                    bulkCopy.DestinationTableName = "#keys";
                    bulkCopy.WriteToServer(dataTable);
                }

                using (var command = new SqlCommand(@"
SELECT 
    LU_LicenseType.* 
FROM 
    LU_LicenseType WITH (NOLOCK)
INNER JOIN #keys ON
    LU_LicenseType.licensetypeid = #keys.licensetypeid
WHERE 
    ProductID = @ProductID 
    and BrandID = @BrandID
", connection))
                {
                    command.AddWithValue("@ProductID", Localization.ProductId);
                    command.AddWithValue("@BrandID", Localization.IsCorpSystem ? 1 : 0);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dataModel = ToDataModel(reader);

                            dataModels.Add(dataModel);
                        }
                    }
                }
            }

            var groupedDataModels =
                dataModels.GroupBy(dm => (dm.licensetypeid))
                    .Select(enumDm => enumDm.ToList());

            return groupedDataModels.ToList();
        }

        /// <summary>
        /// Returns each licensetypeid once, because of DISTINCT, for the current product and brand.
        /// No ORDER BY is given, so the order is whatever the server returns.
        /// </summary>
        public List<LicenseGuid> GetAllKeys()
        {
            List<LicenseGuid> keys = new List<LicenseGuid>();

            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var command = new SqlCommand(@"
SELECT 
    DISTINCT(licensetypeid)
FROM 
    LU_LicenseType WITH (NOLOCK)
WHERE 
    ProductID = @ProductID 
    and BrandID = @BrandID
", connection))
                {
                    command.AddWithValue("@ProductID", Localization.ProductId);
                    command.AddWithValue("@BrandID", Localization.IsCorpSystem ? 1 : 0);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            LicenseGuid key = reader.GetGuid(0);

                            keys.Add(key);
                        }
                    }
                }
            }

            return keys;
        }

        /// <summary>
        /// Returns every row for one id as a flat list without grouping. The list is empty when the
        /// id does not exist or belongs to another product or brand.
        /// </summary>
        public List<LU_LicenseTypeDataModel> Get(LicenseGuid licensetypeid)
        {
            var dataModels = new List<LU_LicenseTypeDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var command = new SqlCommand(@"
select 
    * 
from 
    LU_LicenseType with (NOLOCK) 
where 
    licensetypeid = @licensetypeid 
    and ProductID = @ProductID 
    and BrandID = @BrandID
", connection))
                {
                    command.AddWithValue("@licensetypeid", licensetypeid);
                    command.AddWithValue("@ProductID", Localization.ProductId);
                    command.AddWithValue("@BrandID", Localization.IsCorpSystem ? 1 : 0);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dataModel = ToDataModel(reader);

                            dataModels.Add(dataModel);
                        }
                    }
                }
            }

            return dataModels;
        }

        /// <summary>
        /// Takes the first AccountNo that is positive and whose dbflag has bit 0 clear. For
        /// example, a dbflag of 2 passes and 3 is skipped; a NULL dbflag fails the test in SQL and
        /// is skipped too. There is no product or brand filter and no ORDER BY, so any matching row
        /// may be the one returned. Returns null when no row matches.
        /// </summary>
        public int? GetAccountNumber()
        {
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var command = new SqlCommand(@"
select 
    Top 1 AccountNo
from 
    LU_LicenseType with (NOLOCK) 
where 
    AccountNo > 0 
    and dbflag & 1 = 0
", connection))
                {
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return reader.GetInt("AccountNo");
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Works like GetAllKeys, but PagingHelper adds a paging clause to the query, using OrderBy
        /// as the sort delegate. AddPagingParameters then supplies that clause's parameter values
        /// from pageNumber and pageSize.
        /// </summary>
        public List<LicenseGuid> GetPagedKeys(int pageNumber, int pageSize, SortHint sortHint)
        {
            List<LicenseGuid> keys = new List<LicenseGuid>();

            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var command = new SqlCommand(PagingHelper.AddPagingClause(@"
SELECT 
    DISTINCT(licensetypeid)
FROM 
    LU_LicenseType WITH (NOLOCK)
WHERE 
    ProductID = @ProductID 
    and BrandID = @BrandID
", sortHint, OrderBy), connection))
                {
                    command.AddWithValue("@ProductID", Localization.ProductId);
                    command.AddWithValue("@BrandID", Localization.IsCorpSystem ? 1 : 0);
                    command.AddPagingParameters(pageNumber, pageSize);

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            LicenseGuid key = reader.GetGuid(0);

                            keys.Add(key);
                        }
                    }
                }
            }

            return keys;
        }

        /// <summary>
        /// Ignores sortHint and always sorts by licensetypeid. Because of this, paged results keep
        /// a fixed order no matter which hint is passed.
        /// </summary>
        private string OrderBy(SortHint sortHint)
        {
            return " order by licensetypeid ";
        }

        /// <summary>
        /// Reads each column by name, so the column order of select * does not matter. dbflag,
        /// GroupCode, lastchangeddate and ProductCode use nullable getters, while licensecount is
        /// read as raw bytes.
        /// </summary>
        private LU_LicenseTypeDataModel ToDataModel(SqlDataReader reader)
        {
            return new LU_LicenseTypeDataModel()
            {
                AccountNo = reader.GetInt("AccountNo"),
                BrandID = reader.GetShort("BrandID"),
                dbflag = reader.GetNullableShort("dbflag"),
                GroupCode = reader.GetNullableInt("GroupCode"),
                lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
                ProductID = reader.GetShort("ProductID"),
                ProductCode = reader.GetNullableInt("ProductCode"),
                ThirdPartyCode = reader.GetString("ThirdPartyCode"),
                licensecount = reader.GetBytes("licensecount"),
                licensetypeid = reader.GetGuid("licensetypeid"),
                modulename = reader.GetString("modulename"),
            };
        }
    }
}
