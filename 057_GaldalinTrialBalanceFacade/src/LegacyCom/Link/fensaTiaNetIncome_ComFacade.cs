/*
 * Lets COM clients run the net income quick view for a workpaper. The constructor starts the
 * facade assembly. Load then runs QuickViewCommand with the net income command id, the given
 * binder and workpaper, and the given location.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Facade.Config;
using Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.Facade.LegacyCom.Link
{
    [Guid("A78346A3-F47B-45C6-B357-AA69DE77C65C")]
    [ProgId("Link.fensaTiaNetIncome")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class fensaTiaNetIncome_ComFacade
    {
        public fensaTiaNetIncome_ComFacade()
        {
            FacadeAssemblyStartup.Instance.Start();
        }

        /// <summary>
        /// Callers that leave out the location get eBinder, which is converted with
        /// ConvertEnumSafely before it goes into the command context.
        /// </summary>
        public object Load(string binderGuid, string workpaperGuid, fensaTiaBase.EnumTBLocation eTBLocation = fensaTiaBase.EnumTBLocation.eBinder)
        {
            ApplicationEntryPoint.Invoke(
                () => QuickViewCommand.Invoke(CommandContextLegacyCom.CreateInstance(HostProcessType.TBComLogger, CommandId.ExcelAddInNetIncomeCommand, binderGuid, workpaperGuid, eTBLocation.ConvertEnumSafely())),
                ConfigurableExceptionHandler.Rethrow.OnException);
            // Nothing from the command is passed back, so the COM caller always receives null.
            return null;
        }
    }
}
