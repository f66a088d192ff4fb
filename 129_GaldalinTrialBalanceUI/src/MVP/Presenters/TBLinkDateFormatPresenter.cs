using Galdalin.CommonLibrary.Diagnostics;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Utilities;

using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Commands.TBLinkDateFormats;
using Galdalin.TrialBalance.Infrastructure.Data.Queries;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Mappers;
using Galdalin.TrialBalance.BL.Models;


using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.Data.DataAccess;

namespace Galdalin.TrialBalance.UI.MVP.Presenters
{
    //BasePresenter
    
    public class TBLinkDateFormatPresenter : GenericBasePresenter<TBLinkDateFormatModel, ITBLinkDateFormatView>
    {
        //Primary constructor
        public TBLinkDateFormatPresenter(ICommandContext commandContext, TBLinkDateFormatModel model, ITBLinkDateFormatView view)
            : base(commandContext, model, view)
        {

        }

        /// <summary>
        /// When OK button is clicked on the view
        /// </summary>
        public void HandleOK()
        {
            // add logging
            using (new FunctionTimer())
            {
                // refresh with current screen contents 
                RefreshModel();
            }
        }

        /// <summary>
        /// Refresh the view
        /// </summary>
        public void RefreshView()
        {
        }

        /// <summary>
        /// Refresh the model
        /// </summary>
        public void RefreshModel()
        {
        }

    }
}
