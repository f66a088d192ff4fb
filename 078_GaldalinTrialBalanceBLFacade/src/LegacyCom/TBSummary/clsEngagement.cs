/*
 * Exposes engagement-level queries to COM callers through clsEngagement, which holds no state. It
 * passes static methods as method groups to ApplicationEntryPoint.Invoke along with a fallback
 * value. Each instance runs the facade startup on construction and logs and rethrows any failure.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.TrialBalance.BL.Facade.Config;
using Galdalin.TrialBalance.BL.TBSummary;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Facade.LegacyCom.TBSummary
{
    [Guid("46E85B91-E969-40C2-BC12-844A843E4377")]
    [ProgId("Galdalin_TrialBalance_BL_Facade.clsEngagement")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class clsEngagement
    {
        public clsEngagement()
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

        public bool IsEngagementRunning()
        {
            try
            {
                // Unlike the other calls, this one passes Show.Yes to the handler. Anything that
                // still escapes Invoke is logged and rethrown by the surrounding catch.
                return ApplicationEntryPoint.Invoke(
                    GlobalFunctions.IsFensatiaRunning,
                    false,
                    ConfigurableExceptionHandler.Show.Yes
                );
            }
            catch (Exception e)
            {
                ExceptionLogger.ExceptionLog(e);
                throw;
            }
        }

        public string[,] GetClientList()
        {
            // Null is the fallback handed to Invoke for this two-dimensional client list.
            return ApplicationEntryPoint.Invoke(
                TBSummaryEngagement.GetClientList,
                null
            );
        }
    }
}
