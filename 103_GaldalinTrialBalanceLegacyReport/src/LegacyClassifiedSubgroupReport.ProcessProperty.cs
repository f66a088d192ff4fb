/*
 * Reapplies a report's view settings in the running Excel instance. It remembers the selected cell
 * and turns off screen updating. For some report types it activates the fourth sheet and hides
 * accounts according to the workbook's "bHideEmptyAccounts" custom property. It then shows or
 * hides journal-entry detail on sheets chosen by type and flags, reselects the remembered cell and
 * freezes panes on the active sheet. Errors are traced and shown in a message box, and the method
 * returns null in every case.
 */
using System;
using System.Data;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Interop;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.TB;
using Galdalin.TrialBalance.BL.Project;
using Galdalin.CommonLibrary.Data;
using PostSharp.Extensibility;
using Galdalin.TrialBalance.BL.TB.Backup;
using Galdalin.CommonLibrary.Xml;
using Galdalin.TrialBalance.BL.ImportExport;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using Galdalin.Common.UpgradeHelpers.WinAPI.Types;
using Galdalin.CommonLibrary.String;
using Galdalin.TrialBalance.BL.SimpleTypes;
using System.Runtime.CompilerServices;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSubgroupReport : LegacyReport
	{
		public object ProcessProperty(int iType, System.Object bInitHideGroups, bool bInitHideAccounts, bool bInitShowJE, bool bInitPrintBnW)
		{
			int xlColNo = 0;
			int xlRowNo = 0;
			try
			{
				// The selection is read before any sheet is activated so that the same row and
				// column can be reselected at the end.
				xlColNo = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.Selection.Column);
				xlRowNo = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.Selection.Row);

				LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;

				if (iType == 5 || iType == 6 || iType == 7 || iType == 12 || iType == 14 || iType == 13)
				{
					if (iType >= 1 && iType <= 4)
					{
						((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[5]).Activate();
					}
					else
					{
						((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();
						// The hide flag comes from the workbook's stored property, not from
						// bInitHideAccounts, and the fourth sheet and iType are passed with it.
						PerformHideAccountFunction(Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bHideEmptyAccounts"].Value), 4, iType);
					}
				}

				if (bInitShowJE)
				{
					// Types 5, 6, 7 and 13 get detail on sheet 4. Types 12, 14 and every other
					// type fall to the else branch and use sheets 2 and 5.
					if (iType == 5 || iType == 6 || iType == 7 || iType == 13)
					{
						// When bPropertyOrCreate or bRefresh is set, the hide flag comes from the
						// workbook property. Only a call with both unset uses the caller's
						// bInitHideAccounts.
						if (bPropertyOrCreate)
						{
							LegacyReportsStaticFunctions.ShowJEDetail(4, Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bHideEmptyAccounts"].Value), bRefresh);
						}
						else
						{
							if (bRefresh)
							{
								LegacyReportsStaticFunctions.ShowJEDetail(4, Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bHideEmptyAccounts"].Value), bRefresh);
							}
							else
							{
								LegacyReportsStaticFunctions.ShowJEDetail(4, bInitHideAccounts, bRefresh);
							}
						}
					}
					else
					{
						// Both sheets get the same stored bShowJEDetails value.
						bool bShowJEDetail = Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bShowJEDetails"].Value);
						LegacyReportsStaticFunctions.ShowJEDetail(2, bShowJEDetail, bRefresh);
						LegacyReportsStaticFunctions.ShowJEDetail(5, bShowJEDetail, bRefresh);
					}
				}
				else
				{
					// When bInitShowJE is false, sheets 2 and 5 follow the stored setting whatever
					// iType is.
					bool bShowJEDetail = Convert.ToBoolean(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties["bShowJEDetails"].Value);
					LegacyReportsStaticFunctions.ShowJEDetail(2, bShowJEDetail, bRefresh);
					LegacyReportsStaticFunctions.ShowJEDetail(5, bShowJEDetail, bRefresh);
				}

				LegacyReportsGlobalVariables.oxlAPP.Cells[xlRowNo, xlColNo].Select();
				// Panes are frozen on whichever sheet is active now, which is sheet 4 when the
				// first block activated it.
				LegacyReportsStaticFunctions.FreezePanes(((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Index);
			}

			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), ex);
			}

			return null;
		}

	}
}
