/*
 * Builds SQL text for reading grouping lists, groupings and their account links, and for row
 * counts that act as existence checks. Integer arguments are written as numbers. String values in
 * WHERE comparisons are written as quoted literals, with null turned into empty and single quotes
 * doubled. Each method returns the text without running it, and the methods keep no shared state
 * and need no call order. Every method except SelectAllGroupingList traces an exception and
 * rethrows it unchanged.
 */
#pragma warning disable 1591

namespace Galdalin.TrialBalance.Translation
{
	using PostSharp.Extensibility;
	using PostSharp.Aspects;
	using Galdalin.CommonLibrary.Validation;
	using System.Diagnostics.CodeAnalysis;
 	using System;
	using Galdalin.CommonLibrary.Tracing;

	public static class GroupinglistOptionsQuery
	{
		public static string SelectGrpNameByID(System.Int32 TrialBalanceIntID, System.Int32 GroupingListIntID)
		{
			try
			{
				string sql = string.Empty;

				// Reads the name and vendor type of one grouping list, matched on both the trial
				// balance id and the list id.
				sql = "SELECT     Name AS GrpName, VendorTypeIntID as VendorTypeID " + "FROM         GroupingList " +
					"WHERE     TrialBalanceIntID = "+TrialBalanceIntID.ToString() +  "AND       GroupingListIntID = "+
					GroupingListIntID.ToString();
	
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string SelectIdByGrpName(System.Int32 TrialBalanceIntID, System.String glName)
		{
			try
			{
				string sql = string.Empty;

				// Finds a list id by name. A null glName is treated as empty, and a name such as
				// a'b is written as 'a''b'.
				sql = " SELECT     GroupingListIntID AS UID " + " FROM         GroupingList " +
					" WHERE     TrialBalanceIntID = " + TrialBalanceIntID.ToString()  + " AND       name = '"+ (glName ?? string.Empty).Replace("'", "''") + "'" ;
	
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string SelectCountTableName(System.Int32 trialBalanceIntID, System.String fieldName, 
			System.String tableName, System.Int32 fieldValue)
		{
			try
			{
				string sql = string.Empty;

				// tableName and fieldName are inserted exactly as passed, so they must be plain
				// table and column identifiers. fieldValue is compared as a number.
				sql = "SELECT     COUNT(*) AS Count " + "FROM " + tableName + " " + "WHERE  " + fieldName + " =  "+ 
					fieldValue.ToString() + " AND TrialBalanceIntID = " +trialBalanceIntID.ToString() ;
	
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// The three SelectCountTableName overloads also differ in argument order. This one takes
		/// tableName before the field names, while the other two take fieldName first.
		/// </summary>
		public static string SelectCountTableName(System.Int32 trialBalanceIntID, System.String tableName, 
			System.String fieldName1, System.Int32 fieldValue1, System.String fieldName2, System.Int32 fieldValue2, 
			System.String fieldName3, System.Int32 fieldValue3)
		{
			try
			{
				string sql = string.Empty;
				string sql1;
				string sql2;
				string sql3;
				// A filter is added only when its field name is exactly string.Empty-free, that
				// is, not equal to string.Empty; otherwise its value is ignored. For table
				// Grouping, trial balance 5, GroupingListIntID 3, an empty second name and
				// GroupingLevel 1, the WHERE reads "TrialBalanceIntID = 5 AND GroupingListIntID=3
				// And GroupingLevel=1".
				if (fieldName1 == string.Empty)
					sql1 = string.Empty;
				else
					sql1 = " AND " + fieldName1 + "=" + fieldValue1.ToString();
				if (fieldName2 == string.Empty)
					sql2 = string.Empty;
				else 
					sql2 = " And " + fieldName2 + "="  + fieldValue2.ToString();
				if (fieldName3 == string.Empty)
					sql3 = string.Empty;
				else 
					sql3 = " And " + fieldName3 + "=" + fieldValue3.ToString();
				sql = "SELECT  COUNT(*) AS Count " + "FROM " + tableName + " " + 
					"WHERE   TrialBalanceIntID = " + trialBalanceIntID.ToString() + sql1 + sql2 + sql3;
	
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string SelectCountTableName(System.Int32 trialBalanceIntID, System.String fieldName, 
			System.String tableName, System.String fieldValue)
		{
			try
			{
				string sql = string.Empty;

				// In the string overload the value is quoted, with null written as an empty
				// literal and single quotes doubled. The table and field names still go in as
				// passed.
				sql = "SELECT     COUNT(*) AS Count " + "FROM " + tableName + " " + "WHERE  " + fieldName + " =  '"+ 
					(fieldValue ?? string.Empty).Replace("'", "''") + "' AND TrialBalanceIntID = " +trialBalanceIntID.ToString() ;
	
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string IsAnyUSTaxExist(System.Int32 TrialBalanceIntID)
		{
			try
			{
				string sql = string.Empty;

				// Counts lists of the trial balance whose TaxEntityNumber is strictly between 0
				// and 6. A nonzero count means at least one such list exists.
				sql = "SELECT     COUNT(*) AS Count " + "FROM         GroupingList " + "WHERE     TrialBalanceIntID =  " +
					TrialBalanceIntID.ToString() + " AND (TaxEntityNumber > 0) AND (TaxEntityNumber < 6)" ; 
	
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string SelectAllGroupingByID(System.Int32 trialBalanceIntID, System.Int32 groupingListIntID)
		{
			try
			{
				string sql = string.Empty;

				// Returns every grouping of the list at all levels. The rows are ordered by the
				// RootID1 and RootID2 aliases, which hold the first and second level indexes.
				// SubGroupLength and XBRL are constant empty columns.
				sql = "SELECT     Name, GroupingIntID AS UID, FirstLevelIndex AS RootID1, " +
					"SecondLevelIndex AS RootID2, GroupingLevel AS grpLevel, GroupingListIntID AS GroupingListID, " + 
					"Sequence, DoNotModifyFlag AS bNoModify, RatioClassIntID AS RatioClassID, " +
					"AccountClassIntID AS AccClassID, FinancialStatementItemFlg AS bFS, " +
					"DisplayAsLineItemInFinancialStatementFlg AS bFSLineItem, VendorTypeIntID AS iVendor, " + 
					"SendDataToTaxFlg AS bDetail, TaxCodeIsOverrideFlg AS bOverride, " +
					"'' AS SubGroupLength, PropertyNum AS iProperty, PageNumInTaxReturn AS TaxPage, " + 
					"LineNumInTaxReturn AS TaxLine, WorkpaperReferenceLink AS WPRef, " + 
					"'' AS XBRL, OptionCode, TaxCodeSupportDetailsFlg, TaxSuffix, DisabledFlg, TaxGroup " +
					"FROM         Grouping " + "WHERE     GroupingListIntID =" +
					groupingListIntID.ToString()+ " AND       TrialBalanceIntID = " + trialBalanceIntID.ToString() +
					" ORDER BY RootID1, RootID2" ;
	
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string SelectAllGroupingByIDGrpLevel(System.Int32 trialBalanceIntID, 
			System.Int32 groupingListIntID, System.Int32 groupingLevel)
		{
			try
			{
				string sql = string.Empty;

				// Uses the same columns and order as SelectAllGroupingByID, but keeps only one
				// GroupingLevel.
				sql = "SELECT     GroupingIntID AS UID, FirstLevelIndex AS RootID1, SecondLevelIndex AS RootID2, Name, " +
					"GroupingLevel AS grpLevel, GroupingListIntID AS GroupingListID, Sequence, " +
					"DoNotModifyFlag AS bNoModify, RatioClassIntID AS RatioClassID, " +
					"AccountClassIntID AS AccClassID, FinancialStatementItemFlg AS bFS, " +
					"DisplayAsLineItemInFinancialStatementFlg AS bFSLineItem, VendorTypeIntID AS iVendor, " + 
					"SendDataToTaxFlg AS bDetail, TaxCodeIsOverrideFlg AS bOverride, " +
					"'' AS SubGroupLength, PropertyNum AS iProperty, PageNumInTaxReturn AS TaxPage, " + 
					"LineNumInTaxReturn AS TaxLine, WorkpaperReferenceLink AS WPRef, '' AS XBRL, OptionCode, " +
					"TaxCodeSupportDetailsFlg, TaxSuffix, DisabledFlg, TaxGroup " +
					"FROM         Grouping " + "WHERE     GroupingListIntID = " +
					groupingListIntID.ToString() + " AND       TrialBalanceIntID = " + trialBalanceIntID.ToString() + 
					" AND       GroupingLevel     = " + groupingLevel.ToString() + " ORDER BY RootID1, RootID2" ;
	
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string SelectAllGroupingByUID(System.Int32 trialBalanceIntID, System.Int32 groupingIntID)
		{
			try
			{
				string sql = string.Empty;

                // Fetches one grouping by its GroupingIntID and still checks the trial balance id,
                // so an id from another trial balance returns no row. With at most one row
                // expected, there is no ORDER BY.
                sql = "SELECT     GroupingIntID AS UID, FirstLevelIndex AS RootID1, SecondLevelIndex AS RootID2, " +
                    "Name, GroupingLevel AS grpLevel, GroupingListIntID AS GroupingListID, Sequence, " +
                    "DoNotModifyFlag AS bNoModify, RatioClassIntID AS RatioClassID, " +
                    "AccountClassIntID AS AccClassID, FinancialStatementItemFlg AS bFS, " +
                    "DisplayAsLineItemInFinancialStatementFlg AS bFSLineItem, VendorTypeIntID AS iVendor, " +
                    "SendDataToTaxFlg AS bDetail, TaxCodeIsOverrideFlg AS bOverride, " +
                    "'' AS SubGroupLength, PropertyNum AS iProperty, PageNumInTaxReturn AS TaxPage, " +
                    "LineNumInTaxReturn AS TaxLine, WorkpaperReferenceLink AS WPRef, '' AS XBRL, OptionCode, " +
                    "TaxCodeSupportDetailsFlg, TaxSuffix, DisabledFlg, TaxGroup "
                    + "FROM         Grouping " + "WHERE     GroupingIntID =" +
					groupingIntID.ToString()+ " AND       TrialBalanceIntID = " + trialBalanceIntID.ToString();
	
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}
		public static string SelectAllGroupingByLevel(System.Int32 trialBalanceIntID, System.Int32 groupingListIntID, 
			System.String firstLevelIndex, System.String secondLevelIndex)
		{
			try
			{
				string sql = string.Empty;

                // Matches groupings on the list id and the first level index. firstLevelIndex is
                // quoted like the other string values.
                sql = "SELECT     GroupingIntID AS UID, FirstLevelIndex AS RootID1, SecondLevelIndex AS RootID2, " +
                    "Name, GroupingLevel AS grpLevel, GroupingListIntID AS GroupingListID, Sequence, " +
                    "DoNotModifyFlag AS bNoModify, RatioClassIntID AS RatioClassID, " +
                    "AccountClassIntID AS AccClassID, FinancialStatementItemFlg AS bFS, " +
                    "DisplayAsLineItemInFinancialStatementFlg AS bFSLineItem, VendorTypeIntID AS iVendor, " +
                    "SendDataToTaxFlg AS bDetail, TaxCodeIsOverrideFlg AS bOverride, " +
                    "'' AS SubGroupLength, PropertyNum AS iProperty, PageNumInTaxReturn AS TaxPage, " +
                    "LineNumInTaxReturn AS TaxLine, WorkpaperReferenceLink AS WPRef, '' AS XBRL, OptionCode, " +
                    "TaxCodeSupportDetailsFlg, TaxSuffix, DisabledFlg, TaxGroup " 
                    + "FROM         Grouping " + 
					"WHERE     GroupingListIntID =" + groupingListIntID.ToString()+ " AND       FirstLevelIndex = '" + 
					(firstLevelIndex ?? string.Empty).Replace("'", "''") + "' AND       TrialBalanceIntID = " + trialBalanceIntID.ToString() ;

				// secondLevelIndex chooses the second filter. The literal text NULL adds
				// SecondLevelIndex IS NULL. An empty string adds no filter, so every second level
				// matches. Any other value is quoted and compared for equality.
				if (secondLevelIndex == "NULL")
					sql = sql + " AND       SecondLevelIndex IS NULL";
				else if (secondLevelIndex.Length > 0)
					sql = sql + " AND       SecondLevelIndex = '" + secondLevelIndex.Replace("'", "''") + "'";
	
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string SelectAllAccountLinksByID(System.Int32 trialBalanceIntID, System.Int32 groupingIntID)
		{
			try
			{
				string sql = string.Empty;

				// Returns the accounts mapped to one grouping through MapAccountGrouping, one row
				// per account-grouping link.
				sql = "SELECT     AccountIntID AS AccountID, GroupingIntID AS GroupingID " + "FROM         MapAccountGrouping " +
					"WHERE     GroupingIntID =" + groupingIntID.ToString() + " AND       TrialBalanceIntID = " + 
					trialBalanceIntID.ToString();
	
				return sql;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		public static string SelectAllGroupingList(System.Int32 trialBalanceIntId)
		{
				// Lists all grouping lists of the trial balance in Sequence order, with bNoDelete
				// as a constant empty column. Unlike the other methods, this one has no
				// trace-and-rethrow wrapper.
				string sql = string.Format(@"
SELECT    
    Name AS GrpName, 
    GroupingListIntID AS UID,  
    TaxEntityNumber AS iTax, 
    '' AS bNoDelete, 
    VendorTypeIntID AS VendorTypeID, 
    SelectedGroupingListFlg AS Selected, 
    Sequence, 
    M3IntStatus AS iM3Status, 
    CreationIntYear AS iYear 
FROM 
    GroupingList 
WHERE
    TrialBalanceIntID = {0}
ORDER BY 
    Sequence", trialBalanceIntId);

				return sql;
		}
	}
}
#pragma warning restore 1591
