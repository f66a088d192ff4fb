/*
 * Reads the LU_RightsGroup table from the admin database into LU_RightsGroupDataModel objects.
 * Lookups can be for all rows, for one id, for a list of ids, for all ids, or for one page of ids.
 * Each public method opens a fresh data context from the injected factory and disposes it before
 * returning. Lookup by many ids loads the ids into a #keys temp table with a bulk copy and joins
 * against it. Full rows go through ToDataModel, which reads the binary Rights column in 32-byte
 * chunks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static Galdalin.CommonLibrary.Data.DataReaderExtensions;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using static Galdalin.CommonLibrary.Data.DataTableExtensions;
using static Galdalin.CommonLibrary.Data.SqlClient.SqlCommandExtensions;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
	public class StaffRightsGroupDataQueries : IStaffRightsGroupDataQueries, IDataQueries<short, LU_RightsGroupDataModel>
	{
		private readonly Func<ISqlDataContext> _dataContextFactory;

		public StaffRightsGroupDataQueries(Func<ISqlDataContext> dataContextFactory)
		{
			this._dataContextFactory = dataContextFactory;
		}

		public List<LU_RightsGroupDataModel> GetAll()
		{
			var dataModels = new List<LU_RightsGroupDataModel>();
			
			var sql = @"
select 
    * 
from 
    LU_RightsGroup with (NOLOCK)
";
			
			using (var dc = _dataContextFactory.Invoke())
			{
				var conn = dc.GetAdminConnection();
				using (var cmd = new System.Data.SqlClient.SqlCommand(sql, conn))
				{
					using (var reader = cmd.ExecuteReader())
					{
						while(reader.Read())
						{
							var data = ToDataModel(reader);
							dataModels.Add(data);
						}
					}
				}
			}
			return dataModels;
		}

		/// <summary>
		/// An inner join against #keys returns a duplicated row for each repeated key. With an
		/// empty list it returns an empty result.
		/// </summary>
		public List<LU_RightsGroupDataModel> GetAll(List<short> keys)
		{
			var dataModels = new List<LU_RightsGroupDataModel>();
			
			var sql = @"
SELECT 
    LU_RightsGroup.* 
FROM 
    LU_RightsGroup WITH (NOLOCK)
INNER JOIN #keys ON
    LU_RightsGroup.RightsGroupid = #keys.RightsGroupid
";
			// The table create, the bulk copy and the join all use one connection. A #-prefixed
			// temp table is only visible to the session that made it.
			using (var dc = _dataContextFactory.Invoke())
			{
				var conn = dc.GetAdminConnection();

				using (var bulkCopy = new System.Data.SqlClient.SqlBulkCopy(conn))
				{

					var dataTable = new DataTable();

					var col = dataTable.Columns.Add("RightsGroupid", typeof(System.Int16));
					col.AllowDBNull = false; 
					col.Unique = false;

					// This runs before WriteToServer, because the bulk copy needs #keys to exist
					// already.
					using (var createTableCmd = new System.Data.SqlClient.SqlCommand(dataTable.BuildSqlCreateTableStatement("keys"), conn))
					{
						createTableCmd.ExecuteNonQuery();
					}

					foreach (var key in keys)
					{
						var row = dataTable.NewRow();
			
						row["RightsGroupid"] = key;

						dataTable.Rows.Add(row);
					}
			
					bulkCopy.DestinationTableName = "#keys";
					bulkCopy.WriteToServer(dataTable);
				}


				// The join runs after the bulk copy block ends, so all keys have been written to
				// #keys.
				using (var cmd = new System.Data.SqlClient.SqlCommand(sql, conn))
				{
					using (var reader = cmd.ExecuteReader())
					{
						while(reader.Read())
						{
							var data = ToDataModel(reader);
							dataModels.Add(data);
						}
					}
				}
			}
			return dataModels;
		}

		public List<short> GetAllKeys()
		{
			var keys = new List<short>();
			
			var sql = @"
SELECT 
    RightsGroupid 
FROM 
    LU_RightsGroup WITH (NOLOCK)
";
			using (var dc = _dataContextFactory.Invoke())
			{
				var conn = dc.GetAdminConnection();
				using (var cmd = new System.Data.SqlClient.SqlCommand(sql, conn))
				{
					using (var reader = cmd.ExecuteReader())
					{
						while(reader.Read())
						{
							// Ordinal 0 is safe here because the select returns only
							// RightsGroupid.
							var key = reader.GetShort(0);
							keys.Add(key);
						}
					}
				}
			}

			return keys;
		}

		/// <summary>
		/// Only the first matching row is mapped. Null means no row has that id.
		/// </summary>
		public LU_RightsGroupDataModel Get(short rightsGroupid)
		{
			
			var sql = @"
select 
    * 
from 
    LU_RightsGroup with (NOLOCK) 
where 
    RightsGroupid = @RightsGroupid;
";
			
			using (var dc = _dataContextFactory.Invoke())
			{
				var conn = dc.GetAdminConnection();
				using (var cmd = new System.Data.SqlClient.SqlCommand(sql, conn))
				{
					cmd.AddWithValue("@RightsGroupid", rightsGroupid);

					using (var reader = cmd.ExecuteReader())
					{
						if (reader.Read())
						{
							return ToDataModel(reader);
						}
					}
				}
			}
			return null;

		}

		/// <summary>
		/// The base query and the OrderBy callback go to PagingHelper, and the page number and size
		/// are bound as parameters.
		/// </summary>
		public List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint)
		{
			var keys = new List<short>();
			
			var sql = PagingHelper.AddPagingClause(@"
SELECT 
    RightsGroupid 
FROM 
    LU_RightsGroup WITH (NOLOCK)
", sortHint, OrderBy);

			using (var dc = _dataContextFactory.Invoke())
			{
				var conn = dc.GetAdminConnection();
				using (var cmd = new System.Data.SqlClient.SqlCommand(sql, conn))
				{
					PagingHelper.AddPagingParameters(cmd, pageNumber, pageSize);

					using (var reader = cmd.ExecuteReader())
					{
						while(reader.Read())
						{
							var key = reader.GetShort(0);
							keys.Add(key);
						}
					}
				}
			}
			return keys;
		}

		/// <summary>
		/// sortHint is ignored, so pages are always ordered by RightsGroupid. This fixed order
		/// keeps page boundaries the same from call to call.
		/// </summary>
		private string OrderBy(SortHint sortHint)
		{
			return " order by RightsGroupid ";
		}

		/// <summary>
		/// Rights is read first, before the other columns, through the chunked byte reader.
		/// </summary>
		private LU_RightsGroupDataModel ToDataModel(System.Data.SqlClient.SqlDataReader reader)
		{
			var rightBytes = GetRightBytes(reader);
			var lU_RightsGroup = new LU_RightsGroupDataModel
			{
				RightsGroupid = reader.GetShort("RightsGroupid"),
				Title = reader.GetString("Title"),
				Rights = rightBytes,
				dbflag = reader.GetNullableShort("dbflag"),
				lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
				Description = reader.GetString("Description")
			};
			return lU_RightsGroup;
		}

		/// <summary>
		/// Always returns a buffer of at least 32 bytes; GetBytes with a null buffer gives the
		/// total field length.
		/// </summary>
		private static byte[] GetRightBytes(System.Data.SqlClient.SqlDataReader reader)
		{
			var rightOrdinal = reader.GetOrdinal("Rights");
			// The null buffer makes GetBytes return the field's total length, and that length
			// bounds the loop below.
			var bufferSize = reader.GetBytes(rightOrdinal, 0, null, 0, 0);
			var rightByes = new byte[Math.Max(32L, bufferSize)];
			long retrieved = 0;
			// For example, a 64-byte field gives reads at offsets 0 and 32, and retrieved reaches
			// 64, which ends the loop. A 10-byte field gives a 32-byte buffer and one read of 10
			// bytes, so the other 22 bytes stay zero.
			for (int startIndex = 0; retrieved < bufferSize; startIndex += 32)
			{
				var length = startIndex;
				// The field offset and the buffer offset step together, so each chunk lands at the
				// same position it holds in the column.
				retrieved += reader.GetBytes(rightOrdinal, startIndex, rightByes, length, 32);
			}
			return rightByes;
		}
	}
}
