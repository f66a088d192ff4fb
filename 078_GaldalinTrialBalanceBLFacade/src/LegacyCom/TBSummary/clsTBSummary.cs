/*
 * Exposes trial balance list, grouping and detail queries to COM callers through clsTBSummary.
 * These forward to static TBSummaryBinder and TBSummaryTrialBalance methods through
 * ApplicationEntryPoint.Invoke, each with an empty-string fallback. The class also implements
 * IObjectSafety and answers every interface query with the same fixed options. Regional and locale
 * settings are returned straight from Localizer. The constructor runs the facade startup before
 * any call, and a failure there is logged and rethrown.
 */
using LanteLio.RefactoringTask;
using System;
using System.Runtime.InteropServices;
using Galdalin.TrialBalance.BL.Facade.Config;
using Galdalin.TrialBalance.BL.TBSummary;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Facade.LegacyCom.TBSummary
{
    [Guid("08CA5481-DFB2-4F71-AE85-18A5E8732349")]
    [ProgId("Galdalin_TrialBalance_BL_Facade.clsTBSummary")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class clsTBSummary : IObjectSafety
    {
        public clsTBSummary()
        {
            try
            {
                FacadeAssemblyStartup.Instance.Start();
            }
            catch (Exception e)
            {
                ExceptionLogger.ExceptionLog(e);
                throw;
            }
        }

        public IObjectSafetyRetVals GetInterfaceSafetyOptions(
            ref Guid riid,
            out IObjectSafetyOpts supportedOpts,
            out IObjectSafetyOpts enabledOpts
            )
        {
            try
            {
                // The same two flags are reported as both supported and enabled for whatever
                // interface riid names, since riid is never read.
                supportedOpts =
                    IObjectSafetyOpts.INTERFACESAFE_FOR_UNTRUSTED_CALLER |
                    IObjectSafetyOpts.INTERFACESAFE_FOR_UNTRUSTED_DATA;
 
                enabledOpts =
                    IObjectSafetyOpts.INTERFACESAFE_FOR_UNTRUSTED_CALLER |
                    IObjectSafetyOpts.INTERFACESAFE_FOR_UNTRUSTED_DATA;
     
                return IObjectSafetyRetVals.S_OK;
            }
            catch (Exception e)
            {
                ExceptionLogger.ExceptionLog(e);
                throw;
            }
        }

        public IObjectSafetyRetVals SetInterfaceSafetyOptions(
            ref Guid riid,
            IObjectSafetyOpts optsMask,
            IObjectSafetyOpts enabledOpts
            )
        {
            try
            {
                // The requested mask is neither stored nor checked, and S_OK is returned for any
                // input. Later GetInterfaceSafetyOptions calls therefore still report the same
                // fixed flags.
                return IObjectSafetyRetVals.S_OK;
            }
            catch (Exception e)
            {
                ExceptionLogger.ExceptionLog(e);
                throw;
            }
        }

        public string GetTBList(string binderGuid)
        {
            // binderGuid is passed through as given, and an empty string is the fallback value
            // handed to Invoke.
            return ApplicationEntryPoint.Invoke(
                () => TBSummaryBinder.GetTBList(binderGuid),
                string.Empty
            );
        }

        public string GetTBGroupingAndColumn(string binderGuid, string trialBalanceGuid)
        {
            return ApplicationEntryPoint.Invoke(
                () => TBSummaryTrialBalance.GetTBGroupingAndColumn(binderGuid, trialBalanceGuid),
                string.Empty
            );
        }

        [DoAsDescribed("Refactor Facade")]
        public string GetTBDetail(string binderGuid, string trialBalanceGuid, string sGrouping, ref string sColumn)
        {
            // The ref column value goes through a local because the lambda cannot capture a ref
            // parameter. It is copied back afterwards so the caller sees whatever GetTBDetail set.
            string sColumnRefParam = sColumn;
            string result = ApplicationEntryPoint.Invoke(
                () => TBSummaryTrialBalance.GetTBDetail(binderGuid, trialBalanceGuid, sGrouping, ref sColumnRefParam),
                string.Empty
            );
            sColumn = sColumnRefParam;
            return result;
        }

        public bool GetRegionalSettings()
        {
            try
            {
                // This reads Localizer directly instead of going through ApplicationEntryPoint, so
                // an error is only logged and rethrown here, with no fallback value.
                return Localizer.IsFrenchCanada;
            }
            catch (Exception e)
            {
                ExceptionLogger.ExceptionLog(e);
                throw;
            }
        }

        public string GetLocaleSettings()
        {
            try
            {
                // Like GetRegionalSettings, this bypasses ApplicationEntryPoint and returns the
                // Locale string from Localizer as is.
                return Localizer.Locale;
            }
            catch (Exception e)
            {
                ExceptionLogger.ExceptionLog(e);
                throw;
            }
        }
    }
}
