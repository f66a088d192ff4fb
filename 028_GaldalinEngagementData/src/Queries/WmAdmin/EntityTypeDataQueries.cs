namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
	using CommonLibrary.Data;
	using CommonLibrary.Data.SqlClient;
	using Galdalin.Engagement.Data.DataModels.WmAdmin;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Linq;
	using System.Text;

	/// <summary>
	/// Data queries for the EntityType table.
	/// </summary>
	public class EntityTypeDataQueries : IEntityTypeDataQueries
	{
		readonly Func<ISqlDataContext> _dataContextFactory;
		
		/// <summary>
		/// Creates an instance of EntityTypeDataQueries
		/// </summary>
		/// <param name="dataContextFactory">Factory function that returns an SqlDataContext with connections to the appropriate databases/servers.</param>
		public EntityTypeDataQueries(Func<ISqlDataContext> dataContextFactory)
		{
			_dataContextFactory = dataContextFactory;
		}

		/// <summary>
		/// Get a list of all EntityType data models.
		/// </summary>
		public List<LU_EntityTypeDataModel> GetAll()
		{
			var results = new List<LU_EntityTypeDataModel>();
			using (var context = _dataContextFactory())
			using (var con = context.GetAdminConnection())
			using (var cmd = new SqlCommand(@"
select 
    * 
from 
    LU_EntityType  with (NOLOCK)
", con))
			using (var reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					var dm = ToDataModel(reader);
					results.Add(dm);
				}
			}
			return results;
		}

		/// <summary>
		/// Get a list of EntityType data models for the given list of primary keys.
		/// </summary>
		public List<LU_EntityTypeDataModel> GetAll(List<short> keys)
		{
			var results = new List<LU_EntityTypeDataModel>();

			using (var context = _dataContextFactory())
			using (var con = context.GetAdminConnection())
			{
				// copy keys to temp table
				using (var bcp = new SqlBulkCopy(con))
				{
					var dt = new DataTable();
					var col1 = dt.Columns.Add("entityTypeid", typeof(short));
					col1.AllowDBNull = false;
					col1.Unique = false;

					// The create statement must run before WriteToServer, or the bulk copy has no
					// destination table.
					using (var cmd = new SqlCommand(dt.BuildSqlCreateTableStatement("keys"), con))
					{
						cmd.ExecuteNonQuery();
					}
					// Keys go into the DataTable only after the temp table exists; each key
					// becomes one row, and duplicates are kept because the column is not unique.
					foreach (var k in keys)
					{
						var row = dt.NewRow();
						row["entityTypeid"] = k;
						dt.Rows.Add(row);
					}

					// The destination is the session temp table created above. It is visible only
					// on this same connection, so the bulk copy and the join below must share con.
					bcp.DestinationTableName = "#keys";
					bcp.WriteToServer(dt);
				}

				// lookup table
				using (var cmd = new SqlCommand(@"
SELECT 
    LU_EntityType.* 
FROM 
    LU_EntityType WITH (NOLOCK)
INNER JOIN #keys ON
    LU_EntityType.entityTypeid = #keys.entityTypeid
", con))
				using (var reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						var dm = ToDataModel(reader);
						results.Add(dm);
					}
				}
			}
			return results;
		}

		/// <summary>
		/// Get a list of all primary keys.
		/// </summary>
		public List<short> GetAllKeys()
		{
			var results = new List<short>();
			using (var context = _dataContextFactory())
			using (var con = context.GetAdminConnection())
			using (var cmd = new SqlCommand(@"
SELECT 
    entityTypeid 
FROM 
    LU_EntityType WITH (NOLOCK)
", con))
			using (var reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					var k = reader.GetShort(0);
					results.Add(k);
				}
			}
			return results;
		}

		/// <summary>
		/// Get the EntityType data model for the given primary key.
		/// </summary>
		public LU_EntityTypeDataModel Get(short key)
		{
			var results = new List<LU_EntityTypeDataModel>();

			using (var context = _dataContextFactory())
			using (var con = context.GetAdminConnection())
			using (var cmd = new SqlCommand(@"
select 
    * 
from 
    LU_EntityType  with (NOLOCK)
where
    entityTypeid = @key
", con))
			{
				cmd.AddWithValue("@key", key);

				using (var reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						var dm = ToDataModel(reader);
						results.Add(dm);
					}
				}
			}
			// At most one row matches a primary key; a missing key returns null rather than
			// throwing.
			return results.FirstOrDefault();
		}

		/// <summary>
		/// Get page of primary keys.
		/// </summary>
		public List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint)
		{
			var results = new List<short>();
			using (var context = _dataContextFactory())
			using (var con = context.GetAdminConnection())
			using (var cmd = new SqlCommand(@"
SELECT 
    entityTypeid 
FROM 
    LU_EntityType WITH (NOLOCK)
".AddPagingClause(sortHint, OrderBy), con))
			{
				// The paging parameters must match the placeholders that AddPagingClause puts into
				// the SQL text.
				cmd.AddPagingParameters(pageNumber, pageSize);

				using (var reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						var k = reader.GetShort(0);
						results.Add(k);
					}
				}
			}
			return results;
		}

		/// <summary>
		/// The sort hint is ignored; pages are always ordered by entityTypeid.
		/// </summary>
		string OrderBy(SortHint sortHint)
		{
			return " order by entityTypeid "; 
		}

		/// <summary>
		/// Convert reader data to EntityType data model.
		/// </summary>
		LU_EntityTypeDataModel ToDataModel(SqlDataReader reader)
		{
			// Columns are read by name, so the select * column order does not matter. dbflag,
			// version and lastchangeddate may be null; the other columns are read as non-null.
			var dm = new LU_EntityTypeDataModel { 				
				entitytypeid = reader.GetShort("entityTypeid"),
				accams_acctnum = reader.GetString("accams_acctnum"),
				name = reader.GetString("name"),
				description = reader.GetString("description"),
				dbflag = reader.GetNullableShort("dbflag"),
				version = reader.GetNullableDouble("version"),
				lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
				ProductID = reader.GetShort("ProductID"),


			};
			return dm;
		}
		
	}
}
