/*
 * Exposes to COM the loading of classifications for a binder and trial balance, plus a property
 * that reports whether a refresh is needed. Load passes the _refreshRequired field by ref into the
 * classifications command, so the command can read the current value and replace it.
 * IsRefreshRequired returns whatever the last Load left there.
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
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaFrm
{
    [ProgId("fensaTiaFrm.fensaTiaClass")]
    [Guid("A691C8AB-A59B-4DF2-ADB8-F97C948E10F7")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class fensaTiaClass_ComFacade
    {
        /// <summary>
        /// Starts false and is never reset here, so a value set by an earlier Load carries into the
        /// next command call.
        /// </summary>
        private bool _refreshRequired;

		/// <summary>
		/// Gets the value indicating whether the refresh is needed.
		/// </summary>
		[Log(AttributeExclude = true)]
        public bool IsRefreshRequired
        {
            get
            {
                // Writes a trace entry with the current value as text before returning it.
                GaldalinTrace.WriteFunctionCall(string.Empty, _refreshRequired.ToString(), 0);
                return _refreshRequired;
            }
        }

        public fensaTiaClass_ComFacade()
        {
            var startup = (IStartup2)Config.FacadeAssemblyStartup.Instance;
            startup.Start();
        }

        /// <summary>
        /// Loads fensaTia Classifications.
        /// </summary>
        /// <param name="binderGuid">GUID that represents a Binder ID.</param>
        /// <param name="trialBalanceGuid">GUID that represents a Work Paper ID.</param>
        /// <returns>Always false.</returns>
        [Log(AttributeExclude = true)]
        public bool Load(string binderGuid, string trialBalanceGuid, EnumTBLocation eTBLocation = EnumTBLocation.eBinder)
        {
            ApplicationEntryPoint.Invoke(() =>
            {
                // With ref, the command sees the existing flag rather than a cleared one.
                ClassificationsCommand.Invoke(CommandContextLegacyCom.CreateInstance(HostProcessType.ProClientLegacyCom, CommandId.ClassificationsDetail,
                    binderGuid, trialBalanceGuid, eTBLocation.ConvertEnumSafely()), ref _refreshRequired);
            }, ConfigurableExceptionHandler.Rethrow.OnException);
            // The command's result reaches the caller only through IsRefreshRequired, not through
            // this return value.
            return false;
        }
    }
}
