/*
 * Reapplies a report's stored display options to the active Excel sheet. It remembers the selected
 * cell, turns off screen updating and hides empty groups or accounts using flags from the
 * workbook's custom document properties. It then shows or hides JE detail, reselects the
 * remembered cell and freezes panes. Exceptions are traced and shown to the user, not rethrown.
 */
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.LegacyReports
{

	public partial class LegacyUnclassifiedDetailReport : LegacyReport
	{

		/// <summary>
		/// Always returns null. iType 5, 6 or 7 hides groups and accounts together; any other value
		/// is handled per sheet, unless the active sheet has index 5.
		/// </summary>
		private object ProcessProperty(int iType, object bInitHideGroups, bool bInitHideAccounts, bool bInitShowJE, bool bInitPrintBnW)
		{
			int i = 0;
			int r = 0;
			bool Show_JE_Details = false;
			bool Show_JE_Details2 = false;
			try
			{
				// The selection is read before any rows are hidden, so the same row and column can
				// be reselected at the end.
				i = Convert.ToInt32(((Range)(LegacyReportsGlobalVariables.oxlAPP.Selection)).Column);
				r = Convert.ToInt32(((Range)(LegacyReportsGlobalVariables.oxlAPP.Selection)).Row);
				LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;
				// Types 5 to 7 and sheet index 5 both pass both stored flags to PerformHideGroups.
				// Other cases pass one flag, the sheet index and the type, then hide rows 1 to 10.
				if (iType == 5 || iType == 6 || iType == 7)
				{
					this.PerformHideGroups(Convert.ToBoolean(((DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyGroups"].Value), Convert.ToBoolean(((DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyAccounts"].Value));
				}
				else if (((Worksheet)(LegacyReportsGlobalVariables.oxlAPP.ActiveSheet)).Index == 5)
				{
					bool bInitHideGroups2 = Convert.ToBoolean(((DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyGroups"].Value);
					bool bInitHideAccounts2 = Convert.ToBoolean(((DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyAccounts"].Value);
					this.PerformHideGroups(bInitHideGroups2, bInitHideAccounts2);
				}
				else
				{
					// Type 1 sends the stored bHideEmptyAccounts flag; every other type here sends
					// bHideEmptyGroups.
					if (iType == 1)
					{
						bool bInitHideAccounts2 = Convert.ToBoolean(((DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyAccounts"].Value);
						this.PerformHideAccountFunction(bInitHideAccounts2, ((Worksheet)(LegacyReportsGlobalVariables.oxlAPP.ActiveSheet)).Index, iType);
					}
					else
					{
						bool bInitHideGroups2 = Convert.ToBoolean(((DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyGroups"].Value);
						this.PerformHideAccountFunction(bInitHideGroups2, ((Worksheet)(LegacyReportsGlobalVariables.oxlAPP.ActiveSheet)).Index, iType);
					}
					((Range)(LegacyReportsGlobalVariables.oxlAPP.Rows["1:10"])).Hidden = true;
				}
				if (bInitShowJE)
				{
					// For types 5 to 7, mode 4 takes the stored bHideEmptyAccounts value when
					// _bPropertyOrCreate or _bRefresh is set; otherwise it takes the
					// bInitHideAccounts argument.
					if (iType == 5 || iType == 6 || iType == 7)
					{
						Show_JE_Details = Convert.ToBoolean(((DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyAccounts"].Value);
						if (_bPropertyOrCreate)
						{
							LegacyReportsStaticFunctions.ShowJEDetail(4, Show_JE_Details, _bRefresh);
						}
						else if (_bRefresh)
						{
							LegacyReportsStaticFunctions.ShowJEDetail(4, Show_JE_Details, _bRefresh);
						}
						else
						{
							LegacyReportsStaticFunctions.ShowJEDetail(4, bInitHideAccounts, _bRefresh);
						}
					}
					else
					{
						// Other types apply the stored bShowJEDetails value to modes 2 and 5, the
						// same as when bInitShowJE is false.
						Show_JE_Details2 = Convert.ToBoolean(((DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bShowJEDetails"].Value);
						LegacyReportsStaticFunctions.ShowJEDetail(2, Show_JE_Details2, _bRefresh);
						LegacyReportsStaticFunctions.ShowJEDetail(5, Show_JE_Details2, _bRefresh);
					}
				}
				else
				{
					Show_JE_Details2 = Convert.ToBoolean(((DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bShowJEDetails"].Value);
					LegacyReportsStaticFunctions.ShowJEDetail(2, Show_JE_Details2, _bRefresh);
					LegacyReportsStaticFunctions.ShowJEDetail(5, Show_JE_Details2, _bRefresh);
				}
				((Range)(LegacyReportsGlobalVariables.oxlAPP.Cells[r, i])).Select();
				// Runs after the original cell is reselected and receives the active sheet's
				// index.
				LegacyReportsStaticFunctions.FreezePanes(((Worksheet)(LegacyReportsGlobalVariables.oxlAPP.ActiveSheet)).Index);
			}
			catch (Exception Excep)
			{
				// A failure skips every later step, so selection and panes are left as they were
				// when the exception occurred.
				GaldalinTrace.WriteException(Excep);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), Excep);
			}
			return null;
		}

	}

}
