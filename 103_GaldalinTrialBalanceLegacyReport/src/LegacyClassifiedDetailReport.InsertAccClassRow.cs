/*
 * Writes or refreshes one account-class summary row on an Excel worksheet, keyed by "AC_" plus the
 * class UID in column 1. If ProcessWriteToIndex returns true for that key, nothing is written.
 * Otherwise it reuses the rows InsertOldRow reports or inserts a new bold row, fills the sums, and
 * advances the caller's row cursor.
 */
using Microsoft.Office.Interop.Excel;
using PostSharp.Aspects;
using System;
using Galdalin.CommonLibrary.Office;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport : LegacyReport
	{
		private string InsertAccClassRow(LegacyClassifiedDetailReport.ReportInfo tGrp, Worksheet Sheet4, ref int RowB, string sRowTotAC, int nUnderline = 1)
		{
			try {
				bool bFirstInRow = false;
				string sB = "AC_" + tGrp.sAccClassUID;
				string InsertAccClassRowRet = default(string);
				if (ProcessWriteToIndex(sB)) {
					InsertAccClassRowRet = sB;
					return InsertAccClassRowRet;
				}
				
				int nRowCountB = InsertOldRow(Sheet4, ref RowB, sB);
				
				// A count of zero or less means no row was reused, so a row is inserted at RowB
				// and flagged as first for FillInSumRow.
				if (nRowCountB <= 0) {
					(Sheet4.Rows[RowB, Type.Missing] as Range).Insert();
					(Sheet4.Rows[RowB, Type.Missing] as Range).Font.SetBoldSafely(true);
					(Sheet4.Cells[RowB, 1] as Range).Value2 = sB;
					(Sheet4.Cells[RowB, 3] as Range).Value2 = "G7";
					bFirstInRow = true;
					nRowCountB = 1;
					
					Range argRangeA = Sheet4.get_Range(Sheet4.Cells[RowB, 5] as Range, Sheet4.Cells[RowB, 6] as Range);
					argRangeA.HorizontalAlignment = Constants.xlLeft;
					argRangeA.Font.SetColorIndexSafely(5);
				}
				
				// The key and name are written only when the displayed text differs.
				if ((Sheet4.Cells[RowB, 1] as Range).Text.ToString().CompareTo(sB) != 0) {
					(Sheet4.Cells[RowB, 1] as Range).Value2 = sB;
				}
				
				if ((Sheet4.Cells[RowB, 6] as Range).Text.ToString().CompareTo(tGrp.sAccClassName) != 0) {
					(Sheet4.Cells[RowB, 6] as Range).Value2 = tGrp.sAccClassName;
				}
				
				FillInSumRow(Sheet4, RowB, sRowTotAC, bFirstInRow, nUnderline, true);
				// RowB moves past this class's rows, for example by 1 after an insert.
				RowB += nRowCountB;
				
				InsertAccClassRowRet = sB;
				return InsertAccClassRowRet;
			} catch (Exception exception) {
				AspectExceptionSupport.a315.OnException(new MethodExecutionArgs(null, null) {
					Exception = exception
				});
				// The error is rethrown after the handler runs, so callers still see the failure.
				throw;
			}
		}
	}
}
