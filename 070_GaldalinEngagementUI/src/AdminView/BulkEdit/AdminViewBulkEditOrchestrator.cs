/*
 * Builds the bulk-edit dialog, connects a presenter between it and the given view model, fills the
 * view, then shows it modally and returns whether the user closed it with OK.
 */
using Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit
{
    public class AdminViewBulkEditOrchestrator
    {
        public bool Run(IAdminViewBulkEditViewModel adminViewBulkViewModel)
        {
            // The using block disposes the form after ShowDialog returns, because a form shown
            // modally is not disposed when it closes.
            using (var adminViewBulkView = new AdminViewBulkEditView())
            {
                var presenter = new AdminViewBulkEditPresenter(adminViewBulkView, adminViewBulkViewModel);
                adminViewBulkView.AttachToPresenter(presenter);
                presenter.RefreshView();
                return adminViewBulkView.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            }
        }
    }
}
