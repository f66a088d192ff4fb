/*
 * Records report settings as custom document properties on the active Excel workbook of the shared
 * application object, so the settings stay with the saved file. A single method first turns its
 * integer flags into booleans. It then handles each property in its own try block: it adds the
 * property when the existence check fails, and otherwise rewrites the value only when it differs.
 * Every exception is logged through the tracing library and swallowed, so one failing property
 * does not stop the rest. The trial balance GUID is handled twice in a fixed order, and the
 * version property is forced to a fixed number at the end.
 */
using System;

namespace Galdalin.TrialBalance.LegacyReports
{
    public static partial class LegacyReportsStaticFunctions
    {
        /// <summary>
        /// Takes the workpaper type text, a boolean include-all flag, and integer flags where only
        /// exactly 1 counts as on. The optional GUID defaults to empty, which leaves the GUID from
        /// the global variables in place. Returns null on every path, so callers learn of failures
        /// only through the trace log.
        /// </summary>
        internal static object Add_LSDocProperties(string sWBType, bool myIncludeAll, int myHideEmptyGroups, int myHideEmptyAccounts, int myPrintASBlackWhite, int myShowWPRef, string myTBGUID = "", int myIncludeSumAG = 0, int myIncludeNetIncome = 0)
        {
            // The timer object is disposed when this using scope ends, whether the method returns
            // normally or after a logged exception.
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                // Add Workpaper Type (Custom Document Property)
                Microsoft.Office.Core.DocumentProperties xDocProps = (Microsoft.Office.Core.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties;

                // The property collection is fetched before this try, so a failure to reach the
                // active workbook is not caught by any handler here and reaches the caller.
                try
                {
                    // Example: myHideEmptyAccounts of 1 gives true, while 0, 2 or -1 all give
                    // false. myShowWPRef is not converted and is stored as passed.
                    bool hideEmptyAccounts = myHideEmptyAccounts == 1;
                    bool hideEmptyGroups = myHideEmptyGroups == 1;
                    bool printASBlackWhite = myPrintASBlackWhite == 1;
                    bool includeAll = myIncludeAll;
                    bool includeSumAG = myIncludeSumAG == 1;
                    bool includeNetIncome = myIncludeNetIncome == 1;

                    try
                    {
                        // Add is called with LinkToContent false, so the value is stored directly
                        // rather than linked to workbook content. This boolean-typed property
                        // receives the raw integer myShowWPRef.
                        if (!(Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bShowWPRef")))
                            xDocProps.Add("bShowWPRef", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeBoolean, myShowWPRef);
                        else
                        {
                            // The stored value is compared numerically with the integer flag, so
                            // an existing value equal to it, for example 1 against 1, causes no
                            // write.
                            if (Galdalin.CommonLibrary.GaldalinConvert.ToDouble(xDocProps["bShowWPRef"].Value) != myShowWPRef)
                            {
                                xDocProps["bShowWPRef"].Value = myShowWPRef;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }

                    try
                    {
                        if (!(Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "Workpaper Type")))
                            xDocProps.Add("Workpaper Type", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, sWBType);
                        else
                        {
                            // Only a differing text triggers an update. The string comparison is
                            // ordinal and case-sensitive, so "Balance" against "balance" counts as
                            // different and the value is rewritten.
                            if (Convert.ToString(xDocProps["Workpaper Type"].Value) != sWBType)
                            {
                                xDocProps["Workpaper Type"].Value = sWBType;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }

                    try
                    {
                        // Unlike the other properties, an existing TBGUID is left untouched here.
                        // Only a missing one is filled from the global trial balance GUID.
                        if (!(Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "TBGUID")))
                            xDocProps.Add("TBGUID", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, LegacyReportsGlobalVariables.TrialBalanceGuid);
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }

                    try
                    {
                        if (!(Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bIncludeAll")))
                            xDocProps.Add("bIncludeAll", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeBoolean, includeAll);
                        else
                        {
                            // The boolean properties from here on follow the same add-or-update
                            // pattern, converting the stored value with Convert.ToBoolean before
                            // comparing it to the computed flag.
                            if (Convert.ToBoolean(xDocProps["bIncludeAll"].Value) != includeAll)
                                xDocProps["bIncludeAll"].Value = includeAll;
                        }
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }

                    try
                    {
                        if (!(Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bHideEmptyGroups")))
                            xDocProps.Add("bHideEmptyGroups", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeBoolean, hideEmptyGroups);
                        else
                        {
                            if (Convert.ToBoolean(xDocProps["bHideEmptyGroups"].Value) != hideEmptyGroups)
                                xDocProps["bHideEmptyGroups"].Value = hideEmptyGroups;
                        }
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }

                    try
                    {
                        if (!(Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bHideEmptyAccounts")))
                            xDocProps.Add("bHideEmptyAccounts", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeBoolean, hideEmptyAccounts);
                        else
                        {
                            if (Convert.ToBoolean(xDocProps["bHideEmptyAccounts"].Value) != hideEmptyAccounts)
                                xDocProps["bHideEmptyAccounts"].Value = hideEmptyAccounts;
                        }
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }

                    try
                    {
                        if (!(Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bPrintASBlackWhite")))
                            xDocProps.Add("bPrintASBlackWhite", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeBoolean, printASBlackWhite);
                        else
                        {
                            if (Convert.ToBoolean(xDocProps["bPrintASBlackWhite"].Value) != printASBlackWhite)
                                xDocProps["bPrintASBlackWhite"].Value = printASBlackWhite;
                        }
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }

                    try
                    {
                        if (!(Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bIncludeSumAG")))
                            xDocProps.Add("bIncludeSumAG", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeBoolean, includeSumAG);
                        else
                        {
                            if (Convert.ToBoolean(xDocProps["bIncludeSumAG"].Value) != includeSumAG)
                                xDocProps["bIncludeSumAG"].Value = includeSumAG;
                        }
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }

                    try
                    {
                        if (!(Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bIncludeNetIncome")))
                            xDocProps.Add("bIncludeNetIncome", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeBoolean, includeNetIncome);
                        else
                        {
                            if (Convert.ToBoolean(xDocProps["bIncludeNetIncome"].Value) != includeNetIncome)
                                xDocProps["bIncludeNetIncome"].Value = includeNetIncome;
                        }
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }


                    // Now that I've got myTBGUID parameter, I can overwrite the value obtained from LegacyReportsGlobalVariables.
                    try
                    {
                        // This block must run after the earlier TBGUID block. With the property
                        // missing, a global GUID of A and myTBGUID of B, the first block adds A
                        // and this one then overwrites it with B. An empty string skips the block,
                        // and a null argument throws here and is logged by the catch below.
                        if (myTBGUID.Length > 0)
                        {
                            if (!(Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "TBGUID")))
                                xDocProps.Add("TBGUID", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeString, myTBGUID);
                            else
                                xDocProps["TBGUID"].Value = myTBGUID;
                        }
                    }
                    catch (Exception exc)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                    }

                    // Now make sure the "Version" is set correctly (in case somebody forgot to make this change!)
                    try
                    {
                        // Version is written as the number 40 without comparing first, replacing
                        // whatever value the workbook held.
                        if (!(Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "Version")))
                            xDocProps.Add("Version", false, Microsoft.Office.Core.MsoDocProperties.msoPropertyTypeNumber, 40);
                        else
                            xDocProps["Version"].Value = 40;
                    }
                    catch (Exception ex)
                    {
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    }
                }
                catch (Exception exc)
                {
                    // Only exceptions that escape the inner blocks reach this handler, since each
                    // property already has its own catch.
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
                }

                return null;
            }
        }
    }
}
