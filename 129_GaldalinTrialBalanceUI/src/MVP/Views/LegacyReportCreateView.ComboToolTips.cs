/*
 * Event handlers for UltraCombo dropdowns that manage row highlight colours, plus six methods that
 * hand out progress bars. Before the list opens, the selected-row colours are set to menu
 * highlight with white text. While the mouse is over a row, that row is painted blue and the
 * selection defaults turn white on black, unless the hovered row is the current selection. On
 * leaving, only the row's own colours go back to white on black. The handlers share state only
 * through the combo's DisplayLayout defaults and each row's CellAppearance.
 */
using System;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListBar;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Interfaces;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class LegacyReportCreateView : LegacyReportCreateView_Base, ILegacyReportCreateView
    {

        #region Display combo

        /// <summary>
        /// Restores the selection colours that a hover may have turned white on black, because
        /// leaving a row does not undo them.
        /// </summary>
        private void Set_BeforeDropDown(object sender, CancelEventArgs e)
        {
            try
            {
                UltraCombo Combo;
                // The cast fails if this handler is attached to a control other than an
                // UltraCombo, and the catch rethrows that exception unchanged.
                Combo = (UltraCombo)sender;
                Combo.DisplayLayout.DefaultSelectedBackColor = SystemColors.MenuHighlight;
                Combo.DisplayLayout.DefaultSelectedForeColor = Color.White;
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void Combo_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            try
            {
                UltraCombo Combo;
                Combo = (UltraCombo)sender;

                UltraGridRow GridRow;

                // This is null when the element under the mouse does not belong to a grid row, so
                // the colour changes are skipped.
                GridRow = (UltraGridRow)e.Element.GetContext(typeof(UltraGridRow));

                if (GridRow != null)
                {
                    // Hides the selection colours so that only the hovered row looks highlighted
                    // and two rows are never shown blue at once.
                    Combo.DisplayLayout.DefaultSelectedBackColor = Color.White;
                    Combo.DisplayLayout.DefaultSelectedForeColor = Color.Black;

                    //important. code will look weird and not in order
                    //but we need to do this before we assert the new row to be selected
                    if (Combo.SelectedRow != null)
                    {
                        // If the mouse is over the selected row itself, its highlight is kept so
                        // that its colour does not flicker to white.
                        if (GridRow.Index == Combo.SelectedRow.Index)
                        {
                            Combo.DisplayLayout.DefaultSelectedBackColor = SystemColors.MenuHighlight;
                            Combo.DisplayLayout.DefaultSelectedForeColor = Color.White;
                        }
                    }

                    //default to blue
                    GridRow.CellAppearance.BackColor = SystemColors.MenuHighlight;
                    GridRow.CellAppearance.ForeColor = Color.White;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void Combo_MouseLeaveElement(object sender, UIElementEventArgs e)
        {

            try
            {
                UltraCombo Combo;
                Combo = (UltraCombo)sender;

                UltraGridRow GridRow;
                GridRow = (UltraGridRow)e.Element.GetContext(typeof(UltraGridRow));
                // Only the row's own appearance is reset here, and the layout defaults changed on
                // enter stay until the next dropdown.
                if (GridRow != null)
                {
                    //white
                    GridRow.CellAppearance.BackColor = Color.White;
                    GridRow.CellAppearance.ForeColor = Color.Black;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }


        #endregion

        /// <summary>
        /// These six methods each return whatever the shared ProgressBarFactory delegate produces,
        /// and they differ only in name.
        /// </summary>
        private static IProgressBar UnclassifiedSummaryProgressBar()
        {
            return DelegateInstances.ProgressBarFactory();
        }
        private static IProgressBar UnclassifiedSubgroupProgressBar()
        {
            return DelegateInstances.ProgressBarFactory();
        }
        private static IProgressBar UnclassifiedDetailProgressBar()
        {
            return DelegateInstances.ProgressBarFactory();
        }
        private static IProgressBar ClassifiedSummaryProgressBar()
        {
            return DelegateInstances.ProgressBarFactory();
        }
        private static IProgressBar ClassifiedSubgroupProgressBar()
        {
            return DelegateInstances.ProgressBarFactory();
        }
        private static IProgressBar ClassifiedDetailProgressBar()
        {
            return DelegateInstances.ProgressBarFactory();
        }
    }
}
