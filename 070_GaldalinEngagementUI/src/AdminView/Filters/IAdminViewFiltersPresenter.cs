/*
 * Refreshes the admin filter view and returns the current filters as string key-value pairs.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.UI.AdminView.Filters
{
	public interface IAdminViewFiltersPresenter
	{
		void RefreshView();
		Dictionary<string, string> GetFilters();
	}
}
