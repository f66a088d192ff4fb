/*
 * Helpers for Excel-driven legacy reports: finding the true last used cell of a sheet, a timer
 * reading, batching balance cells into one range to number-format them together, and reading
 * workbook custom document properties. TrackFormat and SetFormat share state in
 * LegacyReportsGlobalVariables: the pending address string g_sTrackRangeBalance, the accumulated
 * range g_oRangeBalance and the union counter g_Count. Callers record cells with TrackFormat and
 * must call SetFormat at the end, so that addresses still pending are formatted and the shared
 * state is reset.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Runtime.InteropServices;
using UpgradeHelpers.WinAPI.PInvoke;

namespace Galdalin.TrialBalance.LegacyReports
{
	public static partial class LegacyReportsStaticFunctions
	{
		/// <summary>
		/// Returns the intersection of the last non-empty row and the last non-empty column, or
		/// null when an exception is caught. COM errors whose lower word is 1004 are only traced;
		/// other errors are also shown to the user.
		/// </summary>
		internal static Microsoft.Office.Interop.Excel.Range RealLastCellExcel(Worksheet TheSheet, Microsoft.Office.Interop.Excel.Application oApp)
		{
			Microsoft.Office.Interop.Excel.Range currentCell = null;
			try
			{
				int lastRow = 0;
				int lastColumn = 0;
				oApp.ScreenUpdating = false;
				// Excel's last cell can lie beyond the data, so both loops below walk back from
				// it, stopping at row 1 or column 1 even on an empty sheet.
				Microsoft.Office.Interop.Excel.Range lastWorkSheetCell = TheSheet.Cells.SpecialCells(XlCellType.xlCellTypeLastCell, Type.Missing);
				lastRow = lastWorkSheetCell.Row;
				while (GaldalinConvert.ToDouble(oApp.Application.WorksheetFunction.CountA((Microsoft.Office.Interop.Excel.Range)TheSheet.Rows[lastRow])) == 0.0 && lastRow != 1)
				{
					lastRow--;
				}
				lastColumn = lastWorkSheetCell.Column;
				while (GaldalinConvert.ToDouble(oApp.Application.WorksheetFunction.CountA((Microsoft.Office.Interop.Excel.Range)TheSheet.Columns[lastColumn])) == 0.0 && lastColumn != 1)
				{
					lastColumn--;
				}
				oApp.ScreenUpdating = true;
				// Example: the last cell is J50 but data ends at row 40 and column F, so F40 is
				// returned even if F40 itself is empty.
				currentCell = (Microsoft.Office.Interop.Excel.Range)TheSheet.Cells[lastRow, lastColumn];
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				COMException ex2 = ex as COMException;
				if (ex2 != null)
				{
					if (ex2.GetLowerWordOfErrorCode() != 1004)
					{
						AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
					}
				}
				else
				{
					AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
				}
			}
			return currentCell;
		}

		/// <summary>
		/// Returns the tick count divided by the frequency, or 0 while the frequency is still zero;
		/// errors are traced and rethrown.
		/// </summary>
		internal static double GetMicroTime()
		{
			try
			{
				double theres = 0.0;
				decimal theCount = default(decimal);
				// The frequency is read once and cached in _microTimerFrequency; later calls reuse
				// it.
				if (LegacyReportsStaticFunctions._microTimerFrequency == 0m)
				{
					SafeNative.kernel32.getFrequency(ref LegacyReportsStaticFunctions._microTimerFrequency);
				}
				SafeNative.kernel32.getTickCount(ref theCount);
				if (LegacyReportsStaticFunctions._microTimerFrequency != 0m)
				{
					theres = (double) (theCount / LegacyReportsStaticFunctions._microTimerFrequency);
				}
				return theres;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		/// <summary>
		/// Only the balance type does work; eFormatTypeWPREF is ignored.
		/// </summary>
		internal static void TrackFormat(int lRow, int lColumn, InternalEnums.enumFormatType eFormatType)
		{
			switch (eFormatType)
			{
			case InternalEnums.enumFormatType.eFormatTypeBalance:
				Microsoft.Office.Interop.Excel.Range aCell = LegacyReportsGlobalVariables.oxlAPP.Cells[lRow, lColumn];
				// The default get_Address arguments give absolute A1 references, so the string
				// grows like "$B$12,$C$12,".
				LegacyReportsGlobalVariables.g_sTrackRangeBalance = LegacyReportsGlobalVariables.g_sTrackRangeBalance + aCell.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing) + ",";
				// Once the list passes 240 characters, its trailing comma is dropped and it is
				// turned into a Range, so each string given to get_Range stays short.
				if (LegacyReportsGlobalVariables.g_sTrackRangeBalance.Length > 240)
				{
					LegacyReportsGlobalVariables.g_sTrackRangeBalance = Microsoft.VisualBasic.Strings.Left(LegacyReportsGlobalVariables.g_sTrackRangeBalance, LegacyReportsGlobalVariables.g_sTrackRangeBalance.Length - 1);
					// The first batch becomes the range without incrementing g_Count, so SetFormat
					// is triggered on the sixth batch: one initial batch plus five unions.
					if (LegacyReportsGlobalVariables.g_oRangeBalance == null)
					{
						LegacyReportsGlobalVariables.g_oRangeBalance = LegacyReportsGlobalVariables.oxlAPP.get_Range(LegacyReportsGlobalVariables.g_sTrackRangeBalance, Type.Missing);
						LegacyReportsGlobalVariables.g_sTrackRangeBalance = string.Empty;
					}
					else
					{
						LegacyReportsGlobalVariables.g_Count++;
						LegacyReportsGlobalVariables.g_oRangeBalance = LegacyReportsGlobalVariables.oxlAPP.Union(LegacyReportsGlobalVariables.g_oRangeBalance, LegacyReportsGlobalVariables.oxlAPP.get_Range(LegacyReportsGlobalVariables.g_sTrackRangeBalance, Type.Missing), Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
						LegacyReportsGlobalVariables.g_sTrackRangeBalance = string.Empty;
						if (LegacyReportsGlobalVariables.g_Count > 4)
						{
							LegacyReportsStaticFunctions.SetFormat(InternalEnums.enumFormatType.eFormatTypeBalance);
						}
					}
				}
				break;
			case InternalEnums.enumFormatType.eFormatTypeWPREF:
				break;
			}
		}

		/// <summary>
		/// Applies the pending balance formatting and then clears g_oRangeBalance, g_Count and
		/// g_sTrackRangeBalance for every format type, except when there is nothing to format,
		/// which returns early.
		/// </summary>
		internal static void SetFormat(InternalEnums.enumFormatType eFormatType)
		{
			double timeCheck = LegacyReportsStaticFunctions.GetMicroTime();
			switch (eFormatType)
			{
			case InternalEnums.enumFormatType.eFormatTypeBalance:
				if (LegacyReportsGlobalVariables.g_oRangeBalance == null && LegacyReportsGlobalVariables.g_sTrackRangeBalance.Length == 0)
				{
					return;
				}
				if (LegacyReportsGlobalVariables.g_sTrackRangeBalance != null)
				{
					// TrackFormat leaves a trailing comma after each address; it is removed so
					// that get_Range accepts the list.
					if (LegacyReportsGlobalVariables.g_sTrackRangeBalance.EndsWith(","))
					{
						LegacyReportsGlobalVariables.g_sTrackRangeBalance = Microsoft.VisualBasic.Strings.Left(LegacyReportsGlobalVariables.g_sTrackRangeBalance, LegacyReportsGlobalVariables.g_sTrackRangeBalance.Length - 1);
					}
					if (LegacyReportsGlobalVariables.g_oRangeBalance == null)
					{
						LegacyReportsGlobalVariables.g_oRangeBalance = LegacyReportsGlobalVariables.oxlAPP.get_Range(LegacyReportsGlobalVariables.g_sTrackRangeBalance, Type.Missing);
					}
					else if (!string.IsNullOrEmpty(LegacyReportsGlobalVariables.g_sTrackRangeBalance))
					{
						LegacyReportsGlobalVariables.g_oRangeBalance = LegacyReportsGlobalVariables.oxlAPP.Union(LegacyReportsGlobalVariables.g_oRangeBalance, LegacyReportsGlobalVariables.oxlAPP.get_Range(LegacyReportsGlobalVariables.g_sTrackRangeBalance, Type.Missing), Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
					}
				}
				if (LegacyReportsGlobalVariables.g_oRangeBalance != null)
				{
					// Negative balances are shown in red parentheses; French Canada gets a format
					// with an extra section for zero and text values.
					LegacyReportsGlobalVariables.g_oRangeBalance.NumberFormat = (Localizer.IsFrenchCanada ? "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@" : "#,##0.00_);[Red](#,##0.00)");
					LegacyReportsGlobalVariables.g_oRangeBalance.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;
				}
				break;
			}
			LegacyReportsGlobalVariables.g_oRangeBalance = null;
			LegacyReportsGlobalVariables.g_Count = 0;
			LegacyReportsGlobalVariables.g_sTrackRangeBalance = string.Empty;
		}

		/// <summary>
		/// Row 10 is the base row; for example, a rowOffset of 2 centers and bolds row 12 in the
		/// cell's column.
		/// </summary>
		internal static void CenterAndBold(CellInfo myCell, int rowOffset)
		{
			((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10 + rowOffset, myCell.Column]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlCenter;
			ExtensionFunctions_ExcelFont.SetBoldSafely(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10 + rowOffset, myCell.Column]).Font, true);
		}

		/// <summary>
		/// Returns the value of the first property whose name matches, or an empty string when the
		/// workbook is null or nothing matches.
		/// </summary>
		public static string GetWorkbookCustomDocProperty(Workbook wb, string my_key)
		{
			string strReturnValue_SELECTJES = string.Empty;
			if (wb == null)
			{
				return strReturnValue_SELECTJES;
			}
			Workbook wbKK = wb;
			if (!GlobalFunctions.IsFensatiaXLA(wbKK.Name))
			{
				// Workbooks for which IsFensatiaXLA is true are skipped and return an empty string.
				// The key comparison ignores case.
				foreach (DocumentProperty item in (DocumentProperties)wbKK.CustomDocumentProperties)
				{
					if (Convert.ToString(item.Name).ToUpper() == my_key.ToUpper())
					{
						return Convert.ToString(item.Value);
					}
				}
			}
			return strReturnValue_SELECTJES;
		}

		public static string GetSelectJE(Microsoft.Office.Interop.Excel.Application oExcellApp)
		{
			// ActiveWorkbook being null is handled by the helper, which then returns an empty
			// string.
			string strReturnValue = LegacyReportsStaticFunctions.GetWorkbookCustomDocProperty(oExcellApp.ActiveWorkbook, "SelectJEs");
			// Both branches give the same string, so the result is the property value or empty.
			return (!(strReturnValue != string.Empty) ? string.Empty : strReturnValue);
		}

		/// <summary>
		/// Returns the value of the first "Workpaper Type" property found, or an empty string when
		/// the workbook is null or the property is absent.
		/// </summary>
		public static string GetWorkpaperTypeAsString(Microsoft.Office.Interop.Excel.Workbook wb)
		{
			string strReturnValue = "";
			if (wb != null)
			{
				foreach (DocumentProperty item in (DocumentProperties)wb.CustomDocumentProperties)
				{
					// Unlike GetWorkbookCustomDocProperty, this name match is case-sensitive and
					// has no IsFensatiaXLA check.
					if (Convert.ToString(item.Name) == "Workpaper Type")
					{
						strReturnValue = Convert.ToString(item.Value);
						break;
					}
				}
			}
			return strReturnValue;
		}
	}
}
