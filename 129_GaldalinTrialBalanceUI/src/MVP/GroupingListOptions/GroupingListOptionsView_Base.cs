/*
 * Base form view for grouping list options: it binds the generic form view to the presenter
 * interface and stores a concrete presenter in the inherited _presenter field through
 * AttachToPresenter.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Extensions;
using Galdalin.TrialBalance.Import.Commands;
using Galdalin.TrialBalance.UI.Aspects;
using Galdalin.TrialBalance.UI.Controls;
using Galdalin.TrialBalance.UI.Extensions;
using Galdalin.TrialBalance.UI.MVP.Views;
using PostSharp;
using PostSharp.Extensibility;


using Galdalin.TrialBalance.UI.Shared;
using Galdalin.CommonLibrary.Dialog;




namespace Galdalin.TrialBalance.UI.MVP.GroupingListOptions
{
	public class GroupingListOptionsView_Base : GenericBaseFormView<IGroupingListOptionsPresenter>
	{
		/// <summary>
		/// Does no setup of its own, so the presenter only becomes available once AttachToPresenter
		/// is called.
		/// </summary>
		public GroupingListOptionsView_Base()
		{
		}

		/// <summary>
		/// IGroupingListOptionsView names the concrete presenter (IGenericBaseView&lt;GroupingListOptionsPresenter&gt;);
		/// it is attached like any other.
		/// </summary>
		public void AttachToPresenter(GroupingListOptionsPresenter presenter)
		{
			// Only stores the reference and does no other wiring; any view code that reads
			// _presenter before this call sees whatever the base class set.
			_presenter = presenter;
		}
	}
}
