/*
 * Reapplies this report's display settings in the open Excel workbook through late-bound COM
 * calls, reading stored flags from the workbook's custom document properties. For iType 5, 6 or 7
 * it hides empty accounts and subgroups on sheet 4. It then shows or hides journal-entry detail.
 * The selected cell is captured first and reselected at the end, before panes are frozen.
 */
using System;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{
		public object ProcessProperty(int iType, object bInitHideGroups, bool bInitHideAccounts, bool bInitShowJE, bool bInitPrintBnW)
		{
			try
			{
				// The selection's row and column are saved so the same cell can be reselected
				// after the sheet work below.
				int column = Convert.ToInt32(((dynamic)LegacyReportsGlobalVariables.oxlAPP.Selection).Column);
				int row = Convert.ToInt32(((dynamic)LegacyReportsGlobalVariables.oxlAPP.Selection).Row);
				LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;
				if (iType == 5 || iType == 6 || iType == 7)
				{
					((dynamic)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();

					// Both hide calls use the workbook's stored flags, not the bInit arguments
					// passed in.
					this.PerformHideAccountFunction(Convert.ToBoolean(((dynamic)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyAccounts"].Value), 4, iType);
					this.PerformHideLSReportSubGroup(Convert.ToBoolean(((dynamic)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyGroups"].Value), Convert.ToBoolean(((dynamic)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyAccounts"].Value));
				}
				// When bInitShowJE is false, or iType is not 5, 6 or 7, the stored bShowJEDetails
				// flag is applied to sheets 2 and 5.
				if (bInitShowJE)
				{
					if (iType == 5 || iType == 6 || iType == 7)
					{
						bool hideEmptyAccounts = Convert.ToBoolean(((dynamic)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyAccounts"].Value);

						// Only when both bPropertyOrCreate and bRefresh are false does the
						// caller's bInitHideAccounts replace the stored bHideEmptyAccounts flag.
						if (this.bPropertyOrCreate)
						{
							LegacyReportsStaticFunctions.ShowJEDetail(4, hideEmptyAccounts, this.bRefresh);
						}
						else
						{
							if (this.bRefresh)
							{
								LegacyReportsStaticFunctions.ShowJEDetail(4, hideEmptyAccounts, this.bRefresh);
							}
							else
							{
								LegacyReportsStaticFunctions.ShowJEDetail(4, bInitHideAccounts, this.bRefresh);
							}
						}
					}
					else
					{
						bool bShowJEDetail = Convert.ToBoolean(((dynamic)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bShowJEDetails"].Value);
						LegacyReportsStaticFunctions.ShowJEDetail(2, bShowJEDetail, this.bRefresh);
						LegacyReportsStaticFunctions.ShowJEDetail(5, bShowJEDetail, this.bRefresh);
					}
				}
				else
				{
					bool bShowJEDetail = Convert.ToBoolean(((dynamic)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bShowJEDetails"].Value);
					LegacyReportsStaticFunctions.ShowJEDetail(2, bShowJEDetail, this.bRefresh);
					LegacyReportsStaticFunctions.ShowJEDetail(5, bShowJEDetail, this.bRefresh);
				}
				((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[row, column]).Select();
				LegacyReportsStaticFunctions.FreezePanes(((dynamic)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Index);
			}
			catch (Exception exc)
			{
				// Any exception is traced and shown to the user rather than rethrown, and the
				// method returns null either way.
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
				Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), exc);
			}
			return null;
		}
	}
}
