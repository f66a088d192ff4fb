/*
 * Loads the legacy report properties form from the active Excel workbook's custom document
 * properties. The stored "Workpaper Type" drives the default report layout and the classified
 * flag. Separate switches on the passed properties' "Workpaper Type" then enable or lock the
 * option buttons, check boxes and the DTGroups grid. Stored boolean properties are applied last,
 * so they overwrite any Checked state the earlier steps set.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Office.Core;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.UI.MVP.IViews;
using System;


namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class LegacyReportPropertiesView : LegacyReportPropertiesView_Base, ILegacyReportPropertiesView
    {

        /// <summary>
        /// The type used for defaults is read from ActiveWorkbook, but the switches and the
        /// "bIncludeAll" value come from the properties argument, so both sources are consulted.
        /// Every path that does not throw returns null.
        /// </summary>
        private object Set_LSDocProperties(DocumentProperties properties)
        {
            try
            {
                string sWorkpaperType;

                // An absent property yields the default "", which skips the whole block below. The
                // layout options, classified flag and enable states then keep whatever the form
                // already had.
                sWorkpaperType = InteropCDPHelper.GetCdpAsString((Microsoft.Office.Interop.Excel._Workbook)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "Workpaper Type", "");

                if (!string.IsNullOrEmpty(sWorkpaperType))
                {
                    // Each layout option gets its own default for the type, so these three lines
                    // may mark more than one option as checked.
                    opt_Detail.Checked = GetDetailDefault(sWorkpaperType);
                    opt_Summary.Checked = GetSummaryDefault(sWorkpaperType);
                    opt_Subgroups.Checked = GetSubgroupsDefault(sWorkpaperType);

                    chk_ClassifiedReport.Checked = GetClassifiedDefault(sWorkpaperType);
                    // The classified check box is disabled for any non-empty type, after its
                    // default has been applied.
                    chk_ClassifiedReport.Enabled = false;

                    #region DAOLS
                    // The four switches read the same value, and at most one case can match. Types
                    // not listed leave the enable states as they were. For example, "SAOLS"
                    // disables the sum-of-account-groups box but keeps net income enabled.
                    switch (Convert.ToString(properties["Workpaper Type"].Value))
                    {
                        case "DAOLS":
                            chk_IncludeSumAcc.Enabled = true;
                            chk_IncludeNI.Enabled = true;
                            break;

                        case "SAOLS":
                            chk_IncludeSumAcc.Enabled = false;
                            chk_IncludeNI.Enabled = true;
                            break;

                        case "UAOLS":
                            chk_IncludeSumAcc.Enabled = true;
                            chk_IncludeNI.Enabled = true;
                            break;
                    }
                    #endregion

                    #region DACLS
                    switch (Convert.ToString(properties["Workpaper Type"].Value))
                    {
                        // For the *CLS types, the report is forced to include all groups. The
                        // selection buttons, the select/unselect commands and grid editing are
                        // locked, and only the sum-of-account-groups box stays enabled. The DACLS,
                        // SACLS and UACLS blocks are identical.
                        case "DACLS":
                            opt_Specify.Checked = false;
                            opt_Specify.Enabled = false;
                            opt_All.Checked = true;
                            opt_All.Enabled = false;
                            chk_ClassifiedReport.Enabled = false;
                            chk_IncludeNI.Enabled = false;
                            cmdSelectAll.Enabled = false;
                            cmdUnselectAll.Enabled = false;
                            DTGroups.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                            chk_IncludeSumAcc.Enabled = true;
                            break;
                    }
                    #endregion

                    #region SACLS
                    switch (Convert.ToString(properties["Workpaper Type"].Value))
                    {
                        case "SACLS":
                            opt_Specify.Checked = false;
                            opt_Specify.Enabled = false;
                            opt_All.Checked = true;
                            opt_All.Enabled = false;
                            chk_ClassifiedReport.Enabled = false;
                            chk_IncludeNI.Enabled = false;
                            cmdSelectAll.Enabled = false;
                            cmdUnselectAll.Enabled = false;
                            DTGroups.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                            chk_IncludeSumAcc.Enabled = true;
                            break;
                    }
                    #endregion

                    #region UACLS
                    switch (Convert.ToString(properties["Workpaper Type"].Value))
                    {
                        case "UACLS":
                            opt_Specify.Checked = false;
                            opt_Specify.Enabled = false;
                            opt_All.Checked = true;
                            opt_All.Enabled = false;
                            chk_ClassifiedReport.Enabled = false;
                            chk_IncludeNI.Enabled = false;
                            cmdSelectAll.Enabled = false;
                            cmdUnselectAll.Enabled = false;
                            DTGroups.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
                            chk_IncludeSumAcc.Enabled = true;
                            break;
                    }
                    #endregion
                }

                // This still runs for *CLS types. For example, DACLS with a stored bIncludeAll of
                // false ends with opt_Specify checked and opt_All unchecked, while both remain
                // disabled.
                if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty((Microsoft.Office.Interop.Excel._Workbook)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bIncludeAll") == true)
                {
                    if (Convert.ToBoolean(properties["bIncludeAll"].Value))
                    {
                        opt_All.Checked = true;
                    }
                    else
                    {
                        opt_Specify.Checked = true;
                        opt_All.Checked = false;
                    }
                }

                // Hiding empty groups is gated on the presence of "bIncludeAll", not
                // "bHideEmptyGroups". A missing "bHideEmptyGroups" falls back to false.
                if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty((Microsoft.Office.Interop.Excel._Workbook)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bIncludeAll") == true)
                {
                    chk_HideEmptyGroup.Checked = InteropCDPHelper.GetCdpAsBool((Microsoft.Office.Interop.Excel._Workbook)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bHideEmptyGroups", false);
                }

                // The zero-accounts box is gated on "bIncludeAll" in the same way and also falls
                // back to false.
                if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty((Microsoft.Office.Interop.Excel._Workbook)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bIncludeAll") == true)
                {
                    chk_ZeroAccounts.Checked = InteropCDPHelper.GetCdpAsBool((Microsoft.Office.Interop.Excel._Workbook)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bHideEmptyAccounts", false);
                }

                // These four flags are read without any presence check. Each is applied after the
                // type switches, so only the Checked state changes and the Enabled state is kept.
                chk_PrintBlackWhite.Checked = InteropCDPHelper.GetCdpAsBool((Microsoft.Office.Interop.Excel._Workbook)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bPrintASBlackWhite", false);
                chk_ShowWPRef.Checked = InteropCDPHelper.GetCdpAsBool((Microsoft.Office.Interop.Excel._Workbook)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bShowWPRef", false);
                // When no value is stored, the fallback comes from the workpaper type. If the type
                // was absent, the empty string is passed in.
                chk_IncludeSumAcc.Checked = InteropCDPHelper.GetCdpAsBool((Microsoft.Office.Interop.Excel._Workbook)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bIncludeSumAG", GetSumOfAccountGroupsDefault(sWorkpaperType));
                chk_IncludeNI.Checked = InteropCDPHelper.GetCdpAsBool((Microsoft.Office.Interop.Excel._Workbook)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bIncludeNetIncome", false);
                return null;
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged, with its stack trace kept, so the caller
                // sees the original failure.
                throw;
            }
        }
    }
}
