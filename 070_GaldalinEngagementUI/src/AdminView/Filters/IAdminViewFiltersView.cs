/*
 * Holds the admin filter rows as a bindable list, with header text that can only be set.
 */
using System.ComponentModel;

namespace Galdalin.Engagement.UI.AdminView.Filters
{
	internal interface IAdminViewFiltersView

	{
		BindingList<AdminViewFilterViewModel> Filters { get; set; }

		string FilterHeader { set; }
	}
}
