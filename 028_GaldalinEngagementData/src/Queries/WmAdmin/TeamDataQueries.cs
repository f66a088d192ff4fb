#nullable disable
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
	/// <summary>
	/// Handles Data Access (reads only) for Team.
	/// </summary>
	public class TeamDataQueries : ITeamDataQueries, IDataQueries<TeamGuid, TeamDataModel>
	{
		/* ---------------------------------------------------------------------- */
		/*                               Member Vars                              */
		/* ---------------------------------------------------------------------- */
		private readonly Func<ISqlDataContext> _dataContextFactory;

		/* ---------------------------------------------------------------------- */
		/*                               Constructor                              */
		/* ---------------------------------------------------------------------- */
		/// <summary>
		/// Constructs an instance of this object.
		/// </summary>
		/// <param name="dataContextFactory">A factory that can produce an IDataContext instance.</param>
		public TeamDataQueries(Func<ISqlDataContext> dataContextFactory)
		{
			// Every public method creates its own context, so calls don't share connections or
			// temp tables.
			_dataContextFactory = dataContextFactory;
		}

		/* ---------------------------------------------------------------------- */
		/*                               Public Methods                           */
		/* ---------------------------------------------------------------------- */
		/// <summary>
		/// This method will return all Team records from the DB.
		/// </summary>
		/// <returns>A list of DataModels</returns>
		public List<TeamDataModel> GetAll()
		{
			// There is no where clause and no ORDER BY, so every Team row comes back in whatever
			// order the server returns.
			var retVal = new List<TeamDataModel>();

			using (var dataContext = _dataContextFactory())
			{
				const string selectSql = @"
select 
    * 
from 
    Team with (NOLOCK)
";

				var cnn = dataContext.GetAdminConnection();
				using (var command = new SqlCommand(selectSql, cnn))
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						var dm = ToDataModel(reader);
						retVal.Add(dm);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// This method will bulk load by keys and return all Team records from the DB.
		/// </summary>
		/// <returns>A list of DataModels for the given keys</returns>
		public List<TeamDataModel> GetAll(List<TeamGuid> keys)
		{
			var retVal = new List<TeamDataModel>();

			using (var dataContext = _dataContextFactory())
			{
				// This one connection has to be used for creating the temp table, bulk copying
				// into it and joining against it. A temp table exists only for the connection that
				// created it.
				var cnn = dataContext.GetAdminConnection();

				// Bulk copy the key into a temp table
				using (var bulkCopy = new SqlBulkCopy(cnn))
				{
					// Create temp table
					var keyTable = new DataTable();
					// The DataTable serves two purposes: it defines the temp table's schema and it
					// is the bulk copy source, so the column name must match the join below.
					var column = keyTable.Columns.Add("teamguid", typeof(Guid));
					column.AllowDBNull = false;
					// Duplicate keys are allowed into the table. With duplicates, the join returns
					// the same team once for each copy of its key.
					column.Unique = false;

					var sql = keyTable.BuildSqlCreateTableStatement("keys");
					using (var cmd = new SqlCommand(sql, cnn))
					{
						// The table must exist before WriteToServer runs, or the bulk copy has no
						// destination.
						cmd.ExecuteNonQuery();
					}
					// With an empty key list, no rows are copied and the join returns an empty
					// list.
					foreach (var key in keys)
					{
						var row = keyTable.NewRow();
						row["teamguid"] = (Guid)key;
						keyTable.Rows.Add(row);
					}
					
					// This name must match the temp table created from "keys" and the name used in
					// the join.
					bulkCopy.DestinationTableName = "#keys";
					bulkCopy.WriteToServer(keyTable);
				}

				// The inner join drops keys with no matching Team row. The query has no ORDER BY,
				// so results don't follow the order of the keys.
				const string sql2 = @"
SELECT 
    Team.* 
FROM 
    Team WITH (NOLOCK)
INNER JOIN #keys ON
    Team.teamguid = #keys.teamguid
";

				using (var command = new SqlCommand(sql2, cnn))
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						var dm = ToDataModel(reader);
						retVal.Add(dm);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// This method will only return a list of TeamGuids from the DB.
		/// </summary>
		/// <returns>A list of TeamGuids</returns>
		public List<TeamGuid> GetAllKeys()
		{
			// The list is empty when the Team table is empty, and its order is not defined.
			var retVal = new List<TeamGuid>();

			using (var dataContext = _dataContextFactory())
			{
				const string selectSql = @"
SELECT 
    teamguid 
FROM 
    Team WITH (NOLOCK)
";

				var cnn = dataContext.GetAdminConnection();
				using (var command = new SqlCommand(selectSql, cnn))
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						// Only teamguid is selected, so column ordinal 0 is that value.
						var key = (TeamGuid)reader.GetGuid(0);
						retVal.Add(key);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// This method will return a single Team record from the DB based on the teamGuid provided.
		/// </summary>
		/// <param name="teamGuid">The guid value to search in the database</param>
		/// <returns>A TeamDataModel or Null if no data found</returns>
		public TeamDataModel Get(TeamGuid teamGuid)
		{
			// The context is disposed even when the method returns from inside the read loop.
			using (var dataContext = _dataContextFactory())
			{
				const string selectSql = @"
select 
    * 
from 
    Team with (NOLOCK) 
where 
    teamguid = @teamguid
";

				var cnn = dataContext.GetAdminConnection();
				using (var command = new SqlCommand(selectSql, cnn))
				{
					// The TeamGuid is cast to Guid so the parameter is sent as a uniqueidentifier
					// value.
					command.AddWithValue("@teamguid", (Guid)teamGuid);
					using (var reader = command.ExecuteReader())
					{
						// Only the first row is mapped. If several rows share the guid, the rest
						// are ignored.
						while (reader.Read())
						{
							return ToDataModel(reader);
						}
					}
				}

				// No data found, return null
				return null;
			}
		}

		/// <summary>
		/// This method will return a page of Team records from the DB based on the pagingArgs provided.
		/// </summary>
		/// <param name="pageNumber">Specifies which page to return. Zero represents the first page.</param>
		/// <param name="pageSize">The number of instances to be contained in a single page.  This will be between 1 (small) and 500 (large).</param>
		/// <param name="sortHint">A hint for what column should be sorted, how and maybe some stuff to consider when sorting.</param>
		/// <returns>A page of TeamGuids</returns>
		public List<TeamGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint)
		{
			var retVal = new List<TeamGuid>();

			using (var dataContext = _dataContextFactory())
			{
				const string selectSql = @"
SELECT 
    teamguid 
FROM 
    Team WITH (NOLOCK)
";
				// The base query has no ORDER BY, so the paging clause adds the ordering from
				// OrderBy. Offset-based paging needs a fixed order, or pages could overlap or skip
				// rows.
				var commandText = PagingHelper.AddPagingClause(selectSql, sortHint, OrderBy);

				var cnn = dataContext.GetAdminConnection();
				using (var command = new SqlCommand(commandText, cnn))
				{
					// PagingHelper supplies the paging parameters that match the clause added
					// above. pageNumber is zero-based, so 0 is the first page.
					PagingHelper.AddPagingParameters(command, pageNumber, pageSize);
					using (var reader = command.ExecuteReader())
					{
						// A page beyond the last row returns an empty list.
						while (reader.Read())
						{
							var key = (TeamGuid)reader.GetGuid(0);
							retVal.Add(key);
						}
					}
				}
			}

			return retVal;
		}


		/* ---------------------------------------------------------------------- */
		/*                               Private Methods                          */
		/* ---------------------------------------------------------------------- */

		/// <summary>
		/// Used to produce a SQL "Order By" based on the provided sortHint
		/// </summary>
		/// <param name="sortHint">A hint for what column should be sorted, how and maybe some stuff to consider when sorting.</param>
		private string OrderBy(SortHint sortHint)
		{
			// Sorting on teamguid gives a total order because the guid identifies a single team.
			// That keeps successive pages from repeating or skipping teams.
			return " order by teamguid ";
		}

		/// <summary>
		/// Used by all method to get a Team from a DataReader
		/// </summary>
		private TeamDataModel ToDataModel(SqlDataReader reader)
		{
			// The non-nullable getters here expect name, description, builtin, lastchangeddate,
			// dbflag and the two Assign flags to be present on every Team row.
			return new TeamDataModel
			{
				teamguid = reader.GetGuid("teamguid"),
				name = reader.GetString("name"),
				description = reader.GetString("description"),
				builtin = reader.GetBool("builtin"),
				grplevel = reader.GetNullableShort("grplevel"),
				lastchangeddate = reader.GetDateTime("lastchangeddate"),
				dbflag = reader.GetShort("dbflag"),
				AssignStaffExistingBinder = reader.GetBool("AssignStaffExistingBinder"),
				AssignTeamNewBinder = reader.GetBool("AssignTeamNewBinder")
			};
		}
	}
}
