/*
 * Syncs a workpaper list view with WPRefOpenModel: RefreshView fills the list from the model's
 * pairs and selects the first item, and HandleOK copies the view's current index and name back.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    public class WPRefOpenPresenter : GenericBasePresenter<WPRefOpenModel, IViews.IWPRefOpenView>
    {
        public WPRefOpenPresenter( ICommandContext commandContext, WPRefOpenModel model, IViews.IWPRefOpenView view)
                : base( commandContext, model, view )
        {
        }

        /// <summary>
        /// The only work done is syncing, so the model afterwards holds the view's selection.
        /// </summary>
        public void HandleOK()
        {
            this.RefreshModel();
        }

        public void RefreshView()
        {
            this.View.PopulateListView( this.Model.WorkpaperIndexNamePairs );
            this.View.SelectFirstItemOfListView();
        }

        public void RefreshModel()
        {
            Model.WorkpaperIndex = this.View.WorkpaperIndex;
            Model.WorkpaperName = this.View.WorkpaperName;
        }

    }
}
