/*
 * Declares management of shared live-edit state addressed by a binder guid plus a workpaper guid,
 * together with a check for whether the file room is shared.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL
{
    public interface ITBLiveEditMgr
    {
        /// <summary>
        /// Remove the shared cTBLiveEdit object
        /// </summary>
        void ProcessUnloadShareTB(Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid, Galdalin.TrialBalance.Infrastructure.WorkpaperGuid workpaperGuid);

        /// <summary>
        /// Returns a bool for the given binder and workpaper pair; the same pair of guids addresses
        /// the state in Initialize and ProcessUnloadShareTB.
        /// </summary>
        bool ProcessComboBoxShareTB(Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid, Galdalin.TrialBalance.Infrastructure.WorkpaperGuid workpaperGuid);

        /// <summary>
        /// Creates a new cTBLiveEdit object 
        /// </summary>
        void Initialize(Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid, Galdalin.TrialBalance.Infrastructure.WorkpaperGuid workpaperGuid);

        bool IsFileRoomShared();
    }
}
