/*
 * Exposes client-level trial balance summary calls to COM callers through the clsClient class.
 * Each call forwards to one TBSummaryClient instance that the object owns, going through
 * ApplicationEntryPoint.Invoke with a fallback value. Construction runs the facade startup first.
 * Ref parameters are copied through locals because lambdas cannot capture them.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.TrialBalance.BL.Facade.Config;
using Galdalin.TrialBalance.BL.TBSummary;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Facade.LegacyCom.TBSummary
{
    [Guid("3977A45C-7E18-4DAF-85C3-906589429DD6")]
    [ProgId("Galdalin_TrialBalance_BL_Facade.clsClient")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class clsClient
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this TBSummaryClient is created
        /// before the facade startup runs. Each COM object keeps its own instance for every later
        /// call.
        /// </summary>
        private readonly TBSummaryClient _tbSummaryClient = new TBSummaryClient();

        public clsClient()
        {
            try
            {
                FacadeAssemblyStartup.Instance.Start();
            }
            catch (Exception e)
            {
                // A startup failure is logged and then rethrown with its original stack, so object
                // creation fails instead of returning an unstarted instance.
                ExceptionLogger.ExceptionLog(e);
                throw;
            }
        }

        public string ClientGuid
        {
            get
            {
                return ApplicationEntryPoint.Invoke(
                    () => _tbSummaryClient.ClientGuid,
                    string.Empty
                );
            }
        }

        public bool InitClientGUID(ref string clientGuid)
        {
            // A lambda cannot capture a ref parameter, so the value goes through a local. It is
            // copied back after the call so the caller sees any GUID set inside.
            string clientGuidRefParam = clientGuid;
            bool result = ApplicationEntryPoint.Invoke(
                () => _tbSummaryClient.InitClientGUID(ref clientGuidRefParam),
                false,
                ConfigurableExceptionHandler.Rethrow.No
            );
            clientGuid = clientGuidRefParam;
            return result;
        }

        public string[,] GetBinderList()
        {
            return ApplicationEntryPoint.Invoke(
                () => _tbSummaryClient.GetBinderList(),
                null
            );
        }

        public string GetClientInfo(ref int eInfoWanted)
        {
            // This is copied into a local only because the lambda cannot capture a ref parameter.
            // It is never written back, so the caller's variable stays unchanged.
            int eInfoWantedParam = eInfoWanted;
            return ApplicationEntryPoint.Invoke(
                () => _tbSummaryClient.GetClientInfo(eInfoWantedParam),
                string.Empty
            );
        }
    }
}
