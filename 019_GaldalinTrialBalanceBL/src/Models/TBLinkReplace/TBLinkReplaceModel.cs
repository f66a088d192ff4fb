/*
 * Picks the trial balance workpaper that a link-replace operation starts from, once, at
 * construction.
 */
using Galdalin.TrialBalance.BL.Entities;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models.TBLinkReplace
{
    public class TBLinkReplaceModel
    {
        public IWorkpaperEntity TrialBalance;
        public LinkReplaceType LinkReplaceType;

        public TBLinkReplaceModel(ICommandContext commandContext)
        {
            // Skips workpapers in trash or conflict, takes the lowest Index and breaks ties by
            // Name; null when none remain.
            TrialBalance = commandContext.Binder.GetTrialBalanceWorkpapers()
                .Where(tb => !tb.IsInTrashOrConflict)
                .OrderBy(tb => tb.Index)
                .ThenBy(tb => tb.Name)
                .FirstOrDefault();
        }
    }
}
