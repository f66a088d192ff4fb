/*
 * Reapplies display settings to the fourth worksheet of the running Excel workbook. It reads the
 * workbook's custom document properties and hides accounts, then adds total, subtotal and NI2 rows
 * near the row found by the "-4" marker. Next it shows or hides journal entry detail, and finally
 * puts back the user's selected cell and frozen panes. Any exception is traced and shown in a
 * message box, and the method returns null either way.
 */
using PostSharp.Patterns.Diagnostics;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic.CompilerServices;
using Galdalin.CommonLibrary;
using System;
using PostSharp.Aspects;
using PostSharp.Aspects.Dependencies;
using PostSharp.Patterns.Contracts;
using PostSharp.Patterns.Diagnostics.Backends.Microsoft;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Office.Core;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.LegacyReports {
	public partial class LegacyUnclassifiedSummaryReport : LegacyReport {

		private object ProcessProperty(int iType, object bInitHideGroups, bool bInitHideAccounts, bool bInitShowJE, bool bInitPrintBnW) {
			int i = 0;
			int r = 0;
			try {

				int s = 0;
				// The selected cell's column and row are saved before sheets are activated, so the
				// same cell can be selected again at the end.
				i = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.Selection.Column);
				r = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.Selection.Row);
				LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;
				LegacyReportsGlobalVariables.oxlAPP.Sheets[ 4 ].Activate();

				// This will get the value of the 'bHideEmptyGroups' property
				bool x = Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties[ "bHideEmptyGroups" ].Value);
				PerformHideAccountFunction(x, 4, iType);

				// this will freeze the panes of the First page
				LegacyReportsGlobalVariables.oxlAPP.Columns[ 1 ].Select();

				// The marker row counts as found only when s is positive; otherwise no total,
				// subtotal or NI2 rows are added.
				s = LegacyReportsStaticFunctions.FindRowInBaseCol("-4");
				Worksheet y = LegacyReportsGlobalVariables.oxlAPP.Sheets[ 4 ];

				// Added required row inserts and totals
				if ((s > 0)) {
					// Totals
					ProcessTotalRowBoarder(1, s, true, "");
					// Subtotals
					ProcessSum(s, 14, s - 1);
					// NI 2 Start date balance to end date balance
					s = s + 1;
					// s is passed by ref, so each insert can move it, and the next insert and
					// InsertNI2Row work from the updated row.
					InsertBlankRow("NI2_UB", y, ref s, true, 0, false);
					// NI 2 Start date to end date
					InsertBlankRow("NI2_UUB", y, ref s, true, 0, false);
					InsertNI2Row(y, ref s);
				}

				if ((bInitShowJE)) {
					if ((iType == 5 | iType == 6 | iType == 7)) {
						{
							// This will get the value of the 'bHideEmptyAccounts' property
							bool hideA = Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties[ "bHideEmptyAccounts" ].Value);


							// When bPropertyOrCreate or bRefresh is set, the stored
							// bHideEmptyAccounts property decides hiding; otherwise the caller's
							// bInitHideAccounts does.
							if (bPropertyOrCreate) {
								LegacyReportsStaticFunctions.ShowJEDetail(4, hideA, bRefresh);
							} else {
								if (bRefresh) {
									LegacyReportsStaticFunctions.ShowJEDetail(4, hideA, bRefresh);
								} else {
									LegacyReportsStaticFunctions.ShowJEDetail(4, bInitHideAccounts, bRefresh);
								}
							}

						}
					}
				} else {
					// With journal detail off, the bShowJEDetails property is applied to sheets 2
					// and 5 instead of sheet 4.
					bool inHideAccount = Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties[ "bShowJEDetails" ].Value);
					LegacyReportsStaticFunctions.ShowJEDetail(2, inHideAccount, bRefresh);
					LegacyReportsStaticFunctions.ShowJEDetail(5, inHideAccount, bRefresh);
				}

				// added 6-15-08 to stop jumping to multi tab
				LegacyReportsGlobalVariables.oxlAPP.Cells[ r, i ].Select();
				LegacyReportsStaticFunctions.FreezePanes(LegacyReportsGlobalVariables.oxlAPP.ActiveSheet.Index);
			} catch (Exception exp) {
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exp);

				// The exception is not rethrown, so the caller still receives null after the error
				// message.
				string functionname = Galdalin.CommonLibrary.Reflector.GetFunctionName(true);
				Galdalin.CommonLibrary.AppMessageBox.ShowError(functionname, exp);
			}
			return null;
		}
	}
}
