/*
 * Looks up the trial balance for a binder and workpaper through the BL context, then stores the
 * Excel application, the passed guids and the found trial balance's identifiers and name in
 * LegacyReportsGlobalVariables. If the direct lookup fails, it tries the workbook's TBGUID custom
 * property, then the binder's first trial balance. Exceptions are logged and swallowed, and the
 * method returns null.
 */
using System;
using System.Linq;
using Office2010 = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Extensions;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.LegacyReports
{
	public static partial class LegacyReportsStaticFunctions
	{
        public static object/*return*/ SetGlobalVariables(Microsoft.Office.Interop.Excel._Application oApp, Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid, Galdalin.TrialBalance.Infrastructure.WorkpaperGuid workpaperGuid)
        {
            try
            {
                using (var FContext = BL.Context.Instance)
                {
                    var trialBalanceEntity = FContext.GetTrialBalance(binderGuid, workpaperGuid);
                    // The fallback runs only when the lookup by workpaper guid finds nothing.
                    if (trialBalanceEntity == null)
                    {
                        if (Find_WorkbookCustomDocProperty(oApp.ActiveWorkbook, "TBGUID"))
                        {
                            // The TBGUID property value is converted to a string and cast to an
                            // alternate workpaper guid for a second lookup.
                            var alternateGuid = (Galdalin.TrialBalance.Infrastructure.AlternateWorkpaperGuid)(((Office2010.DocumentProperties)oApp.ActiveWorkbook.CustomDocumentProperties)["TBGUID"].Value).ToString();
                            trialBalanceEntity = FContext.GetTrialBalance(binderGuid, alternateGuid);
                        }
                        else
                        {
                            IBinderEntity binder = FContext.GetBinder(binderGuid);
                            // A missing binder leaves the trial balance null instead of throwing.
                            trialBalanceEntity = binder?.GetFirstTrialBalance();
                        }
                    }

                    // The as cast leaves oxlAPP null when oApp is not an Application instance.
                    LegacyReportsGlobalVariables.oxlAPP = oApp as Microsoft.Office.Interop.Excel.Application;	//sets the excel application object that is sent from Excel
                    LegacyReportsGlobalVariables.binderGuid = binderGuid;
                    LegacyReportsGlobalVariables.szWPRefGUID = workpaperGuid;
                    // With no trial balance found, these four fields become empty strings, while
                    // the application and guid fields above are still set.
                    LegacyReportsGlobalVariables.TrialBalanceKeyGuid = trialBalanceEntity?.WorkpaperGuid ?? string.Empty;
                    LegacyReportsGlobalVariables.TrialBalanceGuid = trialBalanceEntity?.AlternateWorkpaperGuid ?? string.Empty;
                    LegacyReportsGlobalVariables.TrialBalanceDbfFullName = trialBalanceEntity?.TrialBalanceGuid ?? string.Empty;
                    LegacyReportsGlobalVariables.TrialBalanceName = trialBalanceEntity?.Name ?? string.Empty;
                }
            }
            catch (Exception ex)
            {
                // An exception before the assignments leaves every global field at its previous
                // value.
                ex.WriteException();
            }
            return default(object);
        }
	}
}
