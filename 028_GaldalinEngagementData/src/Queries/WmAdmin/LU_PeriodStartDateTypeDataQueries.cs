/*
 * Reads rows of the LU_PeriodStartDateType lookup table from the admin database and turns each one
 * into a LU_PeriodStartDateTypeDataModel. Each call opens its own data context from the injected
 * factory, runs one parameterised query, and maps the reader rows through the private mapping
 * method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static Galdalin.CommonLibrary.Data.DataReaderExtensions;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using static Galdalin.CommonLibrary.Data.SqlClient.SqlCommandExtensions;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
	public class LU_PeriodStartDateTypeDataQueries : ILU_PeriodStartDateTypeDataQueries
	{
		private readonly Func<ISqlDataContext> _dataContextFactory;

		public LU_PeriodStartDateTypeDataQueries(Func<ISqlDataContext> dataContextFactory)
		{
			this._dataContextFactory = dataContextFactory;
		}

		/// <summary>
		/// Despite its name, it filters on the given id and returns a list. The list holds every
		/// matching row, or is empty when none match.
		/// </summary>
		public List<LU_PeriodStartDateTypeDataModel> GetAll(short periodStartDateTypeId)
		{
			var dataModels = new List<LU_PeriodStartDateTypeDataModel>();

			// NOLOCK reads without taking shared locks in SQL Server, so rows from uncommitted
			// transactions may be returned.
			var sql = @"
select 
    * 
from 
    LU_PeriodStartDateType with (NOLOCK) 
where 
    PeriodStartDateTypeID = @PeriodStartDateTypeID;
";
			
			// The list is filled completely while the reader is open, so the caller gets finished
			// models after the context is disposed.
			using (var dc = _dataContextFactory.Invoke())
			{
				var conn = dc.GetAdminConnection();
				using (var cmd = new System.Data.SqlClient.SqlCommand(sql, conn))
				{
					cmd.AddWithValue("@PeriodStartDateTypeID", periodStartDateTypeId);

					using (var reader = cmd.ExecuteReader())
					{
						while(reader.Read())
						{
							var data = ToLU_PeriodStartDateTypeDataModel(reader);
							dataModels.Add(data);
						}
					}
				}
			}
			return dataModels;
		}

		/// <summary>
		/// Columns are read by name, so their order under select * does not matter.
		/// </summary>
		private LU_PeriodStartDateTypeDataModel ToLU_PeriodStartDateTypeDataModel(System.Data.SqlClient.SqlDataReader reader)
		{
			var lU_PeriodStartDateType = new LU_PeriodStartDateTypeDataModel
			{
				dbflag = reader.GetInt("dbflag"),
				Description = reader.GetString("Description"),
				LastChangedDate = reader.GetDateTime("LastChangedDate"),
				PeriodStartDateTypeID = reader.GetShort("PeriodStartDateTypeID"),
				UseInDCDPeriod = reader.GetBool("UseInDCDPeriod"),
				UseInRetentionPeriod = reader.GetBool("UseInRetentionPeriod")
			};
			return lU_PeriodStartDateType;
		}
	}
}
