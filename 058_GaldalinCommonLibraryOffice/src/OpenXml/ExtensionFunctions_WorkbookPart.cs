/*
 * Workbook extensions: one resolves a worksheet part from its sheet name, the other lazily gathers
 * cells with a non-empty formula from every sheet.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.CommonLibrary.Office.OpenXml
{
	public static class ExtensionFunctions_WorkbookPart
	{
		public static WorksheetPart GetSheet(this WorkbookPart workbook, string sheetName)
		{
			if (workbook == null) return null;
			// The name match is exact and case-sensitive, and the first matching sheet wins.
			Sheet sheet = workbook.Workbook.Descendants<Sheet>().FirstOrDefault(s => s.Name == sheetName);
			if (sheet == null) return null;
			return workbook.GetPartById(sheet.Id) as WorksheetPart;
		}

		public static IEnumerable<Cell> GetFormulaCells(this WorkbookPart workbook)
		{
			// Each sheet's relationship id is resolved to its part before its cells are filtered;
			// nothing is read until the result is enumerated.
			var cells = workbook.Workbook.Descendants<Sheet>().SelectMany(
				sheet => from cell in ((WorksheetPart)workbook.GetPartById(sheet.Id)).Worksheet.Descendants<Cell>()
						 where !string.IsNullOrEmpty(cell.GetFormula())
						 select cell);
			return cells;
		}
	}
}
