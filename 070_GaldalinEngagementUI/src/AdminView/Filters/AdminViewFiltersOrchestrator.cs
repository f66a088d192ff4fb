/*
 * Shows a modal dialog where the user fills in a report's pre-filters, and returns whether they
 * pressed OK along with the values entered. Run creates the form, connects a presenter to it,
 * fills it, shows it, and then reads the values back before the form is disposed.
 */
using Galdalin.Engagement.BL.Features.Reports;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.AdminView.Filters
{
    [Galdalin.Engagement.UI.AOP.InterfaceInterception]
    internal class AdminViewFiltersOrchestrator
    {
        #region Public methods

        public bool Run(IReportContentDefinition reportContentDefinition,
                        out Dictionary<string, string> filters)
        {
            // The using block disposes the form on exit, so the filters must be read inside it.
            using (var view = new AdminViewFiltersView())
            {
                var presenter = 
                    new AdminViewFiltersPresenter(view, 
                                                  reportContentDefinition);
                view.AttachToPresenter(presenter);

                // The rows are filled before ShowDialog because ShowDialog blocks until the dialog
                // closes.
                presenter.RefreshView();

                var result = view.ShowDialog() == DialogResult.OK;
                // The filters are read on Cancel as well as on OK, so callers should check the
                // returned flag before using them.
                filters = presenter.GetFilters();
                return result;
            }
        }

        #endregion
    }
}
