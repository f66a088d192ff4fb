/*
 * Provides the same trial balance bin operations over XML data sets stored as files under XmlPath.
 * The version check always passes, and the trigger bypass and integrity check do nothing, so only
 * deletion and sectioning do real work. Deletion removes one trial balance's rows table by table
 * through DeleteDataSet. Whether a table is sectioned depends on whether split files for it exist
 * on disk, and the row thresholds, section count and modulo filter repeat the values used by the
 * SQL layer.
 */
using System.Linq;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using System.IO;

namespace Galdalin.TrialBalance.Sync.DataAccessLayer
{
	public class XmlTbBinDataAccessLayer : XmlDataAccessLayer, ITbBinDataAccessLayer
	{
		[ExceptionTrace]
		public XmlTbBinDataAccessLayer(string xmlPath, string xmlName)
			: base(xmlPath, xmlName)
		{
		}

		#region ITbBinDataAccessLayer Members

		/// <summary>
		/// Always reports success with an empty error message, so a version check never blocks a
		/// file-based sync.
		/// </summary>
		[ExceptionTrace]
		[FunctionTrace]
		public bool CheckMinimumVersionsForSync(out string errorMessage)
		{
			errorMessage = string.Empty;
			return true;
		}

		[ExceptionTrace]
		[FunctionTrace]
		public void CreateTriggerByPass()
		{
		}

		[ExceptionTrace]
		[FunctionTrace]
		public void DeleteTriggerByPass()
		{
		}

		[ExceptionTrace]
		[FunctionTrace]
		public void DeleteTrialBalanceBinRecords(long trialbalanceId)
		{
			// If there are more dependencies with the tables mentioned below
			// refer to the list organized in the stored procedure USP_TB_Bin_DeleteTrialBalance
			DeleteDataSet("WriteUpYearBeginningBalance", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("OtherBalance", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("ClientBalance", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("CommonBalance", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("MapAccountGrouping", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("WriteUpJournalEntry", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("JournalEntryDetail", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("WorkPaperReferenceText", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("ViewColumns", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("JournalEntryHeader", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("Account", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("luForeignCurrencyExchangeRateType", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("Division", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("Grouping", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("Consolidation", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("BalanceTypePeriodMapping", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("RptLeadSheetFormat", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("RatioClass", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("AccountClass", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("Period", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("WriteUpJournalSetting", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("TrialBalanceLinkFormula", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("ViewList", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("WriteUpJournalType", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("GroupingList", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("AccountType", "TrialBalanceIntID = " + trialbalanceId.ToString());
			DeleteDataSet("PriorPeriod", "TrialBalanceIntID = " + trialbalanceId.ToString());
			// TrialBalance is deleted last, after every table listed above that carries its ID;
			// for ID 42 each filter reads TrialBalanceIntID = 42.
			DeleteDataSet("TrialBalance", "TrialBalanceIntID = " + trialbalanceId.ToString());
		}

		[ExceptionTrace]
		[FunctionTrace]
		public void CheckReferencialIntegrity(long trialbalanceId)
		{
		}

		#endregion

		[ExceptionTrace]
		public override int GetSectionCount(string tableName, ISubsetPattern subset)
		{
			switch (tableName)
			{
            case "CommonBalance":
            case "OtherBalance":
            case "ClientBalance":
                // With XmlName tb, CommonBalance matches any file whose name starts with
                // tb_CommonBalance; if one exists the table is treated as split into 10 sections,
                // otherwise as one. Directory.GetFiles throws if XmlPath does not exist.
                if (!Directory.GetFiles(XmlPath, XmlName + "_" + tableName + "*").Any())
                    return 1;
                return 10;
            // Same test as the balance tables, written with the branches reversed.
            case "MapAccountGrouping":
                if (Directory.GetFiles(XmlPath, XmlName + "_" + tableName + "*").Any())
                    return 10;
                else
                    return 1;
			default:
				return base.GetSectionCount(tableName, subset);
			}
		}

		[ExceptionTrace]
		protected override int GetSectionAtRowCount(string tableName)
		{
			// Row-count thresholds handed to the base class; they match the values
			// SqlTbBinDataAccessLayer.GetSectionCount compares against for the same tables.
			switch (tableName)
			{
			case "CommonBalance":
				return 125000;
			case "OtherBalance":
			case "MapAccountGrouping":
				return 75000;
			case "ClientBalance":
				return 200000;
			default:
				return base.GetSectionAtRowCount(tableName);
			}
		}

		[ExceptionTrace]
		protected override int GetSectionCountWhenSectioned(string tableName)
		{
			// Ten sections per split table, matching the divisor of 10 in GetSectionFilter and the
			// 10 returned by GetSectionCount.
			switch (tableName)
			{
			case "CommonBalance":
			case "OtherBalance":
			case "ClientBalance":
				return 10;
			case "MapAccountGrouping":
				return 10;
			default:
				return base.GetSectionCountWhenSectioned(tableName);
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
				// Unlike the SQL filter, the column is not table-qualified; section 3 yields
				// AccountIntID % 10 = 3, selecting non-negative IDs that end in 3.
				return "AccountIntID % 10 = " + section;
			case "MapAccountGrouping":
                return string.Format("AccountIntID % {0} = {1}", 10, section);
            default:
				return base.GetSectionFilter(tableName, section);
			}
		}
	}
}
