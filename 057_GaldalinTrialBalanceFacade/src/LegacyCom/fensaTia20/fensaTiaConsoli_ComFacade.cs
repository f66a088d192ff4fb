/*
 * Lets COM clients run a consolidation. The constructor starts the facade assembly. Load then runs
 * ConsolidateCommand with the ConsolidationImportConversions command id and reports the command's
 * outcome to the caller as a bool.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Facade.Config;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTia20
{
    [Guid("D99A7ACC-1AEA-4851-9754-9506C12ABC4D")]
    [ProgId("fensaTia20.fensaTiaConsoli")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class fensaTiaConsoli_ComFacade
    {
        public fensaTiaConsoli_ComFacade()
        {
            FacadeAssemblyStartup.Instance.Start();
        }

        public bool Load(string binderGuid, string workpaperGuid, fensaTiaBase.EnumTBLocation eTbLocation = fensaTiaBase.EnumTBLocation.eBinder)
        {
            // The command's bool result goes straight back to the caller. False is passed to
            // Invoke as the second argument, next to the Rethrow handler.
            bool exportCompleted = ApplicationEntryPoint.Invoke(
                () => ConsolidateCommand.Invoke(CommandContextLegacyCom.CreateInstance(HostProcessType.TBComLogger, CommandId.ConsolidationImportConversions, binderGuid, workpaperGuid, eTbLocation.ConvertEnumSafely())),
                false,
                ConfigurableExceptionHandler.Rethrow.OnException);
            return exportCompleted;
        }
    }
}
