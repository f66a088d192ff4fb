/*
 * Rewrites the connector word and date-format codes inside formulas on the active Excel worksheet
 * so that date text matches the current language, switching between English and French Canadian
 * forms. UpdateTBReportsBinderDates stores the passed application in
 * LegacyReportsGlobalVariables.oApp and selects the block from A1 to the sheet's real last cell.
 * It then walks the cells whose formula contains "=" with Find and FindNext. Each formula without
 * "SUM" goes to ReturnNewCustomDate, which returns converted text, or an empty string when there
 * is nothing to convert, and only non-empty results are written back. The user's active cell is
 * reselected in the finally block.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.VisualBasic;
using System.Runtime.InteropServices;



namespace Galdalin.TrialBalance.LegacyReports
{

	#region Module LegacyReportsStaticFunctions
	public static partial class LegacyReportsStaticFunctions
	{
		/// <summary>
		/// Always returns null, because the work is done as a side effect on the active sheet's
		/// formulas.
		/// </summary>
		internal static object UpdateTBReportsBinderDates(_Application excelApp, string binderGuid = "") 
		{
			// Saved before the selection changes so the finally block can put the cursor back on
			// the user's original cell.
			CellInfo ActiveCell = new CellInfo();
			Range Last_Cell = null;
			try
			{
				string MsgBoxMessage = string.Empty;
				string ConvertedFormula = string.Empty;
				string RangeNewValue = string.Empty;
				string cellAddress = string.Empty;

				LegacyReportsGlobalVariables.oApp = excelApp as Application;

				((_Application) LegacyReportsGlobalVariables.oApp).Volatile();
				ActiveCell.Row = LegacyReportsGlobalVariables.oApp.ActiveCell.Row;
				ActiveCell.Column = LegacyReportsGlobalVariables.oApp.ActiveCell.Column;
				// Sets automatic calculation, so rewritten formulas recalculate as soon as they
				// are written.
				LegacyReportsGlobalVariables.oApp.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic;
				
				
		
				// When RealLastCell gives null, no new range is selected and the search runs over
				// whatever was already selected.
				Last_Cell =
					RealLastCell((Worksheet)LegacyReportsGlobalVariables.oApp.ActiveSheet);


				if (!(Last_Cell == null))
				{
					LegacyReportsGlobalVariables.oApp.Range[(Range)LegacyReportsGlobalVariables.oApp.Cells[1, 1], Last_Cell].Select();

				}
				

				Range RangeCell = (Range)LegacyReportsGlobalVariables.oApp.Selection;
				// The search starts after the active cell, looks in formula text, matches "="
				// anywhere in a cell, goes row by row and ignores case. Find returns null when
				// nothing matches, which skips all rewriting.
				Microsoft.Office.Interop.Excel.Range whatFind = RangeCell.Find("=", LegacyReportsGlobalVariables.oApp.ActiveCell, Microsoft.Office.Interop.Excel.XlFindLookIn.xlFormulas, Microsoft.Office.Interop.Excel.XlLookAt.xlPart, Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows, Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext, false);
				
					if (!(whatFind == null))
					{
						MsgBoxMessage = Convert.ToString(whatFind.Formula);
						// Only text that truly begins with "=" is treated as a formula, which
						// drops constants that merely contain an equals sign.
						if (MsgBoxMessage.Length != 0 && Strings.Left(MsgBoxMessage, 1) == "=")
						{
							// Formulas containing "SUM" (case-sensitive) are left alone, so totals
							// are not rewritten.
							if (MsgBoxMessage.IndexOf("SUM") + 1 == 0)
							{
								if ((whatFind.NumberFormat != null))
								{
									RangeNewValue = Convert.ToString(whatFind.NumberFormat);
								}
								else
								{
									RangeNewValue = string.Empty;
								}

								// An empty result means the other language's connector word was
								// not found, and the formula stays as it is.
								ConvertedFormula = ReturnNewCustomDate(MsgBoxMessage, Localizer.IsFrenchCanada);
								if (ConvertedFormula != string.Empty)
								{
									whatFind.Formula = ConvertedFormula;
								}
							}
						}
						// Find wraps around the range, so the first hit's A1 address marks where
						// the FindNext loop must stop.
						cellAddress = whatFind.get_Address(System.Type.Missing, System.Type.Missing, XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing);
						do
						{
							// Each further hit gets the same rules as the first one, and the loop
							// ends once FindNext comes back to the starting address.
							whatFind = RangeCell.FindNext(whatFind);
							MsgBoxMessage = Convert.ToString(whatFind.Formula);
							if (MsgBoxMessage.Length != 0 && Strings.Left(MsgBoxMessage, 1) == "=")
							{
								if (MsgBoxMessage.IndexOf("SUM") + 1 == 0)
								{
									if ((whatFind.NumberFormat != null))
									{
										RangeNewValue = Convert.ToString(whatFind.NumberFormat);
									}
									else
									{
										RangeNewValue = string.Empty;
									}

									ConvertedFormula = ReturnNewCustomDate(MsgBoxMessage, Localizer.IsFrenchCanada);
									if (ConvertedFormula != string.Empty)
									{
										whatFind.Formula = ConvertedFormula;
									}
								}
							}
						} while ((whatFind != null) && !(whatFind.get_Address(System.Type.Missing, System.Type.Missing, XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing) == cellAddress));
					}
				
			}
			catch (Exception thisErr)
			{
				GaldalinTrace.WriteException(thisErr);
				// A COM error whose lower word is 1004 is only traced. Other COM errors are also
				// shown to the user, while non-COM exceptions are only traced.
				if (thisErr is COMException)
				{
					if (((COMException) thisErr).GetLowerWordOfErrorCode() != 1004)
					{
						AppMessageBox.ShowError(Reflector.GetFunctionName(true), thisErr);
					}
				}
			}
			finally
			{
				((Range)LegacyReportsGlobalVariables.oApp.Cells[ActiveCell.Row, ActiveCell.Column]).Select();
			}
			return null;
		}
		/// <summary>
		/// Converts toward French Canadian when bFrenchCanada is true and toward English otherwise.
		/// Detection uses an upper-cased copy and so ignores case, but every Strings.Replace is
		/// case-sensitive (Binary) and replaces all occurrences from position 1.
		/// </summary>
		private static string ReturnNewCustomDate(string InDateFormula, bool bFrenchCanada)
		{
			string rsCustom = string.Empty;
			try
			{
				string NewFormula = string.Empty;
				string TheDateFrmt = string.Empty;

				NewFormula = string.Empty;
				TheDateFrmt = Convert.ToString(InDateFormula.ToUpper());


				// Nothing changes unless the formula holds the other language's connector with a
				// space on each side. Without it, NewFormula stays empty and so does the result.
				if (bFrenchCanada == true)
				{
					if (TheDateFrmt.IndexOf(" AND ")+1 > 0)
					{
						// No " d," or " dd," means the day comes before the month, so the day placed
						// directly before the full month name is turned into "j".
						if (TheDateFrmt.IndexOf("MMMM") >= 0 && TheDateFrmt.IndexOf(" DD,") < 0 && TheDateFrmt.IndexOf(" D,") < 0)
						{
							NewFormula = Strings.Replace(InDateFormula, " and ", " et ", 1, -1, CompareMethod.Binary);
							NewFormula = Strings.Replace(NewFormula, "yyyy", "aaaa", 1, -1, CompareMethod.Binary);
							// Example: TEXT(A1,"d mmmm yyyy")&" and " becomes TEXT(A1,"j mmmm
							// aaaa")&" et ". The "dd mmmm" pass must run first, or the single-d
							// pass would turn "dd mmmm" into "dj mmmm".
							NewFormula = Strings.Replace(Strings.Replace(NewFormula, "dd mmmm", "jj mmmm", 1, -1, CompareMethod.Binary), "d mmmm", "j mmmm", 1, -1, CompareMethod.Binary);
						}
						else if (TheDateFrmt.IndexOf("MMMM") >= 0 && TheDateFrmt.IndexOf(" DD,") >= 0)
						{
							NewFormula = Strings.Replace(InDateFormula, " and ", " et ", 1, -1, CompareMethod.Binary);
							NewFormula = Strings.Replace(NewFormula, "yyyy", "aaaa", 1, -1, CompareMethod.Binary);
							NewFormula = Strings.Replace(NewFormula, " dd,", " jj,", 1, -1, CompareMethod.Binary);
						}
						else if (TheDateFrmt.IndexOf("MMMM") >= 0 && TheDateFrmt.IndexOf(" D,") >= 0)
						{
							NewFormula = Strings.Replace(InDateFormula, " and ", " et ", 1, -1, CompareMethod.Binary);
							NewFormula = Strings.Replace(NewFormula, "yyyy", "aaaa", 1, -1, CompareMethod.Binary);
							NewFormula = Strings.Replace(NewFormula, " d,", " j,", 1, -1, CompareMethod.Binary);
						}
						else
						{
							// Reached when there is no full month name: only the connector and the
							// year code change.
							NewFormula = Strings.Replace(InDateFormula, " and ", " et ", 1, -1, CompareMethod.Binary);
							NewFormula = Strings.Replace(NewFormula, "yyyy", "aaaa", 1, -1, CompareMethod.Binary);
						}
					}
				}
				else
				{
					// Mirrors the French branch: " et " goes back to " and ", "aaaa" to "yyyy",
					// and the "j" and "jj" day codes to "d" and "dd".
					if (TheDateFrmt.IndexOf(" ET ")+1 > 0)
					{
						if (TheDateFrmt.IndexOf("MMMM") >= 0 && TheDateFrmt.IndexOf(" JJ,") < 0 && TheDateFrmt.IndexOf(" J,") < 0)
						{
							NewFormula = Strings.Replace(InDateFormula, " et ", " and ", 1, -1, CompareMethod.Binary);
                            NewFormula = Strings.Replace(NewFormula, "aaaa", "yyyy", 1, -1, CompareMethod.Binary);
							// Same ordering rule as on the French side: "jj mmmm" is replaced
							// before "j mmmm", so a double day code does not become "jd mmmm".
							NewFormula = Strings.Replace(Strings.Replace(NewFormula, "jj mmmm", "dd mmmm", 1, -1, CompareMethod.Binary), "j mmmm", "d mmmm", 1, -1, CompareMethod.Binary);
						}
						else if (TheDateFrmt.IndexOf("MMMM") >= 0 && TheDateFrmt.IndexOf(" JJ,") >= 0)
						{
                            NewFormula = Strings.Replace(InDateFormula, " et ", " and ", 1, -1, CompareMethod.Binary);
                            NewFormula = Strings.Replace(NewFormula, "aaaa", "yyyy", 1, -1, CompareMethod.Binary);
							NewFormula = Strings.Replace(NewFormula, " jj,", " dd,", 1, -1, CompareMethod.Binary);
						}
						else if (TheDateFrmt.IndexOf("MMMM") >= 0 && TheDateFrmt.IndexOf(" J,") >= 0)
						{
                            NewFormula = Strings.Replace(InDateFormula, " et ", " and ", 1, -1, CompareMethod.Binary);
                            NewFormula = Strings.Replace(NewFormula, "aaaa", "yyyy", 1, -1, CompareMethod.Binary);
							NewFormula = Strings.Replace(NewFormula, " j,", " d,", 1, -1, CompareMethod.Binary);
						}
						else
						{
                            NewFormula = Strings.Replace(InDateFormula, " et ", " and ", 1, -1, CompareMethod.Binary);
                            NewFormula = Strings.Replace(NewFormula, "aaaa", "yyyy", 1, -1, CompareMethod.Binary);
						}
					}
				}

				if (NewFormula != string.Empty)
				{
					rsCustom = NewFormula;
				}
			}
			catch (Exception thisErr)
			{
				GaldalinTrace.WriteException(thisErr);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), thisErr);
			}
			// After an exception the error is traced and shown, and the empty string is returned,
			// so the caller leaves the cell unchanged.
			return rsCustom;
		}
#endregion
	}


}
