/*
 * Declares a form view class bound to TBLinkDateFormatPresenter through GenericBaseFormView,
 * adding only an empty parameterless constructor.
 */
using System.Windows.Forms;

using Galdalin.CommonLibrary.Debugging;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.UI.MVP.Presenters;

using Galdalin.TrialBalance.UI.Controls;

using DevExpress.XtraEditors;
using Infragistics.Win.UltraWinGrid;
using Galdalin.TrialBalance.Infrastructure.Data;


namespace Galdalin.TrialBalance.UI.MVP.Views
{
    // base code for TBLinkDateFormatView
    public class TBLinkDateFormatView_Base : GenericBaseFormView< TBLinkDateFormatPresenter>
    {
        /// <summary>
        /// Does nothing itself, so construction relies entirely on the implicitly called
        /// parameterless GenericBaseFormView constructor.
        /// </summary>
        public TBLinkDateFormatView_Base()
        {
        }   
    }
}
