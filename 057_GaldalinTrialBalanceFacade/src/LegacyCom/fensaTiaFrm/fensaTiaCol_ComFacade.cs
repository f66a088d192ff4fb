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
    [ProgId("fensaTiaFrm.fensaTiaCol")]
    [Guid("AE4FE1F9-F59B-49E3-9158-B4B8E2C7AD9F")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class fensaTiaCol_ComFacade
    { 
        /// <summary>
        /// True when the column setup command changed the context timestamp during the most recent
        /// Load.
        /// </summary>
        private bool _changed;

        public fensaTiaCol_ComFacade()
        {
            var startup = (IStartup2)Config.FacadeAssemblyStartup.Instance;
            startup.Start();
        }
		/// <summary>
		/// Loads fensaTia Column Setup.
		/// </summary>
		/// <param name="binderGuid">GUID that represents a Binder ID.</param>
		/// <param name="trialBalanceGuid">GUID that represents a Work Paper ID.</param>
		/// <returns>Always null.</returns>
		[Log(AttributeExclude = true)]
        public object Load(string binderGuid, string trialBalanceGuid, int iViewID, EnumTBLocation eTBLocation = EnumTBLocation.eBinder)
        {
            ApplicationEntryPoint.Invoke(() =>
            {
                // Disposed once the lambda ends, so the timestamp has to be both captured and
                // compared inside this block.
                using (var context = Context.Instance)
                {
                    // Captured before the command so a save made by the dialog shows up as a
                    // different timestamp afterwards.
                    var timeStamp = context.TimeStamp;
                    // iViewID is passed by ref, and its updated value is dropped once Load
                    // returns.
                    ColumnSetupCommand.Invoke(CommandContextLegacyCom.CreateInstance(HostProcessType.ProClientLegacyCom, CommandId.ColumnSetup,
                        binderGuid, trialBalanceGuid, eTBLocation.ConvertEnumSafely()), ref iViewID);

                    // Compares the timestamps rather than relying on a flag from the command; if
                    // the command throws, this line is skipped and the old value of _changed
                    // stays.
                    _changed = timeStamp != context.TimeStamp;
                }
            }, ConfigurableExceptionHandler.Rethrow.OnException);
            // The host has to read GetRefreshStatus for the outcome; this return value is fixed.
            return null;
        }

        /// <summary>
        /// Method to retrieve the value of the information stored in
        /// this client providers to see whether or not the view has
        /// been changed.
        /// </summary>
        /// <returns>True if the view is changed.</returns>
        [Log(AttributeExclude = true)]
        public bool GetRefreshStatus()
        {
            return _changed;
        }
    }
}
