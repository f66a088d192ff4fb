/*
 * Reorders and inspects rows in a section of the worksheet held by the shared
 * LegacyReportsGlobalVariables.oxlAPP Excel application. The section is bounded by a starting and
 * an ending row. Each of the three sort routines selects a range built by NumToRange and then
 * calls Range.Sort on the application's current Selection, so the select step must come first;
 * they differ mainly in which columns serve as sort keys. FindBoundryOfDebitCredit reads displayed
 * cell text instead, returning the first row where the column opposite to the first row's filled
 * side holds text. Three methods hand exceptions to a PostSharp aspect hook and rethrow, while
 * ProcessSortByCreditAccount logs and absorbs its own failures.
 */
using VBMsgBox = Microsoft.VisualBasic.MsgBoxResult;
using VBRectangle = System.Drawing.Rectangle;
#pragma warning disable IDE1006
#pragma warning disable RCS1036
#pragma warning disable RCS1037
#pragma warning disable RCS1090
#pragma warning disable RCS1101
using System;
using System.Data;
using System.Drawing;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Excel = Microsoft.Office.Interop.Excel;
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using PostSharp.Serialization;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
	{
		
		#region Functions
		/// <summary>
		/// Returns a row number as a double: 0 when the starting row is not positive, the ending
		/// row for a one-row section, the first matching row when scanning, or -1 when the scan
		/// finds nothing.
		/// </summary>
		private static double FindBoundryOfDebitCredit(int myStartingRow, int myEndingRow, int myDebitCol, int myCreditCol)
		{
			try
			{
				double FindBoundryOfDebitCredit = 0;

				double myFirstBoundry = 0;

				if (myStartingRow > 0)
				{
					// The first row's debit cell decides the search: a filled debit cell means
					// look for the first filled credit cell, otherwise look for the first filled
					// debit cell.
					bool bDebitColHasValue = Conversions.ToBoolean(Operators.ConditionalCompareObjectGreater(Strings.Len(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells._Default[myStartingRow, myDebitCol]).Text), 0, false));

					// Stays -1 only if the loop below finds no matching row.
					myFirstBoundry = -1;

					if (myStartingRow == myEndingRow)
					{
						myFirstBoundry = myEndingRow;
					}
					else
					{
						int i = 0;
						// The scan includes the starting row itself. For example, with rows 10 to
						// 15, debit text in row 10 and credit text first in row 13, the loop stops
						// at i = 13 and returns 13.
						for (i = myStartingRow; i <= myEndingRow; i++)
						{
							if (bDebitColHasValue)
							{
								if (Conversions.ToBoolean(Operators.ConditionalCompareObjectGreater(Strings.Len(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells._Default[i, myCreditCol]).Text), 0, false)))
								{
									myFirstBoundry = i;
									break;
								}
							}
							else
							{
								if (Conversions.ToBoolean(Operators.ConditionalCompareObjectGreater(Strings.Len(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells._Default[i, myDebitCol]).Text), 0, false)))
								{
									myFirstBoundry = i;
									break;
								}
							}
						}
					}
				}

				FindBoundryOfDebitCredit = myFirstBoundry;

				return FindBoundryOfDebitCredit;
			}
			catch( Exception ex )
			{
				// Passes the exception to this method's aspect hook, then rethrows with `throw;`
				// so the caller still sees the original stack trace.
				PostSharp.Aspects.MethodExecutionArgs ____meth = new MethodExecutionArgs(null, null);
				____meth.Exception = ex;
				PostSharp.ImplementationDetails_c1efbdb9.AspectRuntimeHooks.a705.OnException(____meth);
				throw;
			}
		}

		// Sort by debit then credit
		private static void FirstSortByDebitCredit(int myStartingRow, int myEndingRow, int myDebitCol, int myCreditCol)
		{
			try
			{
				// For a starting row of zero or below nothing is selected or sorted. Otherwise the
				// keys are single cells on the starting row, and Excel sorts by their whole
				// columns: debit first, then credit, then column B through B15, all ascending,
				// with the header row guessed.
				if (myStartingRow > 0)
				{
					// Select the section to be sorted
					string DateiColAddressString = NumToRange(1, myStartingRow, myCreditCol, myEndingRow - myStartingRow);
					((_Application) LegacyReportsGlobalVariables.oxlAPP)[DateiColAddressString, Type.Missing].Select();

					// Contructing String to parse numberic or alphabetic
					string FirstSortNumOrAlphabetString = NumToRange(myDebitCol, myStartingRow, 0, 0);
					string SecondSortNumOrAlphabetString = NumToRange(myCreditCol, myStartingRow, 0, 0);

					// Sorting the selcted column
					((Range) LegacyReportsGlobalVariables.oxlAPP.Selection).Sort(((_Application) LegacyReportsGlobalVariables.oxlAPP)[FirstSortNumOrAlphabetString, Type.Missing], XlSortOrder.xlAscending, ((_Application) LegacyReportsGlobalVariables.oxlAPP)[SecondSortNumOrAlphabetString, Type.Missing], Type.Missing, XlSortOrder.xlAscending, ((_Application) LegacyReportsGlobalVariables.oxlAPP)["B15", Type.Missing], XlSortOrder.xlAscending, XlYesNoGuess.xlGuess, (object) 1,  false, XlSortOrientation.xlSortColumns, XlSortMethod.xlPinYin, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal);
				}
			}
			catch( Exception ex )
			{
				// Same report-and-rethrow pattern, using this method's own hook instance.
				PostSharp.Aspects.MethodExecutionArgs ____meth = new MethodExecutionArgs(null, null);
				____meth.Exception = ex;
				PostSharp.ImplementationDetails_c1efbdb9.AspectRuntimeHooks.a706.OnException(____meth);
				throw;
			}
		}

		// Sort entries by Unit And Account
		internal static void ProcessSortByAccount(int myStartingRow, int myEndingRow, int myDebitCol, int myCreditCol)
		{
			try
			{
				if (myStartingRow > 0)
				{
					// Select the section to be sorted
					string DateiColAddressString = NumToRange(1, myStartingRow, myCreditCol, myEndingRow - myStartingRow);
					((_Application) LegacyReportsGlobalVariables.oxlAPP)[DateiColAddressString, Type.Missing].Select();

					// Contructing String to parse numberic or alphabetic
					string FirstSortNumOrAlphabetString = NumToRange(myCreditCol, myStartingRow, 0, 0);
					// Despite the variable names, column 2 is the primary key, the credit column
					// is the secondary key and B15 is the third; all are ascending.
					string SecondSortNumOrAlphabetString = NumToRange(2, myStartingRow, 0, 0);

					// Sorting the selcted column
					((Range) LegacyReportsGlobalVariables.oxlAPP.Selection).Sort(((_Application) LegacyReportsGlobalVariables.oxlAPP)[SecondSortNumOrAlphabetString, Type.Missing], XlSortOrder.xlAscending, ((_Application) LegacyReportsGlobalVariables.oxlAPP)[FirstSortNumOrAlphabetString, Type.Missing], Type.Missing, XlSortOrder.xlAscending, ((_Application) LegacyReportsGlobalVariables.oxlAPP)["B15", Type.Missing], XlSortOrder.xlAscending, XlYesNoGuess.xlGuess, (object) 1, false, XlSortOrientation.xlSortColumns, XlSortMethod.xlPinYin, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal);
				}
			}
			catch( Exception ex )
			{
				// Reports the failure to this method's hook and rethrows it to the caller.
				PostSharp.Aspects.MethodExecutionArgs ____meth = new MethodExecutionArgs(null, null);
				____meth.Exception = ex;
				PostSharp.ImplementationDetails_c1efbdb9.AspectRuntimeHooks.a707.OnException(____meth);
				throw;
			}
		}

		// Sort by credit unit before credit account
		private static void ProcessSortByCreditAccount(int myStartingRow, int myEndingRow, int myCreditCol)
		{
			try
			{
				try
				{
					// These start empty, so a failed NumToRange call leaves an empty address that
					// the Select call then rejects.
					string DateiColAddressString = string.Empty;
					string FirstSortNumOrAlphabetString = string.Empty;
					string SecondSortNumOrAlphabetString = string.Empty;

					// This sort uses only two keys, the credit column first and column 2 second,
					// with no third key. A failing sort is caught by the inner handler, logged and
					// not rethrown.
					if (myStartingRow > 0)
					{
						try{
						// Each step logs on failure, leaving its address empty; if the section
						// cannot be selected, the method returns without sorting.
						DateiColAddressString = NumToRange(1, myStartingRow, myCreditCol, myEndingRow - myStartingRow);}catch( Exception ex ){GaldalinTrace.WriteException(ex);}
						try{
						SecondSortNumOrAlphabetString = NumToRange(2, myStartingRow, 0, 0);}catch( Exception ex ){GaldalinTrace.WriteException(ex);}
						try{
						FirstSortNumOrAlphabetString = NumToRange(myCreditCol, myStartingRow, 0, 0);}catch( Exception ex ){GaldalinTrace.WriteException(ex);}
						try{

						// Select the section to be sorted
						((_Application) LegacyReportsGlobalVariables.oxlAPP)[DateiColAddressString, Type.Missing].Select();
						}catch( Exception ex ){GaldalinTrace.WriteException(ex); return;}

						// Sorting the selcted column
						((Range) LegacyReportsGlobalVariables.oxlAPP.Selection).Sort(((_Application) LegacyReportsGlobalVariables.oxlAPP)[FirstSortNumOrAlphabetString, Type.Missing], XlSortOrder.xlAscending, ((_Application) LegacyReportsGlobalVariables.oxlAPP)[SecondSortNumOrAlphabetString, Type.Missing], Type.Missing, XlSortOrder.xlAscending, Type.Missing, XlSortOrder.xlAscending, XlYesNoGuess.xlGuess, (object) 1, false, XlSortOrientation.xlSortColumns, XlSortMethod.xlPinYin, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal, XlSortDataOption.xlSortNormal);
					}
				}catch( Exception ex ){GaldalinTrace.WriteException(ex);}
			}
			catch( Exception ex )
			{
				// Reached only when an exception escapes the inner handlers, such as one thrown
				// while logging; it is reported and rethrown.
				PostSharp.Aspects.MethodExecutionArgs ____meth = new MethodExecutionArgs(null, null);
				____meth.Exception = ex;
				PostSharp.ImplementationDetails_c1efbdb9.AspectRuntimeHooks.a708.OnException(____meth);
				throw;
			}
		}
		#endregion
	}
}
