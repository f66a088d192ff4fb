/*
 * Lets COM clients load fund data for a trial balance. The constructor calls
 * FacadeAssemblyStartup.Instance.Start() before any method can run. Each loading method builds a
 * legacy COM command context from the binder and workpaper GUIDs, runs one command through
 * ApplicationEntryPoint.Invoke with the Rethrow exception handler, and returns a string.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Facade.Config;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.Facade.LegacyCom.Galdalin_TrialBalance_Funds
{
    /// <summary>
    /// AutoDual exposes the public methods to COM through both IDispatch and a vtable interface,
    /// and the Guid fixes the class identifier that is registered for the ProgId.
    /// </summary>
    [Guid("3BB27B15-6F83-4DA3-81E7-D8D402E605F7")]
    [ProgId("Galdalin_TrialBalance_Funds.FundCom")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class FundCom_ComFacade
    {
        public FundCom_ComFacade()
        {
            FacadeAssemblyStartup.Instance.Start();
        }

        public String LoadImportFund(string binderGuid, string workpaperGuid)
        {
            return String.Empty;
        }

        public String LoadFundSetup(string binderGuid, string workpaperGuid)
        {
            // Fund setup runs with the ExcelLegacy host type and a fixed external location, while
            // the other commands here use TBComLogger.
            return (String)ApplicationEntryPoint.Invoke<WorkpaperGuid>(
                () => FundsSetupCommand.Invoke(CommandContextLegacyCom.CreateInstance(HostProcessType.ExcelLegacy, CommandId.OfficeTbFundSetup, binderGuid, workpaperGuid, TBLocation.eExternal)),
                new WorkpaperGuid(),
                ConfigurableExceptionHandler.Rethrow.OnException);
        }

        public String LoadChartofAccounts(string binderGuid, string workpaperGuid)
        {
            return ApplicationEntryPoint.Invoke(
                () =>
                {
                    // ChartOfAccountsCommand.Invoke needs this out argument, but only the command
                    // result, converted with ToString, goes back to the caller.
                    bool excelFormatted = false;
                    return ChartOfAccountsCommand.Invoke(
                                CommandContextLegacyCom.CreateInstance(HostProcessType.TBComLogger, CommandId.ExcelAddInChartOfAccounts, binderGuid, workpaperGuid, TBLocation.eExternal),
                                out excelFormatted).ToString();
                },
                String.Empty,
                ConfigurableExceptionHandler.Rethrow.OnException);
        }
    }

}
