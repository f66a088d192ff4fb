/*
 * Exposes trial-balance and grouping lookups to COM callers. Each read method gets a query string,
 * mostly from TbLinkQuery (one from GroupinglistOptionsQuery, one built inline), and hands it to
 * GetConnDataSetCI, which returns the rows as an ADORecordSetHelper. InsertTrialBalanceLinkFormula
 * is the one write: it goes to DataManager and returns its int. Every body sits in a try whose
 * catch rethrows, and the PostSharp Trace attribute wraps each method in tracing.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using System.Windows.Forms;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.Translation;


namespace Galdalin.TrialBalance.DAL.COMInterop
{
	public partial class AccessDataLayer
	{
		// All the functionality in the class is implemented in multiple partial classes in subfolder 'COMInterop'
		// This portion of the class contains the COM Compatible Interface functions

		#region COM Compatible Interface Functions

		[Trace]
		 public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetTableInfoByBound(int trialBalanceIntID, string fieldName, string tableName, string lowerBound, string upperBound, string orderBy, string sign)
		 {
			  // The catch below uses a bare throw, which rethrows the same exception with its
			  // original stack trace, so callers see exactly what the query builder or
			  // GetConnDataSetCI raised; every method here repeats this pattern.
			  try
			  {
				  // All seven arguments are forwarded as given, including fieldName, tableName,
				  // orderBy and sign as text; how they are placed in the query is decided by
				  // TbLinkQuery.
				  return GetConnDataSetCI(TbLinkQuery.GetTableInfoByBound(trialBalanceIntID, fieldName, tableName, lowerBound, upperBound, orderBy, sign));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		/// <summary>
		/// Bounds here are ints, unlike the string bounds of the neighbouring methods, so callers
		/// must pass numeric values and the compiler rejects text.
		/// </summary>
		[Trace]
		 public ADORecordSetHelper GetGroupingInfoByBoundSeq(int trialBalanceIntID, int groupingListIntID, int groupingLevel, int lowerBound, int upperBound)
		 {
			  try
			  {
				  return GetConnDataSetCI(TbLinkQuery.GetGroupingInfoByBoundSeq(trialBalanceIntID, groupingListIntID, groupingLevel, lowerBound, upperBound));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		/// <summary>
		/// The two bound pairs go to the builder in the order lowerBoundR1, upperBoundR1,
		/// lowerBoundR2, upperBoundR2; since all four are strings, a swapped pair would still
		/// compile, so keep this order in step with the builder's parameters.
		/// </summary>
		[Trace]
		 public ADORecordSetHelper GetGroupingInfoByBoundLevel(int trialBalanceIntID, int groupingListIntID, int groupingLevel, string lowerBoundR1, string upperBoundR1, string lowerBoundR2, string upperBoundR2)
		 {
			  try
			  {
				  return GetConnDataSetCI(TbLinkQuery.GetGroupingInfoByBoundLevel(trialBalanceIntID, groupingListIntID, groupingLevel, lowerBoundR1, upperBoundR1, lowerBoundR2, upperBoundR2));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		[Trace]
		 public ADORecordSetHelper SelectAllGroupingByLevel(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex, string secondLevelIndex)
		 {
			  try
			  {
				  // This is the only method here that builds its query with
				  // GroupinglistOptionsQuery rather than TbLinkQuery.
				  return GetConnDataSetCI(GroupinglistOptionsQuery.SelectAllGroupingByLevel(trialBalanceIntID, groupingListIntID, firstLevelIndex, secondLevelIndex));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		 }

		[Trace]
		 public ADORecordSetHelper GetGroupSubgroupByBoundSeq(int trialBalanceIntID, int groupingListIntID, int groupingLevel, string firstLevelIndex, string secondLevelIndex, string firstLevelIndex2, string secondLevelIndex2)
		 {
			  try
			  {
				  // The four string indexes travel in the order firstLevelIndex, secondLevelIndex,
				  // firstLevelIndex2, secondLevelIndex2, and a reordering mistake would compile
				  // silently because they share a type.
				  return GetConnDataSetCI(TbLinkQuery.GetGroupSubgroupByBoundSeq(trialBalanceIntID, groupingListIntID, groupingLevel, firstLevelIndex, secondLevelIndex, firstLevelIndex2, secondLevelIndex2));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		[Trace]
		 public ADORecordSetHelper GetAccountBalanceAmount(int trialBalanceIntID, int accountIntID, int balanceTypePeriodMappingIntID, int type)
		 {
			  try
			  {
				  // Builds the stored-procedure call inline by concatenating the four ints. For
				  // example, IDs 5, 12 and 3 with type 1 give "exec
				  // USP_TB_Bin_GetAccountBalanceAmount @i_iTrialBalanceIntID = 5 ,@i_iAccountIntID
				  // = 12 ,@i_iBalanceTypePeriodMappingIntID = 3 ,@i_iTrialBalanceTypeIntID = 1".
				  return GetConnDataSetCI("exec USP_TB_Bin_GetAccountBalanceAmount @i_iTrialBalanceIntID = " + trialBalanceIntID
									   + " ,@i_iAccountIntID = " + accountIntID
									   + " ,@i_iBalanceTypePeriodMappingIntID = " + balanceTypePeriodMappingIntID
									   + " ,@i_iTrialBalanceTypeIntID = " + type);
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		[Trace]
		 public ADORecordSetHelper GetTbLinkJeDetail(int trialBalanceIntID, int journalEntryDetailIntID)
		 {
			  try
			  {
				  return GetConnDataSetCI(TbLinkQuery.GetTbLinkJeDetail(trialBalanceIntID, journalEntryDetailIntID));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		[Trace]
		 public ADORecordSetHelper GetAccDetailAccountType(int trialBalanceIntID, int groupingListIntID, string name, string fundLevel = null, string fundID = null)
		 {
			  try
			  {
				  // fundLevel and fundID default to null, so callers may omit them; as in the
				  // other GetAccDetail methods, the null is passed to the builder unchanged.
				  return GetConnDataSetCI(TbLinkQuery.GetAccDetailAccountType(trialBalanceIntID, groupingListIntID, name, fundLevel, fundID));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		[Trace]
		 public ADORecordSetHelper GetAccDetailAccountClass(int trialBalanceIntID, int groupingListIntID, string Abbreviation, string fundLevel = null, string fundID = null)
		 {
			  try
			  {
				  return GetConnDataSetCI(TbLinkQuery.GetAccDetailAccountClass(trialBalanceIntID, groupingListIntID, Abbreviation, fundLevel, fundID));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		[Trace]
		 public ADORecordSetHelper GetAccDetailRatioClass(int trialBalanceIntID, int groupingListIntID, string Abbreviation, string fundLevel = null, string fundID = null)
		 {
			  try
			  {
				  return GetConnDataSetCI(TbLinkQuery.GetAccDetailRatioClass(trialBalanceIntID, groupingListIntID, Abbreviation, fundLevel, fundID));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		[Trace]
		 public ADORecordSetHelper GetAccDetailGroup(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex, string lowerSeqNum, string upperSeqNum, int include, string fundLevel = null, string fundID = null)
		 {
			  try
			  {
				  return GetConnDataSetCI(TbLinkQuery.GetAccDetailGroup(trialBalanceIntID, groupingListIntID, firstLevelIndex, lowerSeqNum, upperSeqNum, include, fundLevel, fundID));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		[Trace]
		 public ADORecordSetHelper GetAccDetailSubGroup(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex, string secondLevelIndex, string lowerSeqNum, string upperSeqNum, int include, string fundLevel = null, string fundID = null)
		 {
			  try
			  {
				  return GetConnDataSetCI(TbLinkQuery.GetAccDetailSubGroup(trialBalanceIntID, groupingListIntID, firstLevelIndex, secondLevelIndex, lowerSeqNum, upperSeqNum, include, fundLevel, fundID));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		[Trace]
		 public ADORecordSetHelper GetAccDetailAccount(int trialBalanceIntID, string accountCharNo, string lowerBound, string upperBound, int include, string fundLevel = null, string fundID = null)
		 {
			  try
			  {
				  return GetConnDataSetCI(TbLinkQuery.GetAccDetailAccount(trialBalanceIntID, accountCharNo, lowerBound, upperBound, include, fundLevel, fundID));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		[Trace]
		 public ADORecordSetHelper GetAccDetailAccountLevel(int trialBalanceIntID, string firstLevelIndex, string lowerBound, string upperBound, int include, string fundLevel = null, string fundID = null)
		 {
			  try
			  {
				  return GetConnDataSetCI(TbLinkQuery.GetAccDetailAccountLevel(trialBalanceIntID, firstLevelIndex, lowerBound, upperBound, include, fundLevel, fundID));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		[Trace]
		 public ADORecordSetHelper GetTrialBalanceLinkFormula(int trialBalanceIntID)
		 {
			  try
			  {
				  return GetConnDataSetCI(TbLinkQuery.GetTrialBalanceLinkFormula(trialBalanceIntID));
			  }
			  catch(Exception)
			  {
				  throw;
			  }
		 }

		[Trace]
		 public int InsertTrialBalanceLinkFormula(int trialBalanceIntId, string name, string description, string formula)
		 {
			  try
			  {
				  // Unlike the reads, this call skips GetConnDataSetCI and returns DataManager's
				  // int result directly, so no recordset is produced.
				  return DataManager.InsertTrialBalanceLinkFormula(trialBalanceIntId, name, description, formula);
			  }
			  catch(Exception)
			  {
				  throw;
			  }
		 }

		[Trace]
		 public ADORecordSetHelper GetAccountInfoByBound(int trialBalanceIntID, string balanceName, string tableName, int periodIntNo, string lowerBound, string upperBound)
		 {
			  try
			  {
				  // The query comes from TbLinkQuery.GetAccountInfoByBoundHappy, not from a
				  // builder sharing this method's name, so look there when changing what this
				  // returns.
				  return GetConnDataSetCI(TbLinkQuery.GetAccountInfoByBoundHappy(trialBalanceIntID, balanceName, tableName, periodIntNo, lowerBound, upperBound));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		[Trace]
		 public ADORecordSetHelper GetAccountWpRefInfoByBound(int trialBalanceIntID, int balanceTypePeriodMappingIntID, string lowerBound, string upperBound)
		 {
			  try
			  {
				  // The mapping ID and the string bounds are forwarded unchanged, with the bounds
				  // as text rather than numbers.
				  return GetConnDataSetCI(TbLinkQuery.GetAccountWpRefInfoByBound(trialBalanceIntID, balanceTypePeriodMappingIntID, lowerBound, upperBound));
			  }
			  catch (Exception)
			  {
				  throw;
			  }
		  }

		#endregion
	}
}
