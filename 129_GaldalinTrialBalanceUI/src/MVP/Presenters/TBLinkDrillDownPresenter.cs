/*
 * Pushes the drill-down model's grid data and TB link text into the view, and sets the form title
 * with a frozen marker when the command context's workpaper is frozen.
 */
using Autofac;
using Infragistics.Win.UltraWinGrid;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Managers;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Data.Repositories.Interfaces;
using Galdalin.TrialBalance.DataAccess;
using Galdalin.TrialBalance.DataAccess.Entities;
using Galdalin.TrialBalance.DataAccess.Entities.Repositories;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Data.Repositories.Interfaces;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    public class TBLinkDrillDownPresenter : GenericBasePresenter<TBLinkDrillDownModel, ITBLinkDrillDownView>
    {
        /// <summary>
        /// Adds no setup of its own and passes all three dependencies to the base presenter.
        /// </summary>
        public TBLinkDrillDownPresenter(ICommandContext commandContext, TBLinkDrillDownModel model, ITBLinkDrillDownView view) : base(commandContext, model, view)
        {
            
        }


        /// <summary>
        /// The view takes model values only when this runs, so callers must invoke it again after
        /// the model changes.
        /// </summary>
        public void RefreshView()
        {
            View.TBLinkDrillDownDataSource = Model.GridDataSource;
            View.TBLinkText = Model.TbLink;
            
            //add (Frozen) to form title if workpaper is frozen
            if (CommandContext.Workpaper.IsFrozen)
                View.FormTitle = "TB Link Drill Down [Frozen]";
            else
                View.FormTitle = "TB Link Drill Down";


        }

    }
}
