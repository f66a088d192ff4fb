/*
 * Reports whether a binder's workpaper has external quick links by loading its quick-update info
 * and then running an external link check.
 */
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Aspects;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.Import.Helpers
{
    internal class QuickLinkHelper
    {
        internal static bool CheckQuickLinkUpdateStatus(BinderGuid binderGuid, WorkpaperGuid workpaperGuid) {
            var qlObj = new TBQuickLinkUpdate();
            qlObj.LoadQuickUpdateInfo(binderGuid, workpaperGuid);

            // Only a NOLINKEXIST result gives false; every other result counts as links existing.
            if (qlObj.CheckDynalink(TBQuickLinkUpdate.EnumDynaCheckType.EXTERNAL, -1, -1, -1) ==
                TBQuickLinkUpdate.EnumDynaCheckResult.NOLINKEXIST) {
                return false;
            }
            
            return true;
        }
    }
}
