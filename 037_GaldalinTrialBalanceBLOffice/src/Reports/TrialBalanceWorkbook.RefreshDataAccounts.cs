/*
 * Builds the account rows of a trial balance worksheet by merging four sequences that are all
 * sorted by account number: journal entry lines, write-up entries, workpaper references and the
 * accounts themselves. RefreshDataAccounts keeps one enumerator per source and advances each in
 * step with the account loop, passing each account's slice to RefreshDataAccount along with a
 * shared row counter. SetDataValue fills a 1-based jagged buffer, and SetSheetData writes that
 * buffer to the sheet in one assignment. RefreshFreezePanes resets the frozen panes only on the
 * active sheet, and not in page layout view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL.Accounts;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.BL.Office.Utility;

namespace Galdalin.TrialBalance.BL.Office.Reports
{
	public partial class TrialBalanceWorkbook
	{
		private static void RefreshFreezePanes(ICommandContextExcel commandContext, _Worksheet sheet)
		{
			if (sheet == commandContext.ExcelApp.ActiveSheet && commandContext.ExcelApp.ActiveWindow.View != XlWindowView.xlPageLayoutView)
			{
				using (ScopeExcelRestoreSelection scopeExcelRestoreSelection = new ScopeExcelRestoreSelection(commandContext.ExcelApp))
				{
					using (ScopeExcelScreenUpdating scopeExcelScreenUpdating = new ScopeExcelScreenUpdating(commandContext.ExcelApp))
					{
						// Panes are unfrozen first, column 5 is scrolled into view, and the data
						// start cell in column 7 is selected, so that freezing splits above and to
						// the left of that cell. The scopes then restore the selection and screen
						// updating.
						commandContext.ExcelApp.ActiveWindow.FreezePanes = false;
						sheet.Cells[1, 5].Show();
						sheet.Cells[RowDataStart, 7].Select();
						commandContext.ExcelApp.ActiveWindow.FreezePanes = true;
					}
				}
			}
		}

		private void SetDataValue(int row, int column, object dataValue)
		{
			// Rows and columns are 1-based, and the buffer grows as needed. For example,
			// SetDataValue(3, 2, x) on an empty buffer adds three rows and leaves row 3 as [null,
			// x].
			while (_dataValues.Count < row)
			{
				_dataValues.Add(new List<object>());
			}
			List<object> rowValues = _dataValues[row - 1];
			while (rowValues.Count < column)
			{
				rowValues.Add(null);
			}
			rowValues[column - 1] = dataValue;
		}

		private void SetSheetData(_Worksheet sheet)
		{
			// The array is as wide as the longest row, so cells past the end of shorter rows stay
			// null.
			object[,] values = new object[_dataValues.Count, _dataValues.Max((List<object> c) => c.Count)];
			int rowIndex = 0;
			foreach (List<object> rowValues in _dataValues)
			{
				int columnIndex = 0;
				foreach (object value in rowValues)
				{
					values[rowIndex, columnIndex] = value;
					columnIndex++;
				}
				rowIndex++;
			}
			// The range starts at A1 and matches the array size, so every buffered cell is written
			// in a single call.
			Range range = sheet.Range[sheet.Cells[1, 1], sheet.Cells[values.GetLength(0), values.GetLength(1)]];
			range.Value2 = values;
		}

		private void RefreshDataAccounts(_Worksheet sheet, List<IViewColumnEntity> viewColumns)
		{
			int row = RowDataStart;
			IEnumerator<IJournalEntryLineEntity> journalLines = _trialBalance.JournalEntries
				.Where((IJournalEntryEntity je) => viewColumns.Any((IViewColumnEntity vc) => vc.Column.Id == je.JournalEntryType.JournalEntryTypeIntId))
				.SelectMany((IJournalEntryEntity je) => je.Lines)
				.OrderBy((IJournalEntryLineEntity l) => l.Account.AccountCharNo, AccountNumberComparer.GetComparer)
				.ThenBy((IJournalEntryLineEntity l) => l.JournalEntry.JournalEntryNo)
				.GetEnumerator();
			// Each enumerator is primed here so that Current already holds the first item when
			// GetEntitiesForAccount reads it.
			journalLines.MoveNext();
			IEnumerator<IWriteUpJournalEntryEntity> writeUpEntries;
			// Write-up entries are only read for write-up trial balances that show the column with
			// Id 2. They are limited to transaction dates from CpbDate through CpeDate inclusive.
			if (_trialBalance.IsWriteUp && viewColumns.Any((IViewColumnEntity vc) => vc.Column.Id == 2))
			{
				writeUpEntries = _trialBalance.WriteUpJournalEntries
					.Where((IWriteUpJournalEntryEntity wuje) => ((IHostWorkpaperEntity)_trialBalance).Binder.CpbDate.Value.Date <= wuje.TransactionDate.Date && wuje.TransactionDate.Date <= ((IHostWorkpaperEntity)_trialBalance).Binder.CpeDate.Value.Date)
					.OrderBy((IWriteUpJournalEntryEntity l) => l.Account.AccountCharNo, AccountNumberComparer.GetComparer)
					.ThenBy((IWriteUpJournalEntryEntity wuje) => wuje.TransactionDate.Date)
					.ThenBy((IWriteUpJournalEntryEntity wuje) => wuje.JournalEntryCharNo)
					.ThenBy((IWriteUpJournalEntryEntity wuje) => wuje.JournalType.Abbreviation)
					.GetEnumerator();
			}
			else
			{
				// An empty enumerator keeps the merge loop uniform. Its Current stays null, so no
				// account ever takes an entry from it.
				writeUpEntries = ((IEnumerable<IWriteUpJournalEntryEntity>)new List<IWriteUpJournalEntryEntity>()).GetEnumerator();
			}
			writeUpEntries.MoveNext();
			IEnumerator<IWorkpaperReferenceEntity> workpaperReferences = _trialBalance.WorkpaperReferences
				.Where((IWorkpaperReferenceEntity w) => viewColumns.Any((IViewColumnEntity vc) => vc.Column == w.Column) && w.Account != null)
				.OrderBy((IWorkpaperReferenceEntity w) => w.Account.AccountCharNo, AccountNumberComparer.GetComparer)
				.GetEnumerator();
			workpaperReferences.MoveNext();
			List<IAccountEntity> accounts = _trialBalance.Accounts
				.OrderBy((IAccountEntity a) => a.AccountCharNo, AccountNumberComparer.GetComparer)
				.ToList();
			float progressPerAccount = _progressBarPercentPerSheet / accounts.Count;
			foreach (IAccountEntity account in accounts)
			{
				List<IJournalEntryLineEntity> accountJournalLines = GetEntitiesForAccount<IJournalEntryLineEntity>(account, journalLines, (IJournalEntryLineEntity entity) => entity.Account);
				List<IWriteUpJournalEntryEntity> accountWriteUpEntries = GetEntitiesForAccount<IWriteUpJournalEntryEntity>(account, writeUpEntries, (IWriteUpJournalEntryEntity entity) => entity.Account);
				List<IWorkpaperReferenceEntity> accountWorkpaperReferences = GetEntitiesForAccount<IWorkpaperReferenceEntity>(account, workpaperReferences, (IWorkpaperReferenceEntity entity) => entity.Account);
				RefreshDataAccount(sheet, ref row, viewColumns, account, accountJournalLines, accountWriteUpEntries, accountWorkpaperReferences);
				row++;
				UpdateProgress(progressPerAccount);
			}
			// With no accounts, row is still RowDataStart and the whole progress share is
			// reported. Otherwise row has passed the last account, so the last data row is row -
			// 1.
			if (accounts.Count == 0)
			{
				_lastDataRow = row;
				UpdateProgress(100f);
			}
			else
			{
				_lastDataRow = row - 1;
			}
		}

		private List<T> GetEntitiesForAccount<T>(IAccountEntity account, IEnumerator<T> itemEnum, Func<T, IAccountEntity> itemAccount)
		{
			List<T> entities = new List<T>();
			// Items are taken from the current position while they belong to this account,
			// compared by reference. The first item of another account stays as Current for the
			// next call. If the first journal line belongs to account B while the loop is on
			// account A, A gets an empty list and B takes that line later. Because of this, items
			// must be sorted with the same comparer as the accounts.
			while (itemEnum.Current != null && itemAccount(itemEnum.Current) == account)
			{
				entities.Add(itemEnum.Current);
				if (!itemEnum.MoveNext())
				{
					break;
				}
			}
			return entities;
		}
	}
}
