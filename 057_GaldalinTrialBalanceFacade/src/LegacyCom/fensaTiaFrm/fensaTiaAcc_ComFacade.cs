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
    [ProgId("fensaTiaFrm.fensaTiaAcc")]
    [Guid("D3BF0410-2BBD-4B78-938D-A4887E4B4CBF")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class fensaTiaAcc_ComFacade
    { 
        /// <summary>
        /// Written by the command through the out argument and read back later by GetRefreshStatus;
        /// it only holds the outcome of the most recent Load.
        /// </summary>
        private bool _refreshStatus;

        public fensaTiaAcc_ComFacade()
        {
            var startup = (IStartup2)Config.FacadeAssemblyStartup.Instance;
            startup.Start();
        }

		/// <summary>
		/// Loads fensaTia Chart Of Accounts.
		/// </summary>
		/// <param name="binderGuid">GUID that represents a Binder ID.</param>
		/// <param name="trialBalanceGuid">GUID that represents a Work Paper ID.</param>
		/// <returns>Always false.</returns>
		[Log(AttributeExclude = true)]
        public bool Load(string binderGuid, string trialBalanceGuid, bool bAddNewRow, bool bfmAg = false, EnumTBLocation eTbLocation = EnumTBLocation.eBinder)
        {
            // Cleared before the call so a Load that throws leaves false behind rather than the
            // previous load's result.
            _refreshStatus = false;
            ApplicationEntryPoint.Invoke(() =>
            {
                ChartOfAccountsCommand.Invoke(CommandContextLegacyCom.CreateInstance(HostProcessType.ProClientLegacyCom, CommandId.ChartOfAccountsDetail,
                    binderGuid, trialBalanceGuid, eTbLocation.ConvertEnumSafely()), out _refreshStatus);
            }, ConfigurableExceptionHandler.Rethrow.OnException);
            // The host has to call GetRefreshStatus for the real outcome; this return value is
            // fixed.
            return false;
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
