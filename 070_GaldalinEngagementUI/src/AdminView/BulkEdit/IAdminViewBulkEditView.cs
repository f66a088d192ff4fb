using Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit
{
    /// <summary>
    /// Disposable because it is shown modally; callers should dispose it after ShowDialog returns.
    /// </summary>
    public interface IAdminViewBulkEditView : IDisposable
    {
        /// <summary>
        /// The heading of the form
        /// </summary>
        string FormTitle { set; }

        /// <summary>
        /// The text on the form to be used
        /// </summary>
        string FormText { set; }

        /// <summary>
        /// The Column Captions to display in the Form
        /// </summary>
        List<string> ColumnCaptions { set; }

        /// <summary>
        /// The View Model to attach to the form
        /// </summary>
        List<IAdminViewBulkEditRowViewModel> RowViewModels { get; set; }

        /// <summary>
        /// Attaches a bulk edit presenter to this view
        /// </summary>
        void AttachToPresenter(IAdminViewBulkEditPresenter presenter);

        /// <summary>
        /// Interface Method to Show the Dialog
        /// </summary>
        DialogResult ShowDialog();
    }

    /// <summary>
    /// The bulk edit actions the admin screen can run on selected rows.
    /// </summary>
    public enum DoBulkOperation
    {
        AssignStaff,
        UnAssignStaff,
        AssignTeams,
        UnAssignTeams,
        AssignLicense,
        UnAssignLicense,
        AssignStaffEmail,
        UpdateClientIdName,
        /// <summary>
        /// Sentinel meaning no bulk action is chosen; it is last, so adding members before it
        /// changes its numeric value.
        /// </summary>
        None,
    }
}
