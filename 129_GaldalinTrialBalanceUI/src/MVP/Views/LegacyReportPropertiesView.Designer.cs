using System;
using System.Windows.Forms;
using UpgradeHelpers.DB;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.BL;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System.Data;
using UpgradeHelpers.VB6;
using Galdalin.TrialBalance.LegacyReports;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
	partial class LegacyReportPropertiesView
	{
		public object AutoFitColumn(int iColStart, int iColEnd)
		{
			try {
				string sheader = string.Empty;
				TBSearchResult objSearch = null;
				for (int iCol = iColStart; iCol <= iColEnd; iCol++) {
					try {
						LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing].Select();
						LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing].AutoFit();
						sheader = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader, iCol].Value);
						if (sheader == "Account") {
							continue;
						}
						if (sheader == "Description") {
							continue;
						}
						if (double.TryParse(sheader, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out double d)) {
							if (UpgradeHelpers.VB6.Utils.StringsHelper.ToDoubleSafe(sheader) > 0) {
								string TableType = "Columns";
								objSearch = g_GlobalTBSearch.Search(ref g_oColumnsRS, TableType, "PrimaryKey", GaldalinConvert.ToInt32(sheader), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
								if (objSearch != null) {
									if (Convert.ToDouble(objSearch.Type) == 1 || Convert.ToDouble(objSearch.Type) == 2 || Convert.ToDouble(objSearch.Type) == 3 || Convert.ToDouble(objSearch.Type) == 5 || Convert.ToDouble(objSearch.Type) == 6) {
										continue;
									}
									if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader, iCol - 1].Value).IndexOf("ID") >= 0 || Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[con_RowHeader, iCol - 2].Value).IndexOf("ID") >= 0) {
										if (GaldalinConvert.ToDouble(LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing].ColumnWidth) > 12) {
											LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing].ColumnWidth = 12;
										}
									}
								}
							}
						}
						else if (sheader.IndexOf("ID") >= 0) {
							LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing].ColumnWidth = 0;
						}
					} catch (Exception exc) {
						GaldalinTrace.WriteException(exc);
					}
				}
			} catch (Exception e) {
				GaldalinTrace.WriteException(e);
			}
			return null;
		}
	}
}
