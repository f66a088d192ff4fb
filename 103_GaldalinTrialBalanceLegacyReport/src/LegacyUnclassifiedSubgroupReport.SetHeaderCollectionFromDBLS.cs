/*
 * Builds the report's column header map from the database's lead sheet format rows, and renders
 * one trial balance worksheet in Excel. SetHeaderCollectionFromDBLS replaces HeaderCollection and
 * seeds two fixed text columns. It then adds entries for the format rows in sequence order, and in
 * a second pass adds columns named by DIF formulas. ProcessTBSheet activates the target sheet and,
 * for lower types, clears it. It sets up columns, calls SetHeaderCollectionFromSheet, copies sheet
 * 1 into the target and runs per-sheet steps before filtering. Both methods return null.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.TaskProcess;
using Galdalin.TrialBalance.BL.Cashflow;
using Galdalin.TrialBalance.BL.Entities;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.BL.PrintReports;
using Galdalin.TrialBalance.BL.Workpaper;
using Microsoft.VisualBasic;
using System.Collections.Specialized;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSubgroupReport: Galdalin.TrialBalance.LegacyReports.LegacyReport
	{

		private object SetHeaderCollectionFromDBLS()
		{
			object result = null;
			string strText = string.Empty;
			string sHeaderText = string.Empty;
			// When the beginning columns are hidden, format rows with UID 1 or 2 are skipped in
			// the first pass.
			bool bBegColumnHidden = LegacyReportsGlobalVariables.gConnectionObject.IsBegColumnHidden( LegacyReportsGlobalVariables.gTrialBalanceIntID );
			HeaderCollection = new System.Collections.Specialized.OrderedDictionary();
			// i is the next Excel column to assign, so the headers start at column 5.
			int i = 5;
			string query = "SELECT     RptLeadSheetFormat.BalanceTypePeriodMappingIntID AS UID, RptLeadSheetFormat.ReferencedMappingIntID, RptLeadSheetFormat.Description AS Name, RptLeadSheetFormat.Abbreviation AS Abbrev, RptLeadSheetFormat.Formula, luBalanceType.CategoryIntID as Type" +
			               " From RptLeadSheetFormat " +
			               "INNER JOIN luBalanceType ON RptLeadSheetFormat.BalanceTypeIntID = luBalanceType.BalanceTypeIntID Where TrialBalanceIntID = '" + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + "' Order By RptLeadSheetFormat.Sequence";

			UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rsHeader = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI( query );
			CellInfo objInfo = new CellInfo();
			objInfo.Column = i;
			objInfo.Name = "Account";
			objInfo.Abbrev = "Account";
			// The fixed entries get random GUID keys, so they cannot collide with the column keys
			// built by Conversion.Str, which carry a leading space for positive numbers, such as "
			// 8".
			HeaderCollection.Add( Guid.NewGuid().ToString(), objInfo );
			i++;

			objInfo = new CellInfo();
			objInfo.Column = i;
			objInfo.Name = "Description";
			objInfo.Abbrev = "Account";
			HeaderCollection.Add( Guid.NewGuid().ToString(), objInfo );
			// Skipping one column puts the first format column at 8: Account is 5, Description is
			// 6 and 7 stays unused.
			i += 2;

			
			while( !rsHeader.EOF )
			{
				// A skipped row leaves i unchanged, so the following columns shift left instead of
				// leaving a gap.
				if( ( bBegColumnHidden == true && Convert.ToDouble( rsHeader["UID"] ) == 1 ) || ( bBegColumnHidden == true && Convert.ToDouble( rsHeader["UID"] ) == 2 ) )
				{
					//do nothing
				}
				else
				{
					if( Convert.ToDouble( rsHeader["Type"] ) == 2 )
					{
						objInfo = new CellInfo();
						objInfo.Column = i;
						objInfo.Name = Conversion.Str( rsHeader["UID"] );
						objInfo.ColumnType = Convert.ToInt32( rsHeader["Type"] );								
						objInfo.Abbrev = Convert.ToString( rsHeader["Abbrev"] );
						HeaderCollection.Add( Conversion.Str( i ).ToLower(), objInfo );
					}
					else if( Convert.ToDouble( rsHeader["Type"] ) == 3 )
					{
						// JE rows go to the helper, which receives i by reference and may add
						// several entries.
						HeaderCollection = LegacyReportsStaticFunctions.SetHeaderCollectionForJE( HeaderCollection, ref i );
					}
					else
					{
						objInfo = new CellInfo();
						objInfo.Column = i;
						objInfo.Name = Conversion.Str( rsHeader["UID"] );
						objInfo.ColumnType = Convert.ToInt32( rsHeader["Type"] );								
						objInfo.Abbrev = Convert.ToString( rsHeader["Abbrev"] );
						objInfo.Formula = Convert.ToString( rsHeader["Formula"] );
						HeaderCollection.Add( Conversion.Str( i ).ToLower(), objInfo );
					}

					( ( CellInfo )HeaderCollection[ HeaderCollection.Count - 1 ] ).ColumnType = Convert.ToInt32( rsHeader["Type"] );
					( ( CellInfo )HeaderCollection[ HeaderCollection.Count - 1 ] ).Name = Conversion.Str( rsHeader["UID"] );
					// The two statements above restamp Type and UID onto whichever entry is now
					// last, which for JE rows is the last one the helper added. i then moves past
					// it.
					i++;
				}

				
				rsHeader.MoveNext();
			}
			// The first loop always ends at EOF, so the record set is rewound for a second pass
			// when it holds rows.
			if( rsHeader.RecordCount > 0 )
			{
				rsHeader.MoveFirst();
				while( !rsHeader.EOF )
				{
					strText = Convert.ToString( rsHeader["Formula"] );
					// Only formulas containing DIF are scanned. Each parameter greater than zero
					// may add a column through GetCollectionForFormulaValLS, which can advance i,
					// and a null result keeps the current map.
					if( strText.IndexOf( "DIF" ) >= 0 )
					{
						int iMaxPara = LegacyReportsStaticFunctions.MaxFormulaPara( strText );
						for( int iPara = 1;iPara <= iMaxPara;iPara++ )
						{
							sHeaderText = Galdalin.TrialBalance.BL.TBLink.FormulaHelper.GetParameterAsInt( strText, iPara ).ToString();
							if( Conversion.Val( sHeaderText ) > 0 )
							{
								HeaderCollection = GetCollectionForFormulaValLS( Galdalin.CommonLibrary.GaldalinConvert.ToInt32( sHeaderText ), HeaderCollection, ref i ) ?? HeaderCollection;
							}
						}
					}
					rsHeader.MoveNext();
				}
			}
			rsHeader.Close();

			result = null;
			return result;
		}
		private object ProcessTBSheet( int iTHSheet, int iType, bool bLSProperty )
		{
			object result = null;
			// Types 1 to 4 work on the sheet after iTHSheet, and the other types work on iTHSheet
			// itself.
			if( iType >= 1 && iType <= 4 )
			{
				( LegacyReportsGlobalVariables.oxlAPP.Sheets[ iTHSheet + 1 ] as Excel._Worksheet ).Activate();
			}
			else
			{
				( LegacyReportsGlobalVariables.oxlAPP.Sheets[ iTHSheet ] as Excel._Worksheet ).Activate();
			}

			// For types 1 to 4 the two Unprotect calls reach different sheets, namely iTHSheet and
			// the activated next sheet.
			if( iType < 5 )
			{
				( LegacyReportsGlobalVariables.oxlAPP.Sheets[ iTHSheet ] as Excel.Worksheet ).Unprotect( "NoSystem" );
				( LegacyReportsGlobalVariables.oxlAPP.ActiveSheet as Excel.Worksheet ).Unprotect( "NoSystem" );
				LegacyReportsGlobalVariables.oxlAPP.Cells.Clear();
			}
			// Manual calculation keeps Excel from recalculating on every cell write while the
			// sheet is filled.
			LegacyReportsGlobalVariables.oxlAPP.Calculation = Excel.XlCalculation.xlCalculationManual;
			SetColumn( iType, false, false );
			SetZeroToColumns( iType );
			SetHeaderCollectionFromSheet( LegacyReportsGlobalVariables.oxlAPP );
			( LegacyReportsGlobalVariables.oxlAPP.Sheets[ 1 ] as Excel._Worksheet ).Activate();

			if( iType >= 1 && iType <= 4 )
			{
				CopySheet1ToSheetN( iType, iTHSheet + 1 );
				( LegacyReportsGlobalVariables.oxlAPP.Sheets[ iTHSheet + 1 ] as Excel._Worksheet ).Activate();
			}
			else
			{
				CopySheet1ToSheetN( iType, iTHSheet );
				( LegacyReportsGlobalVariables.oxlAPP.Sheets[ iTHSheet ] as Excel._Worksheet ).Activate();
				LegacyReportsStaticFunctions.DisplayWorkpaperInfo( 5 );
			}

			LegacyReportsGlobalVariables.oxlAPP.Cells[ 4, 1 ].Select();
			// Sheet 4 skips the detail rows and later the totals, and gets its content from
			// ProcessLSSubGroup.
			if( !( iTHSheet == 4 ) )
			{
				PopulateDetails( iTHSheet );
			}
			if( iTHSheet == 1 )
			{
				ProcessColumnFormula( iTHSheet );
				ProcessWPRefInColumn( iTHSheet );
				ProcessJEinTB( false );
				ProcessWUinTB();
				// The formatted range runs from Sheet1Left to Sheet1Left + iNumberOfColumns + 1.
				FormatColumn( Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType );
				HideTBColumns( iType, iColumnViewID );
			}
			else if( iTHSheet == 4 )
			{
				// The boolean options are passed as -1 for true and 0 for false.
				LegacyReportsStaticFunctions.Add_LSDocProperties( "DAOLS", this.bIncludeAll, ( bool )( this.bHideEmptyGroup == true ) ? -1 : 0, ( bool )( this.bZeroAccounts == true ) ? -1 : 0, ( bool )( this.bPrintBlackWhite == true ) ? -1 : 0, ( bool )( this.bShowWPRef == true ) ? -1 : 0, "", 0, 0 );
				ProcessLSSubGroup( 14, bLSProperty );
				FormatColumn( Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType );
			}
			else
			{
				ProcessColumnFormula( iTHSheet );
				FormatColumn( Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType );
				HideTBColumns( iType, iColumnViewID );
			}
			LegacyReportsStaticFunctions.HideSheets( iType );
			SetFilter();
			if( !( iTHSheet == 4 ) )
			{
				SumTotal( iTHSheet );
			}
			( LegacyReportsGlobalVariables.oxlAPP.Worksheets[ 1 ] as Excel._Worksheet ).Activate();
			// The workbook's first worksheet is left active when the method returns.
			result = null;
			return result;
		}
	}
}
