using System;
using System.Collections.Generic;
using System.Globalization;
using Galdalin.TrialBalance.DAL.COMInterop;
using UpgradeHelpers.VB6.DB.ADO;
using System.Data;
using MSX = Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.DAL
{
	/// <summary>
	/// Holds no fields, so all cached state lives in the dictionaries that callers pass in by ref
	/// and keep between calls.
	/// </summary>
	public class TBSearchController
	{
		/// <summary>
		/// Loads the cache on first use and answers one lookup. When oSearchCollection is null it
		/// builds the SQL, fills a new dictionary (through the COM data layer when isComInterop is
		/// true, otherwise through cnObjLocal) and stamps it with trailBalanceIntId. A non-null
		/// dictionary is reused as it is; nothing here compares its stamp or kind with the current
		/// arguments, so a caller switching trial balance or search type must pass null to force a
		/// reload.
		/// </summary>
		public TBSearchResult Search(ref Galdalin.TrialBalance.DAL.TBSearchResultDictionary oSearchCollection, string sSearchType, string sSearchIndex, string vParam1, object vParam2, string vParam3, bool isComInterop, System.Data.Common.DbConnection cnObjLocal, int trailBalanceIntId, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer globalConnectionObject)
		{
			try
			{
				TBSearchResult retval = null;
				try
				{
					if (oSearchCollection == null)
					{
						var sSQL = GetSearchSQL(trailBalanceIntId, sSearchType, sSearchIndex, vParam1, vParam3);
						SetSearchCollection(ref oSearchCollection, sSQL, sSearchType, sSearchIndex, isComInterop, cnObjLocal, globalConnectionObject);
                        // If loading failed before a dictionary was assigned, oSearchCollection is
                        // still null here, so this line throws and the catch below reports the
                        // error and returns null.
                        oSearchCollection.TrailBalanceIntID = trailBalanceIntId;
                    }
					// An empty result set gives Count 0, which skips the lookup and leaves the
					// result null; ACCOUNTBALANCE with an index other than PrimaryKey loads no
					// entries, so it always ends here with null.
					if (oSearchCollection.Count > 0)
					{
						retval = GetSearchResults(oSearchCollection, sSearchType, sSearchIndex, vParam1, vParam2, vParam3);
					}
				}
				catch (Exception ex)
				{
					// Every failure in SQL building, loading or lookup ends here: it is traced,
					// shown through AppMessageBox, and swallowed, so the method returns null
					// instead of throwing.
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), ex);
				}
				return retval;
			}
            catch (Exception ex)
            {
                // Rethrows with the original stack trace; since the inner catch swallows
                // exceptions, this is reached only when the tracing or message box call itself
                // throws.
                throw;
            }
		}
		/// <summary>
		/// Integer-key form: vParam1 becomes its decimal text, vParam2 and vParam3 are passed
		/// through, and the read always goes through the COM data layer with no local connection.
		/// </summary>
		public TBSearchResult Search(ref Galdalin.TrialBalance.DAL.TBSearchResultDictionary oSearchCollection, string sSearchType, string sSearchIndex, int vParam1, object vParam2, string vParam3, int trailBalanceIntId, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer globalConnectionObject)
		{
			try
			{
				return Search(ref oSearchCollection, sSearchType, sSearchIndex, vParam1.ToString(), vParam2, vParam3, true, null, trailBalanceIntId, globalConnectionObject);
			}
            catch (Exception ex)
            {
                throw;
            }
		}
		/// <summary>
		/// String-key form without vParam3: an empty vParam3 is passed, which for GROUPING makes
		/// the lookup use vParam2 alone or vParam1, and the read goes through the COM data layer.
		/// </summary>
		public TBSearchResult Search(ref Galdalin.TrialBalance.DAL.TBSearchResultDictionary oSearchCollection, string sSearchType, string sSearchIndex, string vParam1, object vParam2, int trailBalanceIntId, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer globalConnectionObject)
		{
			try
			{
				return Search(ref oSearchCollection, sSearchType, sSearchIndex, vParam1, vParam2, string.Empty, true, null, trailBalanceIntId, globalConnectionObject);
			}
            catch (Exception ex)
            {
                throw;
            }
		}
		/// <summary>
		/// Same as the form above for an integer vParam1, which is converted to decimal text before
		/// the call.
		/// </summary>
		public TBSearchResult Search(ref Galdalin.TrialBalance.DAL.TBSearchResultDictionary oSearchCollection, string sSearchType, string sSearchIndex, int vParam1, object vParam2, int trailBalanceIntId, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer globalConnectionObject)
		{
			try
			{
				return Search(ref oSearchCollection, sSearchType, sSearchIndex, vParam1.ToString(), vParam2, string.Empty, true, null, trailBalanceIntId, globalConnectionObject);
			}
            catch (Exception ex)
            {
                throw;
            }
		}
		/// <summary>
		/// Only vParam1 is given, so vParam2 and vParam3 become empty strings; a kind whose key
		/// needs vParam2 then looks up a partial key, e.g. COLUMNLINKS by PrimaryKey with vParam1 5
		/// looks for "5|", and ACCOUNTBALANCE looks for an empty key.
		/// </summary>
		public TBSearchResult Search(ref Galdalin.TrialBalance.DAL.TBSearchResultDictionary oSearchCollection, string sSearchType, string sSearchIndex, int vParam1, int trailBalanceIntId, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer globalConnectionObject)
		{
			try
			{
				return Search(ref oSearchCollection, sSearchType, sSearchIndex, vParam1.ToString(), string.Empty, string.Empty, true, null, trailBalanceIntId, globalConnectionObject);
			}
            catch (Exception ex)
            {
                throw;
            }
		}
		/// <summary>
		/// String counterpart of the form above, with the same empty defaults and COM data layer
		/// read.
		/// </summary>
		public TBSearchResult Search(ref Galdalin.TrialBalance.DAL.TBSearchResultDictionary oSearchCollection, string sSearchType, string sSearchIndex, string vParam1, int trailBalanceIntId, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer globalConnectionObject)
		{
			try
			{
				return Search(ref oSearchCollection, sSearchType, sSearchIndex, vParam1, string.Empty, string.Empty, true, null, trailBalanceIntId, globalConnectionObject);
			}
            catch (Exception ex)
            {
                throw;
            }
		}
		/// <summary>
		/// Turns any value into text that goes into SQL as a number: an integer in invariant form,
		/// or the keyword NULL when parsing fails. NumberStyles.Integer allows surrounding spaces
		/// and a leading sign, so " -7 " becomes "-7", while "4.2", "12abc", a value beyond the
		/// range of long, or a null value (converted to an empty string) becomes NULL.
		/// </summary>
		private static string ToSqlNumber(object value)
		{
			long number;
			string text = Convert.ToString(value);
			return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number.ToString(CultureInfo.InvariantCulture) : "NULL";
		}
		/// <summary>
		/// Chooses the SQL text for one search kind. sSearchType is compared after upper-casing, so
		/// "columns" matches COLUMNS, but sSearchIndex is compared as given, so "primarykey" takes
		/// the non-PrimaryKey branch. Every query is scoped to lTBIntID, an int that goes in as
		/// plain digits, and caller values pass through ToSqlNumber. An unknown kind, or GROUPING
		/// or WPREF_TEXT with an index none of their branches name, yields an empty string.
		/// </summary>
		private string GetSearchSQL(int lTBIntID, string sSearchType, string sSearchIndex, string vParam1, string vParam3)
		{
			try
			{
				string retval = string.Empty;
				try
				{
					// The length check skips upper-casing an empty string; a null sSearchType
					// throws here, is traced below and rethrown to Search.
					if (sSearchType.Length > 0)
					{
						sSearchType = sSearchType.ToUpper();
					}

					switch (sSearchType)
					{
						case "COLUMNS":
							// Type remaps two cases: category 2 with a nonzero PriorPeriodNo
							// reports 6, and category 6 with balance type 103 reports 2.
							// CurrentColID is -1 for rows with PriorPeriodNo 0 and for that
							// category-6 case, otherwise the balance type id. Sequence is the
							// mapping's own id when PriorPeriodNo is 0; when
							// ReferencedMappingIntID is 10000 or more it renumbers from 1 within
							// that reference, so PriorPeriodNo 3, 4 and 5 become 1, 2 and 3;
							// otherwise it is PriorPeriodNo.
							retval = "SELECT     m.BalanceTypePeriodMappingIntID AS UID, m.Description AS Name, m.Abbreviation AS Abbrev, case when t.CategoryIntID = 2 and m.PriorPeriodNo <> 0 then 6 when t.CategoryIntID = 6 and m.balancetypeintid = 103 then 2 else t.CategoryIntID  end AS Type, case when m.PriorPeriodNo=0 then -1 when  t.CategoryIntID = 6 and m.balancetypeintid = 103 then -1 else m.balancetypeintid end AS CurrentColID, m.Formula, case when m.PriorPeriodNo = 0 then m.BalanceTypePeriodMappingIntID when m.ReferencedMappingIntID >= 10000 then (select PriorPeriodNo + 1 -( select MIN(PriorPeriodNo) From BalanceTypePeriodMapping Where ReferencedMappingIntID = m.ReferencedMappingIntID and TrialBalanceIntID = " + lTBIntID.ToString() + ") From BalanceTypePeriodMapping Where TrialBalanceIntID = " + lTBIntID.ToString() + " and ReferencedMappingIntID = m.ReferencedMappingIntID and PriorPeriodNo =  m.PriorPeriodNo) else m.PriorPeriodNo end AS Sequence " +
								" FROM BalanceTypePeriodMapping m INNER JOIN luBalanceType t ON m.BalanceTypeIntID = t.BalanceTypeIntID " +
								" WHERE trialbalanceintid = " + lTBIntID.ToString();
							break;
						case "COLUMNLINKS":
							if (sSearchIndex == "PrimaryKey")
							{
								// PrimaryKey returns the columns of the single view vParam1 with
								// their order; the loader keys them as "ViewID|ColumnID".
								retval = "SELECT ViewIntID as ViewID, BalanceTypePeriodMappingIntID as ColumnID, Sequence FROM ViewColumns WHERE ViewIntID = " + ToSqlNumber(vParam1) + " AND TrialBalanceIntID = " + lTBIntID.ToString();
							}
							else
							{
								// Any other index lists each column id linked to any view of the
								// trial balance once, because of DISTINCT.
								retval = "SELECT distinct  BalanceTypePeriodMappingIntID as ColumnID FROM ViewColumns WHERE TrialBalanceIntID = " + lTBIntID.ToString();
							}
							break;
						case "ACCOUNTDETAIL":
							// Rounding, bDelete and XBRL are constant zeros; the loaders read only
							// UID, Account and Description from this result.
							retval = "Select  TrialBalanceIntID " +
								",  AccountIntID AS UID " +
								",  AccountCharNo AS Account" +
								",Description" +
								", AccountClassIntID" +
								",  RatioClassIntID" +
								", DivisionIntID" +
								", ForeignCurrencyExchangeRateTypeIntID" +
								", 0 AS Rounding " +
								",  0 AS bDelete" +
								", CurrencySymbol" +
								", SignFlg" +
								", FlipDisplayFlg" +
								", InactiveFlg AS Inactive " +
								", 0 AS XBRL " +
								",  IsRetainedEarningsAccountFlg AS RetEarn" +
								", LastUpdatedDtTm " +
								" FROM ACCOUNT " +
								" Where TrialBalanceIntID = " + lTBIntID.ToString();
							break;
						case "GROUPING":
							if (sSearchIndex == "PrimaryKey")
							{
								// PrimaryKey lists every grouping row of the trial balance; the
								// loader keeps only Name, RootID1 and RootID2, keyed by UID.
								retval = "SELECT     GroupingIntID AS UID, FirstLevelIndex AS RootID1, SecondLevelIndex AS RootID2, Name, GroupingLevel AS grpLevel, GroupingListIntID AS GroupingListID, Sequence, DoNotModifyFlag AS bNoModify, RatioClassIntID AS RatioClassID, AccountClassIntID AS AccClassID, FinancialStatementItemFlg AS bFS, DisplayAsLineItemInFinancialStatementFlg AS  " +
								" bFSLineItem, VendorTypeIntID AS iVendor, SendDataToTaxFlg AS bDetail, TaxCodeIsOverrideFlg AS bOverride, '' AS SubGroupLength, PropertyNum AS iProperty, PageNumInTaxReturn AS TaxPage, LineNumInTaxReturn AS TaxLine, WorkpaperReferenceLink AS WPRef,  " +
								" '' AS XBRL, OptionCode, TaxCodeSupportDetailsFlg, TaxSuffix, DisabledFlg, TaxGroup " +
								" FROM         Grouping " +
								" WHERE       TrialBalanceIntID = " + lTBIntID.ToString();
							}
							else if (sSearchIndex == "Groups" || sSearchIndex == "GroupAccountLinks")
							{
								// Groups and GroupAccountLinks collapse the rows of grouping list
								// vParam1 to one per first- and second-level index pair, taking
								// MIN of every column. The self-join matches each row only to
								// itself, so it adds no rows. A vParam1 that is not an integer
								// makes the filter "= NULL", which under standard SQL comparison
								// matches no row.
								retval = " select min(g.GroupingIntID) AS UID,min(g.firstlevelindex) as RootId1, min(g.secondlevelindex) as RootId2, min(g.Name) as Name, min(g.GroupingLevel) AS grpLevel,  " +
								"  min(g.GroupingListIntID) AS GroupingListID, min(g.Sequence) as Sequence, min(g.DoNotModifyFlag) AS bNoModify, min(g.RatioClassIntID) AS RatioClassID, min(g.AccountClassIntID) AS AccClassID,  " +
								"  min(g.FinancialStatementItemFlg) AS bFS, min(g.DisplayAsLineItemInFinancialStatementFlg) AS bFSLineItem, min(g.VendorTypeIntID) AS iVendor, " +
								"  min(g.SendDataToTaxFlg) AS bDetail, min(g.TaxCodeIsOverrideFlg) AS bOverride, '' AS SubGroupLength, min(g.PropertyNum) AS iProperty, " +
								"  min(g.PageNumInTaxReturn) AS TaxPage, min(g.LineNumInTaxReturn) AS TaxLine, min(g.WorkpaperReferenceLink) AS WPRef,  '' AS XBRL," +
								"  min(g.OptionCode) as OptionCode, min(g.TaxCodeSupportDetailsFlg) as TaxCodeSupportDetailsFlg, " +
								"  min(g.TaxSuffix) as TaxSuffix, min(g.DisabledFlg)as DisabledFlg, min(g.TaxGroup ) as TaxGroup" +
								"  from grouping g  inner join grouping gu " +
								"   on ( gu.TrialBalanceIntID = g.TrialBalanceIntID " +
								"   AND gu.groupingintid = g.groupingintid ) where gu.GroupingListIntID = " + ToSqlNumber(vParam1) + "  " +
								"  AND gu.TrialBalanceIntID =  " + lTBIntID.ToString() +
								" group by gu.TrialBalanceIntID, gu.GroupingListIntID,              gu.firstlevelindex, gu.secondlevelindex        ";
							}
							break;
						case "WPREF_TEXT":
							if (sSearchIndex == "PrimaryKey")
							{
								// The loader keys these notes by internal account id and column
								// id.
								retval = "SELECT Note,BalanceTypePeriodMappingIntID as ColumnID,AccountIntId as AccountID " +
									" FROM [WorkPaperReferenceText] " +
									" Where TrialBalanceIntId= " + lTBIntID.ToString();
							}
							else if (sSearchIndex == "Report")
							{
								// Report joins Account on both account id and trial balance to
								// bring in AccountCharNo, so notes are keyed by account number
								// text instead of the internal id.
								retval = " SELECT W.Note,W.BalanceTypePeriodMappingIntID as ColumnID,W.AccountIntId as AccountID,A.AccountCharNo  " +
									" FROM [WorkPaperReferenceText] W inner join  Account A on W.AccountIntID =A.AccountIntID and w.TrialBalanceIntID = a.TrialBalanceIntID " +
									" where W.TrialBalanceIntId= " + lTBIntID.ToString();
							}
							break;
						case "WPREF_COLUMNS":
							if (sSearchIndex == "PrimaryKey")
							{
								// Both WPREF_COLUMNS queries take only category-5 mappings that
								// appear in some view; PrimaryKey covers all views of the trial
								// balance, with DISTINCT removing repeats across views, while the
								// other index covers view vParam1 only.
								retval = " SELECT Distinct    m.BalanceTypePeriodMappingIntID AS UID,m.Abbreviation AS Abbrev, m.Formula as Formula,m.ReferencedMappingIntID as CurrentColID" +
									" FROM         BalanceTypePeriodMapping  m INNER JOIN ViewColumns v ON m.TrialBalanceIntID = v.TrialBalanceIntID AND m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID " +
									" INNER JOIN luBalanceType  t ON m.BalanceTypeIntID = t.BalanceTypeIntID WHERE     t.CategoryIntID = 5  AND m.TrialBalanceIntID = " + lTBIntID.ToString();
							}
							else
							{
								retval = "SELECT     m.BalanceTypePeriodMappingIntID AS UID,m.Formula as Formula,m.ReferencedMappingIntID as CurrentColID" +
									" FROM         BalanceTypePeriodMapping  m INNER JOIN ViewColumns v ON m.TrialBalanceIntID = v.TrialBalanceIntID AND m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID" +
									" INNER JOIN luBalanceType  t ON m.BalanceTypeIntID = t.BalanceTypeIntID WHERE     t.CategoryIntID = 5  AND v.viewIntID = " + ToSqlNumber(vParam1) + " AND m.TrialBalanceIntID = " + lTBIntID.ToString();
							}
							break;
						case "ACCOUNTCLASS":
							// Both class queries are ordered by id, so rows reach the dictionary
							// in id order.
							retval = "SELECT     AccountClassIntID as UID   ,Abbreviation  as Abbrev ,Description as Name, AccountTypeIntID , Sequence From AccountClass WHERE      TrialBalanceIntID = " + lTBIntID.ToString() + " ORDER BY   AccountClassIntID";

							break;
						case "RATIOCLASS":
							retval = "SELECT     RatioClassIntID as UID, Abbreviation as Abbrev, Description as Name, AccountClassIntID as AccClassID From RatioClass WHERE      TrialBalanceIntID = " + lTBIntID.ToString() + " ORDER BY   RatioClassIntID";
							break;
						case "ACCOUNTBALANCE":
							// Mapping ids below 20 use the current-period procedure. Any other id
							// uses the procedure that also takes the trial balance type from
							// vParam3. A vParam1 that does not convert to an integer takes the
							// branch chosen by whatever GaldalinConvert returns for it.
							if (MSX.GaldalinConvert.ToInt32(vParam1) < 20)
							{
								retval = "exec USP_TB_Bin_TBLinkSelAllAccountBalanceCurrentPeriod @i_iTrialBalanceIntID = " + lTBIntID.ToString() + " ,@i_iBalanceTypePeriodMappingIntId = " + ToSqlNumber(vParam1);
							}
							else
							{
								// ToSqlNumber(vParam3) sends NULL as the trial balance type when
								// vParam3 is empty, which every Search overload except the first
								// two passes.
								retval = "exec USP_TB_Bin_GetAllAccountBalanceAmount @i_iTrialBalanceIntID = " + lTBIntID.ToString() + " ,@i_iBalanceTypePeriodMappingIntID = " + ToSqlNumber(vParam1) + " ,@i_iTrialBalanceTypeIntID = " + ToSqlNumber(vParam3);
							}
							break;
						case "BALANCEALL":
							// Balances for every account and column come back from the procedure;
							// the loader expects AccountID, ColumnID and Balance columns in its
							// result.
							retval = "exec USP_TB_Bin_GetAccountBalanceAmounts" +
								"     @i_iTrialBalanceIntID = " + lTBIntID.ToString() +
								" ,@i_iTrialBalanceTypeIntID = " + ToSqlNumber(vParam3);
							break;
						case "ACCOUNTFUND":
							// The inner join on both trial balance and fund id leaves out accounts
							// that have no matching fund in the same trial balance.
							retval = "SELECT " +
								"Account.AccountIntID, " +
								"Account.AccountCharNo AS AccountNumber, " +
								"Account.Description, " +
								"Fund.FundIntID, " +
								"Fund.FundCharID AS FundIndex, " +
								"Fund.Description AS FundDescription " +
								"FROM " +
								"Account " +
								"INNER JOIN Fund ON " +
								"Account.TrialBalanceIntID = Fund.TrialBalanceIntID " +
								"AND Account.FundIntID = Fund.FundIntID " +
								"Where Account.trialBalanceIntID = " + lTBIntID.ToString();
							break;
						default:
							// An unknown kind leaves empty SQL, which Search still hands to the
							// loader.
							retval = "";
							break;
					}
				}
				catch (Exception ex)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					// Traced here and rethrown; Search's catch then shows the error and returns
					// null.
					throw;
				}
				return retval;
			}
            catch (Exception ex)
            {
                throw;
            }
		}
		/// <summary>
		/// Runs sSQL and replaces oSearchCollection with a new dictionary filled from the rows,
		/// keyed per kind so GetSearchResults can rebuild each key from the caller's parameters.
		/// Errors are traced and shown but not rethrown: after a failed query the caller keeps the
		/// reference it passed in, and after a failure partway through the rows it holds the rows
		/// added so far.
		/// </summary>
		private void SetSearchCollection(ref Galdalin.TrialBalance.DAL.TBSearchResultDictionary oSearchCollection, string sSQL, string sSearchType, string sSearchIndex, bool isComInterop, System.Data.Common.DbConnection cnObjLocal, Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer globalConnectionObject)
		{
			try
			{
				// The query and the row loop run inside a FunctionTimer scope created with the SQL
				// text and disposed when the block ends.
				using (new Galdalin.CommonLibrary.Tracing.FunctionTimer(5, sSQL))
				{
					ADORecordSetHelper oRs;
					try
					{
						if (isComInterop)
						{
							oRs = globalConnectionObject.GetConnDataSetCI(sSQL);
						}
						else
						{
							oRs = new ADORecordSetHelper();
							// The cursor location is set before Open, because ADO applies it when
							// the recordset opens.
							oRs.CursorLocation = UpgradeHelpers.VB6.DB.ADO.CursorLocationEnum.adUseClient;
							oRs.Open(sSQL, cnObjLocal);
						}
						// The using block disposes the recordset from either source once the rows
						// are copied out.
						using (oRs)
						{
							// A fresh dictionary is created only after the recordset opened, so a
							// failed query never reaches this assignment.
							oSearchCollection = new TBSearchResultDictionary();

							if (sSearchType.Length > 0)
							{
								sSearchType = sSearchType.ToUpper();
							}
							// sIndex is reused across rows and reassigned per row wherever a key
							// is built from several columns.
							string sIndex = string.Empty;
							switch (sSearchType)
							{
								case "COLUMNS":
									while (!(oRs.EOF))
									{
										Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.UID = Convert.ToInt32(oRs["UID"]);
										oTempItem.Name = Convert.ToString(oRs["Name"]);
										oTempItem.Abbrev = Convert.ToString(oRs["Abbrev"]);
										oTempItem.Type = Convert.ToInt32(oRs["Type"]);
										oTempItem.CurrentColID = Convert.ToInt32(oRs["CurrentColID"]);
										oTempItem.Formula = Convert.ToString(oRs["Formula"]);
										// A NULL Sequence becomes 0; a NULL in the other integer
										// columns makes Convert.ToInt32 throw, which ends the load
										// in the catch below.
										oTempItem.Sequence = Convert.IsDBNull(oRs["Sequence"]) ? 0 : Convert.ToInt32(oRs["Sequence"]);
										oSearchCollection.Add(Convert.ToString(oRs["UID"]), oTempItem);
										oRs.MoveNext();
									}
									break;

								case "COLUMNLINKS":
									if (sSearchIndex == "PrimaryKey")
									{
										while (!(oRs.EOF))
										{
											Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
											oTempItem.ViewID = Convert.ToInt32(oRs["ViewID"]);
											oTempItem.ColumnID = Convert.ToInt32(oRs["ColumnID"]);
											oTempItem.Sequence = Convert.IsDBNull(oRs["Sequence"]) ? 0 : Convert.ToInt32(oRs["Sequence"]);
											// Key "ViewID|ColumnID", e.g. view 4 and column 12
											// give "4|12", which GetSearchResults rebuilds from
											// vParam1 and vParam2.
											sIndex = Convert.ToString(oRs["ViewID"]) + "|" + Convert.ToString(oRs["ColumnID"]);
											oSearchCollection.Add(sIndex, oTempItem);
											oRs.MoveNext();
										}
									}
									else
									{
										while (!(oRs.EOF))
										{
											Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
											oTempItem.ColumnID = Convert.ToInt32(oRs["ColumnID"]);
											oSearchCollection.Add(Convert.ToString(oRs["ColumnID"]), oTempItem);
											oRs.MoveNext();
										}
									}
									break;

								case "ACCOUNTDETAIL":
									while (!(oRs.EOF))
									{
										Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.UID = Convert.ToInt32(oRs["UID"]);
										oTempItem.Account = Convert.ToString(oRs["Account"]);
										oTempItem.Description = Convert.ToString(oRs["Description"]);
										// PrimaryKey keys accounts by account number text; any
										// other index keys them by internal account id.
										if (sSearchIndex == "PrimaryKey")
										{
											oSearchCollection.Add(Convert.ToString(oRs["Account"]), oTempItem);
										}
										else
										{
											oSearchCollection.Add(Convert.ToString(oRs["UID"]), oTempItem);
										}
										oRs.MoveNext();
									}
									break;

								case "GROUPING":
									if (sSearchIndex == "PrimaryKey")
									{
										while (!(oRs.EOF))
										{
											Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
											oTempItem.Name = Convert.ToString(oRs["Name"]);
											oTempItem.RootID1 = Convert.ToString(oRs["RootID1"]);
											// A NULL RootID2 is stored as an empty string.
											oTempItem.RootID2 = Convert.IsDBNull(oRs["RootID2"]) ? "" : Convert.ToString(oRs["RootID2"]);
											oSearchCollection.Add(Convert.ToString(oRs["UID"]), oTempItem);
											oRs.MoveNext();
										}
									}
									else if (sSearchIndex == "Groups")
									{
										while (!(oRs.EOF))
										{
											Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
											oTempItem.UID = Convert.ToInt32(oRs["UID"]);
											oTempItem.Name = Convert.ToString(oRs["Name"]);
											// Level-1 groups are keyed by RootID1 alone and deeper
											// groups by "RootID1|RootID2", e.g. "A" and "A|3";
											// GetSearchResults reaches them with vParam2 alone, or
											// with vParam2 and vParam3.
											if (Convert.ToDouble(oRs["grpLevel"]) == 1)
											{
												oSearchCollection.Add(Convert.ToString(oRs["RootID1"]), oTempItem);
											}
											else
											{
												sIndex = Convert.ToString(oRs["RootID1"]) + "|" + Convert.ToString(oRs["RootID2"]);
												oSearchCollection.Add(sIndex, oTempItem);
											}
											oRs.MoveNext();
										}
									}
									else if (sSearchIndex == "GroupAccountLinks")
									{
										while (!(oRs.EOF))
										{
											Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
											oTempItem.UID = Convert.ToInt32(oRs["UID"]);
											oTempItem.Name = Convert.ToString(oRs["Name"]);
											if (Convert.ToDouble(oRs["grpLevel"]) == 1)
											{
												oSearchCollection.Add(Convert.ToString(oRs["RootID1"]), oTempItem);
											}
											else
											{
												// GroupAccountLinks keys deeper groups by "|RootID2"
												// without RootID1; the lookup reaches such a key
												// with an empty vParam2 and vParam3 set to RootID2.
												sIndex = "|" + Convert.ToString(oRs["RootID2"]);
												oSearchCollection.Add(sIndex, oTempItem);
											}
											oRs.MoveNext();
										}
									}
									break;

								case "WPREF_TEXT":
									if (sSearchIndex == "PrimaryKey")
									{
										while (!(oRs.EOF))
										{
											Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
											oTempItem.Note = Convert.ToString(oRs["Note"]);
											oTempItem.ColumnID = Convert.ToInt32(oRs["ColumnID"]);
											oTempItem.Account = Convert.ToString(oRs["AccountID"]);
											// Key "AccountID|ColumnID" from internal ids; the
											// Report branch below puts the account number in place
											// of the id.
											sIndex = Convert.ToString(oRs["AccountID"]) + "|" + Convert.ToString(oRs["ColumnID"]);
											oSearchCollection.Add(sIndex, oTempItem);
											oRs.MoveNext();
										}
									}
									else if (sSearchIndex == "Report")
									{
										while (!(oRs.EOF))
										{
											Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
											oTempItem.Note = Convert.ToString(oRs["Note"]);
											oTempItem.ColumnID = Convert.ToInt32(oRs["ColumnID"]);
											oTempItem.Account = Convert.ToString(oRs["AccountCharNo"]);
											sIndex = Convert.ToString(oRs["AccountCharNo"]) + "|" + Convert.ToString(oRs["ColumnID"]);
											oSearchCollection.Add(sIndex, oTempItem);
											oRs.MoveNext();
										}
									}
									break;

								case "WPREF_COLUMNS":
									if (sSearchIndex == "PrimaryKey")
									{
										while (!(oRs.EOF))
										{
											Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
											oTempItem.UID = Convert.ToInt32(oRs["UID"]);
											oTempItem.Abbrev = Convert.ToString(oRs["Abbrev"]);
											oTempItem.CurrentColID = Convert.ToInt32(oRs["CurrentColID"]);
											// For Formula 1 or 2 the key is
											// "Formula|CurrentColID", e.g. "2|57", which
											// GetSearchResults rebuilds from vParam1 and vParam2.
											if (Convert.ToDouble(oRs["Formula"]) == 1 || Convert.ToDouble(oRs["Formula"]) == 2)
											{
												sIndex = Convert.ToString(oRs["Formula"]) + "|" + Convert.ToString(oRs["CurrentColID"]);
											}
											oSearchCollection.Add(sIndex, oTempItem);
											oRs.MoveNext();
										}
									}
									else
									{
										while (!(oRs.EOF))
										{
											Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
											oTempItem.UID = Convert.ToInt32(oRs["UID"]);
											// Here the key is "Formula|UID", which the lookup
											// builds from vParam2 and vParam3.
											if (Convert.ToDouble(oRs["Formula"]) == 1 || Convert.ToDouble(oRs["Formula"]) == 2)
											{
												sIndex = Convert.ToString(oRs["Formula"]) + "|" + Convert.ToString(oRs["UID"]);
											}
											oSearchCollection.Add(sIndex, oTempItem);
											oRs.MoveNext();
										}
									}
									break;

								case "ACCOUNTCLASS":
								case "RATIOCLASS":
									// PrimaryKey maps id to abbreviation; any other index maps
									// abbreviation to id, so the same query serves lookups in
									// either direction.
									if (sSearchIndex == "PrimaryKey")
									{
										while (!(oRs.EOF))
										{
											Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
											oTempItem.Abbrev = Convert.ToString(oRs["Abbrev"]);
											oSearchCollection.Add(Convert.ToString(oRs["UID"]), oTempItem);
											oRs.MoveNext();
										}
									}
									else
									{
										while (!(oRs.EOF))
										{
											Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
											oTempItem.UID = Convert.ToInt32(oRs["UID"]);
											oSearchCollection.Add(Convert.ToString(oRs["Abbrev"]), oTempItem);
											oRs.MoveNext();
										}
									}
									break;
								case "ACCOUNTBALANCE":
									if (sSearchIndex == "PrimaryKey")
									{
										while (!(oRs.EOF))
										{
											Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
											// The balance is read by position from the third
											// column of the procedure result, with NULL stored as
											// 0.
											if (Convert.IsDBNull(oRs[2]))
											{
												oTempItem.Balance = 0;
											}
											else
											{
												oTempItem.Balance = MSX.GaldalinConvert.ToDouble(oRs[2]);
											}
											oTempItem.UID = Convert.ToInt32(oRs["AccountIntID"]);
											oTempItem.Account = Convert.ToString(oRs["AccountCharNo"]);
											// Each account goes in twice, as "1|AccountCharNo" and
											// "2|AccountIntID", both pointing at the same object,
											// e.g. "1|1000" and "2|35", so callers can find it by
											// account number or by id; GetSearchResults takes the
											// whole key from vParam2.
											sIndex = "1|" + Convert.ToString(oRs["AccountCharNo"]);
											oSearchCollection.Add(sIndex, oTempItem);
											sIndex = "2|" + Convert.ToString(oRs["AccountIntID"]);
											oSearchCollection.Add(sIndex, oTempItem);
											oRs.MoveNext();
										}
									}
									break;
								case "BALANCEALL":
									while (!(oRs.EOF))
									{
										Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.Balance = Convert.ToDouble(oRs["Balance"]);
										sIndex = Convert.ToString(oRs["AccountID"]) + "|" + Convert.ToString(oRs["ColumnID"]);
										oSearchCollection.Add(sIndex, oTempItem);
										oRs.MoveNext();
									}
									break;
								case "ACCOUNTFUND":
									while (!(oRs.EOF))
									{
										Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.UID = Convert.ToInt32(oRs["AccountIntID"]);
										oTempItem.Account = Convert.ToString(oRs["AccountNumber"]);
										oTempItem.Description = Convert.ToString(oRs["Description"]);
										oTempItem.FundIntID = Convert.ToInt32(oRs["FundIntID"]);
										oTempItem.FundIndex = Convert.ToString(oRs["FundIndex"]);
										oTempItem.FundDescription = Convert.ToString(oRs["FundDescription"]);
										oSearchCollection.Add(Convert.ToString(oRs["AccountNumber"]), oTempItem);
										oRs.MoveNext();
									}
									break;
							}
						}
					}
					catch (Exception ex)
					{
						// Load errors are traced and shown, not rethrown.
						Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
						Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), ex);
					}
				}
			}
            catch (Exception ex)
            {
                throw;
            }
		}
		/// <summary>
		/// Finds one entry in a loaded dictionary by rebuilding, from vParam1 to vParam3, the key
		/// shape the loader used for the same kind and index. Returns null when the kind has no
		/// case here or the lookup raises an exception; KeyNotFoundException and
		/// ArgumentNullException give null without tracing, while any other exception is traced
		/// first.
		/// </summary>
		private Galdalin.TrialBalance.DAL.TBSearchResult GetSearchResults(Galdalin.TrialBalance.DAL.TBSearchResultDictionary oSearchCollection, string sSearchType, string sSearchIndex, string vParam1, object vParam2, string vParam3)
		{
			try
			{
				Galdalin.TrialBalance.DAL.TBSearchResult retval;
				try
				{
					Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = null;
					string sIndex = string.Empty;
					if (sSearchType.Length > 0)
					{
						sSearchType = sSearchType.ToUpper();
					}
					switch (sSearchType)
					{
						case "COLUMNS":
						case "ACCOUNTDETAIL":
						case "ACCOUNTCLASS":
						case "RATIOCLASS":
							// These kinds are keyed by a single id, number or abbreviation, which
							// the caller passes as vParam1.
							oTempItem = oSearchCollection[vParam1];
							break;
						case "COLUMNLINKS":
							if (sSearchIndex == "PrimaryKey")
							{
								sIndex = vParam1 + "|" + Convert.ToString(vParam2);
								oTempItem = oSearchCollection[sIndex];
							}
							else
							{
								oTempItem = oSearchCollection[vParam1];
							}
							break;
						case "GROUPING":
							// Three shapes, tried in order. With vParam3, "vParam2|vParam3" finds
							// a deeper Groups entry, or a "|RootID2" entry when vParam2 is empty.
							// With only vParam2, it finds a level-1 entry keyed by RootID1.
							// Otherwise vParam1 finds the UID key of a PrimaryKey load. A null
							// vParam3 throws on Length, and the general catch turns that into
							// null.
							if (vParam3.Length > 0)
							{
								sIndex = Convert.ToString(vParam2) + "|" + vParam3;
								oTempItem = oSearchCollection[sIndex];
							}
							else if (Convert.ToString(vParam2).Length > 0)
							{
								oTempItem = oSearchCollection[Convert.ToString(vParam2)];
							}
							else
							{
								oTempItem = oSearchCollection[vParam1];
							}
							break;
						case "WPREF_TEXT":
						case "BALANCEALL":
							// Both kinds key by "account|column", so vParam1 is the account
							// (internal id, or account number for the WPREF_TEXT Report index) and
							// vParam2 the column id.
							sIndex = vParam1 + "|" + Convert.ToString(vParam2);
							oTempItem = oSearchCollection[sIndex];
							break;
						case "WPREF_COLUMNS":
							if (sSearchIndex == "PrimaryKey")
							{
								sIndex = vParam1 + "|" + Convert.ToString(vParam2);
							}
							else
							{
								// The non-PrimaryKey key "Formula|UID" comes from vParam2 and
								// vParam3.
								sIndex = Convert.ToString(vParam2) + "|" + vParam3;
							}
							oTempItem = oSearchCollection[sIndex];
							break;
						case "ACCOUNTBALANCE":
							// The whole key comes from vParam2, which must already carry the "1|"
							// or "2|" prefix the loader wrote.
							oTempItem = oSearchCollection[Convert.ToString(vParam2)];
							break;
						case "ACCOUNTFUND":
							// Looked up by account number text.
							oTempItem = oSearchCollection[Convert.ToString(vParam1)];
							break;
					}
					retval = oTempItem;
				}
				catch (KeyNotFoundException)
				{
					retval = null;
				}
				catch (ArgumentNullException)
				{
					retval = null;
				}
				catch (Exception ex)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					retval = null;
				}
				return retval;
			}
            catch (Exception ex)
            {
                throw;
            }
		}

		//Overload functions for finding all items in a TB Tree.
		public TBSearchResult SearchAllTB(ref Galdalin.TrialBalance.DAL.TBSearchResultDictionary oSearchCollection, System.Data.Common.DbConnection oCnn, int trialBalanceIntId, string sSearchType, string sSearchIndex, object vParam1, int vParam2, string vParam3, ref string sSQL, bool sRefresh, ref TBSearchResultDictionary oTBCollection)
		{
			try
			{
				TBSearchResult retval = null;
				try
				{
					if (oSearchCollection == null)
					{
						// SetTBCollection runs first and upper-cases sSearchType through ref, so
						// the helpers after it receive the upper-case form.
						SetTBCollection(ref oTBCollection, ref sSearchType, vParam2);
						sSQL = GetSearchSQLAllTB(trialBalanceIntId, ref sSearchType, sSearchIndex, vParam1, vParam3);
						SetSearchCollectionAllTB(out oSearchCollection, oCnn, sSQL, ref sSearchType, sSearchIndex);
					}
					else if (sRefresh)
					{
						if (sSearchType.ToUpper() == "COLUMNSALLTB" || sSearchType.ToUpper() == "ACCOUNTDETAILALLTB")
						{
							// Looks for the marker "KIND|vParam2" in oTBCollection; a null result,
							// including a null oTBCollection whose lookup throws and is caught
							// inside, means that trial balance has no rows loaded yet.
							retval = GetSearchResultsAllTB(oTBCollection, ref sSearchType, "TBID", string.Empty, vParam2, "");
							if (retval == null)
							{
								SetTBCollection(ref oTBCollection, ref sSearchType, vParam2);
								sSQL = GetSearchSQLAllTB(trialBalanceIntId, ref sSearchType, sSearchIndex, vParam1, vParam3);
								// Appends rows to the existing dictionary instead of replacing it;
								// ALLTB keys end in the row's trial balance id, so rows of another
								// trial balance get keys apart from those already stored.
								SetSearchCollectionRefresh(ref oSearchCollection, oCnn, sSQL, ref sSearchType, sSearchIndex);
							}
						}
					}
					retval = GetSearchResultsAllTB(oSearchCollection, ref sSearchType, sSearchIndex, vParam1, vParam2, vParam3);
					// Stamped after the lookup; after a refresh this holds the last trial balance
					// id requested, not every id the dictionary holds.
					oSearchCollection.TrailBalanceIntID = trialBalanceIntId;
				}
				catch (Exception ex)
				{
					retval = null;
					// Any failure gives null after the error is traced and shown.
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), ex);
				}
				return retval;
			}
            catch (Exception ex)
            {
                throw;
            }
		}
		/// <summary>
		/// Overload without vParam3, sSQL or refresh: the SQL and the trial balance markers it
		/// produces are discarded, and an existing dictionary is never extended.
		/// </summary>
		public TBSearchResult SearchAllTB(ref Galdalin.TrialBalance.DAL.TBSearchResultDictionary oSearchCollection, System.Data.Common.DbConnection oCnn, int trialBalanceIntId, string sSearchType, string sSearchIndex, object vParam1, int vParam2)
		{
			try
			{
				string discardedSql = string.Empty;
				TBSearchResultDictionary discardedTBCollection = null;
				return SearchAllTB(ref oSearchCollection, oCnn, trialBalanceIntId, sSearchType, sSearchIndex, vParam1, vParam2, string.Empty, ref discardedSql, false, ref discardedTBCollection);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Passes vParam2 as 0, so GROUPING lookups use vParam1 alone and ALLTB keys end in "|0".
        /// sSearchType is taken by ref but passed on by value, so the caller's string is not
        /// upper-cased.
        /// </summary>
        public TBSearchResult SearchAllTB(ref Galdalin.TrialBalance.DAL.TBSearchResultDictionary oSearchCollection, System.Data.Common.DbConnection oCnn, int trialBalanceIntId, ref string sSearchType, string sSearchIndex, object vParam1)
		{
			try
			{
				string discardedSql = string.Empty;
				TBSearchResultDictionary discardedTBCollection = null;
				return SearchAllTB(ref oSearchCollection, oCnn, trialBalanceIntId, sSearchType, sSearchIndex, vParam1, 0, string.Empty, ref discardedSql, false, ref discardedTBCollection);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Builds SQL for the SearchAllTB family with the same text as GetSearchSQL for most kinds.
        /// It adds COLUMNSALLTB and ACCOUNTDETAILALLTB, whose results carry TrialBalanceIntID so
        /// the loader can put it in each key, and ACCOUNTTYPE. sSearchType is upper-cased through
        /// ref.
        /// </summary>
        private string GetSearchSQLAllTB(int lTBIntID, ref string sSearchType, string sSearchIndex, object vParam1, string vParam3)
		{
			try
			{
				string retval = string.Empty;
				try
				{
					retval = string.Empty;
					if (sSearchType.Length > 0)
					{
						sSearchType = sSearchType.ToUpper();
					}
					switch (sSearchType)
					{
						case "COLUMNS":
							// Unlike GetSearchSQL, Sequence here is PriorPeriodNo for every row
							// with a nonzero PriorPeriodNo, with no renumbering of rows that share
							// a ReferencedMappingIntID.
							retval = "SELECT     m.BalanceTypePeriodMappingIntID AS UID, m.Description AS Name, m.Abbreviation AS Abbrev, case when t.CategoryIntID = 2 and m.PriorPeriodNo <> 0 then 6 when t.CategoryIntID = 6 and m.balancetypeintid = 103 then 2 else t.CategoryIntID  end AS Type, case when m.PriorPeriodNo=0 then -1 when  t.CategoryIntID = 6 and m.balancetypeintid = 103 then -1 else m.balancetypeintid end AS CurrentColID, m.Formula, case when m.PriorPeriodNo = 0 then m.BalanceTypePeriodMappingIntID else m.PriorPeriodNo end AS Sequence " +
								" FROM BalanceTypePeriodMapping m INNER JOIN luBalanceType t ON m.BalanceTypeIntID = t.BalanceTypeIntID " +
								" WHERE trialbalanceintid = " + lTBIntID.ToString();
							break;
						case "COLUMNSALLTB":
							retval = "SELECT     m.TrialBalanceIntID,m.BalanceTypePeriodMappingIntID AS UID, m.Description AS Name, m.Abbreviation AS Abbrev, case when t.CategoryIntID = 2 and m.PriorPeriodNo <> 0 then 6 when t.CategoryIntID = 6 and m.balancetypeintid = 103 then 2 else t.CategoryIntID  end AS Type, case when m.PriorPeriodNo=0 then -1 when  t.CategoryIntID = 6 and m.balancetypeintid = 103 then -1 else m.balancetypeintid end AS CurrentColID, m.Formula, case when m.PriorPeriodNo = 0 then m.BalanceTypePeriodMappingIntID else m.PriorPeriodNo end AS Sequence " +
								" FROM BalanceTypePeriodMapping m INNER JOIN luBalanceType t ON m.BalanceTypeIntID = t.BalanceTypeIntID " +
								" WHERE trialbalanceintid = " + lTBIntID.ToString();
							break;
						case "COLUMNLINKS":
							if (sSearchIndex == "PrimaryKey")
							{
								retval = "SELECT ViewIntID as ViewID, BalanceTypePeriodMappingIntID as ColumnID, Sequence FROM ViewColumns WHERE ViewIntID = " + ToSqlNumber(vParam1) + " AND TrialBalanceIntID = " + lTBIntID.ToString();
							}
							else
							{
								retval = "SELECT distinct  BalanceTypePeriodMappingIntID as ColumnID FROM ViewColumns WHERE TrialBalanceIntID = " + lTBIntID.ToString();
							}
							break;
						case "ACCOUNTDETAIL":
						case "ACCOUNTDETAILALLTB":
							retval = "Select  TrialBalanceIntID " +
								",  AccountIntID AS UID " +
								",  AccountCharNo AS Account" +
								",Description" +
								", AccountClassIntID" +
								",  RatioClassIntID" +
								", DivisionIntID" +
								", ForeignCurrencyExchangeRateTypeIntID" +
								", 0 AS Rounding " +
								",  0 AS bDelete" +
								", CurrencySymbol" +
								", SignFlg" +
								", FlipDisplayFlg" +
								", InactiveFlg AS Inactive " +
								", 0 AS XBRL " +
								",  IsRetainedEarningsAccountFlg AS RetEarn" +
								", LastUpdatedDtTm " +
								" FROM ACCOUNT " +
								" Where TrialBalanceIntID = " + lTBIntID.ToString();
							break;
						case "GROUPING":
							if (sSearchIndex == "PrimaryKey")
							{
								retval = "SELECT     GroupingIntID AS UID, FirstLevelIndex AS RootID1, SecondLevelIndex AS RootID2, Name, GroupingLevel AS grpLevel, GroupingListIntID AS GroupingListID, Sequence, DoNotModifyFlag AS bNoModify, RatioClassIntID AS RatioClassID, AccountClassIntID AS AccClassID, FinancialStatementItemFlg AS bFS, DisplayAsLineItemInFinancialStatementFlg AS  " +
								" bFSLineItem, VendorTypeIntID AS iVendor, SendDataToTaxFlg AS bDetail, TaxCodeIsOverrideFlg AS bOverride, '' AS SubGroupLength, PropertyNum AS iProperty, PageNumInTaxReturn AS TaxPage, LineNumInTaxReturn AS TaxLine, WorkpaperReferenceLink AS WPRef,  " +
								" '' AS XBRL, OptionCode, TaxCodeSupportDetailsFlg, TaxSuffix, DisabledFlg, TaxGroup " +
								" FROM         Grouping " +
								" WHERE       TrialBalanceIntID = " + lTBIntID.ToString();
							}
							else if (sSearchIndex == "Groups" || sSearchIndex == "GroupAccountLinks")
							{
								// The trial balance filter sits in the join's ON clause, which for
								// an inner join restricts rows as a WHERE would. No grouping list
								// filter is applied, so vParam1 is not used and all grouping lists
								// come back, one row per list and index pair.
								retval = " select min(g.GroupingIntID) AS UID,min(g.firstlevelindex) as RootId1, min(g.secondlevelindex) as RootId2, min(g.Name) as Name, min(g.GroupingLevel) AS grpLevel,  " +
								"  min(g.GroupingListIntID) AS GroupingListID, min(g.Sequence) as Sequence, min(g.DoNotModifyFlag) AS bNoModify, min(g.RatioClassIntID) AS RatioClassID, min(g.AccountClassIntID) AS AccClassID,  " +
								"  min(g.FinancialStatementItemFlg) AS bFS, min(g.DisplayAsLineItemInFinancialStatementFlg) AS bFSLineItem, min(g.VendorTypeIntID) AS iVendor, " +
								"  min(g.SendDataToTaxFlg) AS bDetail, min(g.TaxCodeIsOverrideFlg) AS bOverride, '' AS SubGroupLength, min(g.PropertyNum) AS iProperty, " +
								"  min(g.PageNumInTaxReturn) AS TaxPage, min(g.LineNumInTaxReturn) AS TaxLine, min(g.WorkpaperReferenceLink) AS WPRef,  '' AS XBRL," +
								"  min(g.OptionCode) as OptionCode, min(g.TaxCodeSupportDetailsFlg) as TaxCodeSupportDetailsFlg, " +
								"  min(g.TaxSuffix) as TaxSuffix, min(g.DisabledFlg)as DisabledFlg, min(g.TaxGroup ) as TaxGroup" +
								"  from grouping g  inner join grouping gu " +
								"   on ( gu.TrialBalanceIntID = g.TrialBalanceIntID " +
								"   AND gu.groupingintid = g.groupingintid ) " +
								"  AND gu.TrialBalanceIntID =  " + lTBIntID.ToString() +
								" group by gu.TrialBalanceIntID, gu.GroupingListIntID,              gu.firstlevelindex, gu.secondlevelindex        ";
							}
							break;
						case "WPREF_TEXT":
							// Always the PrimaryKey query; sSearchIndex is not consulted.
							retval = "SELECT Note,BalanceTypePeriodMappingIntID as ColumnID,AccountIntId as AccountID " +
								" FROM [WorkPaperReferenceText] " +
								" Where TrialBalanceIntId= " + lTBIntID.ToString();
							break;
						case "WPREF_COLUMNS":
							if (sSearchIndex == "PrimaryKey")
							{
								retval = " SELECT Distinct    m.BalanceTypePeriodMappingIntID AS UID,m.Abbreviation AS Abbrev, m.Formula as Formula,m.ReferencedMappingIntID as CurrentColID" +
									" FROM         BalanceTypePeriodMapping  m INNER JOIN ViewColumns v ON m.TrialBalanceIntID = v.TrialBalanceIntID AND m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID " +
									" INNER JOIN luBalanceType  t ON m.BalanceTypeIntID = t.BalanceTypeIntID WHERE     t.CategoryIntID = 5  AND m.TrialBalanceIntID = " + lTBIntID.ToString();
							}
							else
							{
								retval = "SELECT     m.BalanceTypePeriodMappingIntID AS UID,m.Formula as Formula,m.ReferencedMappingIntID as CurrentColID" +
									" FROM         BalanceTypePeriodMapping  m INNER JOIN ViewColumns v ON m.TrialBalanceIntID = v.TrialBalanceIntID AND m.BalanceTypePeriodMappingIntID = v.BalanceTypePeriodMappingIntID" +
									" INNER JOIN luBalanceType  t ON m.BalanceTypeIntID = t.BalanceTypeIntID WHERE     t.CategoryIntID = 5  AND v.viewIntID = " + ToSqlNumber(vParam1) + " AND m.TrialBalanceIntID = " + lTBIntID.ToString();
							}
							break;
						case "ACCOUNTTYPE":
							// Account types are built only in this family; the loaders key them by
							// Name.
							retval = "select AccountTypeIntID ,Name ,Description  from accounttype where TrialBalanceIntID = " + lTBIntID.ToString() + " ORDER BY   AccountTypeIntID";
							break;
						case "ACCOUNTCLASS":
							retval = "SELECT     AccountClassIntID as UID   ,Abbreviation  as Abbrev ,Description as Name, AccountTypeIntID , Sequence From AccountClass WHERE      TrialBalanceIntID = " + lTBIntID.ToString() + " ORDER BY   AccountClassIntID";

							break;
						case "RATIOCLASS":
							retval = "SELECT     RatioClassIntID as UID, Abbreviation as Abbrev, Description as Name, AccountClassIntID as AccClassID From RatioClass WHERE      TrialBalanceIntID = " + lTBIntID.ToString() + " ORDER BY   RatioClassIntID";
							break;
						case "ACCOUNTBALANCE":
							// The same below-20 rule as GetSearchSQL decides the procedure, but
							// vParam1 is compared as a double here, while GetSearchSQL converts it
							// with ToInt32.
							if (MSX.GaldalinConvert.ToDouble(vParam1) < 20)
							{
								retval = "exec USP_TB_Bin_TBLinkSelAllAccountBalanceCurrentPeriod @i_iTrialBalanceIntID = " + lTBIntID.ToString() + " ,@i_iBalanceTypePeriodMappingIntId = " + ToSqlNumber(vParam1);
							}
							else
							{
								retval = "exec USP_TB_Bin_GetAllAccountBalanceAmount @i_iTrialBalanceIntID = " + lTBIntID.ToString() + " ,@i_iBalanceTypePeriodMappingIntID = " + ToSqlNumber(vParam1) + " ,@i_iTrialBalanceTypeIntID = " + ToSqlNumber(vParam3);
							}
							break;
						default:
							retval = "";
							break;
					}
				}
				catch (Exception ex)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					throw;
				}
				return retval;
			}
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Runs sSQL on oCnn and fills a new dictionary with lower-cased keys. oSearchCollection is
        /// assigned before anything else, so even when the query or a row fails the caller gets a
        /// dictionary, empty or partly filled, never null.
        /// </summary>
        private void SetSearchCollectionAllTB(out TBSearchResultDictionary oSearchCollection, System.Data.Common.DbConnection oCnn, string sSQL, ref string sSearchType, string sSearchIndex)
		{
			try
			{
                oSearchCollection = new TBSearchResultDictionary();
                using (new Galdalin.CommonLibrary.Tracing.FunctionTimer(5, sSQL))
				{
					ADORecordSetHelper oRs = new ADORecordSetHelper();
					try
					{
                        Galdalin.TrialBalance.DAL.TBSearchResult oTempItem = null;
						oRs.CursorLocation = UpgradeHelpers.VB6.DB.ADO.CursorLocationEnum.adUseClient;
						oRs.Open(sSQL, oCnn);

						if (sSearchType.Length > 0)
						{
							sSearchType = sSearchType.ToUpper();
						}
						string sIndex = string.Empty;
						switch (sSearchType)
						{
							case "COLUMNS":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.UID = Convert.ToInt32(oRs["UID"]);
									oTempItem.Name = Convert.ToString(oRs["Name"]);
									oTempItem.Abbrev = Convert.ToString(oRs["Abbrev"]);
									oTempItem.Type = Convert.ToInt32(oRs["Type"]);
									oTempItem.CurrentColID = Convert.ToInt32(oRs["CurrentColID"]);
									oTempItem.Formula = Convert.ToString(oRs["Formula"]);
									oTempItem.Sequence = Convert.IsDBNull(oRs["Sequence"]) ? 0 : Convert.ToInt32(oRs["Sequence"]);
                                    // Keys are lower-cased here and GetSearchResultsAllTB
                                    // lower-cases its key too, so entries whose key text differs
                                    // only in case share one key.
                                    oSearchCollection.Add(Convert.ToString(oRs["UID"]).ToLower(), oTempItem);
                                    oRs.MoveNext();
								}
								break;
							case "COLUMNSALLTB":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.UID = Convert.ToInt32(oRs["UID"]);
									oTempItem.Name = Convert.ToString(oRs["Name"]);
									oTempItem.Abbrev = Convert.ToString(oRs["Abbrev"]);
									oTempItem.Type = Convert.ToInt32(oRs["Type"]);
									oTempItem.CurrentColID = Convert.ToInt32(oRs["CurrentColID"]);
									oTempItem.Formula = Convert.ToString(oRs["Formula"]);
									oTempItem.Sequence = Convert.IsDBNull(oRs["Sequence"]) ? 0 : Convert.ToInt32(oRs["Sequence"]);
									// Key "UID|TrialBalanceIntID", e.g. column 12 of trial balance
									// 7 gives "12|7", found later with vParam1 12 and vParam2 7.
									sIndex = Convert.ToString(oRs["UID"]) + "|" + Convert.ToString(oRs["TrialBalanceIntID"]);
                                    oSearchCollection.Add(sIndex.ToLower(), oTempItem);
                                    oRs.MoveNext();
								}
								break;

							case "COLUMNLINKS":
								if (sSearchIndex == "PrimaryKey")
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.ViewID = Convert.ToInt32(oRs["ViewID"]);
										oTempItem.ColumnID = Convert.ToInt32(oRs["ColumnID"]);
										oTempItem.Sequence = Convert.IsDBNull(oRs["Sequence"]) ? 0 : Convert.ToInt32(oRs["Sequence"]);
										sIndex = Convert.ToString(oRs["ViewID"]) + "|" + Convert.ToString(oRs["ColumnID"]);
                                        oSearchCollection.Add(sIndex.ToLower(), oTempItem);
                                        oRs.MoveNext();
									}
								}
								else
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.ColumnID = Convert.ToInt32(oRs["ColumnID"]);
                                        oSearchCollection.Add(Convert.ToString(oRs["ColumnID"]).ToLower(), oTempItem);
                                        oRs.MoveNext();
									}
								}
								break;

							case "ACCOUNTDETAIL":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.UID = Convert.ToInt32(oRs["UID"]);
									oTempItem.Account = Convert.ToString(oRs["Account"]);
									oTempItem.Description = Convert.ToString(oRs["Description"]);
									if (sSearchIndex == "PrimaryKey")
									{
                                        // When two accounts share a number after lower-casing,
                                        // only the first row is kept; in this loader no other
                                        // branch checks for an existing key.
                                        if (!oSearchCollection.ContainsKey(Convert.ToString(oRs["Account"]).ToLower()))
                                        {
                                            oSearchCollection.Add(Convert.ToString(oRs["Account"]).ToLower(), oTempItem);
                                        }
                                    }
									else
									{
                                        oSearchCollection.Add(Convert.ToString(oRs["UID"]).ToLower(), oTempItem);
                                    }
                                    oRs.MoveNext();
								}
								break;
							case "ACCOUNTDETAILALLTB":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.UID = Convert.ToInt32(oRs["UID"]);
									oTempItem.Account = Convert.ToString(oRs["Account"]);
									oTempItem.Description = Convert.ToString(oRs["Description"]);
									if (sSearchIndex == "PrimaryKey")
									{
										// Account number or id, each followed by
										// "|TrialBalanceIntID", so the same account number in two
										// trial balances gets two keys.
										sIndex = Convert.ToString(oRs["Account"]) + "|" + Convert.ToString(oRs["TrialBalanceIntID"]);
                                        oSearchCollection.Add(sIndex.ToLower(), oTempItem);
                                    }
									else
									{
										sIndex = Convert.ToString(oRs["UID"]) + "|" + Convert.ToString(oRs["TrialBalanceIntID"]);
                                        oSearchCollection.Add(sIndex.ToLower(), oTempItem);
                                    }
                                    oRs.MoveNext();
								}
								break;

							case "GROUPING":
								if (sSearchIndex == "PrimaryKey")
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.Name = Convert.ToString(oRs["Name"]);
										oTempItem.RootID1 = Convert.ToString(oRs["RootID1"]);
										oTempItem.RootID2 = Convert.IsDBNull(oRs["RootID2"]) ? "" : Convert.ToString(oRs["RootID2"]);
                                        oSearchCollection.Add(Convert.ToString(oRs["UID"]).ToLower(), oTempItem);
                                        oRs.MoveNext();
									}
								}
								else if (sSearchIndex == "Groups")
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.UID = Convert.ToInt32(oRs["UID"]);
										oTempItem.Name = Convert.ToString(oRs["Name"]);
										// Level-1 groups are stored under RootID1 alone; deeper
										// groups under "GroupingListID|RootID1|RootID2", e.g.
										// "5|2|a", which GetSearchResultsAllTB builds from
										// vParam1, vParam2 and vParam3.
										if (Convert.ToDouble(oRs["grpLevel"]) == 1)
										{
											sIndex = Convert.ToString(oRs["GroupingListID"]) + "|" + Convert.ToString(oRs["RootID2"]);
                                            oSearchCollection.Add(Convert.ToString(oRs["RootID1"]).ToLower(), oTempItem);
                                        }
										else
										{
											sIndex = Convert.ToString(oRs["GroupingListID"]) + "|" + Convert.ToString(oRs["RootID1"]) + "|" + Convert.ToString(oRs["RootID2"]);
                                            oSearchCollection.Add(sIndex.ToLower(), oTempItem);
                                        }
                                        oRs.MoveNext();
									}
								}
								else if (sSearchIndex == "GroupAccountLinks")
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.UID = Convert.ToInt32(oRs["UID"]);
										oTempItem.Name = Convert.ToString(oRs["Name"]);
										if (Convert.ToDouble(oRs["grpLevel"]) == 1)
										{
                                            oSearchCollection.Add(Convert.ToString(oRs["RootID1"]).ToLower(), oTempItem);
                                        }
										else
										{
											// Deeper groups are keyed "|RootID2" here, as in the
											// Search loader.
											sIndex = "|" + Convert.ToString(oRs["RootID2"]);
                                            oSearchCollection.Add(sIndex.ToLower(), oTempItem);
                                        }
                                        oRs.MoveNext();
									}
								}
								break;

							case "WPREF_TEXT":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.Note = Convert.ToString(oRs["Note"]);
									oTempItem.ColumnID = Convert.ToInt32(oRs["ColumnID"]);
									oTempItem.Account = Convert.ToString(oRs["AccountID"]);
									sIndex = Convert.ToString(oRs["AccountID"]) + "|" + Convert.ToString(oRs["ColumnID"]);
                                    oSearchCollection.Add(sIndex.ToLower(), oTempItem);
                                    oRs.MoveNext();
								}
								break;
							case "WPREF_COLUMNS":
								if (sSearchIndex == "PrimaryKey")
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.UID = Convert.ToInt32(oRs["UID"]);
										oTempItem.Abbrev = Convert.ToString(oRs["Abbrev"]);
										oTempItem.CurrentColID = Convert.ToInt32(oRs["CurrentColID"]);
										// For Formula 1 or 2 the key is "Formula|CurrentColID",
										// the same shape as in the Search loader but lower-cased.
										if (Convert.ToDouble(oRs["Formula"]) == 1 || Convert.ToDouble(oRs["Formula"]) == 2)
										{
											sIndex = Convert.ToString(oRs["Formula"]) + "|" + Convert.ToString(oRs["CurrentColID"]);
										}
                                        oSearchCollection.Add(sIndex.ToLower(), oTempItem);
                                        oRs.MoveNext();
									}
								}
								else
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.UID = Convert.ToInt32(oRs["UID"]);
										if (Convert.ToDouble(oRs["Formula"]) == 1 || Convert.ToDouble(oRs["Formula"]) == 2)
										{
											sIndex = Convert.ToString(oRs["Formula"]) + "|" + Convert.ToString(oRs["UID"]);
										}
                                        oSearchCollection.Add(sIndex.ToLower(), oTempItem);
                                        oRs.MoveNext();
									}
								}
								break;
							case "ACCOUNTTYPE":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.Description = Convert.ToString(oRs["Description"]);
									oTempItem.UID = Convert.ToInt32(oRs["AccountTypeIntID"]);
                                    // Keyed by the type's Name in lower case; the entry holds the
                                    // type id and description.
                                    oSearchCollection.Add(Convert.ToString(oRs["Name"]).ToLower(), oTempItem);
                                    oRs.MoveNext();
								}
								break;
							case "ACCOUNTCLASS":
							case "RATIOCLASS":
								// Both class kinds store only id-to-abbreviation entries here,
								// whatever sSearchIndex is.
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.Abbrev = Convert.ToString(oRs["Abbrev"]);
                                    oSearchCollection.Add(Convert.ToString(oRs["UID"]).ToLower(), oTempItem);
                                    oRs.MoveNext();
								}
								break;
							case "ACCOUNTBALANCE":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.Balance = MSX.GaldalinConvert.ToDouble(oRs[2]);
									oTempItem.Account = Convert.ToString(oRs["AccountIntID"]);
                                    // Keyed by account number, while Account holds the internal id
                                    // as text; the lookup builds its key from the integer vParam2,
                                    // so it finds accounts whose number text equals that integer.
                                    oSearchCollection.Add(Convert.ToString(oRs["AccountCharNo"]).ToLower(), oTempItem);
                                    oRs.MoveNext();
								}
								break;
						}
					}
					catch (Exception ex)
					{
						Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
						Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), ex);
					}
					finally
					{
						// Releases the recordset whether loading succeeded or not.
						oRs.Dispose();
					}
				}
			}
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Rebuilds the lower-cased key for a kind from vParam1 (any object, turned into text), the
        /// integer vParam2 and vParam3, then reads that entry. Every exception raised by the lookup
        /// is traced and turned into null. With the TBID index this method reads the marker
        /// dictionary instead of loaded rows.
        /// </summary>
        private TBSearchResult GetSearchResultsAllTB(Galdalin.TrialBalance.DAL.TBSearchResultDictionary oSearchCollection, ref string sSearchType, string sSearchIndex, object vParam1, int vParam2, string vParam3 = "")
		{
			try
			{
				TBSearchResult retval;
				TBSearchResult oTempItem = null;
				try
				{
					string sKey = string.Empty;
					if (sSearchType.Length > 0)
					{
						sSearchType = sSearchType.ToUpper();
					}
					switch (sSearchType)
					{
						case "COLUMNS":
						case "ACCOUNTDETAIL":
						case "ACCOUNTTYPE":
						case "ACCOUNTCLASS":
						case "RATIOCLASS":
                            // vParam1 is turned into text and lower-cased to meet the lower-cased
                            // keys the AllTB loaders write.
                            oTempItem = oSearchCollection[Convert.ToString(vParam1).ToLower()];
                            break;
						case "COLUMNSALLTB":
							// TBID looks for the marker "COLUMNSALLTB|vParam2" that
							// SetTBCollection stores; any other index looks for column vParam1 of
							// trial balance vParam2.
							if (sSearchIndex == "TBID")
							{
								sKey = "COLUMNSALLTB" + "|" + vParam2;
                                oTempItem = oSearchCollection[sKey.ToLower()];
                            }
							else
							{
								sKey = Convert.ToString(vParam1) + "|" + vParam2;
                                oTempItem = oSearchCollection[sKey.ToLower()];
                            }
                            break;
						case "COLUMNLINKS":
							if (sSearchIndex == "PrimaryKey")
							{
								// vParam2 is the integer column id appended as decimal text, e.g.
								// view 4 and column 12 give "4|12".
								sKey = Convert.ToString(vParam1) + "|" + vParam2;
                                oTempItem = oSearchCollection[sKey.ToLower()];
                            }
							else
							{
                                oTempItem = oSearchCollection[Convert.ToString(vParam1).ToLower()];
                            }
                            break;
						case "ACCOUNTDETAILALLTB":
							if (sSearchIndex == "TBID")
							{
								// Same marker scheme as COLUMNSALLTB; otherwise vParam1 is the
								// account number or id and vParam2 the trial balance id.
								sKey = "ACCOUNTDETAILALLTB" + "|" + vParam2;
                                oTempItem = oSearchCollection[sKey.ToLower()];
                            }
							else
							{
								sKey = Convert.ToString(vParam1) + "|" + vParam2;
                                oTempItem = oSearchCollection[sKey.ToLower()];
                            }
                            break;

						case "GROUPING":
							// A non-empty vParam3 builds the three-part deeper-group key.
							// Otherwise the key is "vParam1|vParam2" when vParam2 is nonzero,
							// else vParam1 alone.
							if (vParam3.Length > 0)
							{
								// Example: vParam1 5, vParam2 2 and vParam3 "A" give "5|2|a", the
								// key of a deeper Groups entry with GroupingListID 5, RootID1 2
								// and RootID2 A.
								sKey = Convert.ToString(vParam1) + "|" + vParam2 + "|" + vParam3;
                                oTempItem = oSearchCollection[sKey.ToLower()];
                            }
							else if (vParam2 != 0)
							{
								sKey = Convert.ToString(vParam1) + "|" + vParam2;
                                oTempItem = oSearchCollection[sKey.ToLower()];
                            }
							else
							{
                                oTempItem = oSearchCollection[Convert.ToString(vParam1).ToLower()];
                            }
                            break;
						case "WPREF_TEXT":
							// vParam1 is the internal account id and vParam2 the column id.
							sKey = Convert.ToString(vParam1) + "|" + vParam2;
                            oTempItem = oSearchCollection[sKey.ToLower()];
                            break;

						case "WPREF_COLUMNS":
							if (sSearchIndex == "PrimaryKey")
							{
								sKey = Convert.ToString(vParam1) + "|" + vParam2;
                                oTempItem = oSearchCollection[sKey.ToLower()];
                            }
							else
							{
								// The non-PrimaryKey key "Formula|UID" takes Formula from the
								// integer vParam2 and UID from vParam3.
								sKey = vParam2 + "|" + vParam3;
                                oTempItem = oSearchCollection[sKey.ToLower()];
                            }
                            break;
						case "ACCOUNTBALANCE":
							// The key is vParam2 as text; vParam1 plays no part in this lookup.
							sKey = vParam2.ToString();
                            oTempItem = oSearchCollection[sKey.ToLower()];
                            break;
					}

					retval = oTempItem;
				}
				catch (Exception ex)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					retval = null;
				}
				finally
				{
                    oTempItem = null;
				}
				return retval;
			}
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Appends the rows of sSQL to an existing dictionary, creating one only when it is null,
        /// with the same lower-cased key shapes as SetSearchCollectionAllTB. SearchAllTB calls it
        /// only on its refresh path, where keys carry the trial balance id so new rows sit beside
        /// earlier ones. Any exception stops the append, is traced and shown, and leaves the rows
        /// already added in place.
        /// </summary>
        private void SetSearchCollectionRefresh(ref TBSearchResultDictionary oSearchCollection, System.Data.Common.DbConnection oCnn, string sSQL, ref string sSearchType, string sSearchIndex)
		{
			try
			{
				using (new Galdalin.CommonLibrary.Tracing.FunctionTimer(5, sSQL))
				{
					ADORecordSetHelper oRs = new ADORecordSetHelper();
					try
					{
                        string sKey = string.Empty;
                        TBSearchResult oTempItem = null;

						oRs.CursorLocation = UpgradeHelpers.VB6.DB.ADO.CursorLocationEnum.adUseClient;
						oRs.Open(sSQL, oCnn);
						// The null check comes after Open, so when the query fails the dictionary
						// reference is left as passed.
						if (oSearchCollection == null)
						{
							oSearchCollection = new Galdalin.TrialBalance.DAL.TBSearchResultDictionary();
						}

						if (sSearchType.Length > 0)
						{
							sSearchType = sSearchType.ToUpper();
						}

						string sIndex = string.Empty;
						switch (sSearchType)
						{
							case "COLUMNS":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.UID = Convert.ToInt32(oRs["UID"]);
									oTempItem.Name = Convert.ToString(oRs["Name"]);
									oTempItem.Abbrev = Convert.ToString(oRs["Abbrev"]);
									oTempItem.Type = Convert.ToInt32(oRs["Type"]);
									oTempItem.CurrentColID = Convert.ToInt32(oRs["CurrentColID"]);
									oTempItem.Formula = Convert.ToString(oRs["Formula"]);
									oTempItem.Sequence = Convert.IsDBNull(oRs["Sequence"]) ? 0 : Convert.ToInt32(oRs["Sequence"]);
									oSearchCollection.Add(Convert.ToString(oRs["UID"]).ToLower(), oTempItem);
									oRs.MoveNext();
								}
								break;
							case "COLUMNSALLTB":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.UID = Convert.ToInt32(oRs["UID"]);
									oTempItem.Name = Convert.ToString(oRs["Name"]);
									oTempItem.Abbrev = Convert.ToString(oRs["Abbrev"]);
									oTempItem.Type = Convert.ToInt32(oRs["Type"]);
									oTempItem.CurrentColID = Convert.ToInt32(oRs["CurrentColID"]);
									oTempItem.Formula = Convert.ToString(oRs["Formula"]);
									oTempItem.Sequence = Convert.IsDBNull(oRs["Sequence"]) ? 0 : Convert.ToInt32(oRs["Sequence"]);
									// Key "UID|TrialBalanceIntID"; columns of a second trial
									// balance go in under keys ending in its own id.
									sIndex = Convert.ToString(oRs["UID"]) + "|" + Convert.ToString(oRs["TrialBalanceIntID"]);
									oSearchCollection.Add(sIndex.ToLower(), oTempItem);
									oRs.MoveNext();
								}
								break;
							case "COLUMNLINKS":
								if (sSearchIndex == "PrimaryKey")
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.ViewID = Convert.ToInt32(oRs["ViewID"]);
										oTempItem.ColumnID = Convert.ToInt32(oRs["ColumnID"]);
										oTempItem.Sequence = Convert.IsDBNull(oRs["Sequence"]) ? 0 : Convert.ToInt32(oRs["Sequence"]);
										sKey = Convert.ToString(oRs["ViewID"]) + "|" + Convert.ToString(oRs["ColumnID"]);
										oSearchCollection.Add(sKey.ToLower(), oTempItem);
										oRs.MoveNext();
									}
								}
								else
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.ColumnID = Convert.ToInt32(oRs["ColumnID"]);
										oSearchCollection.Add(Convert.ToString(oRs["ColumnID"]).ToLower(), oTempItem);
										oRs.MoveNext();
									}
								}
								break;
							case "ACCOUNTDETAIL":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.UID = Convert.ToInt32(oRs["UID"]);
									oTempItem.Account = Convert.ToString(oRs["Account"]);
									oTempItem.Description = Convert.ToString(oRs["Description"]);
									if (sSearchIndex == "PrimaryKey")
									{
										oSearchCollection.Add(Convert.ToString(oRs["Account"]).ToLower(), oTempItem);
									}
									else
									{
										oSearchCollection.Add(Convert.ToString(oRs["UID"]).ToLower(), oTempItem);
									}
									oRs.MoveNext();
								}
								break;
							case "ACCOUNTDETAILALLTB":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.UID = Convert.ToInt32(oRs["UID"]);
									oTempItem.Account = Convert.ToString(oRs["Account"]);
									oTempItem.Description = Convert.ToString(oRs["Description"]);
									if (sSearchIndex == "PrimaryKey")
									{
										// Account number or id, followed by the trial balance id,
										// as in the AllTB loader.
										sIndex = Convert.ToString(oRs["Account"]) + "|" + Convert.ToString(oRs["TrialBalanceIntID"]);
										oSearchCollection.Add(sIndex.ToLower(), oTempItem);
									}
									else
									{
										sIndex = Convert.ToString(oRs["UID"]) + "|" + Convert.ToString(oRs["TrialBalanceIntID"]);
										oSearchCollection.Add(sIndex.ToLower(), oTempItem);
									}
									oRs.MoveNext();
								}
								break;

							case "GROUPING":
								if (sSearchIndex == "PrimaryKey")
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.Name = Convert.ToString(oRs["Name"]);
										oTempItem.RootID1 = Convert.ToString(oRs["RootID1"]);
										oTempItem.RootID2 = Convert.IsDBNull(oRs["RootID2"]) ? "" : Convert.ToString(oRs["RootID2"]);
										oSearchCollection.Add(Convert.ToString(oRs["UID"]).ToLower(), oTempItem);
										oRs.MoveNext();
									}
								}
								else if (sSearchIndex == "Groups")
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.UID = Convert.ToInt32(oRs["UID"]);
										oTempItem.Name = Convert.ToString(oRs["Name"]);

										// Key shapes match SetSearchCollectionAllTB: RootID1 alone
										// for level 1, "GroupingListID|RootID1|RootID2" below it.
										if (Convert.ToDouble(oRs["grpLevel"]) == 1)
										{
											sKey = Convert.ToString(oRs["GroupingListID"]) + "|" + Convert.ToString(oRs["RootID2"]);
											oSearchCollection.Add(Convert.ToString(oRs["RootID1"]).ToLower(), oTempItem);
                                        }
										else
										{
											sKey = Convert.ToString(oRs["GroupingListID"]) + "|" + Convert.ToString(oRs["RootID1"]) + "|" + Convert.ToString(oRs["RootID2"]);
											oSearchCollection.Add(sKey.ToLower(), oTempItem);
										}
										oRs.MoveNext();
									}
								}
								else if (sSearchIndex == "GroupAccountLinks")
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.UID = Convert.ToInt32(oRs["UID"]);
										oTempItem.Name = Convert.ToString(oRs["Name"]);

										if (Convert.ToDouble(oRs["grpLevel"]) == 1)
										{
											oSearchCollection.Add(Convert.ToString(oRs["RootID1"]).ToLower(), oTempItem);
                                        }
										else
										{
											sKey = "|" + Convert.ToString(oRs["RootID2"]);
											oSearchCollection.Add(sKey.ToLower(), oTempItem);
										}

										oRs.MoveNext();
									}
								}
								break;

							case "WPREF_TEXT":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.Note = Convert.ToString(oRs["Note"]);
									oTempItem.ColumnID = Convert.ToInt32(oRs["ColumnID"]);
									oTempItem.Account = Convert.ToString(oRs["AccountID"]);
									sKey = Convert.ToString(oRs["AccountID"]) + "|" + Convert.ToString(oRs["ColumnID"]);
									oSearchCollection.Add(sKey.ToLower(), oTempItem);
									oRs.MoveNext();
								}
								break;

							case "WPREF_COLUMNS":
								if (sSearchIndex == "PrimaryKey")
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.UID = Convert.ToInt32(oRs["UID"]);
										oTempItem.Abbrev = Convert.ToString(oRs["Abbrev"]);
										oTempItem.CurrentColID = Convert.ToInt32(oRs["CurrentColID"]);
										if (Convert.ToDouble(oRs["Formula"]) == 1 || Convert.ToDouble(oRs["Formula"]) == 2)
										{
											sKey = Convert.ToString(oRs["Formula"]) + "|" + Convert.ToString(oRs["CurrentColID"]);
										}
										oSearchCollection.Add(sKey.ToLower(), oTempItem);
										oRs.MoveNext();
									}
								}
								else
								{
									while (!(oRs.EOF))
									{
										oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
										oTempItem.UID = Convert.ToInt32(oRs["UID"]);
										if (Convert.ToDouble(oRs["Formula"]) == 1 || Convert.ToDouble(oRs["Formula"]) == 2)
										{
											sKey = Convert.ToString(oRs["Formula"]) + "|" + Convert.ToString(oRs["UID"]);
										}
										oSearchCollection.Add(sKey.ToLower(), oTempItem);
										oRs.MoveNext();
									}
								}
								break;
							case "ACCOUNTTYPE":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.Description = Convert.ToString(oRs["Description"]);
									oTempItem.UID = Convert.ToInt32(oRs["AccountTypeIntID"]);
									oSearchCollection.Add(Convert.ToString(oRs["Name"]).ToLower(), oTempItem);
									oRs.MoveNext();
								}
								break;

							case "ACCOUNTCLASS":
							case "RATIOCLASS":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									oTempItem.Abbrev = Convert.ToString(oRs["Abbrev"]);
									oSearchCollection.Add(Convert.ToString(oRs["UID"]).ToLower(), oTempItem);
									oRs.MoveNext();
								}
								break;
							case "ACCOUNTBALANCE":
								while (!(oRs.EOF))
								{
									oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
									// Balance by position from the third column, as in the other
									// ACCOUNTBALANCE loaders.
									oTempItem.Balance = MSX.GaldalinConvert.ToDouble(oRs[2]);
									oTempItem.Account = Convert.ToString(oRs["AccountIntID"]);
									oSearchCollection.Add(Convert.ToString(oRs["AccountCharNo"]).ToLower(), oTempItem);
									oRs.MoveNext();
								}
								break;
						}
					}
					catch (Exception ex)
					{
						Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
						Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), ex);
					}
					finally
					{
						// Released whether the append succeeded or not.
						oRs.Dispose();
					}
				}
			}
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Records in oTBCollection which trial balances have rows loaded for the two ALLTB kinds,
        /// under the lower-cased key "kind|vParam2", e.g. "columnsalltb|17", with the id text in
        /// Name. A null oTBCollection is created first, so the caller's ref receives a dictionary
        /// even for other kinds, which add no marker. sSearchType is upper-cased through ref.
        /// </summary>
        private void SetTBCollection(ref TBSearchResultDictionary oTBCollection, ref string sSearchType, int vParam2)
		{
			try
			{
				try
				{
					if (oTBCollection == null)
					{
						oTBCollection = new Galdalin.TrialBalance.DAL.TBSearchResultDictionary();
					}

					if (sSearchType.Length > 0)
					{
						sSearchType = sSearchType.ToUpper();
					}
					string sKey;
					Galdalin.TrialBalance.DAL.TBSearchResult oTempItem;
					switch (sSearchType)
					{
						case "COLUMNSALLTB":
							oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
							oTempItem.Name = vParam2.ToString();
							sKey = "COLUMNSALLTB" + "|" + vParam2;
							// Checking first means a repeated call for the same trial balance adds
							// no second marker.
							if (!(oTBCollection.ContainsKey(sKey.ToLower())))
							{
                                oTBCollection.Add(sKey.ToLower(), oTempItem);
							}
							break;
						case "ACCOUNTDETAILALLTB":
							oTempItem = new Galdalin.TrialBalance.DAL.TBSearchResult();
							oTempItem.Name = vParam2.ToString();
							sKey = "ACCOUNTDETAILALLTB" + "|" + vParam2;
							if (!(oTBCollection.ContainsKey(sKey.ToLower())))
							{
                                oTBCollection.Add(sKey.ToLower(), oTempItem);
							}
							break;
					}
				}
				catch (Exception ex)
				{
					// Errors are traced and shown, not rethrown, so SearchAllTB goes on to build
					// the SQL and load rows.
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), ex);
				}
			}
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
