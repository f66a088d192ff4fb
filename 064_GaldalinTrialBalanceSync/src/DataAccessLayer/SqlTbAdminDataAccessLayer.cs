/*
 * Reads and writes trial-balance admin records in a SQL Server admin database, using the
 * connection and transaction held by the base class. Creating a record inserts it at version -1
 * and binds it to the active bin. Lookups map a trial-balance GUID to its integer id, bin database
 * name or sync version. UpdateSyncVersion compares a checksum of the update times with the stored
 * sync stamp and raises Version when they differ, so GetSyncVersion then returns a higher number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;

namespace Galdalin.TrialBalance.Sync.DataAccessLayer
{
	public class SqlTbAdminDataAccessLayer : SqlDataAccessLayer, ITbAdminDataAccessLayer
	{
		public SqlTbAdminDataAccessLayer( string strComputerName, bool bLocalOrCentral )
		{
			ComputerName = strComputerName;
			// A true flag selects TB_LocalAdmin and false selects TB_CentralAdmin.
			DatabaseName = bLocalOrCentral == true ? "TB_LocalAdmin" : "TB_CentralAdmin";
			ConnectionString = GetConnectionString(false);
		}
		#region IDataAccessLayer and DataAccessLayerBase members

		protected override string VersionCompatibilityKey
		{
			get { return "Tb_Admin_Sync"; }
		}

		#endregion

		#region ITbAdminDataAccessLayer Members

		public void CreateTrialBalanceAdminRecord(string trialbalanceGuid)
		{
			// One row is inserted per BinConfiguration row, so an empty BinConfiguration creates
			// nothing. For example, a single row with ActiveBinIntID 3 yields BinIntID 3 and
			// Version -1.
			using (SqlCommand cmd = new SqlCommand(@"
INSERT INTO dbo.TrialBalance (TrialBalanceGuid, BinIntID, Version) SELECT @1, ActiveBinIntID, -1 FROM dbo.BinConfiguration", Connection, Transaction))
			{
				cmd.Parameters.AddWithValue("@1", trialbalanceGuid);
				cmd.ExecuteNonQuery();
			}
		}
		
		public void DeleteTrialBalanceAdminRecords(string trialbalanceGuid)
		{
			// The child rows go first because their subquery finds the integer id through the
			// TrialBalance row, which must still exist at that point.
			using (SqlCommand cmd = new SqlCommand(@"
DELETE TrialBalanceLastUpdate FROM TrialBalanceLastUpdate WHERE TrialBalanceIntID IN (SELECT TrialBalanceIntID FROM TrialBalance WHERE TrialBalanceGuid = @1) 
DELETE TrialBalance WHERE TrialBalanceGuid = @1", Connection, Transaction))
			{
				cmd.Parameters.AddWithValue("@1", trialbalanceGuid);
				cmd.ExecuteNonQuery();
			}
		}
		
		public void GetTrialBalanceInfo(string trialbalanceGuid, out long trialbalanceId, out string binDbName)
		{
			DataTable resultSet = new DataTable("TrialBalance");
			using (SqlCommand cmd = new SqlCommand("dbo.USP_TB_Admin_BinNameTbIdByGuidSel", Connection, Transaction))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.AddWithValue("@i_uTrialBalanceGuid", trialbalanceGuid);
				using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
					resultSet.Load(sqlDataReader);
			}
			// An unknown GUID yields id 0 and an empty bin name rather than an exception.
			if (resultSet.Rows.Count > 0)
			{
				// Converting through the string form accepts whatever integer type the procedure
				// returns.
				trialbalanceId = Convert.ToInt64(resultSet.Rows[0]["TrialBalanceIntID"].ToString());
				binDbName = resultSet.Rows[0]["DatabaseName"].ToString();
			}
			else
			{
				trialbalanceId = 0;
				binDbName = string.Empty;
			}
		}
		
		public int GetSyncVersion(string trialbalanceGuid)
		{
			DataTable resultSet = new DataTable("TrialBalance");
			using (SqlCommand cmd = new SqlCommand(@"
SELECT Version 
FROM TrialBalance 
WHERE TrialBalanceGuid = @1", Connection, Transaction))
			{
				cmd.Parameters.AddWithValue("@1", trialbalanceGuid);
				using (SqlDataReader sqlDataReader = cmd.ExecuteReader())
					resultSet.Load(sqlDataReader);
			}
			// An unknown GUID returns 0, which differs from the -1 given to a newly created
			// record.
			if (resultSet.Rows.Count > 0)
				return (int)resultSet.Rows[0]["Version"];
			else
				return 0;
		}
		
		public bool UpdateSyncVersion(string trialbalanceGuid)
		{
			DataTable syncInfoTable = new DataTable("TrialBalance");
			// Summing the update times as floats and casting back gives one checksum per trial
			// balance. Because of the inner join, a trial balance with no TrialBalanceLastUpdate
			// rows returns no row, and the method returns false.
			using (SqlCommand syncInfoCommand = new SqlCommand(@"
SELECT CAST(SUM(CAST(TrialBalanceLastUpdate.LastUpdatedDtTm as FLOAT)) AS DATETIME) AS LastUpdated, CAST(SyncLastUpdated AS DATETIME) AS SyncLastUpdated
FROM TrialBalance INNER JOIN TrialBalanceLastUpdate ON TrialBalance.TrialBalanceIntID = TrialBalanceLastUpdate.TrialBalanceIntID
WHERE TrialBalanceGuid = @1 GROUP BY SyncLastUpdated", Connection, Transaction))
			{
				syncInfoCommand.Parameters.AddWithValue("@1", trialbalanceGuid);
				using (SqlDataReader sqlDataReader = syncInfoCommand.ExecuteReader())
					syncInfoTable.Load(sqlDataReader);
			}

			if( syncInfoTable.Rows.Count > 0 )
			{
				DateTime lastUpdated = (DateTime)syncInfoTable.Rows[0]["LastUpdated"];
				DateTime syncLastUpdated = (DateTime)syncInfoTable.Rows[0]["SyncLastUpdated"];
				// Only date, hour, minute and second are compared, so sub-second drift does not
				// count as a change; for example, 10:15:30.2 against 10:15:30.9 does not bump the
				// version.
				if (lastUpdated.Second != syncLastUpdated.Second || lastUpdated.Minute != syncLastUpdated.Minute ||
					lastUpdated.Hour != syncLastUpdated.Hour || lastUpdated.Date != syncLastUpdated.Date)
				{
					// The SQL recomputes the same float sum, stores it as the new sync stamp and
					// increments Version in the same transaction.
					using (SqlCommand updateCommand = new SqlCommand(@"
DECLARE @LastUpdated FLOAT 

SELECT @LastUpdated = SUM(CAST(TrialBalanceLastUpdate.LastUpdatedDtTm as FLOAT)) 
FROM TrialBalance INNER JOIN TrialBalanceLastUpdate ON TrialBalance.TrialBalanceIntID = TrialBalanceLastUpdate.TrialBalanceIntID
WHERE TrialBalanceGuid = @1 GROUP BY SyncLastUpdated

UPDATE TrialBalance SET SyncLastUpdated = @LastUpdated, Version = Version + 1
WHERE TrialBalanceGuid = @1", Connection, Transaction))
					{
						updateCommand.Parameters.AddWithValue("@1", trialbalanceGuid);
						updateCommand.ExecuteNonQuery();
					}
					return true;
				}
			}
			return false;
		}

		public ITbBinDataAccessLayer GetBinDalByDatabaseName(string databaseName)
		{
			return new SqlTbBinDataAccessLayer(ComputerName, databaseName);
		}

		/// <summary>
		/// This explicit interface member forwards to the base class check.
		/// </summary>
		bool ITbAdminDataAccessLayer.CheckMinimumVersionsForSync(out string errorMessage)
		{
			return base.CheckMinimumVersionsForSync(out errorMessage);
		}

		#endregion
	}
}
