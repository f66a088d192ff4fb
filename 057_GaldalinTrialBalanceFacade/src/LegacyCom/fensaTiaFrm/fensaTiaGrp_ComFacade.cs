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
    [ProgId("fensaTiaFrm.fensaTiaGrp")]
    [Guid("3499ACC8-5876-48B6-80C7-A5193B5BF661")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class fensaTiaGrp_ComFacade
    { 
        /// <summary>
        /// Filled by the command through ref during Load and reported later by GetRefreshStatus.
        /// </summary>
        private bool _refreshStatus;

        public fensaTiaGrp_ComFacade()
        {
            var startup = (IStartup2)Config.FacadeAssemblyStartup.Instance;
            startup.Start();
        }
        /// <summary>
        /// Loads the account groupings for iGroupingListID; the bool it returns is fixed, so the
        /// outcome has to be read from GetRefreshStatus.
        /// </summary>
        public bool Load(string binderGuid, string trialBalanceGuid, int iGroupingListID, EnumTBLocation eTBLocation = EnumTBLocation.eBinder)
        {
            // Reset first because the command receives it by ref and might keep whatever value it
            // already has.
            _refreshStatus = false;
            ApplicationEntryPoint.Invoke(() =>
            {
                AccountGroupingsCommand.Invoke(CommandContextLegacyCom.CreateInstance(HostProcessType.ProClientLegacyCom, CommandId.AccountGroupings,
                    binderGuid, trialBalanceGuid, eTBLocation.ConvertEnumSafely()), iGroupingListID, ref _refreshStatus);
            }, ConfigurableExceptionHandler.Rethrow.OnException);
            return false;
        }

        /// <summary>
        /// Method to retrieve the value of the information stored in
        /// this client providers to see whether or not the trial
        /// balance has been refreshed with new data from the client
        /// or not.
        /// </summary>
        /// <returns>True if the trial balance was refreshed.</returns>
        [Log(AttributeExclude = true)]
        public bool GetRefreshStatus()
        {
            return _refreshStatus;
        }
    }
}
