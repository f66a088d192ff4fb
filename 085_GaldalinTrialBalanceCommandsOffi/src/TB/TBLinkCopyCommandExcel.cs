/*
 * Checks that the current Excel selection may be copied as a trial balance link, then passes the
 * copy to CopyPasteTBLink with the grouping list id. Validate checks the workpaper, the active
 * sheet and the workpaper name, then walks each selected area and checks its rows and columns. Any
 * failed check throws ErrorMessageException, so the copy runs only after every check passes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Office.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
	public static class TBLinkCopyCommandExcel
	{
		/// <summary>
		/// On non-fund sheets, a row whose column 3 text equals this value is refused with the
		/// retained earnings or net income message.
		/// </summary>
		private const string NetIncomeLossRow = "G10";
		private const string NetIncomeLossFundRow = "NetIncomeLoss";

		public static void Invoke(ICommandContextExcel commandContext)
		{
			using (new FunctionTimer())
			{
				// Validation must come first, because it stops the command by throwing before
				// CopyPasteTBLink touches the workbook.
				Validate(commandContext);
				int listId = ExcelCommandBarHelper.GroupingListId;
				var copyCommand = new CopyPasteTBLink();
				copyCommand.Copy(commandContext, listId);
			}
		}

		private static void Validate(ICommandContextExcel commandContext)
		{
			if (!commandContext.Workpaper.IsTrialBalance)
			{
				throw new ErrorMessageException(MessageId.TemplateMappingError);
			}

			if (commandContext.ExcelApp.ActiveSheet.Name == "Account Group Detail")
			{
				throw new ErrorMessageException(MessageId.CannotCopyFromAccountGroupDetailWorksheet);
			}

			if (InvalidCharacters.IsInvalidTBName(commandContext.Workpaper.Name) > 0)
			{
				throw new ErrorMessageException(MessageId.InvalidCharactersInWS);
			}

			ValidateSelection(commandContext);
		}

		private static void ValidateSelection(ICommandContextExcel commandContext)
		{
			// The flags stay true only while every area starts on the first area's row, or starts
			// in its column and is one column wide. For example, B5 and B9 pass, but B5:C5 with D9
			// throws.
			bool isSingleCells = true;
			bool isMultiColumn = true;
			int firstRowNumber = -1;
			int firstColNumber = -1;

			foreach (Excel.Range area in commandContext.ExcelApp.Selection.Areas)
			{
				// Only the area's first row is checked for this column 3 code.
				if (commandContext.ExcelApp.Cells[area.Row, 3].Text.Trim() == "G4")
				{
					throw new ErrorMessageException(MessageId.CannotCopyBeginningBalanceColumn);
				}

				ValidateSelectionRange_Rows(commandContext, area);
				ValidateSelectionRange_Columns(commandContext, area);

				if (firstRowNumber == -1)
				{
					firstRowNumber = area.Row;
				}

				if (firstColNumber == -1)
				{
					firstColNumber = area.Column;
				}

				if (firstRowNumber != area.Row)
				{
					isMultiColumn = false;
				}

				if (firstColNumber != area.Column || area.Columns.Count > 1)
				{
					isSingleCells = false;
				}

				if ((isSingleCells == false) && (isMultiColumn == false))
				{
					throw new ErrorMessageException(MessageId.CopyingMultiSelectOnSingleRowOrColumn);
				}
			}
		}

		private static void ValidateSelectionRange_Rows(ICommandContextExcel commandContext, Excel.Range range)
		{
			int firstRow = range.Row;
			// The end row is exclusive: an area starting at row 5 with 3 rows gives 8, so rows 5
			// to 7 are checked.
			int lastRown = range.Row + range.Rows.Count;

			for (int i = firstRow; i < lastRown; ++i)
			{
				if (commandContext.IsActiveSheetFund)
				{
					string test = (string)commandContext.ExcelApp.Cells[i, 1].Text;
					if (NetIncomeLossFundRow.CompareTo(test) == 0)
					{
						throw new ErrorMessageException(MessageId.CannotCopyRetainedEarningsOrNetIncome,
														MsgBoxStyle.Exclamation);
					}
					// IndexOf matches anywhere in the text, so a prefix need not start the cell
					// value.
					if (test.IndexOf("AD_") == -1 && test.IndexOf("SG_") == -1 && test.IndexOf("G_") == -1)
					{
						throw new ErrorMessageException(MessageId.CopyingMultiSelectOnSingleRowOrColumn);
					}
				}
				else
				{
					string test = (string)commandContext.ExcelApp.Cells[i, 3].Text;
					if (NetIncomeLossRow.CompareTo(test) == 0)
					{
						throw new ErrorMessageException(MessageId.CannotCopyRetainedEarningsOrNetIncome, MsgBoxStyle.Exclamation);
					}
					// An empty code cell means the row is not an account row.
					if (string.IsNullOrEmpty(test))
					{
						throw new ErrorMessageException(MessageId.CopyingMultiSelectOnSingleRowOrColumn);
					}
				}
			}
		}

		private static void ValidateSelectionRange_Columns(ICommandContextExcel commandContext, Excel.Range range)
		{
			using (TBLinkOfficeContext context = TBLinkOfficeContext.Instance)
			{
				int firstColumn = range.Column;
				int lastColumn = range.Column + range.Columns.Count;

				for (int i = firstColumn; i < lastColumn; ++i)
				{
					string headerText = string.Empty;

					if (commandContext.IsActiveSheetFund)
					{
						// The number returned for the metadata name is used as the header row;
						// non-fund sheets use fixed row 10.
						headerText = (string)commandContext.ExcelApp.Cells[context.GetFundSheetHeaderColumn(commandContext.ExcelApp.ActiveSheet, "Col_Metadata_row_2"), i].Text;
					}
					else
					{
						headerText = (string)commandContext.ExcelApp.Cells[10, i].Text;
					}

					if (string.IsNullOrEmpty(headerText))
					{
						throw new ErrorMessageException(MessageId.CopyingMultiSelectOnSingleRowOrColumn);
					}
				}
			}
		}
	}
}
