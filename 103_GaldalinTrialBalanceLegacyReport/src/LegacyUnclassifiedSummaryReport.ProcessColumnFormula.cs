/*
 * Builds Excel formulas for report columns whose row-10 heading matches a Columns record that has
 * a stored formula, turning each formula parameter into a row-13 cell reference and filling the
 * result down. ProcessColumnFormula scans the headings from left to right and looks each one up
 * through g_GlobalTBSearch. It rewrites the record's formula, writes it to row 13 and auto-fills
 * it to row Sheet1Bottom + 2. It relies on shared state: the Excel application in
 * LegacyReportsGlobalVariables, the bounds Sheet1Left, Sheet1Bottom and iNumberOfColumns, and
 * g_oColumnsRS, which is passed by reference.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.BL.TBLink;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSummaryReport : LegacyReport
	{

		private object ProcessColumnFormula(int iTHSheet)
		{

			object ProcessColumnFormulaRet = default(object);

			try
			{
				string sData = string.Empty;
				int iIndex = 0;
				// Excel Column Index To Use.
				TBSearchResult pvInstanceArgument = null;
				string sBuildFormula = string.Empty;
				string sColumnHeading = string.Empty;
				int iColumnIteration = 0;
				int iParameterIteration = 0;
				// On sheet index 4 the scan starts one column further right than on other sheets.
				if (iTHSheet == 4)
				{
					iColumnIteration = Sheet1Left + 3;
				}
				else
				{
					iColumnIteration = Sheet1Left + 2;
				}
				// First Column To Apply To.
				int iRowIteration = 0;

				// Headings are read from sheet iTHSheet + 1, but formulas are written through
				// oxlAPP.Cells, which is the active sheet.
				for (iRowIteration = iColumnIteration; iRowIteration <= (Sheet1Left + iNumberOfColumns) + 1; iRowIteration++)
				{

					sColumnHeading = Convert.ToString((LegacyReportsGlobalVariables.oxlAPP.Sheets[(iTHSheet + 1)].Cells[10, iRowIteration]).Value);

					if (sColumnHeading is object && sColumnHeading.Length > 0)
					{

						// Headings containing UQ or ID are skipped. The +1 turns IndexOf's -1 into
						// 0 for a missing match.
						if (sColumnHeading.IndexOf("UQ") + 1 == 0 && sColumnHeading.IndexOf("ID") + 1 == 0)
						{

							{
								var withBlock = g_GlobalTBSearch;
								string argTableName = "Columns";
								string argFieldName = "PrimaryKey";
								string argFieldValue = sColumnHeading;
								int argSearchTypeTB = LegacyReportsGlobalVariables.gTrialBalanceIntID2;
								var pvArg = LegacyReportsGlobalVariables.gConnectionObject2;
								pvInstanceArgument = withBlock.Search(ref g_oColumnsRS, argTableName, argFieldName, argFieldValue, argSearchTypeTB, pvArg);
								if (pvInstanceArgument is object)
								{
									if (pvInstanceArgument.Formula.Trim().Length > 0)
									{

										// sBuildFormula stays null when MaxFormulaPara returns 0,
										// and the null check below then skips writing.
										sBuildFormula = null;

										iParameterIteration = LegacyReportsStaticFunctions.MaxFormulaPara(pvInstanceArgument.Formula);

										for (int argiIteration = 1; argiIteration <= iParameterIteration; argiIteration++)
										{

											sData = FormulaHelper.GetParameterAsInt(pvInstanceArgument.Formula, argiIteration).ToString();

											iIndex = LegacyReportsStaticFunctions.FindColumnInRow10(sData);

											if (argiIteration == 1)
											{
												sBuildFormula = "=";
												sBuildFormula = sBuildFormula + Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(pvInstanceArgument.Formula, "(") + "(";
											}

											// A parameter whose column is not found in row 10 is
											// dropped. Conversion.Str pads positives with a space,
											// hence Trim: if the letters are D and F, SUM(3,5)
											// becomes =SUM(D13,F13,.
											if (iIndex > 0)
											{
												sBuildFormula = sBuildFormula + LegacyReportsStaticFunctions.NumToXlLetter(iIndex).Trim() + Conversion.Str(13).Trim() + ",";
											}

										}

										//  Strip Comma And Add Closing Bracket.

										if (sBuildFormula is object && sBuildFormula.Length > 0)
										{

											// A formula is written only if at least one parameter
											// resolved, because only then does the text end in a
											// comma.
											if (Strings.Mid(sBuildFormula, sBuildFormula.Length, 1) == ",")
											{

												sBuildFormula = Strings.Mid(sBuildFormula, 1, sBuildFormula.Length - 1);
												sBuildFormula = sBuildFormula + ")";

												(LegacyReportsGlobalVariables.oxlAPP.Cells[13, iRowIteration]).Formula = sBuildFormula;

											}

										}

										// The two strings differ unless Sheet1Bottom + 2 is 13, so
										// the fill is skipped only when row 13 is also the last
										// row.
										if (LegacyReportsStaticFunctions.NumToXlLetter(iRowIteration).Trim() + Conversion.Str(13).Trim() != LegacyReportsStaticFunctions.NumToXlLetter(iRowIteration).Trim() + Conversion.Str(Sheet1Bottom + 2).Trim())
										{

											(LegacyReportsGlobalVariables.oxlAPP.Cells[13, iRowIteration]).Select();

											((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, iRowIteration], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, iRowIteration]], XlAutoFillType.xlFillDefault);

										}

									}
								}

							}

						}

					}

					else
					{

						// The first empty heading ends the scan.
						break;

					}

				}

				pvInstanceArgument = null;
				// Always returns null. Callers get nothing but the side effects on the workbook.
				return ProcessColumnFormulaRet;

			}

			catch (Exception)
			{
				throw;
			}

		}

	}
}
