/*
 * Exposes to COM one operation that refreshes all journal entry links for a binder and workpaper.
 * The constructor runs the facade assembly's shared startup, and the method then hands the call to
 * a command inside the application entry point.
 */
using System;
using System.Runtime.InteropServices;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase;

namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaFrm
{
    [ProgId("fensaTiaFrm.GaldalinTrialBalanceJELinks")]
	[Guid("5956F6F0-4416-408B-97C1-6AF770432176")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class GaldalinTrialBalanceJELinks_ComFacade
    {
        public GaldalinTrialBalanceJELinks_ComFacade()
        {
            // The startup instance must implement IStartup2, or this cast throws and the COM
            // object is never created.
            var startup = (IStartup2)Config.FacadeAssemblyStartup.Instance;
            startup.Start();
        }

		[Log(AttributeExclude = true)]
        public void Load_RefreshJELinks(string binderGuid, string workpaperguid, EnumTBLocation eTbLocation = EnumTBLocation.eBinder)
        {
            ApplicationEntryPoint.Invoke(() =>
            {
                // The location is passed through ConvertEnumSafely before it goes into the command
                // context. Any exception from the command is rethrown to the COM caller.
                JournalEntryLinksRefreshAllCommand.Invoke(CommandContextLegacyCom.CreateInstance(HostProcessType.ProClientLegacyCom, CommandId.JournalEntryLinksRefreshAllCommand,
                    binderGuid, workpaperguid, eTbLocation.ConvertEnumSafely()));
            }, ConfigurableExceptionHandler.Rethrow.OnException);
        }
    }
}
