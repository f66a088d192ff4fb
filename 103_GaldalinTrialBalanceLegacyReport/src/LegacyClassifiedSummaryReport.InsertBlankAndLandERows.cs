/*
 * Builds and cleans rows on a classified summary worksheet. The two insert methods ask
 * InsertOldRow about a row code at RowB. When it returns zero or less, they insert a new row at
 * RowB, write the code into column 1 and a format tag into column 3, then format the row. Both
 * methods then advance RowB by the returned count, or by 1 for a new row, so callers can chain
 * calls down the sheet. DeleteAllNonUserRows removes rows whose first column shows text, and
 * IsNewlyInsertedColumn tests row 8 of a column for the value 1.
 */
using System;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.VB.Interaction;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using Galdalin.Common.UpgradeHelpers.WinForms;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Support;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports {

	public partial class LegacyClassifiedSummaryReport : LegacyReport {

		/// <summary>
		/// Insert a blank row, but also check to see if chart codes are
		/// present at this row--if so, don't insert a new row.
		/// </summary>
		private object InsertBlankRow(string sRowCodePrefix, Worksheet Sheet4, ref int RowB, bool bAppendCode = true, int nUnderline = 0, bool bHideRow = false) {
			bool bPlugRow = false;
			string sRowCode = string.Empty;
			// With bAppendCode set, a prefix "X" gives the row code "X_B"; otherwise the prefix is
			// used as is.
			if (bAppendCode) {
				sRowCode = sRowCodePrefix + "_B";
			} else {
				sRowCode = sRowCodePrefix;
			}
			int nIncreaseLoop = this.InsertOldRow(Sheet4, ref RowB, sRowCode);
			// A count of zero or less means no existing row was reused, so a fresh row is inserted
			// at RowB.
			if (nIncreaseLoop <= 0) {
				Sheet4.Rows[RowB].Insert();
				Sheet4.Rows[RowB].ClearFormats();
				Sheet4.Cells[RowB, 1].Value2 = sRowCode;
				Sheet4.Cells[RowB, 3].Value2 = "G6";
				((Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 5]).Interior.SetColorIndexSafely(Constants.xlNone);
				((Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 6]).Interior.SetColorIndexSafely(Constants.xlNone);

				// bPlugRow tells FillInRowFormat that the row was just created rather than reused.
				bPlugRow = true;
				nIncreaseLoop = 1;
			}
			this.FillInRowFormat(Sheet4, RowB, bPlugRow, nUnderline);

			// The Hidden setting is applied to reused rows as well as new ones.
			Sheet4.Rows[RowB].Hidden = bHideRow;
			RowB += nIncreaseLoop;

			return null;
		}

		private string InsertLandERow(Worksheet Sheet4, ref int RowB, string sRowSumLandE, string sRowLEDesc) {
			bool bAddMode = false;
			// The code is fetched once and returned so the caller can refer to this row.
			string sWbraName = this.GetRowCode("LANDE");
			int nIncreaseLoop = this.InsertOldRow(Sheet4, ref RowB, sWbraName);
			Microsoft.Office.Interop.Excel.Range rngSheet4 = null;
			if (nIncreaseLoop <= 0) {
				Sheet4.Rows[RowB].Insert();
				Sheet4.Rows[RowB].ClearFormats();
				((Microsoft.Office.Interop.Excel.Range)Sheet4.Rows[RowB]).Font.SetBoldSafely(true);
				Sheet4.Cells[RowB, 1].Value2 = this.GetRowCode("LANDE");
				Sheet4.Cells[RowB, 3].Value2 = "G12";
				bAddMode = true;
				nIncreaseLoop = 1;

				rngSheet4 = Sheet4.Range[(Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 5], (Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 6]];
				rngSheet4.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
				rngSheet4.Font.SetColorIndexSafely(5);
			}
			this.FillInSumRow(Sheet4, RowB, sRowSumLandE, bAddMode, 2);
			// The description is written after FillInSumRow and uppercased, so "Total" becomes
			// "TOTAL".
			Sheet4.Cells[RowB, 6].Value2 = sRowLEDesc.ToUpper();
			RowB += nIncreaseLoop;

			return sWbraName;
		}

		private object DeleteAllNonUserRows(Worksheet Sheet4, ref double RowB) {
			int iMaxRows = Sheet4.UsedRange.Rows.Count;
			string sFirstCell = string.Empty;

			// A deleted row shifts later rows up, so RowB stays put and only the bound shrinks.
			// For example, with RowB 5 and a bound of 10, deleting row 5 leaves RowB at 5 and the
			// bound at 9.
			while (RowB <= iMaxRows) {
				sFirstCell = Sheet4.Cells[RowB, 1].Text.ToString();
				if ((sFirstCell != string.Empty)) {
					Sheet4.Rows[RowB].Delete();
					iMaxRows--;
				} else {
					RowB = RowB + 1;
				}
			}
			return null;
		}

		private bool IsNewlyInsertedColumn(Worksheet Sheet4, ref int iColumn) {
			double dblSheet7ValUO = 0.0d;
			bool functionReturnValue = false;
			object sheet7Val = ((Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[8, iColumn]).get_Value(Type.Missing);
			// Only a value that parses to exactly 1 under the current culture counts, so empty or
			// non-numeric cells give false.
			if (Double.TryParse(Convert.ToString(sheet7Val), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dblSheet7ValUO) && dblSheet7ValUO == 1) {
				functionReturnValue = true;
			}
			return functionReturnValue;
		}
	}
}
