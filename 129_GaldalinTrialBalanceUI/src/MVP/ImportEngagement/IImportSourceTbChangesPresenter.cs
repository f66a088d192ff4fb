/*
 * Declares the presenter for the dialog that reports source trial balance changes. It also
 * supplies image paths and keys for the active and write-up icons.
 */
namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    using Infrastructure;

    public interface IImportSourceTbChangesPresenter
    {
        void HandleOk();
        void TrialBalanceChanged();
        void Attach(IImportSourceTbChangesView view);
        void RefreshView();
        string GetActiveImageFilePath();
        string GetWriteupImagePath();
        string GetActiveImageKey();
        string GetWriteupActiveImageKey();
        /// <summary>
        /// Limits the check to one binder and workpaper.
        /// </summary>
        void CheckForChanges(BinderGuid binderGuid, WorkpaperGuid workpaperGuid);
    }
}
