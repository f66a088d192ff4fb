namespace Galdalin.TrialBalance.Facade.LegacyCom.fensaTiaBase
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using LanteLio;
    using Galdalin.CommonLibrary;
    using Galdalin.TrialBalance.Facade.Config;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.Infrastructure.Configuration;

    /// <summary>
    /// Represents the AoTaxLink and TB_EditMode_Mgr
    /// </summary>
    /// <remarks>Derived from TBEditMode_Mgr.cls.</remarks>
    [ComVisible(true)]
    [ProgId("fensaTiaBase.TBLiveEditMgr")]
    [Guid("DBCC0409-BB22-46E0-9113-EE7A02BAC238")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [RefactoringTask.DoAsDescribed("Refactor Facade")]
    public class TBLiveEditMgr_ComFacade
    {
        /// <summary>
        /// One manager per facade instance, so every call made on the same COM object shares its
        /// state.
        /// </summary>
        private readonly Galdalin.TrialBalance.BL.TBLiveEditMgr _tbLiveEditMgr;

        /// <summary>
        /// Initializes a new instance of the <see cref="TBLiveEditMgr_ComFacade"/> class.
        /// </summary>
        public TBLiveEditMgr_ComFacade()
        {
            // The manager is created before startup runs, so its constructor cannot depend on
            // anything the startup sets up.
            _tbLiveEditMgr = new Galdalin.TrialBalance.BL.TBLiveEditMgr();
            // If startup throws here, the manager already created is simply dropped along with the
            // instance.
            try
            {
                ((IStartup2)FacadeAssemblyStartup.Instance).Start();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void Initialize(string binderGuid, string trialBalanceGuid)
        {
            // Initialize is the only method that passes Show.Yes, so a failure here reaches the
            // user through the exception handler.
            ApplicationEntryPoint.Invoke(() =>
            {
                _tbLiveEditMgr.Initialize(binderGuid, trialBalanceGuid);
            }, ConfigurableExceptionHandler.Show.Yes);
        }

        /// <summary>
        /// Check network bin of current user is shared or not 
        /// </summary>
        public bool IsFileRoomShared()
        {
            // Reads a static flag on the current user, so the result does not depend on Initialize
            // having run.
            return ApplicationEntryPoint.Invoke(() => Galdalin.TrialBalance.BL.Entities.CurrentUserEntity.IsLogonLfrShared);
        }

        /// <summary>
        /// Process Unload of TB in share bin in share bin in Share Mode 
        /// </summary>
        public void ProcessUnloadShareTB(string binderGuid, string trialBalanceGuid)
        {
            ApplicationEntryPoint.Invoke(() =>
            {
                // The strings are cast to BinderGuid and WorkpaperGuid here, while the edit-mode
                // variant passes the raw strings through.
                _tbLiveEditMgr.ProcessUnloadShareTB((BinderGuid)binderGuid, (WorkpaperGuid)trialBalanceGuid);
            });
        }

        /// <summary>
        /// Process Unload of TB in share bin in Edit Mode 
        /// </summary>
        public void ProcessUnloadSTB_TBEM(string binderGuid, string trialBalanceGuid)
        {
            ApplicationEntryPoint.Invoke(() =>
            {
                // Raw strings are passed on. The trialBalanceGuid parameter is used as the
                // workpaper of the trial balance being unloaded.
                _tbLiveEditMgr.ProcessUnloadShareTbEditMode(binderGuid, trialBalanceGuid);
            });
        }

        /// <summary>
        /// Process Load of TB in share bin in Share Mode
        /// </summary>
        /// <returns>Returns true if completed successfully, false if a problem occurs and it must exit</returns>
        public bool ProcessLoadShareTB(string binderGuid, string trialBalanceGuid)
        {
             // The bool from the manager comes back unchanged. A false result tells the caller to
             // exit.
             return ApplicationEntryPoint.Invoke(() => _tbLiveEditMgr.ProcessLoadShareTB(binderGuid, trialBalanceGuid));        
        }

        /// <summary>
        /// Process Load of TB in share bin in Edit Mode
        /// </summary>
        /// <returns>Returns true if completed successfully, false if a problem occurs and it must exit</returns>
        public bool ProcessLoadSTB_TBEM(string binderGuid, string trialBalanceGuid)
        {
            // The edit-mode load returns false when the caller must exit, the same rule as the
            // share-mode load.
            return ApplicationEntryPoint.Invoke(() => _tbLiveEditMgr.ProcessLoadShareTbEditMode(binderGuid, trialBalanceGuid));
        }

        /// <summary>
        /// Process ComboBox Change of TB in share bin in Share Mode
        /// </summary>
        /// <returns>Returns true if completed successfully, false if a problem occurs and it must exit</returns>
        public bool ProcessComboBoxShareTB(string binderGuid, string trialBalanceGuid)
        {
            // Typed casts are used as in ProcessUnloadShareTB. The result has the same true/false
            // meaning as the load methods.
            return ApplicationEntryPoint.Invoke(() => _tbLiveEditMgr.ProcessComboBoxShareTB((BinderGuid)binderGuid, (WorkpaperGuid)trialBalanceGuid));
        }
    }
}
