/*
 * These COM-visible facades let a COM client open trial balance editors and run trial balance
 * commands. Each class is registered under its own ProgId and fixed Guid with an AutoDual class
 * interface. Every Load builds a legacy COM command context from the binder guid, an optional
 * second guid and a location, and runs the command inside ApplicationEntryPoint.Invoke. Results do
 * not come back through Load's return value, which is null or 0. They land in instance fields,
 * filled through out or ref arguments or a callback. So a caller must construct the object, call
 * Load, and then read the matching getter.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaFrm
{
    /// <summary>"Nearly" pure proxy class for use by the Firm COM proxy class fensaTiaOpenWPRef.</summary>
    [ProgId("fensaTiaFrm.fensaTiaOpenWPRef")]
    [Guid("ACE57DA0-EBA8-4B8C-BD3C-262029943372")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class fensaTiaOpenWPRef_ComFacade
    {
        /// <summary>
        /// The constructor calls Start on the shared FacadeAssemblyStartup instance on every
        /// construction. It does so before any Load, so whichever facade COM creates first performs
        /// the startup.
        /// </summary>
        public fensaTiaOpenWPRef_ComFacade()
        {
            ((CommonLibrary.IStartup2)Config.FacadeAssemblyStartup.Instance).Start();
        }

        /// <summary>Launch Workpaper reference editor.</summary>
        public object Load(string binderGuid, string trialBalanceGuid, string wpIndex, string wpName = "", fensaTiaBase.EnumTBLocation eTbLocation = fensaTiaBase.EnumTBLocation.eBinder)
        {
            // The host process type is default(HostProcessType), the enum's zero value, whereas
            // the other facades name a host type explicitly. The COM location enum is mapped
            // through ConvertEnumSafely, and wpName defaults to an empty string when the caller
            // omits it.
            ApplicationEntryPoint.Invoke(() => global::Galdalin.TrialBalance.Commands.WM.WPRefOpenCommand.InvokeWithStateMgr(BL.CommandContextLegacyCom.CreateInstance(default(BL.Enums.HostProcessType),
                                                                                                                                          BL.Enums.CommandId.WM_WorkpaperReferenceOpen,
                                                                                                                                          binderGuid,
                                                                                                                                          trialBalanceGuid,
                                                                                                                                          eTbLocation.ConvertEnumSafely()),
                                                                                                 wpIndex,
                                                                                                 wpName));
            // The COM caller always receives null, because the command's outcome is not reported
            // back from this method.
            return null;
        }
    }    

    /// <summary>"Nearly" pure proxy class for use by the Firm COM proxy class fensaTiaSum.</summary>
    [ProgId("fensaTiaFrm.fensaTiaSum")]
    [Guid("96942470-11AC-4811-A413-7BC60E2102C4")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class fensaTiaSum_ComFacade
    {
        /// <summary>
        /// This is assigned through the out argument of JournalEntrySummaryCommand.Invoke during
        /// Load. It stays false until a Load has run, and GetRefreshStatus reads it.
        /// </summary>
        private bool _refreshNeeded = false;
        /// <summary>
        /// This defaults to 0 and is set only by SelectJEType, so that call must come before Load
        /// for the chosen type to reach the command.
        /// </summary>
        private int _selectedJeType;

        public fensaTiaSum_ComFacade()
        {
            ((CommonLibrary.IStartup2)Config.FacadeAssemblyStartup.Instance).Start();
        }

        /// <summary>Set the JE Type selected from GUI.</summary>
        public object SelectJEType(string selectedJeType)
        {
            // Convert.ToInt32 turns "3" into 3 and null into 0. A non-numeric string throws
            // FormatException, and a value beyond the int range throws OverflowException.
            _selectedJeType = Convert.ToInt32(selectedJeType);
            return null;
        }

        /// <summary>Load and present JE Summary.</summary>
        public object Load(string binderGuid, string workpaperGuid, fensaTiaBase.EnumTBLocation location = fensaTiaBase.EnumTBLocation.eBinder)
        {
            // The stored JE type and a null argument are passed along. The out parameter writes
            // straight into _refreshNeeded, which the lambda captures through this.
            ApplicationEntryPoint.Invoke(() => global::Galdalin.TrialBalance.Commands.TB.JournalEntrySummaryCommand.Invoke(BL.CommandContextLegacyCom.CreateInstance(BL.Enums.HostProcessType.eLegacyComFacade,
                                                                                                                                        BL.Enums.CommandId.TB_JournalEntrySummary,
                                                                                                                                        binderGuid,
                                                                                                                                        workpaperGuid,
                                                                                                                                        location.ConvertEnumSafely()),
                                    _selectedJeType,
                                    null,
                                    out _refreshNeeded));
            return null;
        }

        /// <summary>Get whether a WP changed status (e.g., Refreshed or Completed) has changed.</summary>
        public bool GetRefreshStatus()
        {
            // This reports the value left by the most recent Load. Before any Load it is false.
            return _refreshNeeded;
        }
    }

    /// <summary>"Nearly" pure proxy class for use by the Firm COM proxy class fensaTiaTM.</summary>
    [ProgId("fensaTiaFrm.fensaTiaTM")]
    [Guid("20B780EE-5270-4704-AFBA-4C8014722964")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class fensaTiaTM_ComFacade
    {
        /// <summary>
        /// This is passed by ref, so the command sees its current value and may change it. Load
        /// never resets it, so a true from an earlier Load stays until the command itself writes
        /// false.
        /// </summary>
        private bool _changed = false;

        public fensaTiaTM_ComFacade()
        {
            ((CommonLibrary.IStartup2)Config.FacadeAssemblyStartup.Instance).Start();
        }

        /// <summary>Load and present tickmark editor.</summary>
        public object Load(string binderGuid, bool bIsExcel = false, fensaTiaBase.EnumTBLocation eTbLocation = fensaTiaBase.EnumTBLocation.eBinder)
        {
            // Passes the location to the editor along with the fensaTiaEditor host type.
            ApplicationEntryPoint.Invoke(() => global::Galdalin.TrialBalance.Commands.WM.TickmarkDefinitionCommand.Invoke(BL.CommandContextLegacyCom.CreateInstance(BL.Enums.HostProcessType.fensaTiaEditor,
                                                                                                                                       BL.Enums.CommandId.TickmarkDefinitionEditor,
                                                                                                                                       binderGuid,
                                                                                                                                       eTbLocation.ConvertEnumSafely()),
                                                                                            ref _changed));
            // The COM caller always receives null, and the outcome is read afterwards through
            // bChanged.
            return null;
        }

        /// <summary>Get whether a TM changed status has changed.</summary>
        public bool bChanged()
        {
            // This returns the flag as the tickmark command last left it across all Load calls on
            // this instance.
            return _changed;
        }
    }

    /// <summary>"Nearly" pure proxy class for use by the Firm COM proxy class fensaTiaWPR.</summary>
    [ProgId("fensaTiaFrm.fensaTiaWPR")]
    [Guid("04EE1D83-AB2A-4195-84A1-987724298BF4")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class fensaTiaWPR_ComFacade
    {
        /// <summary>
        /// This holds the index delivered by the SetWPIndex callback. It is empty until a Load
        /// produces one.
        /// </summary>
        private string _wpIndex = string.Empty;

        public fensaTiaWPR_ComFacade()
        {
            ((CommonLibrary.IStartup2)Config.FacadeAssemblyStartup.Instance).Start();
        }

        /// <summary>Launch the insertion of a workpaper reference.</summary>
        public int Load(object ignoreMe, string binderGuid, string trialBalanceGuid)
        {
            // The index is cleared before each Load, so if the command never calls SetWPIndex,
            // GetWPIndex returns an empty string rather than an earlier index.
            _wpIndex = string.Empty;
            // The ignoreMe argument is not used. The location is fixed to eBinder, and SetWPIndex
            // is handed to InvokeModal as the callback that receives the chosen index.
            ApplicationEntryPoint.Invoke(() => global::Galdalin.TrialBalance.Commands.WM.WPRefInsertCommand.InvokeModal(BL.CommandContextLegacyCom.CreateInstance(BL.Enums.HostProcessType.fensaTiaEditor,
                                                                                                                                     BL.Enums.CommandId.WM_Command_InsertWPReference,
                                                                                                                                     binderGuid,
                                                                                                                                     TBLocation.eBinder),
                                                                                          trialBalanceGuid,
                                                                                          SetWPIndex));
            // This always returns 0, and the inserted index must be fetched with GetWPIndex.
            return 0;
        }

        /// <summary>
        /// This callback stores the index it receives. It matches the delegate shape InvokeModal
        /// expects, and the parent window argument is not used.
        /// </summary>
        private void SetWPIndex(string wpIndex, System.Windows.Forms.IWin32Window parent)
        {
            _wpIndex = wpIndex;
        }

        public string GetWPIndex()
        {
            // This returns the value set during the latest Load, or an empty string if none was
            // delivered.
            return _wpIndex;
        }
    }

    /// <summary>"Nearly" pure proxy class for use by the Firm COM proxy class fensaTiaWU.</summary>
    [ProgId("fensaTiaFrm.fensaTiaWU")]
    [Guid("85A99440-1EB4-4835-B899-F4A3DE598DD3")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class fensaTiaWU_ComFacade
    {
        /// <summary>
        /// This is filled through the ref argument of WriteupJournalEntryDetailsCommand.Invoke and
        /// read by GetRefreshStatus.
        /// </summary>
        private bool _refreshStatus = false;

        public fensaTiaWU_ComFacade()
        {
            ((CommonLibrary.IStartup2)Config.FacadeAssemblyStartup.Instance).Start();
        }

        /// <summary>Load and present JE Details.</summary>
        public object Load(string binderGuid, string workpaperGuid, fensaTiaBase.EnumTBLocation eTbLocation = fensaTiaBase.EnumTBLocation.eBinder)
        {
            // The flag is reset here so each Load starts from false. A refresh reported by an
            // earlier Load therefore does not carry over, unlike the tickmark facade's flag.
            _refreshStatus = false;
            // The writeup details command receives the flag by ref and may set it to true when the
            // workpaper needs refreshing.
            ApplicationEntryPoint.Invoke(() => global::Galdalin.TrialBalance.Commands.TB.WriteupJournalEntryDetailsCommand.Invoke(BL.CommandContextLegacyCom.CreateInstance(BL.Enums.HostProcessType.eLegacyComFacade,
                                                                                                                                               BL.Enums.CommandId.TB_WorkpaperWriteup,
                                                                                                                                               binderGuid,
                                                                                                                                               workpaperGuid,
                                                                                                                                               eTbLocation.ConvertEnumSafely()),
                                                                                                    ref _refreshStatus));
            // This always returns null, and the refresh outcome is read afterwards through
            // GetRefreshStatus.
            return null;
        }

        /// <summary>Update details for the WU WP.</summary>
        public bool UpdateWUJEBalance(string binderGuid, string workpaperGuid, string sCpbDate, string sCpeDate)
        {
            // The lambda returns true only after UpdateBalances has returned. The false passed as
            // Invoke's second argument is the other value the caller can receive.
            return ApplicationEntryPoint.Invoke<bool>(() =>
            {
                // The location is fixed to eBinder regardless of the workpaper. The period begin
                // and end dates are forwarded as the caller's strings without being parsed here.
                global::Galdalin.TrialBalance.Commands.TB.WriteupJournalEntryDetailsCommand.UpdateBalances(BL.CommandContextLegacyCom.CreateInstance(BL.Enums.HostProcessType.eLegacyComFacade,
                                                                                                                        BL.Enums.CommandId.TB_WorkpaperWriteup,
                                                                                                                        binderGuid,
                                                                                                                        workpaperGuid, 
                                                                                                                        TBLocation.eBinder),
                                                                             sCpbDate,
                                                                             sCpeDate);

                return true;
            }, false);
        }

        /// <summary>Get whether a WP changed status (e.g., Refreshed or Completed) has changed.</summary>
        public bool GetRefreshStatus()
        {
            // This reports the value left by the most recent Load. It is false before any Load and
            // after a Load whose command did not set it.
            return _refreshStatus;
        }
    }

}
