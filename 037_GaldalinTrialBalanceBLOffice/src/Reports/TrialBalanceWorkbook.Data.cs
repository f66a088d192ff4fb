/*
 * Writes and styles the rows under a trial balance sheet's data block: hiding account rows whose
 * balances are all zero, a Total row of SUM formulas, and a net income row built from revenue and
 * expense balances. Each row position is an offset from _lastDataRow (Total at +1, label row at
 * +2, net income at +3), so that field must be set before these run. The column walks start at
 * column 7 and advance one per view column, and on the first sheet they skip two extra columns
 * before each account type balance column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using PostSharp.Patterns.Diagnostics;
using _Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.BL.Office.Reports
{
	public partial class TrialBalanceWorkbook
	{
		private void RefreshDataHide(bool hide, _Excel._Worksheet sheet, int excelRow, int journalEntryLineCount, Func<bool> allBalancesZero)
		{
			// The zero-balance delegate runs only when hiding is requested. With a line count of 0
			// the range is a single row, e.g. "12:12".
			if (hide && allBalancesZero() && journalEntryLineCount <= 0)
			{
				dynamic sheetRows = sheet.Rows;
				dynamic rows = sheetRows[string.Format("{0}:{1}", excelRow - journalEntryLineCount, excelRow), Type.Missing];
				rows.Hidden = true;
			}
		}

		private bool RefreshDataAllBalancesZero(List<IViewColumnEntity> viewColumns, Func<IColumnEntity, decimal?> getBalance)
		{
			// OtherBalanceColumn entries are left out, and unlisted categories count as zero, so
			// an empty or fully excluded list yields true.
			return viewColumns.Where(vc => vc.Column.BalanceType.Category != BalanceTypeCategory.OtherBalanceColumn).All(vc =>
			{
				switch (vc.Column.BalanceType.Category)
				{
					case BalanceTypeCategory.GroupingListColumn:
					case BalanceTypeCategory.AccountTypeBalance:
					case BalanceTypeCategory.JournalEntryDetailColumn:
					case BalanceTypeCategory.JournalEntryColumn:
						var balanceMaybe = getBalance(vc.Column);
						return balanceMaybe == null || balanceMaybe == 0;
					default:
						return true;
				}
			});
		}

		private void RefreshDataTotal()
		{
			var excelRow = _lastDataRow + 1;
			// Columns 1, 4 and 5 of the row just below the data are filled.
			SetDataValue(excelRow, 1, -4);
			SetDataValue(excelRow, 4, "9999");
			SetDataValue(excelRow, 5, "Total");
		}

		private void RefreshDataTotalColumns(_Excel._Worksheet sheet, List<IViewColumnEntity> viewColumns)
		{
			var excelColumn = 7;
			foreach (var viewColumn in viewColumns)
			{
				// Passed by ref because the callee can move the column two places right, and later
				// columns must follow that shift.
				RefreshDataTotalColumn(sheet, ref excelColumn, viewColumn);
				excelColumn++;
			}
		}

		private void RefreshDataTotalColumn(_Excel._Worksheet sheet, ref int excelColumn, IViewColumnEntity viewColumn)
		{
			var excelRow = _lastDataRow + 1;
			switch (viewColumn.Column.BalanceType.Category)
			{
				case BalanceTypeCategory.GroupingListColumn:
				case BalanceTypeCategory.JournalEntryColumn:
					var colLtr = formatExcelValue(excelColumn);
					dynamic cellt = sheet.Cells[excelRow, excelColumn];
					// For column 7 this gives =SUM(G{RowDataStart}:G{_lastDataRow}).
					cellt.Formula = string.Format("=SUM({0}{1}:{2}{3})", colLtr, RowDataStart, colLtr, _lastDataRow);
					break;

				case BalanceTypeCategory.AccountTypeBalance:
					string formula = "=SUM({0}{1}:{2}{3})";
					if (sheet.Index == 1)
					{
						// On the first sheet the total is written two columns to the right of the
						// current position.
						excelColumn = excelColumn + 2;
						// don't double subtotals on summary sheet
						formula = "=SUM({0}{1}:{2}{3})/2";
					}

					colLtr = formatExcelValue(excelColumn);
					dynamic cell = sheet.Cells[excelRow, excelColumn];
					cell.Formula = string.Format(formula, colLtr, RowDataStart, colLtr, _lastDataRow);
					break;
			}
		}

		private string formatExcelValue(int i)
		{
			// Turns a 1-based column number into letters. For 28: i=27, the last letter is 'B',
			// then 27/26-1=0 gives 'A', so "AB". For 703 the result is "AAA".
			i--;
			var dividend = new StringBuilder();

			if (i < 26)
			{
				dividend.Insert(0, (char)('A' + (i % 26)));
			}
			else if (i < 702)
			{
				//2 cases AA

				dividend.Insert(0, (char)('A' + (i % 26)));
				// Dividing and then decrementing handles letters that have no zero digit, so 26
				// ("Z") is followed by 27 ("AA").
				i /= 26;
				i--;
				dividend.Insert(0, (char)('A' + (i % 26)));
			}
			else
			{
				//3 AAA
				dividend.Insert(0, (char)('A' + (i % 26)));
				i /= 26;
				i--;
				dividend.Insert(0, (char)('A' + (i % 26)));
				i /= 26;
				i--;
				dividend.Insert(0, (char)('A' + (i % 26)));
			}

			return dividend.ToString();
		}

		private void RefreshFormatTotal(_Excel._Worksheet sheet)
		{
			var excelRow = _lastDataRow + 1;
			// The styling spans column 5 through _lastDataColumn, which leaves the first four
			// columns of the row unstyled.
			_Excel.Range range = sheet.Range[sheet.Cells[excelRow, 5], sheet.Cells[excelRow, _lastDataColumn]];
			range.Interior.SetColorIndexSafely(HeaderTotalNetIncomeInteriorColor);
			range.Font.SetColorIndexSafely(HeaderTotalNetIncomeFontColor);
			range.Font.SetBoldSafely(true);
		}

		private void RefreshDataNetIncome(_Excel._Worksheet sheet, List<IViewColumnEntity> viewColumns)
		{
			// The row after Total gets only markers in columns 1 and 3. The labelled net income
			// row comes next.
			var excelRow = _lastDataRow + 2;
			SetDataValue(excelRow, 1, "_B");
			SetDataValue(excelRow, 3, "G6");

			excelRow = _lastDataRow + 3;
			SetDataValue(excelRow, 1, "NI2");
			SetDataValue(excelRow, 3, "G10");
			SetDataValue(excelRow, 6, "Net (Income) Loss");

			var excelColumn = 7;
			foreach (var viewColumn in viewColumns)
			{
				RefreshDataNetIncomeColumn(sheet, ref excelColumn, viewColumn);
				excelColumn++;
			}
		}

		private void RefreshDataNetIncomeColumn(_Excel._Worksheet sheet, ref int excelColumn, IViewColumnEntity viewColumn)
		{
			// This matches the shift in RefreshDataTotalColumn, so net income values sit under
			// their totals on the first sheet.
			if (viewColumn.Column.BalanceType.Category == BalanceTypeCategory.AccountTypeBalance && sheet.Index == 1)
			{
				excelColumn = excelColumn + 2;
			}

			var excelRow = _lastDataRow + 3;
			switch (viewColumn.Column.BalanceType.Category)
			{
				case BalanceTypeCategory.GroupingListColumn:
				case BalanceTypeCategory.AccountTypeBalance:
				case BalanceTypeCategory.JournalEntryColumn:
					// First throws if no account type is named "R" or "X", and the indexers throw
					// if this column or grouping list has no entry.
					var revenueType = _trialBalance.AccountTypes.First(at => at.Name == "R");
					var revenueTotal = _trialBalance.AccountTypeBalances[viewColumn.Column][new Tuple<IGroupingListEntity, IAccountTypeEntity>(_groupingList, revenueType)].Balance;
					var expenseType = _trialBalance.AccountTypes.First(at => at.Name == "X");
					var expenseTotal = _trialBalance.AccountTypeBalances[viewColumn.Column][new Tuple<IGroupingListEntity, IAccountTypeEntity>(_groupingList, expenseType)].Balance;
					// The value is the sum of the two balances, with no sign change.
					RefreshDataColumnBalance(excelRow, excelColumn, viewColumn, revenueTotal + expenseTotal);
					break;
			}
		}

		private void RefreshFormatNetIncome(_Excel._Worksheet sheet)
		{
			var excelRow = _lastDataRow + 3;
			_Excel.Range range = sheet.Range[sheet.Cells[excelRow, 5], sheet.Cells[excelRow, _lastDataColumn]];
			range.Interior.SetColorIndexSafely(HeaderTotalNetIncomeInteriorColor);
			range.Font.SetColorIndexSafely(HeaderTotalNetIncomeFontColor);
			range.Font.SetBoldSafely(true);
			// The row is styled whether or not _hideNetIncome hides it.
			dynamic rows = sheet.Rows[excelRow];
			rows.Hidden = _hideNetIncome;
		}
	}
}
