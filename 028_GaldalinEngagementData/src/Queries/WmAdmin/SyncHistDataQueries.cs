/*
 * Loads the SyncHist rows for one SyncHistGuid from the admin database and maps each into a
 * SyncHistDataModel. GetAll builds a fresh data context from the stored factory, runs a
 * parameterised NOLOCK select, and passes every row to ToSyncHistDataModel before the context is
 * disposed.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.DataModels.WmBin;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
	/// <summary>
	/// Query extension for Sync History.
	/// </summary>
	public class SyncHistDataQueries : ISyncHistDataQueries
	{
		/* ---------------------------------------------------------------------- */
		/*                            Member Vars                                 */
		/* ---------------------------------------------------------------------- */
		private readonly Func<ISqlDataContext> _dataContextFactory;

		/* ---------------------------------------------------------------------- */
		/*                               Constructor                              */
		/* ---------------------------------------------------------------------- */
		/// <summary>
		/// Constructs an instance of this object.
		/// </summary>
		/// <param name="dataContextFactory">A factory that can produce an IDataContext instance.</param>
		public SyncHistDataQueries(Func<ISqlDataContext> dataContextFactory)
		{
			// The factory is stored without being called, and every GetAll call creates and
			// disposes its own context.
			_dataContextFactory = dataContextFactory;
		}

		/// <summary>
		/// Gets all the syncHistDataModels for a syncHistGuid.
		/// </summary>
		/// <param name="syncHistGuid">The syncHistGuid to filter.</param>
		/// <returns>Returns a new list of syncHistDataModels.</returns>
		public List<SyncHistDataModel> GetAll(Guid syncHistGuid)
		{
			var retVal = new List<SyncHistDataModel>();

			using (var dataContext = _dataContextFactory())
			{
				// The guid is passed as a parameter and never becomes part of the SQL text. NOLOCK
				// reads may include rows that are not yet committed.
				const string selectSql = @"
select 
    * 
from 
    SyncHist with (NOLOCK) 
where 
    SyncHistGuid = @SyncHistGuid;
";

				var connection = dataContext.GetAdminConnection();
				using (var command = new SqlCommand(selectSql, connection))
				{
					// The explicit object cast hands the guid to AddWithValue as a boxed value.
					command.AddWithValue("@SyncHistGuid", (object)syncHistGuid);
					using (var reader = command.ExecuteReader())
					{
						// All matching rows are collected, not only the first. When nothing
						// matches, the list comes back empty rather than null.
						while (reader.Read())
						{
							var dataModel = ToSyncHistDataModel(reader);
							retVal.Add(dataModel);
						}
					}
				}
			}

			return retVal;
		}

		private SyncHistDataModel ToSyncHistDataModel(SqlDataReader reader)
		{
			// Fields are read by column name, so select * works whatever the column order.
			// FileRoomType and InitiateSource go through the nullable bool reader and SuccessFlag
			// through the nullable short reader, while Description and both guids use the plain
			// readers.
			return new SyncHistDataModel
			{
				Description = reader.GetString("Description"),
				FileRoomGuid = reader.GetGuid("FileRoomGuid"),
				FileRoomType = reader.GetNullableBool("FileRoomType"),
				InitiateSource = reader.GetNullableBool("InitiateSource"),
				LastSyncDate = reader.GetNullableDateTime("LastSyncDate"),
				SuccessFlag = reader.GetNullableShort("SuccessFlag"),
				SyncHistGuid = reader.GetGuid("SyncHistGuid")
			};
		}
	}
}
