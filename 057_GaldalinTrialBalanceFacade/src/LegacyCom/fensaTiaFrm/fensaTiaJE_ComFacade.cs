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
    [ProgId("fensaTiaFrm.fensaTiaJE")]
    [Guid("4D430DB0-E4AD-4A17-B0F2-C409CC7728E0")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class fensaTiaJE_ComFacade
    { 
        /// <summary>
        /// Holds only the outcome of the latest Load on this instance.
        /// </summary>
        private bool _refreshStatus;

        public fensaTiaJE_ComFacade()
        {
            var startup = (IStartup2)Config.FacadeAssemblyStartup.Instance;
            startup.Start();
        }

		/// <summary>
		/// Loads fensaTia Journal Entries.
		/// </summary>
		/// <param name="binderGuid">GUID that represents a Binder ID.</param>
		/// <param name="trialBalanceGuid">GUID that represents a Work Paper ID.</param>
		/// <returns>Always null.</returns>
		[Log(AttributeExclude = true)]
        public object Load(string binderGuid, string trialBalanceGuid, EnumTBLocation location = EnumTBLocation.eBinder)
        {
            // Reset first because the command receives it as out; if the command throws, it stays
            // false.
            _refreshStatus = false;
            ApplicationEntryPoint.Invoke(() =>
            {
                JournalEntryDetailsCommand.Invoke(CommandContextLegacyCom.CreateInstance(HostProcessType.ProClientLegacyCom, CommandId.JournalEntryDetails,
                    binderGuid, trialBalanceGuid, location.ConvertEnumSafely()), out _refreshStatus);
            }, ConfigurableExceptionHandler.Rethrow.OnException);
            // The host has to read GetRefreshStatus for the real outcome; this return value is
            // fixed.
            return null;
        }

        /// <summary>
        /// Method to retrieve the value of the information stored in
        /// this client providers to see whether or not the trial
        /// balance has been refreshed with new data from the client
        /// or not.
        /// </summary>
        /// <returns>True if the trial balance was refreshed.</returns>
        [ExceptionHandler(AttributeExclude = true)]
        [Log(AttributeExclude = true)]
        public bool GetRefreshStatus()
        {
            // The value is false until Load has run on this instance.
            return _refreshStatus;
        }
    }
}
