/*
 * Writes Excel formulas into row 13 of a report sheet. Each formula belongs to a column whose
 * row-10 header names a column record that has a formula, and it is then filled down to the
 * sheet's bottom row. Headers are read from worksheet iTHSheet + 1 and looked up through
 * g_GlobalTBSearch. The record's formula parameters become column letters via FindColumnInRow10,
 * and the result goes into cells of the application's active sheet. Exceptions go to an exception
 * aspect and are then rethrown.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.LegacyReports
{


	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{

		private object ProcessColumnFormula(int iTHSheet)
		{
			object result = null;
			try
			{
				string formule = string.Empty;
				int iColumn = 0;
				TBSearchResult oTBSRColumn = null;

				string spassword;
				string sColumn;

				int iInc;
				int nAddSheet;
				int iCount;
				string sColumns = string.Empty;
				int loopTo;

				// For sheet 4 the scan starts one column further right (Sheet1Left + 3) than for
				// any other sheet (Sheet1Left + 2).
				if (iTHSheet == 4)
				{
					nAddSheet = Sheet1Left + 3;
				}
				else
				{
					nAddSheet = Sheet1Left + 2;
				}
				var loopTo1 = Sheet1Left + iNumberOfColumns + 1;
                for (iInc = nAddSheet; iInc <= loopTo1; iInc++)
				{
					sColumns = Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1]).Cells[10, iInc]).Value);
					if (sColumns != null && sColumns.Length > 0)
					{
						// IndexOf returns -1 when the text is absent, so adding 1 and testing for
						// 0 skips headers that contain "UQ" or "ID".
						if (sColumns.IndexOf("UQ") + 1 == 0)
						{
							if (sColumns.IndexOf("ID") + 1 == 0)
							{
								spassword = "Columns";
                                oTBSRColumn = g_GlobalTBSearch.Search(ref g_oColumnsRS, spassword, "PrimaryKey", sColumns, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
								if (oTBSRColumn != null)
								{
									if (oTBSRColumn.Formula.Trim().Length > 0)
									{
										formule = null;
										loopTo = LegacyReportsStaticFunctions.MaxFormulaPara(oTBSRColumn.Formula);
										// Only the first pass writes the "=" prefix, so if
										// MaxFormulaPara returns 0, formule stays null and nothing
										// is written.
										for (iCount = 1; iCount <= loopTo; iCount++)
										{
                                            sColumn = Galdalin.TrialBalance.BL.TBLink.FormulaHelper.GetParameterAsInt(oTBSRColumn.Formula, (int)iCount).ToString();
											iColumn = LegacyReportsStaticFunctions.FindColumnInRow10(sColumn);
											if (iCount == 1)
											{
												formule = "=";
                                                formule = formule + Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(oTBSRColumn.Formula, "(") + "(";
											}
											if (iColumn > 0)
											{
                                                // Conversion.Str(13) yields " 13", which is trimmed
                                                // to "13". Two parameters found in columns C and E
                                                // therefore build "C13,E13,". Parameters whose
                                                // column is not found are left out.
                                                formule = formule + LegacyReportsStaticFunctions.NumToXlLetter(iColumn).Trim() + Conversion.Str(13).Trim() + ",";
											}
										}
										if (formule != null)
										{
											if (formule.Length > 0)
											{
												// The formula is only written when a trailing comma
												// shows at least one parameter column was found. The
												// comma is then swapped for ")".
												if (Strings.Mid(formule, formule.Length, 1) == ",")
												{
													formule = Strings.Mid(formule, 1, formule.Length - 1);
													formule = formule + ")";
													((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, iInc]).Formula = formule;
												}
											}
										}
										// Both sides share the same letter, so they differ exactly
										// when Sheet1Bottom + 2 is not 13.
										if (LegacyReportsStaticFunctions.NumToXlLetter(iInc).Trim() + Conversion.Str(13).Trim() != LegacyReportsStaticFunctions.NumToXlLetter(iInc).Trim() + Conversion.Str(Sheet1Bottom + 2).Trim())
										{
											((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, iInc]).Select();
											((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, iInc], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, iInc]], XlAutoFillType.xlFillDefault);
										}
									}
								}
							}
						}
					}
					else
					{
						// The first empty header ends the scan.
						break;
					}
				}
				oTBSRColumn = null;
				// result is never assigned, so the method returns null.
				return result;
			}
			catch (Exception ex)
			{
				var tmpAssignment1 = new PostSharp.Aspects.MethodExecutionArgs(null, null);
				tmpAssignment1.Exception = ex;
				PostSharp.ImplementationDetails_c1efbdb9.AspectSupport.ExceptionAspect.OnException(tmpAssignment1);
				throw;
			}
		}

	}

}
