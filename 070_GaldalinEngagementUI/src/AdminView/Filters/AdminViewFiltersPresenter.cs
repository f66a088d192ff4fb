/*
 * Turns a report's pre-filter definition into editable rows for the view, and turns the edited
 * rows back into a map from name to value. RefreshView must run before GetFilters, because
 * GetFilters reads the rows that RefreshView gave the view.
 */
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using Galdalin.Engagement.BL.Features.Reports;

namespace Galdalin.Engagement.UI.AdminView.Filters
{
    [Galdalin.Engagement.UI.AOP.InterfaceInterception]
    internal class AdminViewFiltersPresenter : IAdminViewFiltersPresenter
    {
        #region Readonly fields

        private readonly IAdminViewFiltersView _view;
        private readonly IReportContentDefinition _reportContentDefinition;

        #endregion

        #region Constructor

        public AdminViewFiltersPresenter(IAdminViewFiltersView view,
                                         IReportContentDefinition reportContentDefinition)
        {
            _view = view;
            _reportContentDefinition = reportContentDefinition;
        }

        #endregion

        #region Public methods

        public void RefreshView()
        {
            var filters = new BindingList<AdminViewFilterViewModel>();
            // Each dropdown gives one row whose value is its entries joined by colons; for
            // example, entries "A" and "B" give "A:B".
            foreach (var dropdown in _reportContentDefinition.PreFilters.Dropdowns)
            {
                filters.Add(new AdminViewFilterViewModel
                {
                    Header = _reportContentDefinition.PreFilters.FilterHeader,
                    FilterName = dropdown.Key,
                    FilterValue = string.Join(":", dropdown.Value)
                });
            }
            // Text box rows start with an empty value and get no Header.
            foreach (var textBox in _reportContentDefinition.PreFilters.TextBoxes)
            {
                filters.Add(new AdminViewFilterViewModel
                {
                    FilterName = textBox,
                    FilterValue = string.Empty
                });
            }

            _view.Filters = filters;
            // The view header comes from PreFiltersHeader, not from PreFilters.FilterHeader, which
            // labels the dropdown rows.
            _view.FilterHeader = _reportContentDefinition.PreFiltersHeader;
        }

        public Dictionary<string, string> GetFilters()
        {
            // ToDictionary throws if two rows share a FilterName, such as a dropdown and a text
            // box with the same name, and Trim throws if the view leaves a value null.
            return _view.Filters.ToDictionary(f => f.FilterName, f => f.FilterValue.Trim());
        }

        #endregion
    }
}
