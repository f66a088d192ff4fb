/*
 * Rewrites the parameter sheet from report parameter XML: the sheet is wiped,
 * MakeCellsForAllReports turns the XML into rows of strings, and each row is written from column A
 * as text, then hidden. Nothing is written when the workbook has no parameter sheet.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.Reports.Engine;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
	public class ExcelInteropParameterSheetWriter : ParameterSheetWriter
	{
		private readonly _Worksheet _sheet;

		public ExcelInteropParameterSheetWriter(_Workbook workbook)
		{
			this._sheet = ExcelInteropHelper.GetParameterSheet(workbook);
		}

		public void WriteParameterSheet(List<XElement> allReportsParameterXml)
		{
			if (this._sheet != null)
			{
				// Clearing first removes rows left over from an earlier, longer write.
				this._sheet.Cells.Clear();
				List<List<string>> allReportsCells = this.MakeCellsForAllReports(allReportsParameterXml);
				uint rowIndex = 1U;
				foreach (List<string> reportCells in allReportsCells)
				{
					uint colIndex = 1U;
					foreach (string reportCell in reportCells)
					{
						this.SetCellValueAsText(rowIndex, colIndex++, reportCell);
					}
					((Range) this._sheet.Rows[(object) rowIndex, Type.Missing]).Hidden = (object) true;
					++rowIndex;
				}
			}
		}

		private void SetCellValueAsText(uint rowIndex, uint colIndex, string value)
		{
			((Range) this._sheet.Cells[(object) rowIndex, (object) colIndex]).Value2 = string.Format("'{0}", (object) value);
		}
	}
}
