/*
 * Routes row saves, context menus, focus changes and help requests from the group and subgroup
 * grids to the presenter. Each focus handler records the last active grid and asks the presenter
 * to enable that grid's features. HasUnsavedWork reports pending edits by whether child validation
 * throws.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.TrialBalance.BL.Models.GroupClassifications;

namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
    public partial class GroupClassificationsView : System.Windows.Forms.Form, IGroupClassificationsView
    {

        #region Event Handlers

        private void SubGroupGrid_RowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            // The as cast passes null to the presenter when the row is not a SubGroupViewModel.
            _presenter.SaveNewSubGroup(e.Row as SubGroupViewModel);
        }

        private void SubGroupGrid_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // Suppresses the grid's built-in menu so only _popupMenu appears.
            e.Allow = false;
            _subGroupGrid.Focus();
            _presenter.EnableSubGroupFeatures();
            _popupMenu.Show(_subGroupGrid, e.Point);
        }

        #endregion

        #region Other Methods

        bool HasUnsavedWork()
        {
            try
            {
                // Any exception from validation counts as unsaved work; finally clears the flag
                // either way.
                _checkingForUnsavedWork = true;
                ValidateChildren();
            }
            catch
            {
                return true;
            }
            finally
            {
                _checkingForUnsavedWork = false;
            }

            return false;
        }
        #endregion

        private void GroupGrid_FocusEnter(object sender, EventArgs e)
        {
            _lastActiveGrid = _groupGrid;
            _presenter.EnableGroupFeatures();
        }

        private void SubgroupGrid_FocusEnter(object sender, EventArgs e)
        {
            _lastActiveGrid = _subGroupGrid;
            _presenter.EnableSubGroupFeatures();
        }

        private void GroupClassificationsView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.LaunchHelp(this.Handle);
        }
    }
}
