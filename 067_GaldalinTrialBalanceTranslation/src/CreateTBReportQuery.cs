/*
 * Builds SQL text for report lists of a trial balance. Both methods return text without running
 * it, and each traces any exception before rethrowing it.
 */
#pragma warning disable 1591

namespace Galdalin.TrialBalance.Translation
{
	using System;
	using Galdalin.CommonLibrary.Tracing;
	using PostSharp.Extensibility;
	using PostSharp.Aspects;
	using Galdalin.CommonLibrary.Validation;
	using System.Diagnostics.CodeAnalysis;

	public static class CreateTBReportQuery
	{
		public static string SelectAllLeadsheetFormatList(System.Int32 trialbalanceid)
		{
			try
			{
				// Returns an empty string for every trialbalanceid, so no query text is produced
				// here.
				return string.Empty;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string SelectLeadsheetGroupsList(System.Int32 trialbalanceid, System.Int32 groupindexid)
		{
			try
			{
				string sql = string.Empty;

				// The select list is built in pieces, and each column ends in a comma except
				// LastUpdatedDtTm before FROM. groupindexid filters GroupingListIntID, and only
				// level-1 groupings are kept. For 7 and 3 the tail reads "TrialBalanceIntID = 7
				// AND GroupingListIntID = 3 AND GroupingLevel = 1 ORDER BY Sequence,
				// FirstLevelIndex".
				sql=@"SELECT " + "  TrialBalanceIntID, " +  "  GroupingIntID AS UID, "  +
					"  GroupingListIntID, "+ "  FirstLevelIndex AS RootID1, ";

				sql = sql + "  SecondLevelIndex, "+ "  Name, "+ "  GroupingIndex, "+ 
					"  GroupingLevel, " ;

				sql = sql + "  Sequence, "+ "  AccountClassIntID, "+ "  RatioClassIntID, "+ "  FlipTypeIntID, " ;

				sql = sql + "  FlipToGroupingIntID, "+ "  DoNotModifyFlag, "+ "  MappingTypeIntID, "+ "  CompanyOrFundCode, " ;

				sql = sql + "  FinancialStatementItemFlg, "+ "  DisplayAsLineItemInFinancialStatementFlg, "+ "  SendDataToTaxFlg, " +
					"  TaxCodeIsOverrideFlg, " ;

				sql = sql + "  TaxCodeSupportDetailsFlg, "+ "  PropertyNum, "+ "  PageNumInTaxReturn, "+ "  LineNumInTaxReturn, " ;

				sql = sql +"  VendorTypeIntID, "+ "  TaxSuffix, "+ "  WorkpaperReferenceLink, "+ " DisabledFlg, "+ "  TaxGroup, " ;

				sql = sql +"  OptionCode, "+ "  LastUpdatedDtTm "+ "FROM     Grouping " +
					"WHERE    TrialBalanceIntID = "+ trialbalanceid.ToString() ; 

				sql = sql +	" AND      GroupingListIntID = "+ groupindexid.ToString() ;

				sql = sql +	" AND     GroupingLevel = 1 " ;

				sql = sql + " ORDER BY Sequence, FirstLevelIndex ";
	
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

	}
}
#pragma warning restore 1591
