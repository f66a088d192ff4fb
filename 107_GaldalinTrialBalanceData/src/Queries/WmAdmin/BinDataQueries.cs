/*
 * Reads every bin database name from the admin database's bin table. Each call opens its own data
 * context and disposes it when the query finishes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Data.Queries.WmAdmin
{
	public class BinDataQueries : IBinDataQueries
	{
		private readonly Func<ISQLWMDataContext> _dataContextFactory;

		public BinDataQueries(Func<ISQLWMDataContext> dataContextFactory)
		{
			_dataContextFactory = dataContextFactory;
		}

		[Log]
		public List<string> GetAllBinDatabaseNames()
		{
			// Names are added in the order the reader returns them, and an empty bin table yields
			// an empty list rather than null.
			var ret = new List<string>();
			using (ISQLWMDataContext dataContext = _dataContextFactory())
			{
				var adminConnection = dataContext.GetAdminConnection();
				using (var cmd = new SqlCommand(
					@"select BinDBName from bin;",
					adminConnection))
				{
					using (SqlDataReader reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							ret.Add(reader.GetValue(0).ToString());
						}
					}
				}
			}

			return ret;
		}
	}
}
