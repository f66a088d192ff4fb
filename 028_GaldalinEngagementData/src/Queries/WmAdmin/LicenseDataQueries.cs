/*
 * Reads License rows over an admin database connection and returns them as LicenseDataModel
 * objects or as lists of license guids. Each public method calls the injected factory for a new
 * data context, takes its admin connection, runs its SQL reads with NOLOCK and disposes the
 * context before returning. The keyed lookup first bulk-copies the requested guids into a #keys
 * temp table and then joins License against it on the same connection. Full-row reads share
 * ToDataModel for column mapping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
	public class LicenseDataQueries : ILicenseDataQueries
    {
        /// <summary>
        /// Called once per public method call, so no context or connection is shared between calls.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public LicenseDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }
	
    	/// <summary>
    	/// Returns every License row without filtering or ordering; NOLOCK lets the read include
    	/// uncommitted changes.
    	/// </summary>
    	public List<LicenseDataModel> GetAll()
        {
            var result = new List<LicenseDataModel>();

            using (var dataContext = _dataContextFactory.Invoke())
            {
                var adminConnection = dataContext.GetAdminConnection();

                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    License with (NOLOCK)
", adminConnection))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dataModel = this.ToDataModel(reader);
                        result.Add(dataModel);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// An empty keys list leaves #keys without rows, so the join matches nothing and an empty
        /// list is returned.
        /// </summary>
        public List<LicenseDataModel> GetAll(List<LicenseAssignmentGuid> keys)
        {
            var result = new List<LicenseDataModel>();

            using (var dataContext = _dataContextFactory.Invoke())
            {
                var adminConnection = dataContext.GetAdminConnection();

                // The temp table is created, filled and queried on adminConnection because a SQL
                // Server temp table belongs to the connection's session; a different connection
                // could not see #keys.
                using (var bulkInsert = new SqlBulkCopy(adminConnection))
                {
                    var keysTable = new DataTable();
                    var guidColumn = keysTable.Columns.Add("licenseguid", typeof(Guid));
                    guidColumn.AllowDBNull = false;
                    // Duplicate guids are allowed, and each copy joins separately: keys [A, A]
                    // with one matching License row yield two models.
                    guidColumn.Unique = false;

                    // The table-creation statement must run before WriteToServer, which needs
                    // #keys to already exist.
                    using (var cmd = new SqlCommand(keysTable.BuildSqlCreateTableStatement("keys"), adminConnection)) 
                    {
                        cmd.ExecuteNonQuery();
                    }

                    foreach (var key in keys)
                    {
                        var row = keysTable.NewRow();
                        row["licenseguid"] = (Guid)key;
                        keysTable.Rows.Add(row);
                    }

                    // The leading '#' makes this the session temp table that the join below reads.
                    bulkInsert.DestinationTableName = "#keys";
                    bulkInsert.WriteToServer(keysTable);
                }

                using (var cmd = new SqlCommand(@"
SELECT 
    License.* 
FROM 
    License WITH (NOLOCK)
INNER JOIN #keys ON
    License.licenseguid = #keys.licenseguid
", adminConnection))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dataModel = this.ToDataModel(reader);
                        result.Add(dataModel);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns only the licenseguid column, read by position 0, for every License row.
        /// </summary>
        public List<LicenseAssignmentGuid> GetAllKeys()
        {
            var result = new List<LicenseAssignmentGuid>();

            using (var dataContext = _dataContextFactory.Invoke())
            {
                var adminConnection = dataContext.GetAdminConnection();

                using (var cmd = new SqlCommand(@"
SELECT 
    licenseguid 
FROM 
    License WITH (NOLOCK)
", adminConnection))
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var entityKey = (LicenseAssignmentGuid)reader.GetGuid(0);
                        result.Add(entityKey);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null when no row matches; if several rows share the guid, only the first one
        /// read is mapped.
        /// </summary>
        public LicenseDataModel Get(LicenseAssignmentGuid licenseAssignmentGuid)
        {
            LicenseDataModel result;

            using (var dataContext = _dataContextFactory.Invoke())
            {
                var adminConnection = dataContext.GetAdminConnection();

                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    License with (NOLOCK)
where
    licenseguid = @licenseAssignmentGuid
", adminConnection))
                {
                    // The guid is passed as a parameter rather than placed in the SQL text.
                    cmd.AddWithValue("@licenseAssignmentGuid", (Guid)licenseAssignmentGuid);
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read()) { result = this.ToDataModel(reader); }
                        else { result = null; }
                    }
                }
            }

            return result;
        }

		/// <summary>
		/// The page query is built by PagingHelper from the base select, the sort hint and OrderBy,
		/// and AddPagingParameters then sets the page number and size on the same command.
		/// </summary>
		public List<LicenseAssignmentGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint)
		{
			var result = new List<LicenseAssignmentGuid>();

            using (var dataContext = _dataContextFactory.Invoke())
            {
                var adminConnection = dataContext.GetAdminConnection();

                using (var cmd = new SqlCommand(PagingHelper.AddPagingClause(
@"
SELECT 
    licenseguid 
FROM 
    License WITH (NOLOCK)
", sortHint, OrderBy), adminConnection))
                {
                    PagingHelper.AddPagingParameters(cmd, pageNumber, pageSize);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var entityKey = (LicenseAssignmentGuid)reader.GetGuid(0);
                            result.Add(entityKey);
                        }
                    }
                }
            }

            return result;
		}

        /// <summary>
        /// Ignores sortHint and returns the same licenseguid ordering for every call, so pages are
        /// always ordered by guid.
        /// </summary>
        private string OrderBy(SortHint sortHint)
        {
            return " order by licenseguid ";
        }

        /// <summary>
        /// Reads columns by name, so it expects the select * column set of License; dbflag and
        /// lastchangeddate go through the nullable helpers and the three guid columns through
        /// GetGuid.
        /// </summary>
        private LicenseDataModel ToDataModel(SqlDataReader reader)
        {
            return new LicenseDataModel
            {
				dbflag = reader.GetNullableShort("dbflag"),
				lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
			    staffguid = reader.GetGuid("staffguid"),
			    licenseguid = reader.GetGuid("licenseguid"),
			    licensetypeid = reader.GetGuid("licensetypeid"),
            };
        }
    }
}
