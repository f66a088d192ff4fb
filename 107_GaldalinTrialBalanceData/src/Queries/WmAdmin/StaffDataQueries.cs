/*
 * Looks up one staff record in the admin database by its guid and maps that row, column by column,
 * into a StaffDataModel. Get creates and disposes its own data context and runs a single
 * parameterized query. It then hands the reader, positioned on the current row, to ToDataModel,
 * which reads each column by name.
 */
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using System;
using System.Data.SqlClient;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Infrastructure;
using System.Linq;

namespace Galdalin.TrialBalance.Data.Queries.WmAdmin
{
	public class StaffDataQueries : IStaffDataQueries
	{
		private readonly Func<ISQLWMDataContext> _dataContextFactory;

		public StaffDataQueries(Func<ISQLWMDataContext> dataContextFactory)
		{
			_dataContextFactory = dataContextFactory;
		}

		[Log]
		public StaffDataModel Get(Guid staffGuid)
		{
			using (ISQLWMDataContext dataContext = _dataContextFactory())
			{
				var adminConnection = dataContext.GetAdminConnection();
				using (var cmd = new SqlCommand(
					@"

select 
    *
from 
    Staff with (NOLOCK) 
where 
    staffguid = @staffguid
",
					adminConnection)
				)
				{
					// The guid is sent as a command parameter, so the SQL text stays the same for
					// every lookup.
					cmd.AddWithValue("@staffguid", staffGuid);
					using (SqlDataReader reader = cmd.ExecuteReader())
					{
						// Only the first row is mapped, and when no staff row has that guid the
						// caller receives null instead of an exception.
						if (reader.Read())
						{
							return ToDataModel(reader);
						}
						else
						{
							return null;
						}
					}
				}
			}
		}

		/// <summary>
		/// Expects the reader to be positioned on a row whose columns include every name read
		/// below. It reads field values only and never advances the reader, so the caller decides
		/// when Read is called and which row is mapped.
		/// </summary>
		private StaffDataModel ToDataModel(SqlDataReader reader)
		{
			return new StaffDataModel()
			{
				active = reader.GetBool("active"),
				archive = reader.GetString("archive"),
				ARMLoginID = reader.GetString("ARMLoginID"),
				ARMPassword = reader.GetString("ARMPassword"),
				builtin = reader.GetBool("builtin"),
				createdby = reader.GetGuid("createdby"),
				createddate = reader.GetDateTime("createddate"),
				dbflag = reader.GetNullableShort("dbflag"),
				departmentid = reader.GetShort("departmentid"),
				firstname = reader.GetString("firstname"),
				HomeCFRServer = reader.GetNullableGuid("HomeCFRServer"),
				homeemail = reader.GetString("homeemail"),
				jobtitle = reader.GetString("jobtitle"),
				lastchangeddate = reader.GetDateTime("lastchangeddate"),
				lastchangedby = reader.GetGuid("lastchangedby"),
				lastname = reader.GetString("lastname"),
				login = reader.GetString("login"),
				machinename = reader.GetString("machinename"),
				middlename = reader.GetString("middlename"),
				NextGenSSOAccountNo = reader.GetString("NextGenSSOAccountNo"),
				NextGenSSOLoginID = reader.GetString("NextGenSSOLoginID"),
				NextGenSSOPassword = reader.GetString("NextGenSSOPassword"),
				PortalLoginID = reader.GetString("PortalLoginID"),
				PortalPassword = reader.GetString("PortalPassword"),
				personaltitle = reader.GetString("personaltitle"),
				pwd = reader.GetString("pwd"),
				ssn = reader.GetString("ssn"),
				staffguid = reader.GetGuid("staffguid"),
				staffinitial = reader.GetString("staffinitial"),
				stafftitleid = reader.GetShort("stafftitleid"),
				version = reader.GetNullableDouble("version"),
				workemail = reader.GetString("workemail"),
			};
		}
	}
}
