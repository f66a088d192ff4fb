// AutoAppProxy.GetCurrentUserDocPath: named by 107's WMDataContext (and 019's CurrentUserEntityQueries); added in the
// partial class 117's src/AutoAppProxy.cs opens for that.
namespace Galdalin.TrialBalance.Infrastructure
{
    public static partial class AutoAppProxy
    {
        /// <summary>The signed-in user's document folder, as the engagement program gives it.</summary>
        public static string GetCurrentUserDocPath()
        {
            return AutoApp.GetCurrentUserDocPath();
        }
    }
}
