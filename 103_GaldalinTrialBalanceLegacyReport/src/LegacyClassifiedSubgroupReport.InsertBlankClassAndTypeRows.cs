/*
 * Writes coded rows into an Excel worksheet at a running row cursor: blank rows, account-class
 * rows and account-type total rows. Each method first passes its row code and the cursor to
 * InsertOldRow. A positive result is the number of rows to step past. Otherwise a new row is
 * inserted at the cursor, given the code in column 1 and a marker in column 3, and counted as one.
 * Every method adds that count to RowB through ref, so successive calls stack rows downward.
 */
using System;
using Microsoft.CSharp.RuntimeBinder;
using Galdalin.CommonLibrary.Office;
using Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSubgroupReport : LegacyReport
	{
		#region Support for ReportClason

		#region InsertBlankRow
		private string InsertBlankRow(string sRowCodePrefix, Worksheet Sheet4, ref int RowB, bool bAppendCode = true)
		{
			string sRowCode = string.Empty;
				// With bAppendCode true, prefix "X" becomes code "X_B"; with false, the prefix is
				// used unchanged.
				if(bAppendCode)
				{
					sRowCode = sRowCodePrefix + "_B";
				}
				else
				{
					sRowCode = sRowCodePrefix;
				}
				Int32 xVal = InsertOldRow(Sheet4, ref RowB, sRowCode);
				// Zero or negative means no existing row was used, so a fresh row is built here;
				// setting xVal to 1 is what moves the cursor past it.
				if (!(xVal > 0)) 
				{
					((Range) Sheet4.Rows[(object) RowB]).Insert((object) System.Type.Missing, (object) System.Type.Missing);
					((Range) Sheet4.Rows[(object) RowB]).ClearFormats();
					((Range) Sheet4.Cells[(object) RowB, (object) 1]).Value2 = (object) sRowCode;
					((Range) Sheet4.Cells[(object) RowB, (object) 3]).Value2 = (object) "G6";
					xVal = 1;
				}
				RowB = RowB + xVal;
			// Always returns an empty string, unlike the class and type row methods, which return
			// their codes.
			return ("");
		}
		#endregion
		
		#region InsertAccClassRow
		private string InsertAccClassRow(ReportSubGrp tGrp, Worksheet Sheet4, ref int RowB, string sRowTotAC, int nUnderline = 1)
		{
			bool bSum = false;
				string sRowCode = "AC_" + tGrp.sAccClassUID;
				Int32 xVal = InsertOldRow(Sheet4, ref RowB, sRowCode);
				Range labelRange = null;
				if (!(xVal > 0)) 
				{
					((Range) Sheet4.Rows[(object) RowB]).Insert((object) System.Type.Missing, (object) System.Type.Missing);
					((Range) Sheet4.Rows[(object) RowB]).ClearFormats();
					((Range) Sheet4.Rows[(object) RowB]).Font.SetBoldSafely(true);
					((Range) Sheet4.Cells[(object) RowB, (object) 1]).Value2 = (object) sRowCode;
					((Range) Sheet4.Cells[(object) RowB, (object) 3]).Value2 = (object) "G7";
					// bSum is true only on this fresh-row path and is passed to FillInSumRow, so
					// new and existing rows reach it differently.
					bSum = true;
					xVal = 1;
					labelRange = Sheet4.get_Range((Range) Sheet4.Cells[(object) RowB, (object) 5], (Range) Sheet4.Cells[(object) RowB, (object) 6]);
					labelRange.HorizontalAlignment = Constants.xlLeft;
					labelRange.Font.SetColorIndexSafely(5);
				}
				((Range) Sheet4.Cells[(object) RowB, (object) 1]).Value2 = (object) sRowCode;
				((Range) Sheet4.Cells[(object) RowB, (object) 6]).Value2 = (object) tGrp.sAccClassName;
				// Columns 1 and 6 are written on both paths, so an existing row also gets the
				// current code and class name.
				FillInSumRow(Sheet4, RowB, sRowTotAC, bSum, nUnderline, true);
				RowB = RowB + xVal;
			return (sRowCode);
		}
		#endregion

		#region InsertAccTypeRow
		private string InsertAccTypeRow(ReportSubGrp tGrp, Worksheet Sheet4, ref int RowB, string sRowTotAT, int nUnderline = 1)
		{
			bool bSum = false;
				string sRowCode = "AT_" + tGrp.sAccTypeName;
				Int32 xVal = InsertOldRow(Sheet4, ref RowB, sRowCode);
				Range labelRange = null;
				if (!(xVal > 0)) 
				{
					((Range) Sheet4.Rows[(object) RowB]).Insert((object) System.Type.Missing, (object) System.Type.Missing);
					((Range) Sheet4.Rows[(object) RowB]).ClearFormats();
					((Range) Sheet4.Rows[(object) RowB]).Font.SetBoldSafely(true);
					((Range) Sheet4.Cells[(object) RowB, (object) 1]).Value2 = (object) sRowCode;
					((Range) Sheet4.Cells[(object) RowB, (object) 3]).Value2 = (object) "G8";
					bSum = true;
					xVal = 1;
					labelRange = Sheet4.get_Range((Range) Sheet4.Cells[(object) RowB, (object) 5], (Range) Sheet4.Cells[(object) RowB, (object) 6]);
					labelRange.HorizontalAlignment = Constants.xlLeft;
					labelRange.Font.SetColorIndexSafely(5);
				}
				((Range) Sheet4.Cells[(object) RowB, (object) 1]).Value2 = (object) sRowCode;
				((Range) Sheet4.Cells[(object) RowB, (object) 6]).Value2 = (object) ("TOTAL " + tGrp.sAccTypeDesc.ToUpper());
				
				// Same call as for class rows except the last argument, which is false here and
				// true there.
				FillInSumRow(Sheet4, RowB, sRowTotAT, bSum, nUnderline, false);
				RowB = RowB + xVal;
			return (sRowCode);
		}
		#endregion
		#endregion
	}
}
