/*
 * Event handlers for the legacy report creation form. Nearly every check box and button routes F1
 * to the shared help handler. The Cancel, Format, Select All and Unselect All buttons close the
 * form, edit the report columns, or set the check column of every row in the DTGroups grid. The
 * column collection is the state these methods share: SetColumnCollection stores it, and the
 * Format button passes it by reference to the columns orchestrator, which may replace it.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public partial class LegacyReportCreateView : LegacyReportCreateView_Base, ILegacyReportCreateView, IGenericBaseView<LegacyReportCreatePresenter>
    {
        #region Event handlers

        /// <summary>
        /// F1 on the classified-report box opens help by calling cmdHelp_Click directly, with
        /// Command1 as sender and a new EventArgs; every other key is ignored.
        /// </summary>
        private void chk_ClassifiedReport_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                // KeyCode carries the key without modifier flags, so Shift+F1 or Ctrl+F1 also
                // match F1 here.
                var eventArgsKeyCode = (Keys)eventArgs.KeyCode;
                if (eventArgsKeyCode == Keys.F1)
                {
                    cmdHelp_Click(Command1, new EventArgs());
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its stack trace intact, so this
                // catch adds no handling and the error reaches the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Same F1-to-help routing as the classified-report box, for the summary-account box.
        /// </summary>
        private void chk_IncludeSumAcc_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                var eventArgsKeyCode = (Keys)eventArgs.KeyCode;
                if (eventArgsKeyCode == Keys.F1)
                {
                    cmdHelp_Click(Command1, new EventArgs());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same F1-to-help routing, for the NI box.
        /// </summary>
        private void chk_IncludeNI_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                var eventArgsKeyCode = (Keys)eventArgs.KeyCode;
                if (eventArgsKeyCode == Keys.F1)
                {
                    cmdHelp_Click(Command1, new EventArgs());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same F1-to-help routing, for the combine box.
        /// </summary>
        private void chk_Combine_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                var eventArgsKeyCode = (Keys)eventArgs.KeyCode;
                if (eventArgsKeyCode == Keys.F1)
                {
                    cmdHelp_Click(Command1, new EventArgs());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same F1-to-help routing, for the hide-empty-group box.
        /// </summary>
        private void chk_HideEmptyGroup_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                var eventArgsKeyCode = (Keys)eventArgs.KeyCode;
                if (eventArgsKeyCode == Keys.F1)
                {
                    cmdHelp_Click(Command1, new EventArgs());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same F1-to-help routing, for the black-and-white printing box.
        /// </summary>
        private void chk_PrintBlackWhite_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                var eventArgsKeyCode = (Keys)eventArgs.KeyCode;
                if (eventArgsKeyCode == Keys.F1)
                {
                    cmdHelp_Click(Command1, new EventArgs());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same F1-to-help routing, for the working-paper reference box.
        /// </summary>
        private void chk_ShowWPRef_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                var eventArgsKeyCode = (Keys)eventArgs.KeyCode;
                if (eventArgsKeyCode == Keys.F1)
                {
                    cmdHelp_Click(Command1, new EventArgs());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same F1-to-help routing, for the zero-accounts box.
        /// </summary>
        private void chk_ZeroAccounts_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                var eventArgsKeyCode = (Keys)eventArgs.KeyCode;
                if (eventArgsKeyCode == Keys.F1)
                {
                    cmdHelp_Click(Command1, new EventArgs());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void cmd_Cancel_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                // Cancel only closes the form; it does not touch the grid or the column
                // collection.
                Close();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same F1-to-help routing, for the Cancel button.
        /// </summary>
        private void cmd_Cancel_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                var eventArgsKeyCode = (Keys)eventArgs.KeyCode;
                if (eventArgsKeyCode == Keys.F1)
                {
                    cmdHelp_Click(Command1, new EventArgs());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void cmd_Format_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                // FunctionTimer sits in a using block, so its Dispose runs when the block exits,
                // whether the orchestrator returns or throws.
                using (new FunctionTimer())
                {
                    // The orchestrator is built from the presenter's CommandContext, so _presenter
                    // must already be set before the button is clicked.
                    var legacyReportColumnsOrchestrator = new LegacyReportColumnsOrchestrator(_presenter.CommandContext);
                    // opt_Detail.Checked tells the orchestrator whether detail mode is chosen, and
                    // the ref argument lets it swap the field for a new collection that later
                    // clicks will then use.
                    legacyReportColumnsOrchestrator.RunFromReportCreate(_binderGuid, opt_Detail.Checked, ref _columnCollection);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same F1-to-help routing, for the Format button.
        /// </summary>
        private void cmd_Format_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                var eventArgsKeyCode = (Keys)eventArgs.KeyCode;
                if (eventArgsKeyCode == Keys.F1)
                {
                    cmdHelp_Click(Command1, new EventArgs());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same F1-to-help routing, for the OK button.
        /// </summary>
        private void cmd_OK_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                var eventArgsKeyCode = (Keys)eventArgs.KeyCode;
                if (eventArgsKeyCode == Keys.F1)
                {
                    cmdHelp_Click(Command1, new EventArgs());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void cmdSelectAll_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                //This procedure only operate on 'print all designated column'
                //Set the corresponding value to true
                var rowCount = DTGroups.Rows.Count;
                // With an empty grid, rowCount is 0 and neither the loop nor SetTextNameState
                // runs, so nothing changes.
                if (rowCount > 0)
                {
                    for (var index = 0; index < rowCount; index++)
                    {
                        // Each row's check cell is set to true; for example, with 3 rows, rows 0,
                        // 1 and 2 are checked and the state refresh below then runs once.
                        DTGroups.Rows[index].Cells[con_DataTableCheckCol].Value = true;
                    }
                    // The text name state is refreshed once, after all rows are set, so it sees
                    // the final checked values.
                    SetTextNameState();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same F1-to-help routing, for the Select All button.
        /// </summary>
        private void cmdSelectAll_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            try
            {
                var eventArgsKeyCode = (Keys)eventArgs.KeyCode;
                if (eventArgsKeyCode == Keys.F1)
                {
                    cmdHelp_Click(Command1, new EventArgs());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void cmdUnselectAll_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                //Clear all check box and unassign the text name.
                var rowCount = DTGroups.Rows.Count;
                if (rowCount > 0)
                {
                    for (var index = 0; index < rowCount; index++)
                    {
                        // Mirrors Select All, but writes false into the check cell of every row.
                        DTGroups.Rows[index].Cells[con_DataTableCheckCol].Value = false;
                    }
                    SetTextNameState();
                    // Select All is re-enabled because every row is now unchecked and can be
                    // selected again.
                    cmdSelectAll.Enabled = true;
                    // opt_All is cleared before opt_Specify is set, so the form ends in specify
                    // mode. This happens only when the grid has rows; with an empty grid the
                    // option buttons keep their state.
                    opt_All.Checked = false;
                    opt_Specify.Checked = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    #endregion

    #region Methods
    public void SetColumnCollection(OrderedDictionary columnCollection)
        {
            try
            {
                // The field takes the caller's reference as is, without copying and with null
                // accepted, so the next Format click passes this same object to the orchestrator.
                _columnCollection = columnCollection;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
