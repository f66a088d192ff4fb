/*
 * Checks whether an Excel workbook has a custom document property with a given name, ignoring
 * case, and finds a worksheet's last non-empty row and column. Find_WorkbookCustomDocProperty uses
 * the application's active workbook when passed null, returns false when there is none, and hands
 * the name match to FindCustomDocProperty. RealLastCell starts at the used range's bottom-right
 * corner and steps back past empty rows and columns.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.LegacyReports
{
	public static partial class LegacyReportsStaticFunctions
	{
		public static bool Find_WorkbookCustomDocProperty(Excel._Workbook wb, string my_key)
		{
			bool o = default;
			Excel._Workbook my_wb = default(Excel._Workbook);
			try
			{
				o = false;
				my_wb = ((wb == null)) ? LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook : wb;
				// Workbooks whose name passes IsFensatiaXLA are never searched and always give false.
				return ((my_wb == null)) ? false : ((!Galdalin.TrialBalance.Infrastructure.GlobalFunctions.IsFensatiaXLA(my_wb.Name))) ? o = LegacyReportsStaticFunctions.FindCustomDocProperty(((DocumentProperties)my_wb.CustomDocumentProperties), my_key) : false;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		internal static bool FindCustomDocProperty(Microsoft.Office.Core.DocumentProperties docProperties, string name)
		{
			bool functionReturnValue = default;
			functionReturnValue = false;
			foreach (DocumentProperty myDocProperty in docProperties)
			{
				// Both names are upper-cased, so "Client" matches "CLIENT"; the loop returns on
				// the first match.
				if (Convert.ToString(myDocProperty.Name).ToUpper() == name.ToUpper())
				{
					functionReturnValue = true;
					return functionReturnValue;
				}
			}
			return functionReturnValue;
		}

		public static Excel.Range RealLastCell(Excel.Worksheet theSheet)
		{
			Excel.Range functionReturnValue = default(Excel.Range);
			try
			{
				int lastRow = default(int);
				int lastCol = default(int);
				LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false; // Faster results

				// The used range's last row and last column are the starting indexes for the
				// backward scans.
				lastRow = theSheet.UsedRange.Row + theSheet.UsedRange.Rows.Count - 1;
				// Example: a used range of B2:D10 gives lastRow = 2 + 9 - 1 = 10 and lastCol = 2 +
				// 3 - 1 = 4.
				lastCol = theSheet.UsedRange.Column + theSheet.UsedRange.Columns.Count - 1;

				//Go back from lastrow/lastcol
				//Until we find a cell where a Countafunc is >= 1, OR the lastrow = 1

				while (!(Math.Abs((GaldalinConvert.ToDouble(LegacyReportsGlobalVariables.oxlAPP.Application.WorksheetFunction.CountA(((Excel.Range)theSheet.Rows[lastRow]))))) >= 1 || lastRow == 1))
					lastRow -= 1;

				// This scan counts whole columns, regardless of the row found above, and stops at
				// column 1 even on an empty sheet.
				while (!(Math.Abs((GaldalinConvert.ToDouble((object)LegacyReportsGlobalVariables.oxlAPP.Application.WorksheetFunction.CountA((Excel.Range)theSheet.Columns[lastCol])))) >= 1 || lastCol == 1))
					lastCol -= 1;

				// The last used row and the last used column may come from different cells, so
				// this cell itself can be blank.
				functionReturnValue = (Excel.Range)(theSheet.Cells[lastRow, lastCol]);
				return functionReturnValue;
			}
			catch (Exception ex)
			{
				throw;
			}
		}
	}
}
