/*
 * Declares three COM-visible methods that return nothing. Only OnBeforeOpenWorkpaper takes
 * arguments, a binder GUID and a workpaper GUID.
 */
namespace Galdalin.Engagement.Facade {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("C21B9826-2D03-47D5-999A-0784D3D5DA69")]
    public interface IExtensibilityFacade {
        void OnWmInit();
        void OnWmLogin();
        void OnBeforeOpenWorkpaper(string binderGuid, string workpaperGuid);
    }
}
