using System.Data;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Common;

namespace MELRILIX.BackupRestoreUtil
{
	/// <summary>
	/// The wizard's connection to the office server's SQL Server, with the members of SMO's ServerConnection
	/// that the wizard calls. The first commit's queries ran through System.Data.SqlClient, and so do these;
	/// every served SMO reads through Microsoft.Data.SqlClient, so SMO's own objects (Server, Restore, Backup)
	/// get a ServerConnection of SMO's, built from the same server name and login.
	/// </summary>
	public sealed class ServerConnection
	{
		// No login: Windows authentication.
		private readonly string _login;
		private readonly string _password;
		private SqlConnection _connection;

		public ServerConnection(string serverInstance)
		{
			ServerInstance = serverInstance;
		}

		public ServerConnection(string serverInstance, string login, string password)
		{
			ServerInstance = serverInstance;
			_login = login;
			_password = password;
		}

		public string ServerInstance { get; set; }

		/// <summary>Seconds a statement may run (SMO's default is 600).</summary>
		public int StatementTimeout { get; set; } = 600;

		public bool NonPooledConnection { get; set; }

		public string ConnectionString
		{
			get
			{
				var builder = new SqlConnectionStringBuilder { DataSource = ServerInstance, Pooling = !NonPooledConnection };
				if (_login == null)
					builder.IntegratedSecurity = true;
				else
				{
					builder.UserID = _login;
					builder.Password = _password;
				}
				return builder.ConnectionString;
			}
		}

		/// <summary>The fixed server roles of the login, as IS_SRVROLEMEMBER answers them.</summary>
		public FixedServerRoles FixedServerRoles
		{
			get
			{
				var roles = FixedServerRoles.None;
				using (SqlDataReader dr = ExecuteReader("SELECT IS_SRVROLEMEMBER('sysadmin'), IS_SRVROLEMEMBER('serveradmin'), IS_SRVROLEMEMBER('setupadmin'), IS_SRVROLEMEMBER('securityadmin'), IS_SRVROLEMEMBER('processadmin'), IS_SRVROLEMEMBER('dbcreator'), IS_SRVROLEMEMBER('diskadmin'), IS_SRVROLEMEMBER('bulkadmin')"))
				{
					dr.Read();
					for (int i = 0; i < 8; i++)
						if (!dr.IsDBNull(i) && dr.GetInt32(i) == 1)
							roles |= (FixedServerRoles)(1 << i);
				}
				return roles;
			}
		}

		/// <summary>Opens the connection on first use, as SMO's does.</summary>
		private SqlCommand Command(string sql)
		{
			if (_connection == null)
				_connection = new SqlConnection(ConnectionString);
			if (_connection.State != ConnectionState.Open)
				_connection.Open();
			return new SqlCommand(sql, _connection) { CommandTimeout = StatementTimeout };
		}

		public SqlDataReader ExecuteReader(string sql)
		{
			return Command(sql).ExecuteReader();
		}

		public int ExecuteNonQuery(string sql)
		{
			return ExecuteNonQuery(sql, ExecutionTypes.Default);
		}

		public int ExecuteNonQuery(string sql, ExecutionTypes executionType)
		{
			using (SqlCommand command = Command(sql))
				return command.ExecuteNonQuery();
		}

		public DataSet ExecuteWithResults(string sql)
		{
			var result = new DataSet();
			using (var adapter = new SqlDataAdapter(Command(sql)))
				adapter.Fill(result);
			return result;
		}

		public void Disconnect()
		{
			if (_connection != null)
			{
				_connection.Close();
				_connection = null;
			}
		}

		/// <summary>
		/// SMO's connection for SMO's objects, from the same server name and login, once this connection has
		/// reached the server (so a server that does not answer is reported by this client, as the queries
		/// report it).
		/// </summary>
		public static implicit operator Microsoft.SqlServer.Management.Common.ServerConnection(ServerConnection connection)
		{
			connection.Command(string.Empty).Dispose();
			var smo = connection._login == null
				? new Microsoft.SqlServer.Management.Common.ServerConnection(connection.ServerInstance)
				: new Microsoft.SqlServer.Management.Common.ServerConnection(connection.ServerInstance, connection._login, connection._password);
			smo.StatementTimeout = connection.StatementTimeout;
			smo.NonPooledConnection = connection.NonPooledConnection;
			return smo;
		}
	}
}
