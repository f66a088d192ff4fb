/*
 * Looks up a cell by exact reference text such as "B3", returning null for a null part or when
 * nothing matches.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System.Linq;

namespace Galdalin.CommonLibrary.Office.OpenXml
{
	public static class ExtensionFunctions_WorksheetPart
	{
		public static Cell GetCell(this WorksheetPart sheet, string address)
		{
			if (sheet == null) return null;
			return sheet.Worksheet.Descendants<Cell>().FirstOrDefault(c => c.CellReference == address);
		}
	}
}
