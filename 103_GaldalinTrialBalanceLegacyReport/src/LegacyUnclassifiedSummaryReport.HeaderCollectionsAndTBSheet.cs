/*
 * Builds the ordered header map that assigns report columns and drives the filling of one trial
 * balance worksheet in Excel. SetHeaderCollectionFromDBLS replaces HeaderCollection with two fixed
 * entries and one entry per lead sheet format row. It then walks each DIF formula and adds the
 * columns its parameters reference through GetCollectionForFormulaValLS, which recurses into
 * formula parameters. The header builders share a running column counter passed by ref, so each
 * new entry takes the next column number and nested columns follow their parent. ProcessTBSheet
 * lays out columns, copies sheet 1 onto the target sheet, and then runs the steps that belong to
 * that sheet. The short OutputAccount overloads supply default arguments to the full
 * eight-argument overload.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Microsoft.VisualBasic;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.TBLink;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.BL.Office;
using UpgradeHelpers.WinAPI;
using Galdalin.CommonLibrary;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSummaryReport : LegacyReport
	{

		/// <summary>
		/// Forwards to the full overload with false as the final flag. The ref argument passes
		/// straight through, so any value the callee writes reaches the caller.
		/// </summary>
		private object OutputAccount(int iLevel, int iRow, string myDescription, string myGroups, ref string mySubGroup, string myAccount, string UID)
		{
			object result;

			result = OutputAccount(iLevel, iRow, myDescription, myGroups,  ref mySubGroup , myAccount, UID, false);
			
			return result;
		}

		/// <summary>
		/// Forwards with an empty UID and false. The caller's mySubGroup is still passed by ref.
		/// </summary>
		private object OutputAccount(int iLevel, int iRow, string myDescription, string myGroups, ref string mySubGroup, string myAccount)
		{
			object result;

			// Optional parameter remapped
			result = OutputAccount(iLevel, iRow, myDescription, myGroups,  ref  mySubGroup , myAccount, (string) String.Empty, false);
			
			return result;
		}

		/// <summary>
		/// Forwards with empty account and UID strings and false.
		/// </summary>
		private object OutputAccount(int iLevel, int iRow, string myDescription, string myGroups, ref string mySubGroup)
		{
			object result;

			// Optional parameter remapped
			result = OutputAccount(iLevel, iRow, myDescription, myGroups, ref mySubGroup, (string) String.Empty, (string) String.Empty, false);
			
			return result;
		}

		/// <summary>
		/// A local is needed because a literal cannot be passed to a ref parameter. Whatever the
		/// callee writes into it is discarded.
		/// </summary>
		private object OutputAccount(int iLevel, int iRow, string myDescription, string myGroups)
		{
			object result;

			// Optional parameter remapped
			string strArg = String.Empty;
			result = OutputAccount(iLevel, iRow, myDescription, myGroups,  ref  strArg ,  (string) String.Empty,  (string) String.Empty, false);
			
			return result;
		}

		/// <summary>
		/// Same as the overload above, with empty groups as well.
		/// </summary>
		private object OutputAccount(int iLevel, int iRow, string myDescription)
		{
			object result;

			// Optional parameter remapped
			string strArg = String.Empty;
			result = OutputAccount(iLevel, iRow, myDescription,  (string) String.Empty, ref  strArg ,  (string) String.Empty,  (string) String.Empty, false);
			
			return result;
		}

		/// <summary>
		/// Always returns null. Its only result is the rebuilt HeaderCollection, which discards any
		/// earlier contents.
		/// </summary>
		private object SetHeaderCollectionFromDBLS()
		{
			string g_strTempKey = String.Empty;
			string strColumnName = String.Empty;
			
			bool bVariableColRepeat = false;
			int iColumn = 0;
			HeaderCollection = new System.Collections.Specialized.OrderedDictionary();
			
			// Account goes in column 5 and Description in column 6. The counter then jumps to 8,
			// so column 7 gets no entry.
			iColumn = 5;

            // Rows come back ordered by Sequence, and the loop below assigns consecutive columns
            // in that order.
            string strSql = string.Concat("SELECT     RptLeadSheetFormat.BalanceTypePeriodMappingIntID AS UID, RptLeadSheetFormat.ReferencedMappingIntID, RptLeadSheetFormat.Description AS Name, RptLeadSheetFormat.Abbreviation AS Abbrev, RptLeadSheetFormat.Formula, luBalanceType.CategoryIntID as Type From RptLeadSheetFormat INNER JOIN luBalanceType ON RptLeadSheetFormat.BalanceTypeIntID = luBalanceType.BalanceTypeIntID Where TrialBalanceIntID = '", LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString(), "' Order By RptLeadSheetFormat.Sequence");

            ADORecordSetHelper rsUnclassified = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSql);
			CellInfo oCellInfo = new CellInfo();
			oCellInfo.Column = iColumn;
			oCellInfo.Name = "Account";
			oCellInfo.Abbrev = "Account";
			
			// The two fixed columns use GUID keys. Later entries are keyed by VB Str of the column
			// number, which has a leading space for positive numbers (8 gives " 8"), so the keys
			// cannot collide.
			HeaderCollection.Add(Guid.NewGuid().ToString(), oCellInfo);
			
			iColumn++;
			oCellInfo = new CellInfo();
			oCellInfo.Column = iColumn;
			oCellInfo.Name = "Description";
			oCellInfo.Abbrev = "Account";
			
			HeaderCollection.Add(Guid.NewGuid().ToString(), oCellInfo);
			
			iColumn = iColumn + 2;
			
			while (!rsUnclassified.EOF)
			{
				if ((bVariableColRepeat && Convert.ToDouble(rsUnclassified["UID"]) == 1d) || (bVariableColRepeat && Convert.ToDouble(rsUnclassified["UID"]) == 2d))
				{
				}
				else
				{
					// Type 2 rows get an entry without a formula, and type 3 rows are expanded by
					// SetHeaderCollectionForJE, which also advances iColumn by ref. Every other
					// type keeps its formula text.
					if (Convert.ToDouble(rsUnclassified["Type"]) == 2d)
					{
						oCellInfo = new CellInfo();
						oCellInfo.Column = iColumn;
						
						oCellInfo.Name = Conversion.Str(rsUnclassified["UID"]);
						oCellInfo.ColumnType = (int) Convert.ToInt32(rsUnclassified["Type"]);
						
						oCellInfo.Abbrev = Convert.ToString(rsUnclassified["Abbrev"]);
						g_strTempKey = Conversion.Str(iColumn).ToLower();
						
						HeaderCollection.Add(g_strTempKey, oCellInfo);
					}
					else if (Convert.ToDouble(rsUnclassified["Type"]) == 3d)
					{
							HeaderCollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(HeaderCollection, ref iColumn);
					}
					else
					{
						oCellInfo = new CellInfo();
						oCellInfo.Column = iColumn;
						
						oCellInfo.Name = Conversion.Str(rsUnclassified["UID"]);
						oCellInfo.ColumnType = (int) Convert.ToInt32(rsUnclassified["Type"]);
						
						oCellInfo.Abbrev = Convert.ToString(rsUnclassified["Abbrev"]);
						oCellInfo.Formula = Convert.ToString(rsUnclassified["Formula"]);
						
						g_strTempKey = Conversion.Str(iColumn).ToLower();
						
						HeaderCollection.Add(Conversion.Str(iColumn).ToLower(), oCellInfo);
					}
					
					((CellInfo) HeaderCollection[HeaderCollection.Count - 1]).ColumnType = (int) Convert.ToInt32(rsUnclassified["Type"]);
					((CellInfo) HeaderCollection[HeaderCollection.Count - 1]).Name = Conversion.Str(rsUnclassified["UID"]);
					
					// The two statements above stamp this row's type and UID onto the last entry
					// in the collection, which for a type 3 row is whatever
					// SetHeaderCollectionForJE appended last. The counter then moves one further.
					// For a type 2 row read at column 8, the key is " 8" and the next row starts
					// at 9.
					iColumn++;
				}
				
				rsUnclassified.MoveNext();
			};

			// After the first loop the recordset is at EOF, so it is rewound when it holds any
			// rows and the formula scan below runs over them again.
			if (rsUnclassified.RecordCount > 0)
			{
				rsUnclassified.MoveFirst();
				//need to look at each field, which could have a formula
				while (!rsUnclassified.EOF)
				{
					strColumnName = Convert.ToString(rsUnclassified["Formula"]);
					
					// Only formulas containing DIF pull extra columns in. A SUM formula reached
					// here adds nothing.
					if (strColumnName.IndexOf("DIF") >= 0)
					{
						string strParameters = String.Empty;

						// MaxFormulaPara gives the number of parameters, and GetParameterAsInt is
						// called with positions 1 through that count.
						int i = LegacyReportsStaticFunctions.MaxFormulaPara(strColumnName);
						for (int k = 1; k <= i; k++)
						{
							strParameters = FormulaHelper.GetParameterAsInt(strColumnName, k).ToString();
							// Parameters that evaluate to zero or less are skipped, so no lookup
							// is made for them.
							if (Conversion.Val(strParameters) > 0)
							{
								// The LS variant returns null when the referenced column is not
								// found. The ?? keeps the current collection in that case rather
								// than losing it.
								HeaderCollection = GetCollectionForFormulaValLS(GaldalinConvert.ToInt32(strParameters), HeaderCollection, ref iColumn) ?? HeaderCollection;
							}
						}
					}
					
					rsUnclassified.MoveNext();
				}
			}
			
			// The recordset is closed whether or not any rows were read. With no rows, only the
			// two fixed entries remain.
			rsUnclassified.Close();

			return null;
		}

		/// <summary>
		/// Looks up a column by primary key through g_GlobalTBSearch. It returns null when the
		/// lookup fails and otherwise returns the same collection it was given, with entries
		/// appended.
		/// </summary>
		private OrderedDictionary GetCollectionForFormulaVal(int ColumnUID, OrderedDictionary oHeadercollection, ref int iColumn)
		{
			OrderedDictionary result = null;



			string g_strTempKey = String.Empty;
			int iTempCol = 0;
			int iHind = 0;
			CellInfo oCellInfo = null;
			string getFromThis = "Columns";
			TBSearchResult oColumnRecordSet = null;

			oColumnRecordSet = g_GlobalTBSearch.Search(ref g_oColumnsRS, getFromThis, "PrimaryKey", ColumnUID, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
			
			if (oColumnRecordSet == null)
			{
				return result;
			}
			else
			{

                var p = oColumnRecordSet.Formula;
				
				// A type 6 column with a SUM or DIF formula does not take this branch. It falls to
				// the else branch and is added as a plain column without its formula.
				if ((p.IndexOf("SUM") >= 0 || p.IndexOf("DIF") >= 0) && oColumnRecordSet.Type != 6)
				{
					if (oColumnRecordSet.Formula.Length > 0)
					{
						
						iHind = LegacyReportsStaticFunctions.MaxFormulaPara(oColumnRecordSet.Formula);
						for(int k = 1; k <= iHind; k++)
						{
							
							g_strTempKey = FormulaHelper.GetParameterAsInt(oColumnRecordSet.Formula, k).ToString();

							// Dependencies are resolved first, so the columns a formula references
							// are appended before the formula column itself.
							result = GetCollectionForFormulaVal(GaldalinConvert.ToInt32(g_strTempKey), oHeadercollection, ref iColumn);
							
							//only insert summary columns
							if (oColumnRecordSet.Type == 2 || oColumnRecordSet.Type == 4)
							{
								// The formula column is added on the first parameter pass at most.
								// Later passes find it already present when IsColumnInCollection
								// returns a positive value.
								if(LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, ColumnUID.ToString()) <= 0)
								{
									
									oCellInfo = new CellInfo();
									oCellInfo.Column = iColumn;
									
									oCellInfo.Name = oColumnRecordSet.UID.ToString();
									oCellInfo.ColumnType = oColumnRecordSet.Type;

									oCellInfo.Abbrev = oColumnRecordSet.Abbrev;
									oCellInfo.Formula = oColumnRecordSet.Formula;

									oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oCellInfo);
								}
							}
							else if(oColumnRecordSet.Type == 3)
							{
								oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);

							}
							// The counter moves one per parameter, whether or not this pass added
							// an entry here.
							iColumn = iColumn + 1;
						}
					}
				}
				else
				{
					// Columns without SUM or DIF, and type 6 columns, are added only when not
					// already present.
					iTempCol = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, oColumnRecordSet.UID.ToString()) ;
					if(iTempCol <= 0)
					{
						if(oColumnRecordSet.Type == 2 || oColumnRecordSet.Type == 5 || oColumnRecordSet.Type == 6)
						{
							
							oCellInfo = new CellInfo();
							oCellInfo.Column = iColumn;
							
							oCellInfo.Name = oColumnRecordSet.UID.ToString();
							oCellInfo.ColumnType = oColumnRecordSet.Type;
							
							oCellInfo.Abbrev = oColumnRecordSet.Abbrev;

							oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oCellInfo);
						}
					    else if(oColumnRecordSet.Type == 3)
						{
							oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
						}
						
						((CellInfo) oHeadercollection[oHeadercollection.Count - 1]).ColumnType = oColumnRecordSet.Type;
						((CellInfo) oHeadercollection[oHeadercollection.Count - 1]).Name = oColumnRecordSet.UID.ToString();
                        iColumn = iColumn + 1;
					}
				}
				
				oColumnRecordSet = null;
				
				return oHeadercollection;
			}
		}

        /// <summary>
        /// Line sheet version: every column added here is hidden and only holds values that visible
        /// formula columns need. A formula column is added before its DIF parameters, except a
        /// type 6 DIF column, which adds itself, with its formula, after one of them.
        /// </summary>
        private OrderedDictionary GetCollectionForFormulaValLS(int ColumnUID, OrderedDictionary oHeadercollection, ref int iColumn)
        {
            OrderedDictionary result = null;



            string g_strTempKey = String.Empty;
            int iTempCol = 0;
            int iHind = 0;
            CellInfo oCellInfo = null;
            string getFromThis = "Columns";
            TBSearchResult oColumnRecordSet = null;

            // Uses the same column lookup as the non-LS version. g_oColumnsRS is passed by ref to
            // the search.
            oColumnRecordSet = g_GlobalTBSearch.Search(ref g_oColumnsRS, getFromThis, "PrimaryKey", ColumnUID, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);

            // Returning null lets the caller's ?? keep its collection unchanged.
            if (oColumnRecordSet == null)
            {
                oColumnRecordSet = null;
                return result;
            }
            else
            {
                // Strings.Len returns 0 for null, so a column with a null formula takes the else
                // branch.
                if (Strings.Len(oColumnRecordSet.Formula) > 0)
                {

                    // Any column with a formula is added here, except a type 6 DIF column, which
                    // the type 6 branch below adds with its formula.
                    iTempCol = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, oColumnRecordSet.UID.ToString());
                    if (iTempCol <= 0 && !(oColumnRecordSet.Type == 6 && oColumnRecordSet.Formula.IndexOf("DIF") >= 0))
                    {
                        // Every entry this method creates has bHidden set. HideTBColumnsLS later
                        // receives HeaderCollection in ProcessTBSheet.
                        oCellInfo = new CellInfo();
                        oCellInfo.Column = iColumn;

                        oCellInfo.Name = oColumnRecordSet.UID.ToString();
                        oCellInfo.ColumnType = oColumnRecordSet.Type;
                        oCellInfo.Abbrev = oColumnRecordSet.Abbrev;
                        oCellInfo.bHidden = true;
                        oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oCellInfo);

                        ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = oColumnRecordSet.Type;
                        ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = oColumnRecordSet.UID.ToString();
                        iColumn = iColumn + 1;
                    }

                    // Only DIF formulas recurse here, so the parameters of a SUM formula are not
                    // added. Example: a type 4 column with UID 20 and a DIF formula over UIDs 12
                    // and 15, both type 2 without formulas, reached at column 10, gets key " 10",
                    // then 12 gets " 11" and 15 gets " 12". The counter ends at 13.
                    if (oColumnRecordSet.Formula.IndexOf("DIF") >= 0)
                    {

                        iHind = LegacyReportsStaticFunctions.MaxFormulaPara(oColumnRecordSet.Formula);
                        for (int k = 1; k <= iHind; k++)
                        {

                            g_strTempKey = FormulaHelper.GetParameterAsInt(oColumnRecordSet.Formula, k).ToString();

                            // The same collection and counter go down each level, so nested
                            // columns take the numbers that follow. The local result is only the
                            // nested call's return value.
                            result = GetCollectionForFormulaValLS(GaldalinConvert.ToInt32(g_strTempKey), oHeadercollection, ref iColumn);

                            if (oColumnRecordSet.Type == 6)
                            {
                                // The type 6 column is appended after the first parameter's
                                // dependencies. This check stops it being added again on later
                                // passes.
                                if (LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, ColumnUID.ToString()) <= 0)
                                {

                                    oCellInfo = new CellInfo();
                                    oCellInfo.Column = iColumn;

                                    oCellInfo.Name = oColumnRecordSet.UID.ToString();
                                    oCellInfo.ColumnType = oColumnRecordSet.Type;

                                    oCellInfo.Abbrev = oColumnRecordSet.Abbrev;
                                    oCellInfo.Formula = oColumnRecordSet.Formula;
                                    oCellInfo.bHidden = true;
                                    oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oCellInfo);

                                    iColumn = iColumn + 1;
                                }
                            }
                            else if (oColumnRecordSet.Type == 3)
                            {
                                oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);

                            }
                        }
                    }
                }
                else
                {
                    iTempCol = LegacyReportsStaticFunctions.IsColumnInCollection(oHeadercollection, oColumnRecordSet.UID.ToString());
                    if (iTempCol <= 0)
                    {
                        // Without a formula, only types 2 and 3 add anything. A column of any
                        // other type leaves the collection and counter unchanged.
                        if (oColumnRecordSet.Type == 2)
                        {

                            oCellInfo = new CellInfo();
                            oCellInfo.Column = iColumn;

                            oCellInfo.Name = oColumnRecordSet.UID.ToString();
                            oCellInfo.ColumnType = oColumnRecordSet.Type;

                            oCellInfo.Abbrev = oColumnRecordSet.Abbrev;
                            oCellInfo.bHidden = true;
                            oHeadercollection.Add(Conversion.Str(iColumn).ToLower(), oCellInfo);

                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = oColumnRecordSet.Type;
                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = oColumnRecordSet.UID.ToString();
                            iColumn = iColumn + 1;
                        }
                        else if (oColumnRecordSet.Type == 3)
                        {
                            // The JE helper advances iColumn itself. The counter then moves one
                            // more after its last entry is stamped with this column's type and
                            // UID.
                            oHeadercollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE(oHeadercollection, ref iColumn);
                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).ColumnType = oColumnRecordSet.Type;
                            if (oCellInfo != null) oCellInfo.bHidden = true;

                            ((CellInfo)oHeadercollection[oHeadercollection.Count - 1]).Name = oColumnRecordSet.UID.ToString();
                            iColumn = iColumn + 1;
                        }

                    }
                }

                oColumnRecordSet = null;

                return oHeadercollection;
            }
        }

        /// <summary>
        /// Always returns null. iTHSheet selects the target sheet, and bLSProperty is only passed
        /// on to ProcessLSGroup.
        /// </summary>
        private object ProcessTBSheet(int iTHSheet, int iType, bool bLSProperty)
		{

			// Balance sheet through profit and loss BC types work on the sheet after iTHSheet. The
			// copy step below uses the same offset.
			if(iType >= (int) eLP.ELP_BalanceSheetBC && iType <= (int) eLP.ELP_ProfitLossBC)
			{
                ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1]).Activate();
            }
			else
			{
                ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Activate();
            }
			// Only types below ELP_SOFP_360 are unprotected and cleared. For BC types, the sheet
			// at iTHSheet and the active sheet are different sheets, so both get unprotected.
			if (iType < (int) eLP.ELP_SOFP_360)
			{
				//sheet was copied from sheet 1, date AND lock property remains.
				
				((Microsoft.Office.Interop.Excel.Worksheet) LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Unprotect("NoSystem");
				((Microsoft.Office.Interop.Excel.Worksheet) LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Unprotect("NoSystem");
                
                // Application-level Cells refers to the active sheet, which is the one activated
                // above.
                LegacyReportsGlobalVariables.oxlAPP.Cells.Clear();
            }
			
			
			// Switches Excel to manual calculation so the many cell writes below do not trigger
			// recalculation. This method does not switch it back.
			LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationManual;
			SetColumn(iType, false, false);
			SetZeroToColumns(iType);
            SetHeaderCollectionFromSheet(LegacyReportsGlobalVariables.oxlAPP);

            ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Activate(); //this will make all processing on the template sheet

            if (iType >= (int) eLP.ELP_BalanceSheetBC && iType <= (int) eLP.ELP_ProfitLossBC)
			{
				// The copy targets the same sheet index chosen at the start, and that sheet is
				// then activated for the per-sheet steps.
				CopySheet1ToSheetN(iType, iTHSheet + 1);
				((Worksheet) LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1]).Activate(); //activate copied sheet
			}
			else
			{
				CopySheet1ToSheetN(iType, iTHSheet);

                ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Activate(); //activate copied sheet

                // Workpaper info is shown only for types outside the BC range.
                LegacyReportsStaticFunctions.DisplayWorkpaperInfo((int) eWorkingPaperSheets.TB);
			}
			
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[4, 1]).Select();
			// The LS sheet skips detail population here and skips the totals at the end.
			if (iTHSheet != (int) eWorkingPaperSheets.LS)
			{
				PopulateDetails(iTHSheet);
			}

			// Sheet 1 gets formula, WP reference, JE and WU processing. The LS sheet gets document
			// properties and group processing. Any other sheet gets only column formulas before
			// formatting and hiding.
			if (iTHSheet == 1)
			{
				ProcessColumnFormula(iTHSheet);
				ProcessWPRefInColumn(iTHSheet);
				
				ProcessJEinTB(false);
				ProcessWUinTB();
				
				FormatColumn(Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType);
				HideTBColumns(iType, iColumnViewID);
			}
			else if (iTHSheet == (int) eWorkingPaperSheets.LS)
			{
				// The boolean options are passed as -1 and 0, the VB True and False values.
				LegacyReportsStaticFunctions.Add_LSDocProperties("DAOLS", bIncludeAll, bHideEmptyGroup ? -1 : 0, bZeroAccounts ? -1 : 0, bPrintBlackWhite ? -1 : 0, bShowWPRef ? -1 : 0, string.Empty, 0, 0);
				ProcessLSGroup(14, bLSProperty);
				FormatColumn(Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType);
                // The LS sheet hides columns from HeaderCollection, where the LS header builder
                // set bHidden on the columns it added.
                HideTBColumnsLS(HeaderCollection);
			}
			else
			{
				ProcessColumnFormula(iTHSheet);
				FormatColumn(Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType);
				HideTBColumns(iType, iColumnViewID);
			}
			
			//hide JE and WU sheets
			LegacyReportsStaticFunctions.HideSheets(iType);
			
			// The filter is applied for every sheet type, including LS.
			SetFilter();
			if (iTHSheet != (int) eWorkingPaperSheets.LS)
			{
				SumTotal(iTHSheet);
			}

            ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1]).Activate(); //this will make all processing on the template sheet

            // Sheet 1 is reactivated so that later processing starts from the template sheet.
            return null;
			
		}
	}
}
