/*
 * Deletes worksheet columns from the active Excel report when the row-10 header holds a numeric
 * key and the matching Columns-table record has Type 5. The scan moves left to right from column 5
 * and stops at the first column whose row-10 cell reads "-1"; the loop has no other normal exit.
 * Any exception goes to the shared report exception handler and is then rethrown.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.SOX;
using Galdalin.CommonLibrary.SOX.AOP;
using Galdalin.CommonLibrary.VB;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.AOP;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.APIPath.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects;
using System;
using System.Collections.Specialized;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.CSharp;
using System.Reflection;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using Galdalin.TrialBalance.LegacyReports;
namespace Galdalin.TrialBalance.LegacyReports
{
  public partial class LegacyUnclassifiedDetailReport : LegacyReport
  {
		private OrderedDictionary RemoveWPRefcolumns()
		{
			try
			{
				string searchValue = string.Empty;
				string valueEnd = string.Empty;
				// Despite its name, this is a column index, because every cell is read as [row
				// number, column].
				int row = 5;
				Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[row, 5].Value);
				while (1 != 0)
				{
					valueEnd = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[9, row].Value);
					string columnsListStart = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, row].Value);
					searchValue = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[11, row].Value);
					if (columnsListStart == "-1")
					{
						break;
					}
					// Label columns are passed over, and only headers that parse as numbers are
					// looked up as column keys.
					if ((columnsListStart != "Account") && (columnsListStart != "Description"))
					{
						double columnsValue = 0;
						if (double.TryParse(columnsListStart, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out columnsValue))
						{
							string tableName = "Columns";
							TBSearchResult oColumnsRSChecker = g_GlobalTBSearch.Search(ref g_oColumnsRS, tableName, "PrimaryKey", GaldalinConvert.ToInt32(columnsListStart), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
							if (oColumnsRSChecker != null)
							{
								if (oColumnsRSChecker.Type == 5)
								{
									LegacyReportsGlobalVariables.oxlAPP.Columns[row, Type.Missing].Delete();
									// Deleting a column shifts the next one left into this index,
									// so stepping back makes the following increment revisit it;
									// for example, after column 7 is deleted, the new column 7 is
									// checked.
									row--;
								}
							}
						}
					}
					row++;
				}
				// The result is always null, so callers get no record of which columns were
				// deleted.
				return null;
			}
			catch (Exception ex)
			{
				MethodExecutionArgs eventArgs = new MethodExecutionArgs(null, null)
				{
					Exception = ex
				};
				LegacyReport.OnException(eventArgs);
				throw;
			}
		}
  }
}
