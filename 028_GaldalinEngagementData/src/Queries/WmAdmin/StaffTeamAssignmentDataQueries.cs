/*
 * Reads Staff_Team rows, the links between staff and teams, from the admin database and turns each
 * one into a Staff_TeamDataModel. Both GetAll overloads follow the same path: create a data
 * context from the stored factory, run a NOLOCK select filtered on one guid column, map every row
 * through ToDataModel, and return the list after the context is disposed. Calls share nothing but
 * the factory, so they need no particular order.
 */
#nullable disable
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
	/// <summary>
	/// Query extension for Staff_Teams.
	/// </summary>
	public class StaffTeamAssignmentDataQueries : IStaffTeamAssignmentDataQueries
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
		public StaffTeamAssignmentDataQueries(Func<ISqlDataContext> dataContextFactory)
		{
			// The factory is only stored here, and each query calls it anew, so an instance holds
			// no open connection between calls.
			_dataContextFactory = dataContextFactory;
		}

		/* ---------------------------------------------------------------------- */
		/*                               Public Methods                           */
		/* ---------------------------------------------------------------------- */
		/// <summary>
		/// This method will return all Staff_Team relations records for the specified team
		/// </summary>
		/// <returns>A list of DataModels</returns>
		public List<Staff_TeamDataModel> GetAll(TeamGuid teamGuid)
		{
			var retVal = new List<Staff_TeamDataModel>();

			// The context lives only for this query. Rows are copied into retVal inside it, so the
			// returned list is still usable after disposal.
			using (var dataContext = _dataContextFactory())
			{

				// NOLOCK lets the read go ahead without waiting on locks, but it may return links
				// that are not yet committed.
				const string selectSql = @"
select 
    * 
from 
    Staff_Team with (NOLOCK) 
where 
    teamguid = @teamGuid
";

				var cnn = dataContext.GetAdminConnection();
				using (var cmd = new SqlCommand(selectSql, cnn))
				{
					cmd.AddWithValue("@teamGuid", teamGuid);
					using (var reader = cmd.ExecuteReader())
					{
						// A team with no staff links gives an empty list, not null.
						while (reader.Read())
						{
							var dm = ToDataModel(reader);
							retVal.Add(dm);
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// This method will return all Staff_Team relations records for the specified staff
		/// </summary>
		/// <returns>A list of DataModels</returns>
		public List<Staff_TeamDataModel> GetAll(StaffGuid staffguid)
		{
			var retVal = new List<Staff_TeamDataModel>();

			using (var dataContext = _dataContextFactory())
			{

				// This is the same query as the team overload but filtered on staffguid, so it
				// returns every team link of one staff member.
				const string selectSql = @"
select 
    * 
from 
    Staff_Team with (NOLOCK) 
where 
    staffguid = @staffguid
";

				var cnn = dataContext.GetAdminConnection();
				using (var cmd = new SqlCommand(selectSql, cnn))
				{
					cmd.AddWithValue("@staffguid", staffguid);
					using (var reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							var dm = ToDataModel(reader);
							retVal.Add(dm);
						}
					}
				}
			}

			return retVal;
		}

		/* ---------------------------------------------------------------------- */
		/*                               Private Methods                          */
		/* ---------------------------------------------------------------------- */
		private Staff_TeamDataModel ToDataModel(SqlDataReader reader)
		{
			// Columns are read by name, so the mapping works with select * whatever the column
			// order. dbflag and lastchangeddate use the nullable readers, while the two guid
			// columns use GetGuid.
			return new Staff_TeamDataModel
			{
				dbflag = reader.GetNullableShort("dbflag"),
				lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
				staffguid = reader.GetGuid("staffguid"),
				teamguid = reader.GetGuid("teamguid")
			};
		}
	}
}
