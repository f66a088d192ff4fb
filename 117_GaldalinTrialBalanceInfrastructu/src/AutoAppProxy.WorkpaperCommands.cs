// AutoAppProxy members that 035's and 085's commands call (open a workpaper, ask whether it is open, create a
// workpaper note, drop the cached automation object); added in the partial class 117's src/AutoAppProxy.cs opens,
// each passing the call on to the engagement program's AutoApp like the members in AutoAppProxy.019.cs.
namespace Galdalin.TrialBalance.Infrastructure
{
    public static partial class AutoAppProxy
    {
        /// <summary>Has the engagement program open the workpaper (mode 1, as 049's AutoAppWrapper opens it).</summary>
        public static bool OpenWorkpaper(BinderGuid binderGuid, WorkpaperGuid workpaperGuid) { return AutoApp.OpenWorkpaper(binderGuid.ToString(), workpaperGuid.ToString(), 1); }
        public static bool IsWPOpen(BinderGuid binderGuid, WorkpaperGuid workpaperGuid) { return AutoApp.IsWPOpen(binderGuid.ToString(), workpaperGuid.ToString()); }
        public static void CreateWPNote(BinderGuid binderGuid, WorkpaperGuid workpaperGuid) { AutoApp.CreateWPNote(binderGuid.ToString(), workpaperGuid.ToString()); }

        /// <summary>Drops the cached automation object, so the next call creates it anew.</summary>
        public static void ReleaseGlobalInstance()
        {
            _autoApp = null;
        }
    }
}
