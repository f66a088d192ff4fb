using System;
using System.Collections;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Galdalin.Engagement.DataAccess;
using Xunit;
using WorkpaperType = Galdalin.Engagement.DataAccess.DBAccessMgr.WorkpaperType;

namespace DorraVia.Tests
{
    public class EditMutipleOptionsTests
    {
        // The grid's selected rows, with the columns the editing dialog reads and writes.
        private static DataTable Rows(params (WorkpaperType type, string ext)[] rows)
        {
            var table = new DataTable();
            foreach (var c in new[] { "workpaperType", "wpDotExt", "disableOverwrite", "canSetRFOptions", "canSetKeepAnswerCommentOptions",
                                      "disableDoNotIncludeInRF", "disableTabSelection", "replaceFileWith", "tabLocation", "tabGUID" })
                table.Columns.Add(c, typeof(string));
            table.Columns.Add("rollForward", typeof(int));
            foreach (var c in new[] { "overwrite", "keepAnswers", "keepComments", "mergePriorRowCustomization" })
                table.Columns.Add(c, typeof(bool));
            foreach (var (type, ext) in rows)
                table.Rows.Add(((int)type).ToString(), ext, "False", "True", "True", "False", "False", "", "Tab A", "", ConstValues.RF_DO_NOT_RF, false, false, false, false);
            return table;
        }

        // Opens the dialog on the given rows (on its own UI thread, bounded in time) and hands it to act.
        private static void WithDialog(DataTable table, Action<EditMutipleOptions> act)
        {
            Exception failure = null;
            var ui = new Thread(() =>
            {
                try
                {
                    var selected = new ArrayList();
                    foreach (DataRowView row in table.DefaultView) selected.Add(row);
                    using (var dialog = new EditMutipleOptions(selected, new TreeView(), "/tmp"))
                    {
                        dialog.Show();
                        act(dialog);
                        dialog.Close();
                    }
                }
                catch (Exception ex) { failure = ex; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(30000), "the dialog did not close");
            Assert.Null(failure);
        }

        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        // Two K/T workpapers edited together: the options chosen once are written to every selected row on OK.
        [Fact]
        public void OptionsChosenOnceAreWrittenToEverySelectedRow()
        {
            DataTable table = Rows((WorkpaperType.KT, ".docx"), (WorkpaperType.KT, ".doc"));
            WithDialog(table, dialog =>
            {
                Find<RadioButton>(dialog, "radioButtonRFInclude").Checked = true;
                Find<CheckBox>(dialog, "checkBoxKeepAns").Checked = true;
                Find<CheckBox>(dialog, "checkBoxOverwrite").Checked = true;
                Find<Button>(dialog, "buttonOK").PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            });

            foreach (DataRow row in table.Rows)
            {
                Assert.Equal(ConstValues.RF_INCLUDE_IN_RF, row["rollForward"]);
                Assert.Equal(true, row["keepAnswers"]);
                Assert.Equal(false, row["keepComments"]);
                Assert.Equal(true, row["overwrite"]);
                Assert.Equal("Tab A", row["tabLocation"]);
            }
        }

        // Two K/T workpapers with their own keep and replace-file settings: OK without any change leaves each row's own.
        [Fact]
        public void OkWithoutChangesKeepsEachRowsOwnOptions()
        {
            DataTable table = Rows((WorkpaperType.KT, ".docx"), (WorkpaperType.KT, ".doc"));
            table.Rows[0]["keepAnswers"] = true;
            table.Rows[1]["replaceFileWith"] = "/tmp/prior.docx";
            WithDialog(table, dialog => Find<Button>(dialog, "buttonOK").PerformClick());

            Assert.Equal(new object[] { true, false }, new[] { table.Rows[0]["keepAnswers"], table.Rows[1]["keepAnswers"] });
            Assert.Equal(new object[] { "", "/tmp/prior.docx" }, new[] { table.Rows[0]["replaceFileWith"], table.Rows[1]["replaceFileWith"] });
        }

        // A K/T workpaper selected with one of another type: the K/T options go (mixed selection); PBC and linked
        // types can be neither overwritten nor rolled forward (the whole roll-forward panel goes); QuickBooks reports and the like cannot be replaced by a
        // file or a placeholder; a plain workpaper keeps everything.
        [Theory]
        [InlineData(WorkpaperType.Workpaper, true, true, true)]
        [InlineData(WorkpaperType.PBCSummary, false, false, false)]
        [InlineData(WorkpaperType.LinkedReport, false, false, false)]
        [InlineData(WorkpaperType.QBSummary, false, true, false)]
        public void WorkpaperTypesDecideWhichOptionsStayOpen(WorkpaperType other, bool overwrite, bool rollForward, bool replaceWithFile)
        {
            WithDialog(Rows((WorkpaperType.KT, ".docx"), (other, ".xlsx")), dialog =>
            {
                Assert.False(Find<Panel>(dialog, "panelKT").Enabled);
                Assert.False(Find<RadioButton>(dialog, "radioButtonRFKTTemplate").Enabled);
                Assert.Equal(overwrite, Find<CheckBox>(dialog, "checkBoxOverwrite").Enabled);
                Assert.Equal(rollForward, Find<Panel>(dialog, "panelGeneralOption").Enabled);
                Assert.Equal(replaceWithFile, Find<RadioButton>(dialog, "radioButtonRFWithFile").Enabled);
            });
        }
    }
}
