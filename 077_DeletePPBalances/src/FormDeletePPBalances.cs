/*
 * Guides the user through a chain of lookups (login, client, binder, trial balance), lists the
 * prior period balance groups of the chosen trial balance, and deletes the groups the user
 * selects. Each combo's Enter handler reloads its list from the database and clears everything
 * below it. Each selection or TextChanged handler runs the next query and stores the identifier it
 * finds in a hidden text box or a hidden parallel combo, so those controls hold the form's shared
 * state. Order of assignments matters: setting one hidden box fires the next lookup, and emptying
 * the visible combo first makes the downstream TextChanged guards skip their queries. Display
 * fills the list from four result sets, each selection change revalidates it, and Delete runs one
 * DELETE per selected row, chosen by the row's label prefix.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using SortOrder = System.Windows.Forms.SortOrder;

namespace DeletePPBalances
{
    public partial class FormDeletePPBalances : Form
    {
        /// <summary>
        /// Caption used on every message box this form shows.
        /// </summary>
        private readonly string MessageCaption = "DeletePriorPeriod";
        /// <summary>
        /// Index of the column whose header currently carries the sort arrow. It starts at 0
        /// because the designer creates the Period header with " ▲" already appended, and
        /// ColumnClick strips two characters from this header before moving the arrow.
        /// </summary>
        private int sortColumn = 0;

        public FormDeletePPBalances()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds to the seed the number of selected items whose first-column text equals
        /// selectedItem's, and returns the new total. selectedItem comes from the same collection,
        /// so it counts itself at least once. InvalidCount passes its running total in as the seed.
        /// </summary>
        private static int SelectedItemMatches(int selectedItemsCount, ListView.SelectedListViewItemCollection selectedItems, ListViewItem selectedItem, int selectedItemMatches)
        {
            for (int i = 0; i < selectedItemsCount; i++)
                if (selectedItems[i].Text == selectedItem.Text)
                    selectedItemMatches++;

            return selectedItemMatches;
        }

        /// <summary>
        /// Disposes the designer's component container when called from Dispose(); on the finalizer
        /// path (disposing false) only the base form cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Same counting as SelectedItemMatches, but over every row in the list, selected or not.
        /// The caller supplies allItemsCount from listViewSelection.Items.Count, so the two must
        /// agree or indexing will fail.
        /// </summary>
        private int AllItemMatches(int allItemsCount, ListViewItem selectedItem, int allItemMatches)
        {
            for (int i = 0; i < allItemsCount; i++)
                if (listViewSelection.Items[i].Text == selectedItem.Text)
                    allItemMatches++;

            return allItemMatches;
        }

        /// <summary>
        /// The designer also sets this button as the form's CancelButton, so Esc closes the form
        /// the same way.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Deletes the balance rows behind every selected list row, reports the totals, then clears
        /// the binder and trial balance state. The next run starts again from choosing a binder.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Anything that could change the selection or start another action is disabled first.
            // The delete helpers read listViewSelection.SelectedItems and the hidden identifier
            // boxes while they run.
            comboBoxBinder.Enabled = false;
            comboBoxTB.Enabled = false;
            listViewSelection.Enabled = false;
            buttonDisplay.Enabled = false;
            buttonDelete.Enabled = false;
            buttonReset.Enabled = false;
            buttonCancel.Enabled = false;

            // The count is taken once. Each helper walks SelectedItems from 0 to count-1 and acts
            // only on rows whose label starts with its own prefix. Every row built by Display
            // starts with exactly one of [UNA, [BEG, [STA or [SUB.
            var count = listViewSelection.SelectedItems.Count;

            // The passes run in this order: other balances, beginning balances, common balances by
            // prior period number, then common balances by sub-period mapping. Each returns
            // (errors, successes). A success is one statement that ran without throwing, however
            // many rows it removed.
            var (staErrorCount, staSucceedCount) = DeleteStas(count);
            var (begErrorCount, begSucceedCount) = DeleteBegs(count);
            var (unaErrorCount, unaSucceedCount) = DeleteUnas(count);
            var (subErrorCount, subSucceedCount) = DeleteSubs(count);

            var errorCount = staErrorCount + begErrorCount + unaErrorCount + subErrorCount;
            var succeedCount = staSucceedCount + begSucceedCount + unaSucceedCount + subSucceedCount;

            // textBoxSelected still holds the selection size that InvalidCount wrote when the
            // selection last changed.
            MessageBox.Show($"Total number of columns selected: {textBoxSelected.Text}\r\n" +
                "Number of items in those columns that removed successfully: " +
                succeedCount +
                "\r\nNumber of items in those columns that produced an error: " +
                errorCount, MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // Login and client stay as chosen. Only binder and trial balance are re-enabled;
            // Display and Delete stay disabled until a trial balance is picked again.
            comboBoxBinder.Enabled = true;
            comboBoxTB.Enabled = true;
            buttonReset.Enabled = true;
            buttonCancel.Enabled = true;

            listViewSelection.Enabled = false;
            listViewSelection.Items.Clear();
            listViewSelection.Text = null;

            // comboBoxTB is emptied before the hidden trial balance boxes, so
            // textBoxTBbinTbGUID_TextChanged finds no trial balance and skips its lookup. Clearing
            // textBoxTBbinID runs that handler's empty branch, which clears the list and disables
            // Display and Delete.
            comboBoxTB.Items.Clear();
            comboBoxTB.Text = null;
            textBoxTB.Text = null;

            textBoxTBbinTbGUID.Text = null;
            textBoxTBbinGUID.Text = null;
            textBoxTBbinID.Text = null;

            // Likewise the binder combo is emptied before textBoxBinder, so
            // textBoxBinder_TextChanged returns at its guard instead of querying.
            comboBoxBinder.Items.Clear();
            comboBoxBinder.Text = null;
            comboBoxBinderGUID.Text = null;
            comboBoxBinderGUID.Items.Clear();
            textBoxBinder.Text = null;
            textBoxPeriod.Text = null;

            comboBoxLocalbinTbGUID.Items.Clear();
            comboBoxLocalbinTbGUID.Text = null;

            textBoxLocalbin.Text = null;
        }

        /// <summary>
        /// Loads the prior period groups of the selected trial balance into the list. textBoxPeriod
        /// gets text only after the binder detail lookup succeeds. While it is empty, the click
        /// only drops the selection and disables the list.
        /// </summary>
        private void buttonDisplay_Click(object sender, EventArgs e)
        {
            listViewSelection.SelectedIndices.Clear();
            listViewSelection.Enabled = false;

            if (textBoxPeriod.Text != "")
            {
                listViewSelection.Enabled = false;
                listViewSelection.Items.Clear();
                listViewSelection.Text = null;

                // textBoxTBbinGUID holds the database name found by textBoxTBbinID_TextChanged. It
                // is spliced into bracketed [name].[dbo] prefixes, so any ] is doubled to keep the
                // name inside the brackets.
                var tbBin = textBoxTBbinGUID.Text.Replace("]", "]]");
                // The batch below returns four result sets, each row holding (period number,
                // label, summed total cast to money with thousands separators). Their order is
                // [UNADJ] groups from CommonBalance with PriorPeriodNo under 10000, [BEGIN] from
                // ClientBalance, [STAX] from OtherBalance, then [SUB: ...] groups from
                // CommonBalance with PriorPeriodNo 11000 or more. Each set keeps only periods that
                // have rows in its own balance table.
                var tbIntId = textBoxTBbinTbGUID.Text;

                // Define the query string
                string query = @"
SELECT
    P.[PriorPeriodNo]
  , '[UNADJ] / [ADJ] / [FINAL] / [FTAX] / [CONSOL] Prior Period [' + CONVERT(varchar(5), P.[PriorPeriodNo]) + ']'
  , (
        Select
            Convert(varchar, (CAST(SUM(COB2.UnadjustedBalance + COB2.AdjustedBalance + COB2.FinalBalance +
                                       COB2.FederalTaxBalance) AS money)), 1)
        from
            [" + tbBin + @"].[dbo].[CommonBalance] AS COB2
        WHERE (COB2.TrialBalanceIntID = @tbIntId and COB2.PeriodIntNo = P.PeriodIntID)
    )
FROM
    [" + tbBin + @"].[dbo].[Period] AS P
where P.[TrialBalanceIntID] = @tbIntId
  and (P.PriorPeriodNo <> 0)
  and (P.PriorPeriodNo < 10000)
  and P.[PeriodIntNo] IN (
                             SELECT
                                 COB.PeriodIntNo
                             FROM
                                 [" + tbBin + @"].[dbo].[CommonBalance] AS COB
                             WHERE (COB.TrialBalanceIntID = @tbIntId)
                             GROUP BY COB.PeriodIntNo
                         )
order by P.PriorPeriodNo

SELECT
    P2.[PriorPeriodNo]
  , '[BEGIN] / [PRE-CONSOL] Prior Period [' + CONVERT(varchar(5), P2.[PriorPeriodNo]) + ']'
  , (
        Select
            Convert(varchar, (CAST(SUM(COB4.BeginningBalance) AS money)), 1)
        from
            [" + tbBin + @"].[dbo].[ClientBalance] AS COB4
        WHERE (COB4.TrialBalanceIntID = @tbIntId and COB4.PeriodIntNo = P2.PeriodIntID)
    )
FROM
    [" + tbBin + @"].[dbo].[Period] AS P2
where (P2.[TrialBalanceIntID] = @tbIntId)
  and (P2.PriorPeriodNo <> 0)
  and P2.[PeriodIntNo] IN (
                              SELECT
                                  COB3.PeriodIntNo
                              FROM
                                  [" + tbBin + @"].[dbo].[ClientBalance] AS COB3
                              WHERE (COB3.TrialBalanceIntID = @tbIntId)
                              GROUP BY COB3.PeriodIntNo
                          )
order by P2.PriorPeriodNo

SELECT
    P.[PriorPeriodNo]
  , '[STAX] / [OBAL1] / [OBAL2] / [OBAL3] / [IBAL1] / [IBAL2] / [IBAL3] Prior Period [' +
    CONVERT(varchar(5), P.[PriorPeriodNo]) + ']'
  , (
        Select
            Convert(varchar, (CAST(SUM(COB2.StateTaxBalance + COB2.OtherBalanceOne + COB2.OtherBalanceTwo +
                                       COB2.OtherBalanceThree + COB2.OtherImportedBalanceOne +
                                       COB2.OtherImportedBalanceTwo + COB2.OtherImportedBalanceThree) AS money)), 1)
        from
            [" + tbBin + @"].[dbo].[OtherBalance] AS COB2
        WHERE (COB2.TrialBalanceIntID = @tbIntId and COB2.PeriodIntNo = P.PeriodIntID)
    )
FROM
    [" + tbBin + @"].[dbo].[Period] AS P
where (P.[TrialBalanceIntID] = @tbIntId)
  and (P.PriorPeriodNo <> 0)
  and P.[PeriodIntNo] IN (
                             SELECT
                                 COB.PeriodIntNo
                             FROM
                                 [" + tbBin + @"].[dbo].[OtherBalance] AS COB
                             WHERE (COB.TrialBalanceIntID = @tbIntId)
                             GROUP BY COB.PeriodIntNo
                         )
order by P.PriorPeriodNo

SELECT
    (Convert(tinyint, (
                          Select
                              (ROUND(((((((Convert(decimal(15, 10), P.PriorPeriodNo)) - (11000)) / (36)) -
                                        (Convert(tinyint, (
                                                              Select
                                                                  ROUND(
                                                                          ((Convert(decimal(15, 10), P.PriorPeriodNo) - (11000)) / (36)),
                                                                          0, 1)
                                                          )))) * 36) + 1), 0))
                      )))                                                                                        AS 'Prior Period'
  , '[SUB: ' + CONVERT(varchar(32), (
                                        select
                                            BTPM.Abbreviation
                                        from
                                            [" + tbBin + @"].[dbo].[BalanceTypePeriodMapping] as BTPM
                                        where BTPM.TrialBalanceIntID = @tbIntId
                                          and BalanceTypePeriodMappingIntID = ((Convert(tinyint, (
                                                                                                     Select
                                                                                                         ROUND(
                                                                                                                 ((Convert(decimal(15, 10), P.PriorPeriodNo) - (11000)) / (36)),
                                                                                                                 0, 1)
                                                                                                 ))) + 10000)
                                    )) + '] Prior Period [' + (CONVERT(varchar(2), (Convert(tinyint, (
                                                                                                         Select
                                                                                                             (ROUND(
                                                                                                                     ((((((Convert(decimal(15, 10), P.PriorPeriodNo)) - (11000)) / (36)) -
                                                                                                                        (Convert(tinyint, (
                                                                                                                                              Select
                                                                                                                                                  ROUND(
                                                                                                                                                          ((Convert(decimal(15, 10), P.PriorPeriodNo) - (11000)) / (36)),
                                                                                                                                                          0,
                                                                                                                                                          1)
                                                                                                                                          )))) *
                                                                                                                       36) +
                                                                                                                      1),
                                                                                                                     0))
                                                                                                     ))))) +
    ']'                                                                                                          AS 'Balance Type'
  , (
        Select
            Convert(varchar, (CAST(SUM(COB2.UnadjustedBalance + COB2.AdjustedBalance + COB2.FinalBalance +
                                       COB2.FederalTaxBalance) AS money)), 1)
        from
            [" + tbBin + @"].[dbo].[CommonBalance] AS COB2
        WHERE (COB2.TrialBalanceIntID = @tbIntId and COB2.PeriodIntNo = P.PeriodIntID)
    )                                                                                                            AS 'Balance Total'
FROM
    [" + tbBin + @"].[dbo].[Period] AS P
where P.[TrialBalanceIntID] = @tbIntId
  and (P.PriorPeriodNo <> 0)
  and (P.PriorPeriodNo >= 11000)
  and P.[PeriodIntNo] IN
      (
          SELECT
              COB.PeriodIntNo
          FROM
              [" + tbBin + @"].[dbo].[CommonBalance] AS COB
          WHERE (COB.TrialBalanceIntID = @tbIntId)
          GROUP BY COB.PeriodIntNo
      )
order by P.PriorPeriodNo

";

                // Each database step opens its own connection from Helpers.ConnectionString(). If
                // the open fails, a message is shown and the method returns before any further
                // control changes.
                using (SqlConnection conn = new SqlConnection(Helpers.ConnectionString()))
                {
                    try
                    {
                        conn.Open();
                    }
                    catch
                    {
                        MessageBox.Show("Error: Unable to connect to the database for the prior period information.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    using (var sqldataadapter = new SqlDataAdapter(query, conn))
                    {
                        // SQL parameters cannot stand for database names, which is why tbBin is
                        // spliced into the text while the trial balance id is bound as @tbIntId.
                        sqldataadapter.SelectCommand.Parameters.AddWithValue("@tbIntId", tbIntId);
                        sqldataadapter.SelectCommand.Parameters.AddWithValue("@tbBinTable", tbBin);
                        var dataSet = new DataSet();
                        try
                        {
                            // Fill loads all four result sets, naming them trialbalance,
                            // trialbalance1 and so on. The code reads them by position, so the
                            // order of the SELECTs in the batch must match the order of the four
                            // loops below.
                            sqldataadapter.Fill(dataSet, "trialbalance");
                            var unaAdjGroupsTable = dataSet.Tables[0];
                            var unaAdjGroupsRowCount = unaAdjGroupsTable.Rows.Count;
                            for (var i = 0; i < unaAdjGroupsRowCount; i++)
                            {
                                var row = unaAdjGroupsTable.Rows[i];
                                // Item text is the period number, which InvalidCount and the
                                // delete helpers read back. Subitem 1 is the label whose prefix
                                // picks the delete helper; subitem 2 is the formatted total.
                                var widget = new ListViewItem(row[0].ToString());
                                widget.SubItems.Add(row[1].ToString());
                                widget.SubItems.Add(row[2].ToString());
                                listViewSelection.Items.Add(widget);
                            }

                            var begGroupsTable = dataSet.Tables[1];
                            var begGroupsRowCount = begGroupsTable.Rows.Count;
                            for (var i = 0; i < begGroupsRowCount; i++)
                            {
                                var row = begGroupsTable.Rows[i];
                                var widget = new ListViewItem(row[0].ToString());
                                widget.SubItems.Add(row[1].ToString());
                                widget.SubItems.Add(row[2].ToString());
                                listViewSelection.Items.Add(widget);
                            }

                            var staGroupsTable = dataSet.Tables[2];
                            var staGroupsRowCount = staGroupsTable.Rows.Count;
                            for (var i = 0; i < staGroupsRowCount; i++)
                            {
                                var row = staGroupsTable.Rows[i];
                                var widget = new ListViewItem(row[0].ToString());
                                widget.SubItems.Add(row[1].ToString());
                                widget.SubItems.Add(row[2].ToString());
                                listViewSelection.Items.Add(widget);
                            }

                            // For this set the first column is not PriorPeriodNo but a number
                            // derived from it. With PriorPeriodNo 11075, (11075 - 11000) / 36 =
                            // 2.083, which ROUND(..., 0, 1) truncates to 2, so the abbreviation
                            // comes from mapping id 10002. Then (2.083 - 2) * 36 + 1 rounds to 4,
                            // giving label "[SUB: abbr] Prior Period [4]" and item text "4".
                            // DeleteSubs reverses this arithmetic.
                            var subGroupsTable = dataSet.Tables[3];
                            var subGroupsRowCount = subGroupsTable.Rows.Count;
                            for (var i = 0; i < subGroupsRowCount; i++)
                            {
                                var widget = new ListViewItem(subGroupsTable.Rows[i][0].ToString());
                                widget.SubItems.Add(subGroupsTable.Rows[i][1].ToString());
                                widget.SubItems.Add(subGroupsTable.Rows[i][2].ToString());
                                listViewSelection.Items.Add(widget);
                            }

                            // The list is enabled and Display disabled only after all four sets
                            // load. If any step throws, rows already added stay in the list, the
                            // list remains disabled, and the error message appears.
                            listViewSelection.Enabled = true;
                            listViewSelection.Focus();
                            buttonDisplay.Enabled = false;
                        }
                        catch
                        {
                            MessageBox.Show("Error: Unable to collect prior period information.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }

                        // The rows were already copied into ListViewItems, so emptying the DataSet
                        // loses nothing shown.
                        dataSet.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the form to its starting state. Both role checks run independently. The admin
        /// path also clears the login and its LFR id and re-enables the login combo. The user path
        /// keeps the login locked and re-enables the client combo for a new choice.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            buttonDisplay.Enabled = false;
            buttonDelete.Enabled = false;
            listViewSelection.Enabled = false;
            listViewSelection.Items.Clear();
            listViewSelection.Text = null;

            textBoxSelected.Text = null;
            textBoxInvalid.Text = null;

            // As in buttonDelete_Click, each visible combo is emptied before its hidden boxes, so
            // the TextChanged guards skip their lookups while everything is cleared.
            comboBoxTB.Enabled = false;
            comboBoxTB.Items.Clear();
            comboBoxTB.Text = null;
            textBoxTB.Text = null;

            textBoxTBbinTbGUID.Text = null;
            textBoxTBbinGUID.Text = null;
            textBoxTBbinID.Text = null;

            comboBoxBinder.Enabled = false;
            comboBoxBinder.Items.Clear();
            comboBoxBinder.Text = null;
            comboBoxBinderGUID.Text = null;
            comboBoxBinderGUID.Items.Clear();
            textBoxBinder.Text = null;
            textBoxPeriod.Text = null;

            comboBoxLocalbinTbGUID.Items.Clear();
            comboBoxLocalbinTbGUID.Text = null;

            textBoxLocalbin.Text = null;

            if (UserInfo.IsAdmin)
            {
                comboBoxClient.Enabled = false;
                comboBoxClient.Items.Clear();
                comboBoxClient.Text = null;
                comboBoxClientGUID.Text = null;
                comboBoxClientGUID.Items.Clear();
                textBoxClient.Text = null;
                comboBoxLogin.Enabled = true;
                comboBoxLogin.Items.Clear();
                comboBoxLogin.Text = null;
                textBoxLogin.Text = null;

                textBoxLFRguid.Text = null;

                comboBoxLogin.Focus();
            }

            if (UserInfo.IsUser)
            {
                comboBoxClient.Enabled = true;
                comboBoxClient.Items.Clear();
                comboBoxClient.Text = null;
                comboBoxClientGUID.Text = null;
                comboBoxClientGUID.Items.Clear();
                textBoxClient.Text = null;
                comboBoxClient.Focus();
            }
        }

        /// <summary>
        /// Each time the binder combo gains focus, it discards any chosen binder and everything
        /// below it, then reloads the binder list, so entering the combo loses an existing choice.
        /// The trial balance combo is emptied before textBoxTBbinID, textBoxBinder and
        /// textBoxTBbinTbGUID are cleared, so their handlers clear or skip rather than query.
        /// </summary>
        private void comboBoxBinder_Enter(object sender, EventArgs e)
        {
            comboBoxBinder.Items.Clear();
            comboBoxBinder.Text = null;

            comboBoxTB.Items.Clear();
            comboBoxTB.Text = null;
            textBoxTBbinID.Text = null;
            textBoxTB.Text = null;

            comboBoxBinderGUID.Items.Clear();
            comboBoxBinderGUID.Text = null;

            comboBoxLocalbinTbGUID.Items.Clear();
            comboBoxLocalbinTbGUID.Text = null;

            textBoxLocalbin.Text = null;
            textBoxPeriod.Text = null;
            textBoxBinder.Text = null;
            textBoxTBbinTbGUID.Text = null;
            textBoxTBbinGUID.Text = null;

            listViewSelection.Enabled = false;
            listViewSelection.Items.Clear();
            listViewSelection.Text = null;

            textBoxSelected.Text = null;
            textBoxInvalid.Text = null;

            // Define the query string
            string query = @"
select 
    B.bndindex + ' - ' + B.name AS 'Binder ID-Name',
    (CONVERT(varchar(36), B.bid)) 
from 
               [LocalAdmin]..staff as S 
    INNER JOIN [LocalAdmin]..LFR AS L ON 
        L.staffguid = S.staffguid 
    INNER JOIN [LocalAdmin]..LFR_Client AS LC ON 
        LC.lfrguid = L.lfrguid 
    INNER JOIN [LocalAdmin]..Client AS C ON 
        C.clientguid = LC.clientguid 
    INNER JOIN [LocalAdmin]..Binder AS B ON 
            B.clnt = C.clientguid 
        and B.lfrguid = L.lfrguid 
where 
        (S.dbflag=0) 
    and (S.active=1) 
    and (L.localflag=1) 
    and (L.disabled=0) and (S.login = @login) 
    and (C.clientguid = @clientGuid) 
    and (L.lfrguid = @lfrGuid) 
order by 
    B.bndindex, 
    B.name
";

            // The query lists binders of the chosen client that belong to the login's LFR held in
            // textBoxLFRguid. It joins through staff, LFR and LFR_Client with the same active,
            // local and enabled filters used by the other lookups, ordered by binder index then
            // name.
            using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
            {
                try
                {
                    sqlconnection1.Open();
                }
                catch
                {
                    MessageBox.Show("Error: Unable to connect to the database for the binder identifier.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
                {
                    sqldataadapter.SelectCommand.Parameters.AddWithValue("@login", comboBoxLogin.Text);
                    sqldataadapter.SelectCommand.Parameters.AddWithValue("@clientGuid", comboBoxClientGUID.Text);
                    sqldataadapter.SelectCommand.Parameters.AddWithValue("@lfrGuid", textBoxLFRguid.Text);
                    var dataSet = new DataSet();
                    try
                    {
                        // If Fill throws, the empty catch leaves the lists holding whatever rows
                        // were added and shows no message.
                        sqldataadapter.Fill(dataSet, "binder");
                        var rows = dataSet.Tables[0].Rows;
                        var rowcount = rows.Count;
                        for (var i = 0; i < rowcount; i++)
                        {
                            var dataRow = rows[i];
                            var bind1 = dataRow[0].ToString();
                            var bind2 = dataRow[1].ToString();
                            // Both combos are filled in the same loop, so index i in
                            // comboBoxBinder names the binder whose upper-cased GUID sits at index
                            // i in the hidden comboBoxBinderGUID.
                            // comboBoxBinder_SelectedIndexChanged relies on that alignment.
                            comboBoxBinder.Items.Add(bind1);
                            comboBoxBinderGUID.Items.Add(bind2.ToUpper());
                        }
                    }
                    catch
                    {

                    }

                    dataSet.Clear();
                }
            }
        }

        /// <summary>
        /// Mirrors the visible selection into the hidden GUID combo by index. That assignment fires
        /// comboBoxBinderGUID_SelectedIndexChanged, which runs the binder detail lookup. The round
        /// trip through text leaves the index unchanged.
        /// </summary>
        private void comboBoxBinder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxBinder.Text != "")
            {
                comboBoxBinderGUID.SelectedIndex = Convert.ToInt32(comboBoxBinder.SelectedIndex.ToString());
            }
        }

        /// <summary>
        /// Looks up the formatted binder name and its period and year text for the chosen binder
        /// GUID. The client combo is disabled first, so the client cannot change while a binder is
        /// chosen.
        /// </summary>
        private void comboBoxBinderGUID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // comboBoxBinder is emptied before this combo on every reset and reload path, so any
            // firing during those returns here without querying.
            if (comboBoxBinder.Text == "") return;

            comboBoxClient.Enabled = false;

            // Define the query string
            string query = @"
select 
    '(' + B.bndindex + ') - (' + B.name + ')' AS 'Binder ID-Name', 
    '(Period: ' + (CONVERT(varchar(2), B.periodnum)) + ') - (Year: ' + (UPPER(CONVERT(varchar(11), B.yedate))) + ')',
    (CONVERT(varchar(36), B.bid)) 
from 
               [LocalAdmin]..staff as S 
    INNER JOIN [LocalAdmin]..LFR AS L ON 
        L.staffguid = S.staffguid 
    INNER JOIN [LocalAdmin]..LFR_Client AS LC ON 
        LC.lfrguid = L.lfrguid 
    INNER JOIN [LocalAdmin]..Client AS C ON 
        C.clientguid = LC.clientguid 
    INNER JOIN [LocalAdmin]..Binder AS B ON 
        B.clnt = LC.clientguid 
where 
        (S.dbflag=0) 
    and (S.active=1) 
    and (L.localflag=1) 
    and (L.disabled=0) 
    and (S.login = @login)
    and (C.clientguid = @clientGuid)
    and (B.bid = @binderGuid)
";

            // Unlike the binder list query, this lookup filters on login, client and binder GUID
            // but not on the LFR.
            using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
            {
                try
                {
                    sqlconnection1.Open();
                }
                catch
                {
                    MessageBox.Show("Error: Unable to connect to the database for the full binder name.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
                {
                    sqldataadapter.SelectCommand.Parameters.AddWithValue("@login", comboBoxLogin.Text);
                    sqldataadapter.SelectCommand.Parameters.AddWithValue("@clientGuid", comboBoxClientGUID.Text);
                    sqldataadapter.SelectCommand.Parameters.AddWithValue("@binderGuid", comboBoxBinderGUID.Text);
                    var dataSet = new DataSet();
                    try
                    {
                        sqldataadapter.Fill(dataSet);
                        // Only the first row is read; an empty result throws on Rows[0] and lands
                        // in the catch. Setting textBoxBinder fires textBoxBinder_TextChanged,
                        // which fetches the binder's bin GUID.
                        var bin = dataSet.Tables[0].Rows[0].ItemArray[0].ToString();
                        textBoxBinder.Text = bin.ToUpper();

                        // textBoxPeriod also gates buttonDisplay_Click, which does nothing while
                        // this box is empty.
                        textBoxPeriod.Text = dataSet.Tables[0].Rows[0].ItemArray[1].ToString();

                        // The trial balance combo is enabled only after the binder details have
                        // loaded.
                        comboBoxTB.Enabled = true;
                    }
                    catch
                    {
                        MessageBox.Show("Error: Unable to locate the full binder name.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    dataSet.Clear();
                }
            }
        }

        /// <summary>
        /// Reloads the client list for the chosen login each time the combo gains focus, after
        /// clearing the shown client name and the hidden GUID list.
        /// </summary>
        private void comboBoxClient_Enter(object sender, EventArgs e)
        {
            var staff = comboBoxLogin.Text.Replace("'", "''");

            comboBoxClient.Items.Clear();
            comboBoxClientGUID.Items.Clear();
            textBoxClient.Text = null;
            comboBoxClientGUID.Items.Clear();
            comboBoxClientGUID.Text = null;

            // Define the query string
            string query = @"
select 
    C.clientid + ' - ' + C.name AS 'Client ID-Name',
    (CONVERT(varchar(36), C.clientguid))
from 
                [LocalAdmin]..staff as S 
    INNER JOIN  [LocalAdmin]..LFR AS L 
        ON L.staffguid = S.staffguid 
    INNER JOIN [LocalAdmin]..LFR_Client AS LC 
        ON LC.lfrguid = L.lfrguid 
    INNER JOIN [LocalAdmin]..Client AS C 
        ON C.clientguid = LC.clientguid 
where 
        (S.dbflag=0) 
    and (S.active=1) 
    and (L.localflag=1) 
    and (L.disabled=0) 
    and (S.login = @login) 
order by 
    C.clientID, 
    C.name
";

            // The query lists every client linked to the login's active, local, enabled LFR rows,
            // ordered by client id then name.
            using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
            {
                try
                {
                    sqlconnection1.Open();
                }
                catch
                {
                    sqlconnection1.Close();
                    MessageBox.Show("Error: Unable to connect to the database for the client identifier.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
                {
                    sqldataadapter.SelectCommand.Parameters.AddWithValue("@login", staff);
                    var dataSet = new DataSet();
                    try
                    {
                        sqldataadapter.Fill(dataSet, "client");
                        var rowcount = dataSet.Tables[0].Rows.Count;
                        for (var i = 0; i < rowcount; i++)
                        {
                            // As with binders, the visible and hidden combos are filled in step,
                            // so equal indexes refer to the same client. The GUIDs are stored
                            // upper-cased.
                            comboBoxClient.Items.Add(dataSet.Tables[0].Rows[i][0]);
                            var dataString = dataSet.Tables[0].Rows[i][1].ToString();
                            comboBoxClientGUID.Items.Add(dataString.ToUpper());
                        }
                    }
                    catch
                    {

                    }

                    dataSet.Clear();
                }
            }
        }

        /// <summary>
        /// Forwards the selected index to the hidden GUID combo, which triggers
        /// comboBoxClientGUID_SelectedIndexChanged.
        /// </summary>
        private void comboBoxClient_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxClient.Text != "")
            {
                comboBoxClientGUID.SelectedIndex = Convert.ToInt32(comboBoxClient.SelectedIndex.ToString());
            }
        }

        /// <summary>
        /// Fetches the formatted client name for the chosen client and, on success, enables the
        /// binder combo. The login combo is disabled before the query runs, so the login stays
        /// locked even if the lookup fails.
        /// </summary>
        private void comboBoxClientGUID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxClient.Text == "") return;

            comboBoxLogin.Enabled = false;

            // Define the query string
            string query = @"
select 
    '(' + C.clientid + ') - (' + C.name + ')' AS 'Client ID-Name',
    (CONVERT(varchar(36), C.clientguid))
from 
                [LocalAdmin]..staff as S 
    INNER JOIN  [LocalAdmin]..LFR AS L 
        ON L.staffguid = S.staffguid 
    INNER JOIN  [LocalAdmin]..LFR_Client AS LC 
        ON LC.lfrguid = L.lfrguid 
    INNER JOIN  [LocalAdmin]..Client AS C 
        ON C.clientguid = LC.clientguid 
where 
        (S.dbflag=0) 
    and (S.active=1) 
    and (L.localflag=1) 
    and (L.disabled=0) 
    and (S.login = @login) 
    and (C.clientguid = @clientGuid)
";

            using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
            {
                try
                {
                    sqlconnection1.Open();
                }
                catch
                {
                    sqlconnection1.Close();
                    MessageBox.Show("Error: Unable to connect to the database for the full client name.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
                {
                    sqldataadapter.SelectCommand.Parameters.AddWithValue("@login", comboBoxLogin.Text);
                    sqldataadapter.SelectCommand.Parameters.AddWithValue("@clientGuid", comboBoxClientGUID.Text);
                    var dataSet = new DataSet();
                    try
                    {
                        sqldataadapter.Fill(dataSet);
                        // An empty result throws on Rows[0] and reaches the catch, which leaves
                        // the binder combo disabled.
                        var client = dataSet.Tables[0].Rows[0].ItemArray[0].ToString();
                        textBoxClient.Text = client.ToUpper();
                        comboBoxBinder.Enabled = true;
                    }
                    catch
                    {
                        MessageBox.Show("Error: Unable to locate the full client name.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    dataSet.Clear();
                }
            }
        }

        /// <summary>
        /// Resolves the chosen trial balance document to its trial balance integer id and bin
        /// integer id. It joins the binder's LocalBin_ database with the shared admin tables. The
        /// bin GUID from textBoxLocalbin forms part of a database name, so any ] is doubled to keep
        /// it inside the brackets.
        /// </summary>
        private void comboBoxLocalbinTbGUID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxTB.Text == "") return;
            var localBin = textBoxLocalbin.Text.Replace("]", "]]");
            // The document must be undeleted and absent from DocConflict for this binder and LFR,
            // matching the filters used when comboBoxTB was filled.
            var sql = @"
Select
    (CONVERT(varchar(20), TBLA.trialbalanceintid))
  , (CONVERT(varchar(10), TBLA.binintid))
from
    [LocalBin_" + localBin + @"]..[Doc]                         AS D
        INNER JOIN [LocalAdmin]..[Binder]                    AS B ON B.bid = D.bid
        INNER JOIN [LocalAdmin]..[LFR]                       AS L ON L.lfrguid = B.lfrguid
        INNER JOIN [LocalBin_" + localBin + @"]..[trialbalance] AS LBTB ON
                LBTB.bid = B.bid 
            AND LBTB.did = D.did 
            and LBTB.lfrguid = L.lfrguid
        INNER JOIN [TB_LocalAdmin]..[trialbalance]           AS TBLA ON TBLA.trialbalanceguid = LBTB.trialbalanceguid
        INNER JOIN [LocalAdmin]..[Staff]                     AS S ON S.staffguid = L.staffguid
        INNER JOIN [LocalAdmin]..[LFR_Client]                AS LC ON LC.lfrguid = L.lfrguid
        INNER JOIN [LocalAdmin]..[Client]                    AS C ON C.clientguid = LC.clientguid
where (S.dbflag = 0)
  and (S.active = 1)
  and (L.localflag = 1)
  and (L.disabled = 0)
  and (D.deleted = 0)
  and (D.did = @tbGuid)
  and (L.lfrguid = @lfrGuid)
  and (C.clientguid = @clientGuid)
  and (B.bid = @binderGuid)
  and (D.did NOT IN (
                        Select
                            DocDC.did
                        from
                            [LocalBin_" + localBin + @"]..[DocConflict] AS DocDC
                        where (DocDC.bid = @binderGuid)
                          and (DocDC.lfrguid = @lfrGuid)
                    )) ";
// Define the query string
string query = sql.ToString();

        using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
		{
			try
			{
				sqlconnection1.Open();
			}
			catch
			{
				sqlconnection1.Close();
				MessageBox.Show("Error: Unable to connect to the database for the full trial balance identifier2.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
			{
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@binderGuid", comboBoxBinderGUID.Text);
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@clientGuid", comboBoxClientGUID.Text);
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@lfrGuid", textBoxLFRguid.Text);
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@tbGuid", comboBoxLocalbinTbGUID.Text);
				var dataSet = new DataSet();
				try
				{
					sqldataadapter.Fill(dataSet, "trialbalance");
					// Order matters here. Setting textBoxTBbinTbGUID first fires the trial balance
					// name lookup. Setting textBoxTBbinID next fires the bin database lookup,
					// which enables Display.
					textBoxTBbinTbGUID.Text = dataSet.Tables[0].Rows[0][0].ToString();
					textBoxTBbinID.Text = dataSet.Tables[0].Rows[0][1].ToString();
				}
				catch
				{
					MessageBox.Show("Error: Unable to locate the full trial balance identifier2.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}

				dataSet.Clear();
			}
		}
	}

	/// <summary>
	/// Fills the login list with every staff login that has an active, local, enabled LFR row,
	/// after clearing the shown full name and the LFR id. The query has no DISTINCT, so a login
	/// with several qualifying LFR rows appears once per row.
	/// </summary>
	private void comboBoxLogin_Enter(object sender, EventArgs e)
	{
		comboBoxLogin.Items.Clear();
		textBoxLogin.Text = null;

		textBoxLFRguid.Text = null;

		// Define the query string
		string query = @"
select 
    S.login AS 'Staff Login' 
from 
               [LocalAdmin]..staff as S 
    INNER JOIN [LocalAdmin]..LFR AS L ON 
        L.staffguid = S.staffguid 
where 
        (S.dbflag=0) 
    and (S.active=1) 
    and (L.localflag=1) 
    and (L.disabled=0) 
order by 
    S.login";

        using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
		{
			try
			{
				sqlconnection1.Open();
			}
			catch
			{
				MessageBox.Show("Error: Unable to connect to the database for the login name.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
			{
				var dataSet = new DataSet();
				try
				{
					// A failed fill is swallowed, leaving the list empty or partly filled with no
					// message.
					sqldataadapter.Fill(dataSet, "login");
					var dataTable = dataSet.Tables[0];
					var rowcount = dataTable.Rows.Count;
					for (var i = 0; i < rowcount; i++)
					{
						var row = dataTable.Rows[i];
						var login = row[0].ToString();

						comboBoxLogin.Items.Add(login.ToUpper());
					}

					// For a non-admin user the login is preselected and locked. SelectedItem
					// matches by equality against the upper-cased entries. When it selects an
					// entry, comboBoxLogin_SelectedIndexChanged runs and loads the full name.
					if (UserInfo.IsUser)
					{
						comboBoxLogin.SelectedItem = UserInfo.Name;
						comboBoxLogin.Enabled = false;
					}
				}
				catch
				{

				}

				dataSet.Clear();
			}
		}
	}

	/// <summary>
	/// Fetches the staff member's formatted last name, first name and initials for the chosen
	/// login, then enables the client combo. Writing textBoxLogin fires textBoxLogin_TextChanged,
	/// which loads the LFR id that the binder and trial balance queries need.
	/// </summary>
	private void comboBoxLogin_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (comboBoxLogin.Text == "") return;

        // Define the query string
        string query = @"
select 
    '(' + S.lastname + '), 
    (' + S.firstname + ')  [' + staffinitial + ']' AS 'Staff Last,First' 
from 
               [LocalAdmin]..staff as S 
    INNER JOIN [LocalAdmin]..LFR AS L ON 
        L.staffguid = S.staffguid 
where 
        (S.dbflag=0) 
    and (S.active=1) 
    and (L.localflag=1) 
    and (L.disabled=0) 
    and (S.login = @login)
";

        using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
		{
			try
			{
				sqlconnection1.Open();
			}
			catch
			{
				MessageBox.Show("Error: Unable to connect to the database for the full login name.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
			{
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@login", comboBoxLogin.Text);
				var dataSet = new DataSet();
				try
				{
					sqldataadapter.Fill(dataSet);
					// Only the first row is used. No row means the catch shows the error and the
					// client combo stays disabled.
					var staff = dataSet.Tables[0].Rows[0].ItemArray[0].ToString();
					textBoxLogin.Text = staff.ToUpper();
					comboBoxClient.Enabled = true;
				}
				catch
				{
					MessageBox.Show("Error: Unable to locate the full login name.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				dataSet.Clear();
			}
		}
	}

	/// <summary>
	/// Reloads the trial balance list for the chosen binder each time the combo gains focus, after
	/// clearing the previous trial balance, its hidden ids and the list view. With no binder
	/// chosen, it returns before clearing anything.
	/// </summary>
	private void comboBoxTB_Enter(object sender, EventArgs e)
	{
		if (comboBoxBinder.Text == "") return;

		comboBoxTB.Items.Clear();
		comboBoxTB.Text = null;

		textBoxTBbinTbGUID.Text = null;
		textBoxTBbinID.Text = null;
		textBoxTB.Text = null;
		textBoxTBbinGUID.Text = null;

		comboBoxLocalbinTbGUID.Items.Clear();
		comboBoxLocalbinTbGUID.Text = null;

		listViewSelection.Enabled = false;
		listViewSelection.Items.Clear();
		listViewSelection.Text = null;

		textBoxSelected.Text = null;
		textBoxInvalid.Text = null;

        using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
		{
            // The LocalBin_ database name comes from the bin GUID that textBoxBinder_TextChanged
            // stored in textBoxLocalbin; any ] is doubled so the name stays inside its brackets.
            var localBin = textBoxLocalbin.Text.Replace("]", "]]");
            // Define the query string
            string query = @"
Select
    D.indx + ' - ' + D.name AS 'Full TB Name'
  , (CONVERT(varchar(36), D.did))
from
    [LocalBin_" + localBin + @"]..[Doc]                         AS D
        INNER JOIN [LocalAdmin]..[Binder]                    AS B ON B.bid = D.bid
        INNER JOIN [LocalAdmin]..[LFR]                       AS L ON L.lfrguid = B.lfrguid
        INNER JOIN [LocalBin_" + localBin + @"]..[trialbalance] AS LBTB
                   ON LBTB.bid = B.bid AND LBTB.did = D.did and LBTB.lfrguid = L.lfrguid
        INNER JOIN [TB_LocalAdmin]..[trialbalance]           AS TBLA ON TBLA.trialbalanceguid = LBTB.trialbalanceguid
        INNER JOIN [LocalAdmin]..[Staff]                     AS S ON S.staffguid = L.staffguid
        INNER JOIN [LocalAdmin]..[LFR_Client]                AS LC ON LC.lfrguid = L.lfrguid
        INNER JOIN [LocalAdmin]..[Client]                    AS C ON C.clientguid = LC.clientguid
where (S.dbflag = 0)
  and (S.active = 1)
  and (L.localflag = 1)
  and (L.disabled = 0)
  and (D.deleted = 0)
  and (L.lfrguid = @lfrGuid)
  and (C.clientguid = @clientGuid)
  and (B.bid = @binderGuid)
  and (B.lfrguid = @lfrGuid)
  and (D.lfrguid = @lfrGuid)
  and (D.checkoutlocation = @lfrGuid)
  and (D.did NOT IN (
                        Select
                            DocDC.did
                        from
                            [LocalBin_" + localBin + @"]..[DocConflict] AS DocDC
                        where (DocDC.bid = @binderGuid)
                          and (DocDC.lfrguid = @lfrGuid)
                    ))
order by D.indx, D.name
";
        	// The query lists documents that are undeleted, owned by and checked out to this LFR,
        	// and absent from DocConflict for this binder and LFR, ordered by index then name.
        	try
			{
				sqlconnection1.Open();
			}
			catch
			{
				MessageBox.Show("Error: Unable to connect to the database for the full trial balance document identifier.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
			{
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@lfrGuid", textBoxLFRguid.Text);
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@clientGuid", comboBoxClientGUID.Text);
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@binderGuid", comboBoxBinderGUID.Text);
				var dataSet = new DataSet();
				try
				{
					sqldataadapter.Fill(dataSet, "trialbalance");
					var dataTable = dataSet.Tables[0];
					var rowcount = dataTable.Rows.Count;
					for (var i = 0; i < rowcount; i++)
					{
						var row = dataTable.Rows[i];
						// Visible names and hidden upper-cased document GUIDs are added in step,
						// so comboBoxTB_SelectedIndexChanged can map one index onto the other.
						comboBoxTB.Items.Add(row[0].ToString());
						var tbGuid = row[1].ToString();
						comboBoxLocalbinTbGUID.Items.Add(tbGuid.ToUpper());
					}
				}
				catch
				{
					MessageBox.Show("Error: Unable to locate the full trial balance document identifier.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}

				dataSet.Clear();
			}
		}
	}

	/// <summary>
	/// Forwards the index to the hidden document GUID combo, which fires
	/// comboBoxLocalbinTbGUID_SelectedIndexChanged.
	/// </summary>
	private void comboBoxTB_SelectedIndexChanged(object sender, EventArgs e)
	{
		if (comboBoxTB.Text != "")
		{
			comboBoxLocalbinTbGUID.SelectedIndex = Convert.ToInt32(comboBoxTB.SelectedIndex.ToString());
		}
	}

	/// <summary>
	/// Deletes ClientBalance rows for each selected row labelled [BEGIN...], using one connection
	/// and one statement per row. The item text is the PriorPeriodNo, matched against Period to
	/// find the PeriodIntNo values whose rows are removed.
	/// </summary>
	private (int, int) DeleteBegs(int count)
	{
		var errorCount = 0;
		var succeedCount = 0;

		// A return inside the lambda only skips to the next index, acting like continue in a loop.
		Enumerable.ToList(Enumerable.Range(0, count))
			.ForEach(i =>
			{
				var listViewItem = listViewSelection.SelectedItems[i];

				if (!listViewItem.SubItems[1].Text.StartsWith("[BEG"))
				{
					return;
				}

                using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
				{
					try
					{
						sqlconnection1.Open();
					}
					catch
					{
						// A failed open counts as one error for this row and moves on to the next.
						errorCount++;
						return;
					}
					var periodNo = listViewItem.Text;
					var tbIntId = textBoxTBbinTbGUID.Text;
					var tbBin = textBoxTBbinGUID.Text.Replace("]", "]]");

					// Define the query string
					var query = @"
delete from [" + tbBin + @"].[dbo].[ClientBalance] 
where 
        TrialBalanceIntID = @tbIntId 
    and PeriodIntNo IN (
        select 
            P.PeriodIntNo 
        FROM 
            [" + tbBin + @"].[dbo].[Period] AS P 
        where 
                P.[PriorPeriodNo] = @periodNo 
            and P.TrialBalanceIntID = @tbIntId
        )
";

                    using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
					{
						sqldataadapter.SelectCommand.Parameters.AddWithValue("@periodNo", periodNo);
						sqldataadapter.SelectCommand.Parameters.AddWithValue("@tbIntId", tbIntId);
						var dataSet = new DataSet();
						try
						{
							// Fill runs the DELETE. The statement returns no result set, so the
							// DataSet stays empty and only the absence of an exception counts as
							// success.
							sqldataadapter.Fill(dataSet, "deleteclientrows");
							succeedCount++;
						}
						catch
						{
							errorCount++;
						}

						dataSet.Clear();
					}
				}
			}
			);

		return (errorCount, succeedCount);
	}

	/// <summary>
	/// Same pattern as DeleteBegs for rows labelled [STAX...], removing the OtherBalance rows of
	/// that prior period. Errors and successes are counted per list row, not per deleted database
	/// row.
	/// </summary>
	private (int, int) DeleteStas(int count)
	{
		var staErrorCount = 0;
		var staSucceedCount = 0;

		Enumerable.ToList(Enumerable.Range(0, count))
			.ForEach(i =>
			{
				var listViewItem = listViewSelection.SelectedItems[i];

				if (!listViewItem.SubItems[1].Text.StartsWith("[STA"))
				{
					return;
				}

                using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
				{
					try
					{
						sqlconnection1.Open();
					}
					catch
					{
						staErrorCount++;
						return;
					}
					var tbIntId = textBoxTBbinTbGUID.Text;
					var tbBin = textBoxTBbinGUID.Text.Replace("]", "]]");
					var periodNo = listViewItem.Text;

					// Define the query string
					var query = @"
delete from [" + tbBin + @"].[dbo].[OtherBalance] 
where 
        TrialBalanceIntID = @tbIntId 
    and PeriodIntNo IN (
        select 
            P.PeriodIntNo FROM [" + tbBin + @"].[dbo].[Period] AS P 
        where 
                P.[PriorPeriodNo] = @periodNo 
            and P.TrialBalanceIntID = @tbIntId
        )
";

                    using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
					{
						sqldataadapter.SelectCommand.Parameters.AddWithValue("@tbIntId", tbIntId);
						sqldataadapter.SelectCommand.Parameters.AddWithValue("@periodNo", periodNo);
						var dataSet = new DataSet();
						try
						{
							sqldataadapter.Fill(dataSet, "deleteotherrows");
							staSucceedCount++;
						}
						catch
						{
							staErrorCount++;
						}

						dataSet.Clear();
					}
				}
			}
			);

		return (staErrorCount, staSucceedCount);
	}

	/// <summary>
	/// Deletes CommonBalance rows for rows labelled [SUB:. Their PriorPeriodNo is not shown, so it
	/// is rebuilt from the abbreviation in the label and the column number in the item text.
	/// </summary>
	private (int, int) DeleteSubs(int count)
	{
		var errorCount = 0;
		var succeedCount = 0;

		Enumerable.ToList(Enumerable.Range(0, count))
			.ForEach(i =>
		{
			var listViewItem = listViewSelection.SelectedItems[i];
			var subItem = listViewItem.SubItems[1].Text;

			if (!subItem.StartsWith("[SUB"))
			{
				return;
			}
			var itemText = listViewItem.Text;
			// The label is "[SUB: " (6 characters) + abbreviation + "] Prior Period [" (16) + item
			// text + "]" (1). Subtracting the item text length and 23 leaves the abbreviation
			// length. For "[SUB: ABC] Prior Period [4]": 27 - 1 - 23 = 3, and Substring(6, 3)
			// gives "ABC".
			var length = listViewItem.SubItems[1].Text.Length - itemText.Length - 23;
			var abbreviation = subItem.Substring(6, length);

            using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
			{
				try
				{
					sqlconnection1.Open();
				}
				catch
				{
					errorCount++;
					return;
				}
				// The statement inverts the display arithmetic. Mapping id 10002 and item text 4
				// give ((10002 - 10000) * 36 + 11000 - 1) + 4 = 11075. If no mapping row matches,
				// the subquery is NULL, nothing is deleted, and it still counts as a success. Two
				// mapping rows with one abbreviation make the subquery fail and count an error.
				var tbIntId = textBoxTBbinTbGUID.Text;
				var tbBin = textBoxTBbinGUID.Text.Replace("]", "]]");

				// Define the query string
				var query = @"
delete from [" + tbBin + @"].[dbo].[CommonBalance] 
where 
        TrialBalanceIntID = @tbIntId 
    and PeriodIntNo IN (
        select 
            P.PeriodIntNo 
        FROM 
            [" + tbBin + @"].[dbo].[Period] AS P 
        where 
                P.TrialBalanceIntID = @tbIntId
            and P.[PriorPeriodNo] = ((((((
                select 
                    BTPM.BalanceTypePeriodMappingIntID	
                from 
                    [" + tbBin + @"].[dbo].[BalanceTypePeriodMapping] as BTPM 
                where 
                        BTPM.TrialBalanceIntID = @tbIntId 
                    and BTPM.Abbreviation = @abbreviation
            )-10000)*36)+11000)-1)+@itemText)
        )
";

                using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
				{
					sqldataadapter.SelectCommand.Parameters.AddWithValue("@tbIntId", tbIntId);
					sqldataadapter.SelectCommand.Parameters.AddWithValue("@abbreviation", abbreviation);
					sqldataadapter.SelectCommand.Parameters.AddWithValue("@itemText", itemText);
					var dataSet = new DataSet();
					try
					{
						sqldataadapter.Fill(dataSet, "deletesubrows");
						succeedCount++;
					}
					catch
					{
						errorCount++;
					}

					dataSet.Clear();
				}
			}
		}
		);

		return (errorCount, succeedCount);
	}

	/// <summary>
	/// Deletes CommonBalance rows for each selected row labelled [UNADJ...], by the PriorPeriodNo
	/// in the item text. These rows and the [SUB rows share CommonBalance; Display keeps these
	/// below 10000 and the SUB ones at 11000 or above.
	/// </summary>
	private (int, int) DeleteUnas(int count)
	{
		var errorCount = 0;
		var succeedCount = 0;

		Enumerable.ToList(Enumerable.Range(0, count))
			.ForEach(i =>
				{
					if (!listViewSelection.SelectedItems[i].SubItems[1].Text.StartsWith("[UNA"))
					{
						return;
					}
					var tbIntId = textBoxTBbinTbGUID.Text;
					var tbBin = textBoxTBbinGUID.Text.Replace("]", "]]");
					var periodNo = listViewSelection.SelectedItems[i].Text;

					// Define the query string
					var query = @"
delete from [" + tbBin + @"].[dbo].[CommonBalance] 
where 
        TrialBalanceIntID = @tbIntId 
    and PeriodIntNo IN (
        select 
            P.PeriodIntNo 
        FROM 
            [" + tbBin + @"].[dbo].[Period] AS P 
        where 
                P.[PriorPeriodNo] = @periodNo 
            and P.TrialBalanceIntID = @tbIntId
        )
";
                    using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
					{
						try
						{
							sqlconnection1.Open();
						}
						catch
						{
							errorCount++;
							return;
						}

						using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
						{
							sqldataadapter.SelectCommand.Parameters.AddWithValue("@tbIntId", tbIntId);
							sqldataadapter.SelectCommand.Parameters.AddWithValue("@periodNo", periodNo);
							var dataSet = new DataSet();
							try
							{
								sqldataadapter.Fill(dataSet, "deletecommonrows");
								succeedCount++;
							}
							catch
							{
								errorCount++;
							}

							dataSet.Clear();
						}
					}
				}
			);

		return (errorCount, succeedCount);
	}

	/// <summary>
	/// Fills the description label at the top, which the designer creates empty and auto-sized.
	/// </summary>
	private void FormDeletePPBalances_Load(object sender, EventArgs e)
	{
		labelInformation.Text = "This utility allows for the selection of prior period column groups to" +
			" be deleted from a trial balance.";
	}

	/// <summary>
	/// Counts selected rows that break the rule checked here, and writes the selection size to
	/// textBoxSelected as a side effect. For each selected [UNADJ... row it adds how many list rows
	/// share its first-column text and how many selected rows do. When the list holds more such
	/// rows than are selected, the row counts as invalid.
	/// </summary>
	private int InvalidCount(int selectedItemsCount, ListView.SelectedListViewItemCollection selectedItems)
	{
		var invalidCount = 0;
		// Both totals accumulate across the loop rather than restarting per row. The comparison
		// runs for every selected row, including rows that added nothing to them.
		var allItemMatches = 0;
		var selectedItemMatches = 0;

		textBoxSelected.Text = selectedItemsCount.ToString();

		for (var loop = 0; loop < selectedItemsCount; loop++)
		{
			var selectedItem = selectedItems[loop];
			var allItemsCount = listViewSelection.Items.Count;

			// Example: the list holds [UNADJ] 3, [BEGIN] 3 and [STAX] 3, and only [UNADJ] 3 is
			// selected. Totals become 3 and 1, so one row is invalid and Delete stays disabled.
			// Selecting all three gives 3 and 3 and no invalid row. Matching uses the text alone,
			// so a [SUB row whose column number is also 3 counts too.
			if ((selectedItem.SubItems[1].Text ?? "").StartsWith("[UNA"))
			{
				allItemMatches = AllItemMatches(allItemsCount, selectedItem, allItemMatches);
				selectedItemMatches = SelectedItemMatches(selectedItemsCount, selectedItems, selectedItem, selectedItemMatches);
			};

			if (allItemMatches > selectedItemMatches)
			{
				invalidCount++;
			}
		}
		return invalidCount;
	}

	/// <summary>
	/// Moves the arrow marker between headers and flips the direction on repeated clicks. Only the
	/// header at sortColumn may carry the two-character " ▲" or " ▼" suffix, because Remove(Length
	/// - 2) strips exactly those characters before the new marker is added.
	/// </summary>
	private void listViewSelection_ColumnClick(object sender, ColumnClickEventArgs e)
	{
        var arraySymbol = new[] {'▲', '▼'};

		// A newly clicked column always starts ascending; clicking the same column again toggles
		// between ascending and descending.
		if (e.Column != sortColumn)
		{
			listViewSelection.Columns[sortColumn].Text = listViewSelection.Columns[sortColumn].Text
				.Remove(listViewSelection.Columns[sortColumn].Text.Length - 2);
			sortColumn = e.Column;
			listViewSelection.Sorting = SortOrder.Ascending;
			listViewSelection.Columns[e.Column].Text = listViewSelection.Columns[e.Column].Text + " " + arraySymbol[0];
		}
		else
		{
			if (listViewSelection.Sorting == SortOrder.Ascending)
			{
				listViewSelection.Columns[e.Column].Text = listViewSelection.Columns[e.Column].Text
					.Remove(listViewSelection.Columns[e.Column].Text.Length - 2);
				listViewSelection.Sorting = SortOrder.Descending;
				listViewSelection.Columns[e.Column].Text = listViewSelection.Columns[e.Column].Text + " " + arraySymbol[1];
			}
			else
			{
				listViewSelection.Columns[e.Column].Text = listViewSelection.Columns[e.Column].Text
					.Remove(listViewSelection.Columns[e.Column].Text.Length - 2);
				listViewSelection.Sorting = SortOrder.Ascending;
				listViewSelection.Columns[e.Column].Text = listViewSelection.Columns[e.Column].Text + " " + arraySymbol[0];
			}
		}

		// Sort() runs before the new comparer is attached, so that call uses the comparer from the
		// previous click, or the default ordering on the first click. SetUiValues then refreshes
		// the counts for the reordered list.
		listViewSelection.Sort();
		listViewSelection.ListViewItemSorter = new ListViewItemComparer(e.Column, listViewSelection.Sorting);

		SetUiValues();
	}

    /// <summary>
    /// Runs for every row whose selection state changes, so the whole selection is revalidated each
    /// time.
    /// </summary>
    private void listViewSelection_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
		SetUiValues();
	}

	/// <summary>
	/// With no selection, Delete is disabled and both count boxes are blanked. Otherwise Delete is
	/// enabled only when InvalidCount returns zero, and the invalid count is shown.
	/// </summary>
	private void SetUiValues()
	{
		var selectedItems = listViewSelection.SelectedItems;
		var selectedItemsCount = selectedItems.Count;
		if (selectedItemsCount.Equals(0))
		{
			buttonDelete.Enabled = false;
			textBoxSelected.Text = null;
			textBoxInvalid.Text = null;
			return;
		}

		var invalidCount = InvalidCount(selectedItemsCount, selectedItems);
		buttonDelete.Enabled = invalidCount <= 0;
		textBoxInvalid.Text = invalidCount.ToString();
	}

	/// <summary>
	/// Fetches the bin GUID that links the chosen binder to the login's LFR and stores it
	/// upper-cased in textBoxLocalbin; the trial balance queries turn it into a LocalBin_ database
	/// name. The guard on comboBoxBinder lets reset paths clear textBoxBinder without querying.
	/// </summary>
	private void textBoxBinder_TextChanged(object sender, EventArgs e)
	{
		if (comboBoxBinder.Text == "") return;

        using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
		{
            // Define the query string
            string query = @"
select 
    CONVERT(varchar(36), BB.binguid)
from 
    [LocalAdmin]..bin_binder as BB 
where 
        BB.lfrguid = @lfrGuid
    and BB.bid = @binderGuid
";

        	try
			{
				sqlconnection1.Open();
			}
			catch
			{
				MessageBox.Show("Error: Unable to connect to the database for the binder bin name.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
			{
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@lfrGuid", textBoxLFRguid.Text);
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@binderGuid", comboBoxBinderGUID.Text);
				var dataSet = new DataSet();
				try
				{
					sqldataadapter.Fill(dataSet);
					var guid = dataSet.Tables[0].Rows[0].ItemArray[0].ToString();
					textBoxLocalbin.Text = guid.ToUpper();
				}
				catch
				{
					MessageBox.Show("Error: Unable to locate the binder bin name.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}

				dataSet.Clear();
			}
		}
	}

	/// <summary>
	/// Loads the LFR GUID for the chosen login into the hidden textBoxLFRguid whenever the
	/// full-name box gets text. Only the first row is kept, and the query has no ORDER BY, so a
	/// login with several qualifying LFR rows uses whichever the server returns first. A failure is
	/// swallowed and leaves the box empty.
	/// </summary>
	private void textBoxLogin_TextChanged(object sender, EventArgs e)
	{
		if (textBoxLogin.Text == "") return;

		var staff = comboBoxLogin.Text.Replace("'", "''");

        // Define the query string
        string query = @"
select 
    L.lfrguid 
from 
            [LocalAdmin]..staff as S 
INNER JOIN  [LocalAdmin]..LFR AS L ON 
    L.staffguid = S.staffguid 
where 
        (S.dbflag=0) 
    and (S.active=1) 
    and (L.localflag=1) 
    and (L.disabled=0) 
    and S.login = @login
";

        using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
		{
			try
			{
				sqlconnection1.Open();
			}
			catch
			{
				MessageBox.Show("Error: Unable to connect to the database for the full login name.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
			{
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@login", staff);
				var dataSet = new DataSet();
				try
				{
					sqldataadapter.Fill(dataSet, "login");
					var guid = dataSet.Tables[0].Rows[0][0].ToString();
					textBoxLFRguid.Text = guid.ToUpper();
				}
				catch
				{

				}

				dataSet.Clear();
			}
		}
	}

	/// <summary>
	/// An empty bin id means the trial balance was cleared, so the list is emptied and both action
	/// buttons are disabled. Otherwise the bin integer id is resolved in TB_LocalAdmin to a
	/// database name. That name is stored in textBoxTBbinGUID for the Display and delete
	/// statements, and Display is enabled.
	/// </summary>
	private void textBoxTBbinID_TextChanged(object sender, EventArgs e)
	{
		if (textBoxTBbinID.Text == "")
		{
			listViewSelection.Enabled = false;
			listViewSelection.Items.Clear();
			listViewSelection.Text = null;
			buttonDisplay.Enabled = false;
			buttonDelete.Enabled = false;
			return;
		}

        using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
		{
			// Define the query string
			string query = @"
Select 
    CONVERT(varchar(60), TBLAB.databasename)
from 
    [TB_LocalAdmin]..[bin] AS TBLAB 
where 
    TBLAB.binintid = @tbBin
";
        	try
			{
				sqlconnection1.Open();
			}
			catch
			{
				MessageBox.Show("Error: Unable to connect to the database for the full trial balance bin.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
			{
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@tbBin", textBoxTBbinID.Text);
				var dataSet = new DataSet();
				try
				{
					sqldataadapter.Fill(dataSet, "trialbalance");
					// Only a found row reaches this point, so Display is enabled only when the
					// database name was resolved.
					var dataString = dataSet.Tables[0].Rows[0][0].ToString();
					textBoxTBbinGUID.Text = dataString.ToUpper();
					buttonDisplay.Enabled = true;
					dataSet.Clear();
					return;
				}
				catch
				{
					MessageBox.Show("Error: Unable to locate the full trial balance bin.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Fetches the formatted trial balance document name. The LocalBin_ database name cannot be a
	/// parameter, so the batch builds it with QUOTENAME inside T-SQL, then runs the inner SELECT
	/// through sp_executesql, passing the outer parameters along.
	/// </summary>
	private void textBoxTBbinTbGUID_TextChanged(object sender, EventArgs e)
	{
		if (comboBoxTB.Text == "") return;

        using (SqlConnection sqlconnection1 = new SqlConnection(Helpers.ConnectionString()))
		{
		    // Define the query string
            string query = "declare @localBinTable as nvarchar(200) =  QUOTENAME(concat('LocalBin_', @localBinGuid));" +
              "\r\n" +
              "\r\n" +
              "declare @query as nvarchar(max) = N'\r\n" +
              "Select \r\n" +
              "\tconcat(\r\n" +
              "\t\t''('', \r\n" +
              "\t\tD.indx, \r\n" +
              "\t\t'') - ('', \r\n" +
              "\t\tD.name,  \r\n" +
              "\t\t'')'')  AS ''Full TB Name'' \r\n" +
              "from \r\n" +
              "\t\t\t' +	@localBinTable + '..[Doc] AS D \r\n" +
              "INNER JOIN\t[LocalAdmin]..[Binder] AS B     ON B.bid        = D.bid \r\n" +
              "INNER JOIN\t[LocalAdmin]..[LFR] AS L        ON L.lfrguid    = B.lfrguid \r\n" +
              "INNER JOIN\t' + @localBinTable + '..[trialbalance] AS LBTB ON \r\n" +
              "\t\tLBTB.bid\t\t= B.bid \r\n" +
              "\tAND LBTB.did\t\t= D.did \r\n" +
              "\tand LBTB.lfrguid\t= L.lfrguid \r\n" +
              "INNER JOIN\t[TB_LocalAdmin]..[trialbalance] AS TBLA     ON TBLA.trialbalanceguid    = LBTB.trialbalanceguid \r\n" +
              "INNER JOIN\t[LocalAdmin]..[Staff] AS S                  ON S.staffguid              = L.staffguid \r\n" +
              "INNER JOIN\t[LocalAdmin]..[LFR_Client] AS LC            ON LC.lfrguid               = L.lfrguid \r\n" +
              "INNER JOIN\t[LocalAdmin]..[Client] AS C                 ON \tC.clientguid            = LC.clientguid \r\n" +
              "where \r\n" +
              "\t\t(S.dbflag\t\t= 0) \r\n" +
              "\tand (S.active\t\t= 1) \r\n" +
              "\tand (L.localflag\t= 1) \r\n" +
              "\tand (L.disabled\t\t= 0) \r\n" +
              "\tand (D.deleted\t\t= 0) \r\n" +
              "\tand (D.did\t\t\t= @localTbBinGuid) \r\n" +
              "\tand (L.lfrguid\t\t= @lfrGuid) \r\n" +
              "\tand (C.clientguid\t= @clientGuid) \r\n" +
              "\tand (B.bid\t\t\t= @binderGuid) \r\n" +
              "\tand (D.did NOT IN (\r\n" +
              "\t\tSelect \r\n" +
              "\t\t\tDocDC.did \r\n" +
              "\t\tfrom \r\n" +
              "\t\t\t' +			@localBinTable + '..[DocConflict] AS DocDC \r\n" +
              "\t\twhere \r\n" +
              "\t\t\t\t(DocDC.bid\t\t= @binderGuid) \r\n" +
              "\t\t\tand (DocDC.lfrguid\t= @lfrGuid))) ';\r\n" +
              "\r\n" +
              " \r\n" +
              "declare @paramDefinitions as nvarchar(500) = N'"+
              "\r\n" +
              "@localBinGuid\tnvarchar(50),\r\n" +
              "@localTbBinGuid nvarchar(50),\r\n" +
              "@lfrGuid\t\tnvarchar(50),\r\n" +
              "@clientGuid\t\tnvarchar(50),\r\n" +
              "@binderGuid\t\tnvarchar(50)\r\n" +
              "';\r\n" +
              "\r\n" +
              "exec sp_executesql  @query, \r\n" +
              "\t\t\t\t\t@paramDefinitions,\r\n" +
              "\t\t\t\t\t@localBinGuid,\r\n" +
              "\t\t\t\t\t@localTbBinGuid,\r\n" +
              "\t\t\t\t\t@lfrGuid,\r\n" +
              "\t\t\t\t\t@clientGuid,\r\n" +
              "\t\t\t\t\t@binderGuid; ";

        	try
			{
				sqlconnection1.Open();
			}
			catch
			{
				MessageBox.Show("Error: Unable to connect to the database for the full trial balance name.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			using (var sqldataadapter = new SqlDataAdapter(query, sqlconnection1))
			{
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@lfrGuid", textBoxLFRguid.Text);
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@localBinGuid", textBoxLocalbin.Text);
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@localTbBinGuid", comboBoxLocalbinTbGUID.Text);
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@binderGuid", comboBoxBinderGUID.Text);
				sqldataadapter.SelectCommand.Parameters.AddWithValue("@clientGuid", comboBoxClientGUID.Text);
				var dataSet = new DataSet();
				try
				{
					sqldataadapter.Fill(dataSet);
					// Only the first row is used, upper-cased into textBoxTB; an empty result
					// throws and shows the error instead.
					var tb = dataSet.Tables[0].Rows[0].ItemArray[0].ToString();
					textBoxTB.Text = tb.ToUpper();
				}
				catch
				{
					MessageBox.Show("Error: Unable to locate the full trial balance name.", MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}

				dataSet.Clear();
			}
		}
	}

	/// <summary>
	/// Orders list rows ordinally by the text of one subitem, so numbers compare as text. "10"
	/// sorts before "9", and a total of "1,234.00" before "987.00". For descending order the result
	/// is negated.
	/// </summary>
	private class ListViewItemComparer : IComparer
	{
		private readonly int col;
		private readonly SortOrder order;

		public ListViewItemComparer(int column, SortOrder order)
		{
			col = column;
			this.order = order;
		}

		public int Compare(object x, object y)
		{
			// A null item gives a null string, which CompareOrdinal places before any non-null
			// string.
			var result = string.CompareOrdinal(((ListViewItem)x)?.SubItems[col].Text, ((ListViewItem)y)?.SubItems[col].Text);
			if (order == SortOrder.Descending)
			{
				result *= -1;
			}
			return result;
		}
	}
}
}
