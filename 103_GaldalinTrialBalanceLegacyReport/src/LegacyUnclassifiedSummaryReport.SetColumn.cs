/*
 * Writes the header rows of an Excel report sheet. It sets fixed Account and Description headings
 * in rows 10 and 11, adds a "HIDDEN" placeholder column for three classified types, then handles
 * each numeric-named header entry by looking it up in the "Columns" container and passing it to
 * SetEachColumn. A counter j holds the last used sheet column; it advances per header and is also
 * passed by reference to SetEachColumn. The binder's period dates go into shared string fields,
 * and unless bLS is set, a -1 marker closes the header row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;

using Galdalin.Common.UpgradeHelpers.VB6.DB;
using PostSharp.Aspects;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.CommonLibrary.Office;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSummaryReport : LegacyReport
	{
		object SetColumn(int iType, bool bUpdateDateOnly = false, bool bLS = false)
		{
			try
			{
				int j = 0;
				TBSearchResult rs = null;

				LegacyReportsGlobalVariables.oxlAPP.Cells[10, 5].Value2 = "Account";
				LegacyReportsGlobalVariables.oxlAPP.Cells[11, 5].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
				LegacyReportsGlobalVariables.oxlAPP.Cells[10, 6].Value2 = "Description";
				LegacyReportsGlobalVariables.oxlAPP.Cells[11, 5].Value2 = "Account";
				((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 5]).Font.SetBoldSafely(true);
				LegacyReportsGlobalVariables.oxlAPP.Cells[11, 6].HorizontalAlignment = Excel.Constants.xlLeft;
				LegacyReportsGlobalVariables.oxlAPP.Cells[11, 6].Value2 = "Description";
				LegacyReportsGlobalVariables.oxlAPP.Cells[11, 6].HorizontalAlignment = Excel.Constants.xlCenter;
				((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, 6]).Font.SetBoldSafely(true);
				// These classified types take column 7 for the placeholder and count it in
				// iNumberOfColumns. Other types leave j at 6, so their first data column is 7.
				switch (iType)
				{
					case (int) ReportType.ClassifiedADS:
					case (int) ReportType.ClassifiedCLIENT:
					case (int) ReportType.ClassifiedADJUSTED:
						j = 7;
						this.iNumberOfColumns++;
						LegacyReportsGlobalVariables.oxlAPP.Cells[10, j].Value2 = "HIDDEN";
						LegacyReportsGlobalVariables.oxlAPP.Cells[11, j].Value2 = "HIDDEN";
						break;
					default:
						j = 6;
						break;
				}

				((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[11, Type.Missing]).RowHeight = 20;
				LegacyReportsGlobalVariables.oxlAPP.Rows[11, Type.Missing].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;

				int lGroupID = System.Convert.ToInt32(Conversion.Val(this.mTbType));


				using (var ctx = Context.Instance)
				{
					var binder = ctx.GetBinder((BinderGuid)LegacyReportsGlobalVariables.binderGuid);
					// A missing binder or date falls back to FromOADate(0), which formats as
					// "12/30/1899".
					g_szCPBDateByBinderGuid = ((binder != null && binder.CpbDate.HasValue) ? binder.CpbDate.Value : DateTime.FromOADate(0d))
						.ToString("MM/dd/yyyy");
					g_szCPEDateByBinderGuid = ((binder != null && binder.CpeDate.HasValue) ? binder.CpeDate.Value : DateTime.FromOADate(0d))
						.ToString("MM/dd/yyyy");
				}

				

				if (bUpdateDateOnly)
				{
					// When only dates are refreshed, row 12 is cleared and the header recolored
					// before the column loop rewrites it.
					LegacyReportsGlobalVariables.oxlAPP.Rows[12, Type.Missing].Clear();
					LegacyReportsStaticFunctions.ColorHeader(Sheet1Left, Sheet1Top);
				}
				for (int i = 1; i <= HeaderCollection.Count; i++)
				{
					//If the category is a client specified hide it
					if (((CellInfo)HeaderCollection[i - 1]).bHidden == true)
					{
						// Hiding uses j+1, the column the current header would occupy, and happens
						// before its name is checked.
						LegacyReportsGlobalVariables.oxlAPP.Columns[j + 1, Type.Missing].Hidden = true;
					}
					double lngPrimaryKey = 0;
					// Only headers whose Name parses as a number are looked up; other headers
					// leave j unchanged and take no column.
					if (double.TryParse(((CellInfo)HeaderCollection[i - 1]).Name, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out lngPrimaryKey))
					{
						string szContainnerName = "Columns";
						rs = g_GlobalTBSearch.Search(ref g_oColumnsRS, szContainnerName, "PrimaryKey", ((CellInfo) HeaderCollection[i - 1]).Name.Trim(), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
						// For these two types every numeric header gets a column. Other types skip
						// ctDescription headers entirely.
						if (iType == (int) ReportType.ClassifiedWorkpapers || iType == (int) ReportType.ClassifiedTBTOTALS)
						{
							//Response from Trial Balance Data Access
							if (rs != null)
							{
								CellInfo cell = (CellInfo)HeaderCollection[i - 1];

								SetEachColumn(rs, iType, ref j, ((CellInfo)HeaderCollection[i - 1]).Formula, ref cell, lGroupID, bUpdateDateOnly);
							}
							// Types 5 to 7 use two sheet columns per header, so starting from j =
							// 6, two headers end at j = 10. j advances even when rs is null, which
							// leaves that column unfilled.
							if (iType >= 5 && iType <= 7) j = j + 2; else j++;
						}
						else
						{
							if (((CellInfo) HeaderCollection[i - 1]).ColumnType != (int) CellInfo.ColumnTypes.ctDescription)
							{
								//Response from Trial Balance Data Access
								if (rs != null)
								{
									CellInfo cell = (CellInfo)HeaderCollection[i - 1];

									SetEachColumn(rs, iType, ref j, ((CellInfo)HeaderCollection[i - 1]).Formula, ref cell, lGroupID, bUpdateDateOnly);
								}
								if (iType >= 5 && iType <= 7) j = j + 2; else j++;
							}
						}
					}
				}
				if (bLS == false)
				{
					//mark end of data
					LegacyReportsGlobalVariables.oxlAPP.Cells[10, j+1].Value2 = -1;
					// With j = 10 the marker goes in column 11 and iNumberOfColumns becomes 6.
					iNumberOfColumns = j+1 - 5;
				}
				rs = null;
				return null;
			}
			catch (Exception ex)
			{
				// The exception is handed to the exception aspect's handler, then rethrown so
				// callers still see it.
				MethodExecutionArgs __aspectArgumentsExceptionLogger = new MethodExecutionArgs(null, null);
				__aspectArgumentsExceptionLogger.Exception = ex;
				PostSharp.ImplementationDetails_c1efbdb9.AspectRegistry.ExceptionAspect.OnException(__aspectArgumentsExceptionLogger);

				throw;
			}
		}
	}
}
