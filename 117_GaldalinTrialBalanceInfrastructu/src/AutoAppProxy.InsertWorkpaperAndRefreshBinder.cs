// AutoAppProxy.InsertWorkpaper with the insertion options argument, as 103's legacy reports call it (the engagement
// program's AutoApp.InsertWorkpaper takes the options last); passes the call on like the overload in AutoAppProxy.019.cs.
// AutoAppProxy.RefreshBinder: named by 103's general ledger report after it saves a report into the binder.
namespace Galdalin.TrialBalance.Infrastructure
{
    public static partial class AutoAppProxy
    {
        public static string InsertWorkpaper(string filePath, BinderGuid binderGuid, string tabGuid, string name, string index, int workpaperType, int options) { return AutoApp.InsertWorkpaper(filePath, binderGuid.ToString(), tabGuid, name, index, workpaperType, options); }

        /// <summary>Has the engagement program show the binder's workpapers anew.</summary>
        public static void RefreshBinder(BinderGuid binderGuid)
        {
            AutoApp.RefreshBinder((string)binderGuid);
        }
    }
}
