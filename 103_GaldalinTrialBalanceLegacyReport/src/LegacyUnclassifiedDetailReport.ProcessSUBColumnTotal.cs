/*
 * Writes a subtotal row into the Excel sheet held by the global application object. Each header
 * column whose name parses as a number gets either a SUM over rows iRangeStart to iRangeEnd or,
 * for IN_FORMULA columns, a converted header formula. ACCOUNT and DESCRIPTION headers are skipped,
 * and AU_FORMULA columns are left as they are. Any exception is only traced.
 */
using System;
using System.Windows.Forms;
using UpgradeHelpers.Helpers;
using VBRUN;

namespace Galdalin.TrialBalance.LegacyReports
{
public partial class LegacyUnclassifiedDetailReport : LegacyReport
{
private object ProcessSUBColumnTotal(ref int iRow, int iRangeStart, int iRangeEnd)
{
	try
	{
		// calculate the sub total
		string i = string.Empty;
		string r = string.Empty;
		// HeaderCollection is read from index zero, hence s-1 with s running from 1 to Count.
		for (int s = 1; s <= HeaderCollection.Count; s++)
		{
			CellInfo x = (CellInfo) HeaderCollection[s-1];
			r = x.Name;
			if (r.ToUpper() != "ACCOUNT" && r.ToUpper() != "DESCRIPTION")
			{
				double a = 0;
				// Only headers whose name parses as a number in the current culture get a total;
				// the rest are passed over.
				if (double.TryParse(r, System.Globalization.NumberStyles.Any, 
					System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out a))
				{
					int c = x.Column;
					if (x.ColumnType != (int) (CellTypeEnum.IN_FORMULA) && x.ColumnType != (int) (CellTypeEnum.AU_FORMULA))
					{
						// With letter C and a range of 5 to 9, the formula built below is
						// =SUM(C5:C9).
						i = LegacyReportsStaticFunctions.NumToXlLetter(c);
						// current working cell does not have a value, it needs a formula
						if (iRangeStart <= iRangeEnd)
						{
							// The comparison ignores case, so an existing identical SUM is not
							// rewritten.
							if (Convert.ToString(((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, c]).Formula).ToLower() != 
								("=SUM(" + i + iRangeStart.ToString() + ":" + i + iRangeEnd.ToString() + ")").ToLower())
							{
								((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, c]).NumberFormat = mCON_RegionalNumberFormat;
								// FORMAT as number
								((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, c]).Formula = "=SUM(" + i + iRangeStart.ToString() + ":" + i + iRangeEnd.ToString() + ")";
							}
						}
						else
						{
							// range starts greater than the end, issue a sum(0) for the current cell
							((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, c]).NumberFormat = mCON_RegionalNumberFormat;
							// FORMAT as number
							((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, c]).Formula = "=SUM(0)";
						}
					}
					else
					{
						// it is a formula, rather than an autoformula
						if (x.ColumnType == (int) (CellTypeEnum.IN_FORMULA))
						{
							((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, c]).NumberFormat = ((CellInfo) HeaderCollection[s-1]).Name == "72" ? "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@" : "#,##0.00_);[Red](#,##0.00)"; // FORMAT as percent or as number
							((Microsoft.Office.Interop.Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, c]).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(iRow, c, x.Formula);
						}
					}
				}
			}
		}
	}
	catch (Exception exc)
	{
		// Errors stop the loop, so later columns stay unwritten and the caller is not told.
		Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
	}
	// Null is returned on every path.
	return null;
}
}


}
