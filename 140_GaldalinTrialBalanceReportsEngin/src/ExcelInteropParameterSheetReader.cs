/*
 * Loads the workbook's parameter sheet as rows of cell text, one inner list per report, and
 * returns an empty list when the workbook has no parameter sheet.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.Reports.Engine;
using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
	public class ExcelInteropParameterSheetReader : ParameterSheetReader
	{
		private readonly _Workbook _workbook;

		public ExcelInteropParameterSheetReader(_Workbook workbook)
		{
			this._workbook = workbook;
		}

		protected override List<List<string>> ReadCellsForAllReports()
		{
			List<List<string>> allReportsCells = new List<List<string>>();
			_Worksheet parameterSheet = ExcelInteropHelper.GetParameterSheet(this._workbook);
			if (parameterSheet != null)
			{
				// Rows are scanned from row 1 down and the scan stops at the first row whose
				// column A is empty, so a blank row ends the read.
				for (int i = 1; !string.IsNullOrEmpty(((Range) parameterSheet.Cells[(object) i, (object) 1]).Value2); ++i)
				{
					List<string> reportCells = this.ReadCellsForSingleReport(parameterSheet, i);
					allReportsCells.Add(reportCells);
				}
			}
			return allReportsCells;
		}

		private List<string> ReadCellsForSingleReport(_Worksheet sheet, int rowIndex)
		{
			List<string> reportCells = new List<string>();
			// Cells are read left to right up to the first empty one; values in A, B and D give a
			// two-item list.
			for (int i = 1; !string.IsNullOrEmpty(((Range) sheet.Cells[(object) rowIndex, (object) i]).Value2); ++i)
				reportCells.Add(((Range) sheet.Cells[(object) rowIndex, (object) i]).Value2);
			return reportCells;
		}
	}
}
