/*
 * Base form that fixes the generic form view's presenter type to TbviewSetupPresenter for the
 * views derived from it. Its constructor does no work beyond the base constructor.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListBar;
using System.Windows.Forms;
using Galdalin.CommonLibrary.UI;
using Galdalin.TrialBalance.UI.MVP.Tbview;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class TbviewSetupView_OBSOLETE_Base : GenericBaseFormView<TbviewSetupPresenter>
    {
        public TbviewSetupView_OBSOLETE_Base()
        {
            try
            {
                return;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }

}
