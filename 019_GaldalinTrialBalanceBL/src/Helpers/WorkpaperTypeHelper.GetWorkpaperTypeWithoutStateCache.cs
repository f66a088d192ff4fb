// WorkpaperTypeHelper.GetWorkpaperTypeWithoutStateCache: named by 129's legacy report create dialog (its trial balance
// lists), declared nowhere in the tree: the workpaper's type as the engagement program answers it (049's
// DBAccessMgr.GetWorkpaperType, the program's WPRefGUIDToWPType), not read through the trial balance state cache.
using Galdalin.Engagement.DataAccess;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Helpers
{
    public static partial class WorkpaperTypeHelper
    {
        public static Infrastructure.Enums.WorkpaperType GetWorkpaperTypeWithoutStateCache(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            return (Infrastructure.Enums.WorkpaperType)(int)new DBAccessMgr().GetWorkpaperType(binderGuid, workpaperGuid);
        }
    }
}
