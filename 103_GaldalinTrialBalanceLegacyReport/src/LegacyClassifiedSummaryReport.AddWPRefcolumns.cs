/*
 * Walks the sheet's header row 10 from column 5 rightward and, for each numeric key found, looks
 * up two related records in Wpref_Columns and inserts a new column for each record whose UID is
 * not already in row 10. A record from the "2" search is placed to the right of the key's column,
 * and one from the "1" search to its left. Each new column gets the UID in row 10 and a bold,
 * centred arrow caption in row 11. The scan index is advanced past the inserted columns so that
 * each original column is visited once.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Office;
using Excel = Microsoft.Office.Interop.Excel;
using ADODB;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Microsoft.Win32;
using PostSharp.Aspects;
using Galdalin.TrialBalance.DAL;
using System.Linq;
using Galdalin.Common.UpgradeHelpers.VB6;
using PostSharp.Aspects.Internals;
using Galdalin.CommonLibrary.Office;
using Galdalin.Common.UpgradeHelpers.VB6.WinAPI;

using static Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables;
using static Galdalin.TrialBalance.LegacyReports.LegacyReportsStaticFunctions;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSummaryReport : LegacyReport
	{


		private OrderedDictionary AddWPRefcolumns()
		{
			string fld = "";
			TBSearchResult rstColumn = null;
			int numColumns = 0;
			// Row 10 holds column keys and row 11 holds captions; the scan starts at column 5.
			int nCol = 5;
			while( true )
			{
				fld = Convert.ToString( oxlAPP.Cells[ 10, nCol ].Value );
				oxlAPP.Columns[ nCol ].Select();
				// A "-1" in row 10 marks the end of the header, and it is the loop's only exit.
				if( fld == "-1" )
				{
					break;
				}
				if( fld == "Account" || fld == "Description" )
				{
				}
				else
				{
					double tmp = 0;
					// Only keys that parse as numbers in the current culture are looked up; other
					// text, like Account and Description, is passed over.
					if( double.TryParse( fld, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out tmp ) )
					{
						numColumns = 0;
						rstColumn = g_GlobalTBSearch.Search( ref g_oWPRefRS, "Wpref_Columns", "PrimaryKey", "2", fld, gTrialBalanceIntID2, gConnectionObject2 );
						if( rstColumn != null )
						{
							// A result above zero means this UID already heads a column, so it is
							// not inserted again.
							if( !( FindColumnInRow10( rstColumn.UID.ToString() ) > 0 ) )
							{
								oxlAPP.Columns[ nCol ].Select();
								// The "2" record gets a new column just right of the current one,
								// captioned "< Abbrev".
								oxlAPP.Columns[ nCol + 1 ].Insert( Excel.XlDirection.xlToRight );
								oxlAPP.Cells[ 10, nCol + 1 ].Value2 = rstColumn.UID;
								oxlAPP.Cells[ 11, nCol + 1 ].Value2 = "< " + rstColumn.Abbrev;
								oxlAPP.Cells[ 11, nCol + 1 ].HorizontalAlignment = Excel.Constants.xlCenter;
								( (Excel.Range)oxlAPP.Cells[ 11, nCol + 1 ] ).Font.SetBoldSafely( true );
								oxlAPP.Columns[ nCol + 1 ].EntireColumn.AutoFit();
								numColumns = numColumns + 1;
							}
						}
						rstColumn = g_GlobalTBSearch.Search( ref g_oWPRefRS, "Wpref_Columns", "PrimaryKey", "1", fld, gTrialBalanceIntID2, gConnectionObject2 );
						if( rstColumn != null )
						{
							if( !( FindColumnInRow10( rstColumn.UID.ToString() ) > 0 ) )
							{
								// When the key in the column to the left contains "UQ", the new
								// column goes two places left, before that column, instead of
								// directly left of the current one.
								if( Convert.ToString( oxlAPP.Cells[ 10, nCol - 1 ].Value ).IndexOf( "UQ" ) >= 0 )
								{
									oxlAPP.Columns[ nCol - 2 ].Select();
									oxlAPP.Columns[ nCol - 2 ].Insert( Excel.XlDirection.xlToRight );
									oxlAPP.Cells[ 10, nCol - 2 ].Value2 = rstColumn.UID;
									oxlAPP.Cells[ 11, nCol - 2 ].Value2 = rstColumn.Abbrev + " >";
									oxlAPP.Cells[ 11, nCol - 2 ].HorizontalAlignment = Excel.Constants.xlCenter;
									( (Excel.Range)oxlAPP.Cells[ 11, nCol - 2 ] ).Font.SetBoldSafely( true );
									oxlAPP.Columns[ nCol - 2 ].EntireColumn.AutoFit();
								}
								else
								{
									oxlAPP.Columns[ nCol ].Select();
									oxlAPP.Columns[ nCol ].Insert( Excel.XlDirection.xlToRight );
									oxlAPP.Cells[ 10, nCol ].Value2 = rstColumn.UID;
									oxlAPP.Cells[ 11, nCol ].Value2 = rstColumn.Abbrev + " >";
									oxlAPP.Cells[ 11, nCol ].HorizontalAlignment = Excel.Constants.xlCenter;
									( (Excel.Range)oxlAPP.Cells[ 11, nCol ] ).Font.SetBoldSafely( true );
									oxlAPP.Columns[ nCol ].EntireColumn.AutoFit();
								}
								numColumns = numColumns + 1;
							}
						}
						// Both inserts push the current column right. For example, at nCol 7 with
						// both inserted, the original moves to 8 and the "2" column to 9. nCol
						// then becomes 9 here and 10 below, the next unvisited column.
						nCol = nCol + numColumns;
					}
				}
				nCol = nCol + 1;
			}
			rstColumn = null;
			// The result is always null; the method's effect is its edits to the sheet.
			return default( OrderedDictionary );
		}
	} // of class LegacyClassifiedSummaryReport
} // of ns Galdalin.TrialBalance.LegacyReports
