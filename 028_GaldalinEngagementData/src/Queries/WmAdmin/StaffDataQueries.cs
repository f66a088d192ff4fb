/*
 * Reads staff records from the Staff table of the admin database and turns each row into a
 * StaffDataModel. Each query method gets a fresh data context from the injected factory, uses that
 * context's admin connection and disposes the context before returning, so calls share no
 * connection or state. The queries that select every column pass their rows to ToDataModel, while
 * the key and paging queries read only staffguid. The keyed lookup first copies the requested keys
 * into a temporary table on the same connection and then joins Staff against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.Engagement.Data.DataModels.Common;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
	public class StaffDataQueries : IStaffDataQueries, IDataQueries<StaffGuid, StaffDataModel>
	{
		/// <summary>
		/// Invoked at the start of every query method so that each method owns and disposes its own
		/// context.
		/// </summary>
		private readonly Func<ISqlDataContext> _dataContextFactory;

		public StaffDataQueries(Func<ISqlDataContext> dataContextFactory)
		{
			_dataContextFactory = dataContextFactory;
		}

		public List<StaffDataModel> GetAll()
		{
			var dms = new List<StaffDataModel>();

			using (var context = _dataContextFactory())
			{
				var conn = context.GetAdminConnection();
				// The password is masked before the connection string reaches the trace.
				GaldalinTrace.WriteLine("ConnectionString: " + RedactConnectionString(conn));

				using (var cmd = new SqlCommand(@"
select 
    *
from 
    Staff with (NOLOCK) 
", conn))
				using (var reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						var dm = ToDataModel(reader);
						dms.Add(dm);
					}
				}

			}

			return dms;
		}

		public List<StaffDataModel> GetAll(List<StaffGuid> keys)
		{
			var dms = new List<StaffDataModel>();

			using (var context = _dataContextFactory())
			{
				var conn = context.GetAdminConnection();
				// The bulk copy, the create statement and the join must all use the same
				// connection, because a #-prefixed temporary table is visible only to the session
				// that created it.
				using (var bcp = new SqlBulkCopy(conn))
				{
					var dt = new DataTable();

					var cguid = dt.Columns.Add("staffguid", typeof(Guid));
					cguid.AllowDBNull = false;
					// Duplicates are allowed, so a key passed twice returns its staff row twice
					// from the inner join. An empty key list copies no rows, and the method
					// returns an empty list.
					cguid.Unique = false;

					// This must run before WriteToServer, which needs the #keys destination table
					// to exist.
					using (var ddlcmd = new SqlCommand(dt.BuildSqlCreateTableStatement("keys"), conn))
						ddlcmd.ExecuteNonQuery();

					foreach (var k in keys)
					{
						var row = dt.NewRow();
						row["staffguid"] = (Guid)(EntityGuid)k;
						dt.Rows.Add(row);
					}

					bcp.DestinationTableName = "#keys";
					bcp.WriteToServer(dt);

				}

				// Keys with no matching Staff row are dropped silently. Without an order by, the
				// result order does not follow the order of the keys.
				using (var cmd = new SqlCommand(@"
SELECT 
    Staff.* 
FROM 
    Staff WITH (NOLOCK)
INNER JOIN #keys ON
    Staff.staffguid = #keys.staffguid
", conn))
				using (var reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						var dm = ToDataModel(reader);
						dms.Add(dm);
					}
				}

			}

			return dms;
		}

		public List<StaffGuid> GetAllKeys()
		{
			var keys = new List<StaffGuid>();

			using (var context = _dataContextFactory())
			{
				var conn = context.GetAdminConnection();
				using (var cmd = new SqlCommand(@"
SELECT 
    staffguid 
FROM 
    Staff WITH (NOLOCK)
", conn))
				using (var reader = cmd.ExecuteReader())
				{
					while (reader.Read())
					{
						// Column 0 is staffguid, the only column selected.
						var key = (StaffGuid) reader.GetGuid(0);
						keys.Add(key);
					}
				}

			}

			return keys;
		}

		public StaffDataModel Get(StaffGuid staffGuid)
		{
			using (var context = _dataContextFactory())
			{
				var conn = context.GetAdminConnection();
				using (var cmd = new SqlCommand(@"

select 
    *
from 
    Staff with (NOLOCK) 
where 
    staffguid = @staffguid
", conn))
				{
					cmd.AddWithValue("@staffguid", (Guid)(EntityGuid)staffGuid);
					using (var reader = cmd.ExecuteReader())
					{
						// Only the first row is read. When no row matches, control falls through
						// to the null return.
						if (reader.Read())
						{
							return ToDataModel(reader);
						}
					}
				}
			}

			return null;
		}

		public string GetOldStyleDecryptedPassword(StaffGuid staffGuid)
		{
			using (var context = _dataContextFactory())
			{
				var conn = context.GetAdminConnection();
				// The script loads the stored pwd for the staff row and walks character positions
				// 1 to 16. At each position it combines the pwd character with the matching @key
				// character by bitwise XOR, appends the result only when it is non-zero, and
				// finally selects the collected string as pwd.
				using (var cmd = new SqlCommand(@"
    DECLARE @encpwd varchar(17)
	DECLARE @i INT
	DECLARE @decpwd VARCHAR(17)
	DECLARE @key VARCHAR (17)
    select @encpwd = pwd from staff with (NOLOCK) where staffguid = @staffguid;
	SELECT @key = CHAR(0) + CHAR(0) + CHAR(0) + CHAR(0) + CHAR(0) + CHAR(0) + CHAR(0) + CHAR(0) + CHAR(0) + CHAR(0) + CHAR(0) + 	CHAR(0) + CHAR(0) + CHAR(0) + CHAR(0) + CHAR(0) 
	SELECT @i = 1 SELECT @decpwd = ''
	WHILE @i < 17
	   BEGIN
	      IF (ASCII(SUBSTRING(@encpwd, @i, 1)) ^ ASCII(SUBSTRING(@key, @i, 1))) != 0
        	 SELECT @decpwd = @decpwd + CHAR(ASCII(SUBSTRING(@encpwd, @i, 1)) ^ ASCII(SUBSTRING(@key, @i, 1)))
	      SELECT @i = @i + 1
	   END
	select @decpwd  as pwd

", conn))
				{
					cmd.AddWithValue("@staffguid", staffGuid);
					using (var reader = cmd.ExecuteReader())
					{
						if (reader.Read())
						{
							// For an unknown staff key @encpwd stays NULL, so every comparison is
							// unknown and skipped. The script still returns one row holding an
							// empty string, which means the null return below is reached only when
							// no row comes back at all.
							return reader.GetString("pwd");
						}
					}
				}
			}
			return null;
		}

		public StaffDataModel GetByLogin(string login)
		{
			using (var context = _dataContextFactory())
			{
				// The null-conditional leaves a null login as null instead of throwing. Trimming
				// here mirrors the ltrim(rtrim(login)) applied to the column.
				var ltrim = login?.Trim();

				var conn = context.GetAdminConnection();
				using (var cmd = new SqlCommand(@"

select 
    *
from 
    Staff with (NOLOCK) 
where 
    ltrim(rtrim(login)) = @login
", conn))
				{
					cmd.AddWithValue("@login", ltrim);
					using (var reader = cmd.ExecuteReader())
					{
						if (reader.Read())
						{
							// Only the first match is returned. If several stored logins trim to
							// the same value, which one comes back is not defined, since there is
							// no order by.
							return ToDataModel(reader);
						}
					}
				}
			}
			return null;
		}

		public List<StaffDataModel> GetOthersByInitials(StaffGuid staffId, string initials)
		{
			var dms = new List<StaffDataModel>();

			using (var context = _dataContextFactory())
			{
				var conn = context.GetAdminConnection();
				GaldalinTrace.WriteLine("ConnectionString: " + RedactConnectionString(conn));

				// Both sides are trimmed and upper-cased, so passing " ab " finds a row whose
				// staffinitial is "AB". The staffguid filter leaves out the caller's own row.
				using (var cmd = new SqlCommand(@"
select 
    *
from 
    Staff with (NOLOCK)
where 
    staffguid != @staffId and
    upper(ltrim(rtrim(staffinitial))) = upper(ltrim(rtrim(@initials)))
", conn))
				{
					cmd.AddWithValue("@staffId", (Guid)(EntityGuid)staffId);
					cmd.AddWithValue("@initials", initials);
					using (var reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							var dm = ToDataModel(reader);
							dms.Add(dm);
						}
					}
				}

			}
			return dms;
		}

		public List<StaffGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint)
		{
			var keys = new List<StaffGuid>();

			using (var context = _dataContextFactory())
			{
				var conn = context.GetAdminConnection();
				GaldalinTrace.WriteLine("ConnectionString: " + RedactConnectionString(conn));

				using (var cmd = new SqlCommand(
					PagingHelper.AddPagingClause(@"
select 
    staffguid
from 
    Staff with (NOLOCK) 
", sortHint, OrderBy),
					conn))
				{
					cmd.AddPagingParameters(pageNumber, pageSize);
					using (var reader = cmd.ExecuteReader())
					{
						while (reader.Read())
						{
							keys.Add((StaffGuid)reader.GetGuid("staffguid"));
						}
					}
				}

			}

			return keys;
		}

		/// <summary>
		/// Any other hint, including null (null is never a StaffNameSort), falls back to ordering
		/// by staffguid.
		/// </summary>
		public string OrderBy(SortHint hint)
		{
			if (hint is StaffNameSort)
			{
				return " order by lastname, firstname ";
			}
			else
			{
				return " order by staffguid ";
			}
		}

		private static string RedactConnectionString(SqlConnection conn)
		{
			var builder = new SqlConnectionStringBuilder(conn.ConnectionString);
			// An empty password, as with integrated security, leaves the string unchanged.
			if (!string.IsNullOrEmpty(builder.Password))
				builder.Password = "*****";
			return builder.ConnectionString;
		}

		/// <summary>
		/// Looks up columns by name, so it suits only readers that select every Staff column. The
		/// pwd2 property is filled from the XMLData column.
		/// </summary>
		private StaffDataModel ToDataModel(SqlDataReader reader)
		{
			var dm = new StaffDataModel
			{
				active              = reader.GetBool(            "active"),
				archive             = reader.GetString(          "archive"),
				ARMLoginID          = reader.GetString(          "ARMLoginID"),
				ARMPassword         = reader.GetString(          "ARMPassword"),
				builtin             = reader.GetBool(            "builtin"),
				createdby           = reader.GetGuid(            "createdby"),
				createddate         = reader.GetDateTimeUtc(     "createddate"),
				dbflag              = reader.GetNullableShort(   "dbflag"),
				departmentid        = reader.GetShort(           "departmentid"),
				firstname           = reader.GetString(          "firstname"),
				HomeCFRServer       = reader.GetNullableGuid(    "HomeCFRServer"),
				homeemail           = reader.GetString(          "homeemail"),
				jobtitle            = reader.GetString(          "jobtitle"),
				lastchangeddate     = reader.GetDateTimeUtc(     "lastchangeddate"),
				lastchangedby       = reader.GetGuid(            "lastchangedby"),
				lastname            = reader.GetString(          "lastname"),
				login               = reader.GetString(          "login"),
				machinename         = reader.GetString(          "machinename"),
				middlename          = reader.GetString(          "middlename"),
				NextGenSSOAccountNo = reader.GetString(          "NextGenSSOAccountNo"),
				NextGenSSOLoginID   = reader.GetString(          "NextGenSSOLoginID"),
				NextGenSSOPassword  = reader.GetString(          "NextGenSSOPassword"),
				PortalLoginID       = reader.GetString(          "PortalLoginID"),
				PortalPassword      = reader.GetString(          "PortalPassword"),
				personaltitle       = reader.GetString(          "personaltitle"),
				pwd                 = reader.GetString(          "pwd"),
				ssn                 = reader.GetString(          "ssn"),
				staffguid           = reader.GetGuid(            "staffguid"),
				staffinitial        = reader.GetString(          "staffinitial"),
				stafftitleid        = reader.GetShort(           "stafftitleid"),
				version             = reader.GetNullableDouble(  "version"),
				workemail           = reader.GetString(          "workemail"),
				pwd2                = reader.GetString(          "XMLData"),
			};
			return dm;
		}

		/// <summary>
		/// Carries no members. Its type alone makes OrderBy sort by last name and then first name.
		/// </summary>
		public class StaffNameSort : SortHint
		{
		}
	}
}
