using System.Windows.Forms;
using DevExpress;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Galdalin.CommonLibrary;

using TrialBalanceConstants = Galdalin.TrialBalance.Infrastructure.Constants;


namespace Galdalin.TrialBalance.UI.MVP.Views.AccountGroupings
{
	public class AccountGroupingsView_Base : GenericBaseFormView<Galdalin.TrialBalance.UI.MVP.Presenters.AccountGroupingsPresenter>
	{
	}
}
