/*
 * Builds the closing summary rows of the fourth worksheet and sets up per-report state.
 * AddInfoAfterLastRow finds the row marked "-4" in the base column. It then moves one row cursor,
 * passed by ref, through a blank row, a "TAG" total-all-group row, a second blank row and an "NI2"
 * net income row, and each inserter advances the cursor past what it added. Each total inserter
 * first tries InsertOldRow and formats a new bold row only when that returns no rows. Every method
 * passes exceptions to OnException and then rethrows them.
 */
using System;
using System.Reflection;
using Galdalin.TrialBalance.LegacyReports;
using Microsoft.Office;
using Microsoft.Office.Interop.Excel;
using Microsoft.CSharp.RuntimeBinder;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using UpgradeHelpers.DB;
using UpgradeHelpers.DB.ADO;
using UpgradeHelpers.Interfaces;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.ReportsBL;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using Galdalin.TrialBalance.Infrastructure.DocumentProperties;
using Galdalin.Common.UpgradeHelpers.VB6.Office;
using PostSharp.Aspects;
using Range = Microsoft.Office.Interop.Excel.Range;
using Constants = Microsoft.Office.Interop.Excel.Constants;
namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedDetailReport : LegacyReport
	{
		/// <summary>
		/// Places the net income row at RowB, fills it and returns "NI2", with RowB left just below
		/// that row.
		/// </summary>
		private string InsertNI2Row(Microsoft.Office.Interop.Excel.Worksheet Sheet4, ref int RowB)
		{
			try
			{
				var bGroupFormat = false;
				var sNIGroup = "NI2";

				var iInsertRowCount = InsertOldRow(Sheet4, ref RowB, sNIGroup);
				// A count of zero or less means no existing row was reused, so a new row is
				// inserted at RowB with the group code in column 1, "G10" in column 3 and shaded,
				// left-aligned columns 5 and 6. bGroupFormat then tells FillInNIRow that the row
				// is freshly formatted.
				if (iInsertRowCount <= 0)
				{
					((Range)Sheet4.Rows[RowB, Missing.Value]).Insert(Missing.Value, Missing.Value);
					((Range)Sheet4.Rows[RowB, Missing.Value]).ClearFormats();
					((Range)Sheet4.Rows[RowB, Missing.Value]).Font.SetBoldSafely(true);

					((Range)Sheet4.Cells[RowB, 1]).Value2 = sNIGroup;
					((Range)Sheet4.Cells[RowB, 3]).Value2 = "G10";
					((Range)Sheet4.Cells[RowB, 5]).HorizontalAlignment = Constants.xlLeft;
					((Range)Sheet4.Cells[RowB, 6]).HorizontalAlignment = Constants.xlLeft;
					((Range)Sheet4.Cells[RowB, 5]).Interior.SetColorIndexSafely(37);
					((Range)Sheet4.Cells[RowB, 6]).Interior.SetColorIndexSafely(37);
					bGroupFormat = true;
					iInsertRowCount = 1;
				}

				FillInNIRow(Sheet4, RowB, bGroupFormat);
				((Range)Sheet4.Cells[RowB, 6]).Value2 = "Net (Income) Loss";
				var varBreakDetAcctTypeByClass = "bIncludeNetIncome";
				// The default is false, so the row stays hidden unless the workbook property
				// bIncludeNetIncome is true.
				var bvisible = LegacyReportsStaticFunctions.GetCDPropertyWithDefault(Sheet4.Application.ActiveWorkbook, varBreakDetAcctTypeByClass, false);
				((Range)Sheet4.Rows[RowB, Missing.Value]).Hidden = !bvisible;

				// For example, with RowB at 40 and one row inserted, RowB becomes 41, so the next
				// caller writes below this row.
				RowB = RowB + iInsertRowCount;
				return sNIGroup;
			}
			catch (Exception exc) { OnException(new MethodExecutionArgs(null, null) { Exception = exc }); throw; }
		}

		/// <summary>
		/// Follows the same steps as InsertNI2Row for the "TAG" group, using "G11",
		/// FillInTotalAllGroup, CONST_TAG_DESC and the bIncludeSumAG property to control
		/// visibility.
		/// </summary>
		private string InsertTotalGroupRowValue(Microsoft.Office.Interop.Excel.Worksheet Sheet4, ref int RowB)
		{
			try
			{
				var bGroupFormat = false;
				var sTagGroup = "TAG";
				var iInsertRowCount = InsertOldRow(Sheet4, ref RowB, sTagGroup);
				if (iInsertRowCount <= 0)
				{
					((Range)Sheet4.Rows[RowB, Missing.Value]).Insert(Missing.Value, Missing.Value);
					((Range)Sheet4.Rows[RowB, Missing.Value]).ClearFormats();
					((Range)Sheet4.Rows[RowB, Missing.Value]).Font.SetBoldSafely(true);

					((Range)Sheet4.Cells[RowB, 1]).Value2 = sTagGroup;
					((Range)Sheet4.Cells[RowB, 3]).Value2 = "G11";
					((Range)Sheet4.Cells[RowB, 5]).HorizontalAlignment = Constants.xlLeft;
					((Range)Sheet4.Cells[RowB, 6]).HorizontalAlignment = Constants.xlLeft;
					((Range)Sheet4.Cells[RowB, 5]).Interior.SetColorIndexSafely(37);
					((Range)Sheet4.Cells[RowB, 6]).Interior.SetColorIndexSafely(37);
					bGroupFormat = true;
					iInsertRowCount = 1;
				}

				FillInTotalAllGroup(Sheet4, RowB, bGroupFormat);
				((Range)Sheet4.Cells[RowB, 6]).Value2 = CONST_TAG_DESC;
				var varBreakDetAcctTypeByClass = "bIncludeSumAG";
				var bvisible = Galdalin.TrialBalance.LegacyReports.LegacyReportsStaticFunctions.GetCDPropertyWithDefault(Sheet4.Application.ActiveWorkbook, varBreakDetAcctTypeByClass, false);
				((Range)Sheet4.Rows[RowB, Missing.Value]).Hidden = !bvisible;

				RowB = RowB + iInsertRowCount;
				return sTagGroup;
			}
			catch (Exception exc) { OnException(new MethodExecutionArgs(null, null) { Exception = exc }); throw; }
		}
		private void AddInfoAfterLastRow()
		{
			try
			{
				((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[1, Missing.Value]).Select();
				// Nothing is added when the marker row is not found.
				var iRowB = LegacyReportsStaticFunctions.FindRowInBaseCol("-4");
				if (iRowB > 0)
				{
					//'Add a Blank BS ROW
					iRowB += 1;
					var group = "TAG_U";
					//Add the Total All Group
					InsertBlankRow(group, (Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4], ref iRowB);
					// The order of these calls matters because each one reads the iRowB left by
					// the call before it.
					var sTotalGroup = InsertTotalGroupRowValue((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4], ref iRowB);

					//'Add a Blank BS ROW
					InsertBlankRow(sTotalGroup, (Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4], ref iRowB);

					InsertNI2Row((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4], ref iRowB);
				}
			}
			catch (Exception exc) { OnException(new MethodExecutionArgs(null, null) { Exception = exc }); throw; }
		}
		private object setTbValues()
		{
			try
			{
				// The type is looked up only while mTbType is empty, so the first call sets the
				// flags and later calls return without querying.
				if (mTbType == string.Empty)
				{
					var rsTb = LegacyReportsGlobalVariables.gConnectionObject.GetTbType(LegacyReportsGlobalVariables.gTrialBalanceIntID);
					mTbType = Convert.ToString(rsTb["type"]);

					// Val reads the leading number in the type text, so text that is not numeric
					// gives 0 and falls through to the single-trial-balance branch.
					if (Microsoft.VisualBasic.Conversion.Val(mTbType) == 1)
					{
						mBeginColHidden = false;
						mIsConsolidateTB = true;
						mIsWriteUpTB = false;
					}
					else if (Microsoft.VisualBasic.Conversion.Val(mTbType) == 2)
					{
						mBeginColHidden = false;
						mIsConsolidateTB = false;
						mIsWriteUpTB = true;
					}
					else
					{
						//sSingleTB
						mBeginColHidden = true;
						mIsConsolidateTB = false;
						mIsWriteUpTB = false;
					}

					// Both formats show negative amounts in red parentheses with two decimals. The
					// French Canada format also adds sections for zero values and for text.
					mCON_RegionalNumberFormat = Localizer.IsFrenchCanada ? "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@" : "#,##0.00_);[Red](#,##0.00)";
				}
				// The method always returns null, and its results are left in the fields it sets.
				return null;
			}
			catch (Exception exc) { OnException(new MethodExecutionArgs(null, null) { Exception = exc }); throw; }
		}
		/// <summary>
		/// Sets the short date format, the application path, a new search controller and column
		/// view 0, and clears the refresh flag.
		/// </summary>
		public LegacyUnclassifiedDetailReport(Func<IProgressBar> progressBarFactory) : base(progressBarFactory)
		{
			try
			{
				_sDateFormat = Localizer.DateFormatShort;
				_bRefresh = false;
				mApppath = GlobalPaths.AppPath;
				g_GlobalTBSearch = new Galdalin.TrialBalance.DAL.TBSearchController();

				iColumnViewID = 0;
			}
			catch (Exception exc) { OnException(new MethodExecutionArgs(null, null) { Exception = exc }); throw; }
		}
	}
}
