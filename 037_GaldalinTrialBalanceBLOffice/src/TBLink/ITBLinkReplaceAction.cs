/*
 * Exposes the selected TB link and a Replace operation taking a trial balance workpaper and
 * replace type.
 */
namespace Galdalin.TrialBalance.BL.Office.TBLink
{
    using Galdalin.TrialBalance.BL.Entities;
    using BL.TBLink;

    public interface ITBLinkReplaceAction
    {
        ITBLink SelectedTBLink { get; }

        void Replace(IWorkpaperEntity trialBalance, Models.TBLinkReplace.LinkReplaceType replaceType);
    }
}
