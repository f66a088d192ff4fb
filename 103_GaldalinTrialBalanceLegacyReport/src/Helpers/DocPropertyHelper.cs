/*
 * Writes a fixed set of custom document properties that describe how a legacy workpaper was built.
 * Each integer flag is stored as a boolean by comparing it with 1, so 1 becomes true and 0, 2 or
 * -1 become false. Any exception is traced and swallowed, so the caller is not told, and
 * properties written before the failure stay on the document. FunctionTimer wraps the whole call.
 */
using System;
using Microsoft.Office.Core;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Office;

namespace Galdalin.TrialBalance.LegacyReports.Helpers;

public static class DocPropertyHelper
{
    public static void AddLSDocProperties(string workpaperType, bool includeAll, int hideEmptyGroups,
        int hideEmptyAccounts, int printAsBlackWhite, int showWPRef, DocumentProperties docProperties,
        string trialBalanceGuid = "", int includeSumAG = 0, int includeNetIncome = 0)
    {
        using (var ft = new FunctionTimer())
        {
            try
            {
                InteropCDPHelper.SetCdp(docProperties, "bShowWPRef", showWPRef == 1);
                InteropCDPHelper.SetCdp(docProperties, "Workpaper Type", workpaperType);
                // TBGUID first takes the global trial balance guid, whatever the argument is.
                InteropCDPHelper.SetCdp(docProperties, "TBGUID",
                    LegacyReportsGlobalVariables.TrialBalanceGuid);
                InteropCDPHelper.SetCdp(docProperties, "bIncludeAll", includeAll);
                InteropCDPHelper.SetCdp(docProperties, "bHideEmptyGroups", hideEmptyGroups == 1);
                InteropCDPHelper.SetCdp(docProperties, "bHideEmptyAccounts", hideEmptyAccounts == 1);
                InteropCDPHelper.SetCdp(docProperties, "bPrintASBlackWhite", printAsBlackWhite == 1);
                InteropCDPHelper.SetCdp(docProperties, "bIncludeSumAG", includeSumAG == 1);
                InteropCDPHelper.SetCdp(docProperties, "bIncludeNetIncome", includeNetIncome == 1);
                //It's nice to have for debugging a workpaper, can't hurt
                InteropCDPHelper.SetCdp(docProperties, "Version", 40);
                // This runs after the global value is written, so a non-empty argument overwrites
                // TBGUID. With the default "", the global guid stays.
                if (!string.IsNullOrEmpty(trialBalanceGuid))
                {
                    InteropCDPHelper.SetCdp(docProperties, "TBGUID",
                        trialBalanceGuid);
                    //Workpaper is written from legacy by another TB, this is the trialBalanceDTO.TrialBalanceGuid
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
