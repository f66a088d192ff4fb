/*
 * Keeps the same trial-balance admin records in a DataSet cached from XML files in a folder, built
 * on the base class's Load, GetData, DeleteDataSet and HasChanges. Creating a record builds the
 * TrialBalance table schema on first use and assigns the next integer id. Lookups filter that
 * table by GUID through a subset pattern. The bin name depends on which XML file exists. The
 * version check always passes, and UpdateSyncVersion always returns false without changing
 * anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;

namespace Galdalin.TrialBalance.Sync.DataAccessLayer
{
	public class XmlTbAdminDataAccessLayer : XmlDataAccessLayer, ITbAdminDataAccessLayer
	{
		public XmlTbAdminDataAccessLayer(string xmlPath)
			: base(xmlPath, "TB_Admin")
		{
		}
		public bool CheckMinimumVersionsForSync(out string errorMessage)
		{
			errorMessage = string.Empty;
			return true;
		}
		#region ITbAdminDataAccessLayer Members

		public void CreateTrialBalanceAdminRecord(string trialbalanceGuid)
		{
			// The cache is loaded before CachedData is read or extended.
			Load();
			long intID = 1;

			// The first record defines the columns and the primary key, and its id stays 1.
			if (!CachedData.Tables.Contains("TrialBalance"))
			{
				CachedData.Tables.Add("TrialBalance");
				CachedData.Tables["TrialBalance"].Columns.Add("TrialBalanceIntID", typeof(long));
				CachedData.Tables["TrialBalance"].Columns.Add("TrialBalanceGuid", typeof(Guid));
				CachedData.Tables["TrialBalance"].Columns.Add("Name", typeof(string));
				CachedData.Tables["TrialBalance"].Columns.Add("TrialBalanceTypeIntID", typeof(short));
				CachedData.Tables["TrialBalance"].Columns.Add("BinIntID", typeof(short));
				CachedData.Tables["TrialBalance"].Columns.Add("CreatedDtTm", typeof(DateTime));
				CachedData.Tables["TrialBalance"].Columns.Add("LastUpdatedDtTm", typeof(DateTime));
				CachedData.Tables["TrialBalance"].Columns.Add("Version", typeof(int));
				CachedData.Tables["TrialBalance"].Columns.Add("SyncLastUpdated", typeof(double));

				CachedData.Tables["TrialBalance"].PrimaryKey = new DataColumn[] { CachedData.Tables["TrialBalance"].Columns["TrialBalanceIntID"] };
			}
			else
			{
				// The next id is the highest existing id plus one; for example, ids 1, 2 and 5
				// give 6.
				DataRow[] dr = CachedData.Tables["TrialBalance"].Select(null, "TrialBalanceIntID DESC");
				if (dr.Length > 0) intID = (long)dr[0]["TrialBalanceIntID"] + 1;
			}

			DataRow newRow = CachedData.Tables["TrialBalance"].NewRow();
			newRow["TrialBalanceIntID"] = intID;
			// A string that is not a GUID throws here, before any row is added.
			newRow["TrialBalanceGuid"] = new Guid(trialbalanceGuid);
			// These starting values match the SQL insert, and the remaining columns stay null.
			newRow["Version"] = -1;
			newRow["SyncLastUpdated"] = 0;
			CachedData.Tables["TrialBalance"].Rows.Add(newRow);

			// The new row is committed in the DataSet, and the cache is flagged as changed.
			CachedData.AcceptChanges();
			HasChanges = true;
		}
		
		public void DeleteTrialBalanceAdminRecords(string trialbalanceGuid)
		{
			ISubsetPattern tbPattern = new SubsetPattern();
			tbPattern.AddColumnValue("TrialBalanceGuid", new Guid(trialbalanceGuid));

			DataTable dt = GetData("TrialBalance", tbPattern, null, new List<string>() );
			// Only the first matching row is used.
			if (dt != null && dt.Rows.Count > 0)
			{
				long tbId = (long)dt.Rows[0]["TrialBalanceIntID"];
				// The child rows are removed before their parent, matching on the integer id.
				DeleteDataSet("TrialBalanceLastUpdate", "TrialBalanceIntID = " + tbId);
				DeleteDataSet("TrialBalance", "TrialBalanceIntID = " + tbId);
			}
		}

		public void GetTrialBalanceInfo(string trialbalanceGuid, out long trialbalanceId, out string binDbName)
		{
			trialbalanceId = 0;
			ISubsetPattern tbPattern = new SubsetPattern();
			tbPattern.AddColumnValue("TrialBalanceGuid", new Guid(trialbalanceGuid));

			DataTable dt = GetData("TrialBalance", tbPattern, null, new List<string>() );
			if (dt != null && dt.Rows.Count > 0)
			{
				trialbalanceId = (long)dt.Rows[0]["TrialBalanceIntID"];
			}
			// A shared TB_Bin.xml takes priority; otherwise the name is per trial balance, so id 7
			// gives TB_Bin_7 and an unknown GUID gives TB_Bin_0.
			if (File.Exists(Path.Combine(XmlPath, "TB_Bin.xml")))
			{
				binDbName = "TB_Bin";
			}
			else
			{
				binDbName = "TB_Bin_" + trialbalanceId; 
			}
		}

		public int GetSyncVersion(string trialbalanceGuid)
		{
			ISubsetPattern tbPattern = new SubsetPattern();
			tbPattern.AddColumnValue("TrialBalanceGuid", new Guid(trialbalanceGuid));

			DataTable dt = GetData("TrialBalance", tbPattern, null, new List<string>() );
			if (dt != null && dt.Rows.Count > 0)
				return (int)dt.Rows[0]["Version"];
			// An unknown GUID returns 0.
			return 0;
		}
		
		public bool UpdateSyncVersion(string trialbalanceGuid)
		{
			return false;
		}
		public ITbBinDataAccessLayer GetBinDalByDatabaseName(string databaseName)
		{
			// The bin layer reads from the same XML folder.
			return new XmlTbBinDataAccessLayer(XmlPath, databaseName);
		}
		#endregion
	}
}
