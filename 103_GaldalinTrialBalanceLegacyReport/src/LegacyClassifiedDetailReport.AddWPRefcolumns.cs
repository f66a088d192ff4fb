/*
 * Walks the header row (row 10) of the active Excel sheet from column 5 and, for each numeric
 * column key, adds working-paper reference columns beside it. It looks up the key in the
 * Wpref_Columns table twice through g_GlobalTBSearch: once on the second key for a column to place
 * on its right, once on the first key for one to place on its left. Each added column gets the
 * found row's UID in row 10 and its abbreviation with an arrow in row 11, and is set to text
 * format. The loop index is pushed past every inserted column so none is scanned as a source.
 */
using System;
using System.Globalization;
using Microsoft.Office.Interop.Excel;
using Constants = Microsoft.Office.Interop.Excel.Constants;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.LegacyReports {
	public partial class LegacyClassifiedDetailReport : LegacyReport {
		/// <summary>
		/// Works on whatever sheet LegacyReportsGlobalVariables.oxlAPP currently shows, so that
		/// sheet must already carry its row-10 keys.
		/// </summary>
		private void AddWPRefcolumns() {
			try {
				// Add the W/P Ref columns
				for (var i = 5; ; i++) {
					// Row 10 holds the column keys; the loop ends only when a cell there reads
					// "-1".
					string columnValue = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i]).Value);
					((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).Select();

					if ( columnValue == "-1" ) {
						break;
					}

					// Label columns and cells that do not parse as a number are passed over
					// without inserting anything.
					if ( columnValue != "Account" && columnValue != "Description" ) {
						double y;
						if ( Double.TryParse(columnValue, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out y) ) {

							var iColumnOffset = 0;

							// see if this spreadsheet is showing a column to the right of this one
							var row = g_GlobalTBSearch.Search(ref g_oWPRefRS, "Wpref_Columns", "PrimaryKey", 2, columnValue, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
							// A FindColumnInRow10 result of zero or less is taken as "this UID has
							// no column yet", which keeps a reference column from being added
							// twice.
							if ( row != null ) {
								// Check there is not a column here already

								if ( LegacyReportsStaticFunctions.FindColumnInRow10(row.UID.ToString()) <= 0 ) {
									((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).Select();
									((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i + 1, Type.Missing]).Insert(XlInsertShiftDirection.xlShiftToRight);
									((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i + 1]).Value2 = row.UID;
									((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, i + 1]).Value2 = "< " + row.Abbrev;
									((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, i + 1]).HorizontalAlignment = Constants.xlCenter;
									((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, i + 1]).Font.SetBoldSafely( true);
									((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i + 1, Type.Missing]).EntireColumn.AutoFit();
									((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i + 1, Type.Missing]).EntireColumn.NumberFormat = "@";
									iColumnOffset += 1;
								}

							}

							// The left-hand reference column goes before column i, or before i-2
							// when the header in column i-1 contains "UQ", so it lands left of
							// that column too.
							row = g_GlobalTBSearch.Search(ref g_oWPRefRS, "Wpref_Columns", "PrimaryKey", "1", columnValue, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);

							// we also need to see if this spreadsheet is showing a column to the left of the one we've got by column hide button
							if ( row != null ) {
								// Check there is not a column here already

								if ( LegacyReportsStaticFunctions.FindColumnInRow10(row.UID.ToString()) <= 0 ) {
									string columnTitle = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i - 1]).Value);
									if ( !String.IsNullOrEmpty(columnTitle) && (columnTitle.IndexOf("UQ") >= 0) ) {

										((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i - 2, Type.Missing]).Select();
										((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i - 2, Type.Missing]).Insert(XlInsertShiftDirection.xlShiftToRight);
										((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i - 2]).Value2 = row.UID;
										((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, i - 2]).Value2 = row.Abbrev + " >";
										((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, i - 2]).HorizontalAlignment = Constants.xlCenter;
										((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, i - 2]).Font.SetBoldSafely(true);
										((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i - 2, Type.Missing]).EntireColumn.AutoFit();
										((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i - 2, Type.Missing]).EntireColumn.NumberFormat = "@";

									} else {

										((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).Select();
										((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).Insert(XlInsertShiftDirection.xlShiftToRight);
										((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i]).Value2 = row.UID;
										((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, i]).Value2 = row.Abbrev + " >";
										((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, i]).Font.SetBoldSafely(true);
										((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, i]).HorizontalAlignment = Constants.xlCenter;
										((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).EntireColumn.AutoFit();
										((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).EntireColumn.NumberFormat = "@";

									}

									// Example: with key column 7 and both references added, the
									// right one goes to 8, then the left insert at 7 pushes the
									// key to 8 and the right one to 9.
									iColumnOffset += 1;
								}

							}
							// In that example the offset is 2, so i becomes 9 and the loop's i++
							// resumes at column 10, the first column not yet scanned.
							i += iColumnOffset;
						}
					}

				}

			}
			catch ( Exception ex ) {
				// Any failure is traced and shown to the user, and the method returns without
				// rethrowing. Columns inserted before the failure stay on the sheet.
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
			}

		}
	}
}
