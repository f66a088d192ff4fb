/*
 * Prepares a report worksheet in Excel after it is written or copied. The fixup entry points lift
 * sheet protection first and restore it last, because cell Locked flags only matter while the
 * sheet is protected. In between they adjust freeze panes, lock or unlock cell ranges according to
 * the report's shape, bold columns and set black-and-white printing. Two sheet names mark trial
 * balance workpapers: these get stricter protection and column styling, and they skip the lock and
 * unlock passes. Report coordinates come from ReportCounts and are shifted by the first visible
 * column, E.
 */
#region // Using directives.
using System;
using System.Linq;
using System.Xml.Linq;

using Microsoft.Office.Interop.Excel;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Engine.Excel.COM.Common;

using Application = Microsoft.Office.Interop.Excel.Application;
using Excel = Microsoft.Office.Interop.Excel;
using Extensions = Galdalin.TrialBalance.Reports.CommonLibrary.Extensions;
using Range = Microsoft.Office.Interop.Excel.Range;
using Tbr = Galdalin.TrialBalance.Reports.Interfaces;
using Window = Microsoft.Office.Interop.Excel.Window;
#endregion

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM
{
	public class ExcelWorksheetHelper
	{
		#region // Constants and readonly declarations

		/// <summary>
		/// Number of columns past the report's right edge left unlocked for user entry;
		/// ADDITIONALROWSEDITABLE does the same for rows below it.
		/// </summary>
		public const int ADDITIONALCOLUMNSEDITABLE = 50;
		public const int ADDITIONALROWSEDITABLE = 100;
		/// <summary>
		/// Row tag marking the first body row; both locking passes find it by its position in
		/// RowTags.
		/// </summary>
		private const string FirstRowTag = "T_First";
		/// <summary>
		/// Column tags ending with this suffix are left unlocked inside the report body.
		/// </summary>
		private const string SpacerRowTagSuffix = "@";
		/// <summary>
		/// Column 5 is E; the zero-based variant is one less, so adding it to a position of 1 also
		/// lands on E.
		/// </summary>
		private const int FirstVisibleColumnIndex = 5;
		private const int FirstVisibleColumnIndexZeroBased = 4;

		#endregion

		#region // Public methods.

		public void UnprotectWorksheet(Worksheet workSheet)
		{
			using (new FunctionTimer())
			{
				try
				{
					// Protection is lifted only when contents are protected; any failure is logged
					// and swallowed, so the caller carries on with the sheet possibly still
					// protected.
					if (workSheet.ProtectContents)
					{
						workSheet.Unprotect("NoSystem");
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteLine("Unprotect worksheet failed : " + workSheet.Name + "\n" + ex);
				}
			}
		}

		public void ProtectWorksheet(Worksheet workSheet)
		{
			using (new FunctionTimer())
			{
				// Set before protecting so outline groups can still be expanded and collapsed on
				// the protected sheet.
				workSheet.EnableOutlining = true;

				// A sheet that is already protected keeps its current options.
				if (!workSheet.ProtectContents)
				{
					// Workpapers allow only column formatting. Other sheets use UserInterfaceOnly,
					// so code can still edit them, while users may format and insert hyperlinks.
					if (IsTbWorkpaper(workSheet.Name))
					{
						workSheet.Protect(
							Password: "NoSystem",
							DrawingObjects: false,
							UserInterfaceOnly: false,
							AllowFormattingCells: false,
							AllowFormattingColumns: true,
							AllowInsertingHyperlinks: false);
					}
					else
					{
						workSheet.Protect(
							Password: "NoSystem",
							DrawingObjects: false,
							UserInterfaceOnly: true,
							AllowFormattingCells: true,
							AllowFormattingColumns: true,
							AllowFormattingRows: true,
							AllowInsertingHyperlinks: true);
					}
				}
			}
		}

		public bool IsTbWorkpaper(string worksheetName)
		{
			return worksheetName.IsStringEqual("Fund Sub-Group Summary")
					|| worksheetName.IsStringEqual("Fund Group Summary");
		}

		public void SetFreezePanes(Worksheet workSheet, int headerRowCount)
		{
			using (new FunctionTimer())
			{
				// A header count of zero or less means no panes are frozen.
				if (headerRowCount < 1)
				{
					return;
				}

				var application = workSheet.Application;
				var window = application.ActiveWindow;
				// FreezePanes belongs to the window, so it is applied only when this sheet is the
				// one shown in the active window; otherwise nothing changes.
				if (window != null && window.ActiveSheet.Name == workSheet.Name)
				{
					using (new ScopeExcelRestoreSelection(application))
					using (new ScopeExcelScreenUpdating(application))
					{
						// toggle off and on to make sure the active sheet has the freeze pane status
						application.ActiveWindow.FreezePanes = false;

						// The split falls above and left of this cell; with 3 header rows it is
						// G8, freezing rows 1–7 and columns A–F.
						Range cell = workSheet.Cells[headerRowCount + FirstVisibleColumnIndex, "G"];
						cell.Show();
						cell.Select();

						application.ActiveWindow.FreezePanes = true;
					}
				}
			}
		}

		public void FixupWorksheetAfterCopy(
			Worksheet worksheet,
			XElement newReportProperties,
			ReportCounts reportCounts,
			XElement reportOutput)
		{
			// Protection is removed before any cell is changed and restored only after all steps.
			UnprotectWorksheet(worksheet);

			SetFreezePanes(worksheet, reportCounts.HeaderRows);

			FixupWorksheetInternal(worksheet, newReportProperties, reportCounts, reportOutput);

			SetWorksheetPrintAsBlackAndWhiteFrom(worksheet, newReportProperties);

			ProtectWorksheet(worksheet);
		}

		private static void SetWorksheetPrintAsBlackAndWhiteFrom(Worksheet worksheet, XElement newReportProperties)
		{
			var setting = newReportProperties
				.Element("commonSettings")
				.Elements("setting")
				.FirstOrDefault(pre => pre.GetNameAttributeValue().IsStringEqual("PrintAsBlackAndWhite"));

			// A missing or unparsable value falls back to false.
			var printAsBlackAndWhite = CommonFunctions.GetBoolSafely(setting.GetAttributeValue("value", ""), false);

			worksheet.PageSetup.BlackAndWhite = printAsBlackAndWhite;
		}

		private void FixupWorksheetInternal(
			Worksheet worksheet,
			XElement reportProperties,
			ReportCounts reportCounts,
			XElement reportOutput)
		{
			if (IsJeReport(reportProperties))
			{
				// Journal entry reports get their description rows resized before locks are
				// applied.
				JournalEntryDescriptionRowResizer.ResizeJournalEntryDescriptionRows(worksheet);
			}

			// Unlocking outside the report runs before the body and header locks.
			UnlockCellsOutsideOfReport(worksheet, reportCounts);
			SetColumnStyle(worksheet, reportOutput);
			SetLockOnInsideReportColumns(worksheet, reportCounts);
		}

		private static bool IsJeReport(XElement reportProperties)
		{
			var typeAttribute = reportProperties.Attribute("type");

			// No type attribute means not a journal entry report; a value that names no enum
			// member makes Enum.Parse throw.
			return typeAttribute != null
					&& (Tbr.WorkpaperTypeInFund)Enum.Parse(typeof(Tbr.WorkpaperTypeInFund), typeAttribute.Value) == Tbr.WorkpaperTypeInFund.JournalEntries;
		}

		public void FixupWorksheet(
			Worksheet worksheet,
			XElement reportProperties,
			ReportCounts reportCounts,
			XElement reportOutput)
		{
			UnprotectWorksheet(worksheet);

			FixupWorksheetInternal(worksheet, reportProperties, reportCounts, reportOutput);

			ProtectWorksheet(worksheet);
		}

		private void LockReportHeader(Worksheet worksheet, ReportCounts reportCounts)
		{
			// FindIndex gives -1 when the tag is absent, so the +1 yields 0 and the method
			// returns. A tag at index 6 locks rows 1–7.
			var lastRow = reportCounts.RowTags.FindIndex(t => t.IsStringEqual(FirstRowTag)) + 1;
			if (lastRow < 1)
			{
				return;
			}

			// With 10 report columns, locking reaches column 14 (N).
			var lastCol = reportCounts.Columns + FirstVisibleColumnIndexZeroBased;
			if (lastCol < 1)
			{
				return;
			}

			var firstCell = (Range)worksheet.Cells[1, 1];
			var lastCell = (Range)worksheet.Cells[lastRow, lastCol];
			var rangeToLock = worksheet.Range[firstCell, lastCell];

			// Merged ranges are logged and left unchanged.
			if (rangeToLock.IsMergeCellsSafely())
			{
				GaldalinTrace.WriteLine("want to lock these but they are merged cells");
				return;
			}

			rangeToLock.Locked = true;
		}

		public void SetLockOnInsideReportColumns(Worksheet worksheet, ReportCounts reportCounts)
		{
			if (IsTbWorkpaper(worksheet.Name))
			{
				return;
			}

			// The zero-based tag index is used directly as the first sheet row; below 1, every
			// column is skipped.
			var firstReportBodyRow = reportCounts.RowTags.FindIndex(t => t.IsStringEqual(FirstRowTag));

			reportCounts.ColumnTags.ForEach(
				(i, c) =>
				{
					if (firstReportBodyRow < 1)
					{
						return;
					}

					var lastReportBodyRow = reportCounts.Rows;
					if (lastReportBodyRow < 1)
					{
						return;
					}

					// The column index from ForEach plus 5 gives the sheet column.
					var currentColumn = i + FirstVisibleColumnIndex;
					if (currentColumn < 1)
					{
						return;
					}

					var firstCell = (Range)worksheet.Cells[firstReportBodyRow, currentColumn];
					var lastCell = (Range)worksheet.Cells[lastReportBodyRow, currentColumn];
					var rangeToSetLockOn = worksheet.Range[firstCell, lastCell];
					// Spacer columns stay editable; all others are locked from the first body row
					// down to Rows.
					var isLocked = !c.EndsWith(SpacerRowTagSuffix);

					if (rangeToSetLockOn.IsMergeCellsSafely())
					{
						GaldalinTrace.WriteLine("want to set the lock on these but they are merged cells");
						return;
					}

					rangeToSetLockOn.Locked = isLocked;
				});

			// Runs last so the header rows end up locked, overriding the column pass there.
			LockReportHeader(worksheet, reportCounts);
		}

		/// <summary>
		/// Autofits column E and makes the columns bound to FS or FT bold on trial balance workpapers.
		/// </summary>
		public void SetColumnStyle(Worksheet worksheet, XElement reportOutput)
		{
			if (!IsTbWorkpaper(worksheet.Name))
			{
				return;
			}

			((Range)worksheet.Range["E1", "E1"]).Columns.EntireColumn.AutoFit();

			var columns = reportOutput.Element("layout").Element("reportBody").Descendants("column").ToList();
			foreach (var column in columns)
			{
				var binding = column.GetBindingAttributeValue();
				// A missing pos attribute gives an empty string, which Convert.ToInt32 rejects
				// with a FormatException.
				var position = Convert.ToInt32(column.GetAttributeValue("pos", ""));

				// Substring match, so any binding containing FS or FT is bolded.
				if (binding.Contains("FS") || binding.Contains("FT"))
				{
					worksheet.Columns[position + FirstVisibleColumnIndexZeroBased].EntireColumn.Font.Bold = true;
				}
			}
		}

		public void UnlockCellsOutsideOfReport(Worksheet worksheet, ReportCounts reportCounts)
		{
			if (IsTbWorkpaper(worksheet.Name))
			{
				return;
			}

			using (new FunctionTimer())
			{
				// With Columns 10 and Rows 40, cells in columns 11–61 of rows 1–40 are unlocked,
				// then rows 41–141 from column E to 61.
				var rightCol = reportCounts.Columns + 1;
				var rightColEditable = rightCol + ADDITIONALCOLUMNSEDITABLE;

				var bottomRow = reportCounts.Rows;
				var bottomRowEditable = bottomRow + 1;

				// extras to right of report
				var firstCell = (Range)worksheet.Cells[1, rightCol];
				var lastCell = (Range)worksheet.Cells[bottomRow, rightColEditable];
				worksheet.Range[firstCell, lastCell].Locked = false;

				// extras below the report
				firstCell = (Range)worksheet.Cells[bottomRowEditable, FirstVisibleColumnIndex];
				lastCell = (Range)worksheet.Cells[bottomRowEditable + ADDITIONALROWSEDITABLE, rightColEditable];
				worksheet.Range[firstCell, lastCell].Locked = false;
			}
		}

		#endregion
	}
}
