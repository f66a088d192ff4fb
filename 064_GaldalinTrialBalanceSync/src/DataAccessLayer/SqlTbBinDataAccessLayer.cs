/*
 * Reads and writes trial balance bin data in a SQL Server database through the base
 * SqlDataAccessLayer's Connection and Transaction, so every command here joins whatever
 * transaction is open. Deleting a trial balance and checking referential integrity are handed to
 * stored procedures, while a pair of methods creates and drops a session temporary table around
 * other work. Large balance and grouping tables are split into sections: GetSectionCount picks one
 * or ten sections from a row-count threshold per table, and GetSectionFilter turns a section
 * number into a modulo condition on AccountIntID.
 */
using System.Data.SqlClient;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;

namespace Galdalin.TrialBalance.Sync.DataAccessLayer
{
	public class SqlTbBinDataAccessLayer : SqlDataAccessLayer, ITbBinDataAccessLayer
	{
 	        public const int MapAccountGroupingSectionSize = 10;
 	        public const int MapAccountGroupingMustSectionThreshold = 75000;
 	        public const string MapAccountGroupingTableName = "MapAccountGrouping";
 
		[ExceptionTrace]
		public SqlTbBinDataAccessLayer(string computerName, string binDatabaseName)
		{
			ComputerName = computerName;
			DatabaseName = binDatabaseName;
			ConnectionString = GetConnectionString(false);
		}

		protected override string VersionCompatibilityKey
		{
			[ExceptionTrace]
			[FunctionTrace(Timer = true)]
			get
			{
				return "Tb_Bin_Sync";
			}
		}

		[ExceptionTrace]
		[FunctionTrace]
		public void CreateTriggerByPass()
		{
			// The # prefix makes this a temporary table local to the connection's session;
			// creating it twice without DeleteTriggerByPass in between raises an error, so calls
			// must be paired.
			using (var cmd = new SqlCommand("CREATE TABLE [#sync_EBD2E955-E2A9-4799-B4E6-9F9953488707] (Disabled int)", Connection, Transaction))
			{
				cmd.ExecuteNonQuery();
			}
		}

		[ExceptionTrace]
		[FunctionTrace]
		public void DeleteTriggerByPass()
		{
			using (var cmd = new SqlCommand("DROP TABLE [#sync_EBD2E955-E2A9-4799-B4E6-9F9953488707]", Connection, Transaction))
			{
				cmd.ExecuteNonQuery();
			}
		}

		[ExceptionTrace]
		[FunctionTrace]
		public void DeleteTrialBalanceBinRecords(long trialbalanceId)
		{
			using (var cmd = new SqlCommand("dbo.USP_TB_Bin_DeleteTrialBalance", Connection, Transaction))
			{
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
				// Seconds; overrides the ADO.NET default of 30 for this procedure only.
				cmd.CommandTimeout = 300;
				cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialbalanceId);

				cmd.ExecuteNonQuery();
			}
		}

		[ExceptionTrace]
		[FunctionTrace]
		public void CheckReferencialIntegrity(long trialbalanceId)
		{
			using (var cmd = new SqlCommand("dbo.USP_TB_Bin_SyncValidateReferencialIntegrities", Connection, Transaction))
			{
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
				cmd.Parameters.AddWithValue("@i_iTrialBalanceIntID", trialbalanceId);

				cmd.ExecuteNonQuery();
			}
		}

		[ExceptionTrace]
		public override int GetSectionCount(string tableName, ISubsetPattern subset)
		{
			switch (tableName)
			{
			case "CommonBalance":
				// Thresholds are strict: exactly 125000 CommonBalance rows stay in one section,
				// while 125001 give ten.
				if (GetRowCount(tableName, subset) > 125000)
					return MapAccountGroupingSectionSize;
				return 1;
			case "OtherBalance":
				if (GetRowCount(tableName, subset) > MapAccountGroupingMustSectionThreshold)
					return MapAccountGroupingSectionSize;
				return 1;
			case "ClientBalance":
				if (GetRowCount(tableName, subset) > 200000)
					return MapAccountGroupingSectionSize;
				return 1;
			case MapAccountGroupingTableName:
				if (GetRowCount(tableName, subset) > MapAccountGroupingMustSectionThreshold)
					return MapAccountGroupingSectionSize;
				return 1;
			default:
				return base.GetSectionCount(tableName, subset);
			}
		}

		[ExceptionTrace]
		protected override string GetSectionFilter(string tableName, int section)
		{
			switch (tableName)
			{
			case "CommonBalance":
			case "OtherBalance":
			case "ClientBalance":
				// Section n holds rows whose AccountIntID leaves remainder n, e.g. AccountIntID 37
				// falls in section 7; the literal 10 must equal MapAccountGroupingSectionSize, the
				// count GetSectionCount returns for these tables, or rows would be missed or
				// sections left empty.
				return string.Format("{0}.AccountIntID % 10 = {1}", tableName, section);
			case MapAccountGroupingTableName:
				return string.Format("{0}.AccountIntID % {1} = {2}", tableName, MapAccountGroupingSectionSize, section);
			default:
				return base.GetSectionFilter(tableName, section);
			}
		}

		#region ITbBinDataAccessLayer Members

		[ExceptionTrace]
		[FunctionTrace]
		bool ITbBinDataAccessLayer.CheckMinimumVersionsForSync(out string errorMessage)
		{
			return base.CheckMinimumVersionsForSync(out errorMessage);
		}

		#endregion
	}
}
