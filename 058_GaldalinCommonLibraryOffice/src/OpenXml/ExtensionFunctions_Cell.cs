using System;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Galdalin.CommonLibrary.Office.OpenXml
{
	public static class ExtensionFunctions_Cell
    {
		#region 称余

		/// <summary>
		/// 获取侷唃最湞称余
		/// </summary>
		/// <param name="cell"></param>
		/// <returns></returns>
		public static string GetFormula(this Cell cell)
		{
			// A cell without a formula yields an empty string, never null.
			return cell.CellFormula != null
					   ? cell.CellFormula.Text
					   : string.Empty;
		}

		/// <summary>
		/// 扂趼侷唃称余
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="formula"></param>
		public static void SetFormula(this Cell cell, string formula)
		{
			if (string.IsNullOrEmpty(formula))
			{
				// 헝燴侷唃頗蘇腔扂趼

				if (cell.CellFormula != null)
				{
					// 粕炵ぅ斛扂趼
					var cc = cell.GetCalculationCell();
					// The matching calculation chain entry is removed together with the formula so
					// the chain does not point at a cell that no longer has one.
					if (cc != null)
						cc.Remove();
					// 氝樓諾趼侷唃杅擂蛁桯
					cell.CellFormula.Remove();
				}
			}
			else
			{
				// Replaces any existing formula; the cached value is left untouched until the
				// workbook recalculates.
				cell.CellFormula = new CellFormula { Text = formula };
			}
		}

		#endregion

		#region 硉

		/// <summary>
		/// 燴侷唃硉
		/// </summary>
		/// <param name="cell"></param>
		/// <returns></returns>
		public static string GetValue(this Cell cell)
		{
			if (cell == null) return string.Empty;

			// With a formula the cached result is taken from CellValue, which reads as empty if the
			// formula has no cached value; without one the whole inner text is used.
			var value = cell.CellFormula != null
						   ? (cell.CellValue != null ? cell.CellValue.InnerText : string.Empty)
							: cell.InnerText;

			// If the cell represents an integer number, you're done.
			// For dates, this code returns the serialized value that 
			// represents the date. The code handles strings and
			// Booleans individually. For shared strings, the code 
			// looks up the corresponding value in the shared string 
			// table. For Booleans, the code converts the value into 
			// the words TRUE or FALSE.

			if (cell.DataType != null)
			{
				switch (cell.DataType.Value)
				{
					case CellValues.SharedString:

						// For shared strings, look up the value in the
						// shared strings table.
						var stringTable =
							cell.GetWorkbookPart().GetPartsOfType<SharedStringTablePart>()
							   .FirstOrDefault();

						// If the shared string table is missing, something 
						// is wrong. Just return the index that you found in 
						// the cell.
						// Otherwise, look up the correct text in the table.
						if (stringTable != null)
						{
							// The value is an index into the shared string table, for example "3"
							// reads the fourth entry; a non-numeric or out-of-range index throws.
							value =
								stringTable.SharedStringTable
										   .ElementAt(Int32.Parse(value)).InnerText;
						}
						else
							value = string.Empty;
						break;
					// Any stored value other than "0" reads as "true", including an empty one.
					case CellValues.Boolean:
						switch (value)
						{
							case "0":
								value = "false";
								break;
							default:
								value = "true";
								break;
						}
						break;
				}
			}
			return value;
		}

		/// <summary>
		/// 扂趼侷唃硉
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="value"></param>
		public static void SetValue(this Cell cell, string value)
		{
			cell.CellValue = new CellValue { Text = value };
		}

		/// <summary>
		/// 扂趼侷唃硉杅蛁靡
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="value"></param>
		/// <param name="valueType"></param>
		public static void SetValue(this Cell cell, string value, CellValues valueType)
		{
			cell.CellValue = new CellValue { Text = value };
			// The data type is written with the value so readers interpret the text correctly, for
			// example SharedString makes the text an index.
			cell.DataType = new EnumValue<CellValues>(valueType);
		}

		#endregion

		/// <summary>
		/// 麼腕侷唃湮苤腔WorkbookPart
		/// </summary>
		/// <param name="cell"></param>
		/// <returns></returns>
		public static WorkbookPart GetWorkbookPart(this Cell cell)
		{
			// Throws if the cell is not attached under a Worksheet, and also when the worksheet is
			// not loaded from a part; returns null only when the package is not a spreadsheet
			// document.
			return cell.Ancestors<Worksheet>().First().WorksheetPart.
				OpenXmlPackage as SpreadsheetDocument
				   != null
					? (cell.Ancestors<Worksheet>().First().WorksheetPart.OpenXmlPackage
					   as SpreadsheetDocument
					   ).WorkbookPart
					: null;
		}

		#region 決芞蚔粽

		/// <summary>
		/// 燴侷唃湮苤腔CalculationCell蚔絞
		/// </summary>
		/// <param name="cell"></param>
		/// <returns></returns>
		public static DocumentFormat.OpenXml.Spreadsheet.CalculationCell GetCalculationCell(this Cell cell)
		{
			var workbookPart = cell.GetWorkbookPart();
			var calculationChainPart = workbookPart?.CalculationChainPart;
			if (calculationChainPart == null || calculationChainPart.CalculationChain == null)
				return null;

			// Matches by reference text and by the sheet id of the chain entry; an entry without
			// a sheet id belongs to the same sheet as the entry before it.
			var relationshipId = workbookPart.GetIdOfPart(cell.Ancestors<Worksheet>().First().WorksheetPart);
			var sheet = workbookPart.Workbook.Sheets?.Elements<Sheet>()
				.FirstOrDefault(s => s.Id != null && s.Id.Value == relationshipId);
			if (sheet == null || sheet.SheetId == null)
				return null;
			long currentSheetId = 0;
			foreach (var c in calculationChainPart.CalculationChain.Elements<CalculationCell>())
			{
				if (c.SheetId != null)
					currentSheetId = c.SheetId.Value;
				if (currentSheetId == sheet.SheetId.Value && c.CellReference == cell.CellReference)
					return c;
			}
			return null;
		}

		#endregion
	}
}
