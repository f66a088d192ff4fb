using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galdalin.TrialBalance.UI.MVP.Views;
using Infragistics.Win.UltraWinDataSource;
using Xunit;

namespace Galdalin.TrialBalance.UI.Tests
{
    public class LegacyReportPropertiesViewTests
    {
        // The legacy report properties dialog's group list, filled as the dialog fills it from the grouping (UID, tick,
        // group, description): choosing "All" ticks every group and locks Combine on; "Unselect All" clears every tick
        // and turns the choice into a specified list.
        [Fact]
        public void All_ticks_every_group_and_unselect_all_turns_the_choice_into_a_specified_list()
        {
            var groups = new UltraDataSource();
            foreach (var column in new[] { "UID", "check", "Group", "Group Description" }) groups.Band.Columns.Add(column);
            foreach (var i in new[] { 1, 2, 3 })
            {
                var row = groups.Rows.Add();
                row["UID"] = i.ToString();
                row["check"] = false;
                row["Group"] = "G" + i;
                row["Group Description"] = "Group " + i;
            }

            using (var view = new LegacyReportPropertiesView())
            {
                view.DTGroups.DataSource = groups;
                view.opt_All.Checked = true;

                Assert.Equal(3, view.DTGroups.Rows.Count);
                Assert.All(view.DTGroups.Rows, r => Assert.True(Convert.ToBoolean(r.Cells["check"].Value)));
                Assert.True(view.chk_Combine.Checked);
                Assert.False(view.chk_Combine.Enabled);
                Assert.False(view.cmdSelectAll.Enabled);

                view.Show();
                view.cmdUnselectAll.PerformClick();

                Assert.True(view.DTGroups.Rows.All(r => !Convert.ToBoolean(r.Cells["check"].Value)));
                Assert.True(view.opt_Specify.Checked);
                Assert.False(view.opt_All.Checked);
                Assert.True(view.cmdSelectAll.Enabled);
                view.Close();
            }
        }

        // The name box of the legacy report properties dialog, and of the create dialog: a character typed into it
        // reaches the box as typed, a currency sign or a Cyrillic or Asian letter as much as a plain one.
        [Fact]
        public void Name_box_keeps_every_typed_character()
        {
            using (var properties = new LegacyReportPropertiesView())
            using (var create = new LegacyReportCreateView())
            {
                foreach (var name in new[] { properties.txt_Name, create.txt_Name })
                {
                    foreach (var typed in new[] { 'a', '\u20AC', '\u0416', '\u65E5' })
                    {
                        var press = new KeyPressEventArgs(typed);
                        typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(name, new object[] { press });
                        Assert.Equal(typed, press.KeyChar);
                        Assert.False(press.Handled);
                    }
                }
            }
        }
    }
}
