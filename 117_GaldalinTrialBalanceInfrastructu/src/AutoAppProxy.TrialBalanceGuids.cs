// AutoAppProxy members that 129's legacy report create dialog calls when the user picks another trial balance: the
// trial balance guid of a trial balance workpaper, and that of the trial balance of a name; added in the partial class
// 117's src/AutoAppProxy.cs opens, each passing the call on to the engagement program's AutoApp like the members in
// AutoAppProxy.019.cs.
namespace Galdalin.TrialBalance.Infrastructure
{
    public static partial class AutoAppProxy
    {
        public static string GetTrialBalanceGUID(BinderGuid binderGuid, WorkpaperGuid tbWorkpaperGuid) { return AutoApp.GetTrialBalanceGUID(binderGuid.ToString(), tbWorkpaperGuid.ToString()); }
        public static string WPRefTBNameToTBGUID(BinderGuid binderGuid, string tbName) { return AutoApp.WPRefTBNameToTBGUID(binderGuid.ToString(), tbName); }
    }
}
