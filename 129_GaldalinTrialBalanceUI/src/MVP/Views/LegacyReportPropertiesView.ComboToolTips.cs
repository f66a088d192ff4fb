/*
 * Restyles the rows of an UltraCombo dropdown as the mouse moves over them. The row under the
 * pointer gets a menu-highlight background with white text, and it returns to white and black when
 * the pointer leaves. Opening the list and hovering over a row both adjust the layout's default
 * selected-row colors, so that only the hovered row looks highlighted. Every handler casts its
 * sender to UltraCombo, so it must be attached only to such controls.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

#endregion

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class LegacyReportPropertiesView
    {
        #region painful combobox troubleshooting

        /// <summary>
        /// Sets the selected-row colors back to highlight and white each time the list opens,
        /// because a hover in Combo_MouseEnterElement may have left them white and black.
        /// </summary>
        private void Set_BeforeDropDown(object sender, CancelEventArgs e)
        {
            try
            {
                ((UltraGridBase) ((UltraCombo) sender)).DisplayLayout.DefaultSelectedBackColor =
                    System.Drawing.SystemColors.MenuHighlight;
                ((UltraGridBase) ((UltraCombo) sender)).DisplayLayout.DefaultSelectedForeColor = Color.White;
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the exception with its stack trace intact, so errors still
                // reach the caller.
                throw;
            }
        }


        private void Combo_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            try
            {
                // Finds the row that contains the hovered element; this is null over headers or
                // scrollbars, which are then left unchanged.
                UltraGridRow Row = (UltraGridRow) e.Element.GetContext(typeof(UltraGridRow));
                if (Row != null)
                {
                    ((UltraGridBase) ((UltraCombo) sender)).DisplayLayout.DefaultSelectedBackColor =
                        System.Drawing.Color.White;
                    ((UltraGridBase) ((UltraCombo) sender)).DisplayLayout.DefaultSelectedForeColor =
                        System.Drawing.Color.Black;
                    // Suppose row 3 is selected: hovering row 5 shows row 3 as white and black, so
                    // only row 5 stands out, while hovering row 3 keeps it highlighted.
                    if (((UltraDropDownBase) ((UltraCombo) sender)).SelectedRow != null)
                    {
                        if (Row.Index == ((UltraDropDownBase) ((UltraCombo) sender)).SelectedRow.Index)
                        {
                            ((UltraGridBase) ((UltraCombo) sender)).DisplayLayout.DefaultSelectedBackColor =
                                System.Drawing.SystemColors.MenuHighlight;
                            ((UltraGridBase) ((UltraCombo) sender)).DisplayLayout.DefaultSelectedForeColor = Color.White;
                        }
                    }

                    // These colors stay on the row itself until Combo_MouseLeaveElement clears
                    // them.
                    Row.CellAppearance.BackColor = System.Drawing.SystemColors.MenuHighlight;
                    Row.CellAppearance.ForeColor = System.Drawing.Color.White;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private void Combo_MouseLeaveElement(object sender, UIElementEventArgs e)
        {
            try
            {
                UltraGridRow Row = (UltraGridRow) e.Element.GetContext(typeof(UltraGridRow));
                if (Row != null)
                {
                    // Resets to fixed white and black rather than to the row's earlier colors.
                    Row.CellAppearance.BackColor = System.Drawing.Color.White;
                    Row.CellAppearance.ForeColor = System.Drawing.Color.Black;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion
    }
}
