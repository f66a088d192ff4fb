/*
 * Lets COM clients switch on quick link updates for a workpaper. The constructor starts the facade
 * assembly. Load_ActivateQuickLinkUpdates then runs QuickLinkActivateUpdatesCommand in a legacy
 * COM context, under the Rethrow exception handler.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Facade.Config;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Runtime.InteropServices;

namespace Galdalin.TrialBalance.Facade.LegacyCom.TBTaxLink
{
    [Guid("9CB29C9B-261F-4F12-9397-DEE1DE4E4075")]
    [ProgId("TBTaxLink.TBQuickLinkUpdate")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class TBQuickLinkUpdate_ComFacade
    {
        public TBQuickLinkUpdate_ComFacade()
        {
            FacadeAssemblyStartup.Instance.Start();
        }

        /// <summary>
        /// Returns nothing. The location defaults to eBinder and is converted with
        /// ConvertEnumSafely before the context is built.
        /// </summary>
        public void Load_ActivateQuickLinkUpdates(string binderGuid, string workpaperGuid, fensaTiaBase.EnumTBLocation eTBLocation = fensaTiaBase.EnumTBLocation.eBinder)
        {
            ApplicationEntryPoint.Invoke(
                () => QuickLinkActivateUpdatesCommand.Invoke(CommandContextLegacyCom.CreateInstance(HostProcessType.TBComLogger, CommandId.OfficeQuickLinkUpdatesActivate, binderGuid, workpaperGuid, eTBLocation.ConvertEnumSafely())),
                ConfigurableExceptionHandler.Rethrow.OnException);            
        }
    }
}
