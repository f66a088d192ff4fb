using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Xunit;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary.Tests
{
    /// <summary>
    /// The compliance requirement drop-down of the custom program step library: a checked list whose closing
    /// reports whether the set of checked entries changed.
    /// </summary>
    public class SelectionListTests
    {
        /// <summary>
        /// Depth-first, covering every descendant and not only direct children.
        /// </summary>
        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in All(child)) yield return grandChild;
            }
        }

        /// <summary>A mouse press on the given row of the drop-down's list, at the x given (check boxes are left).</summary>
        private static void Press(TreeList tree, int row, int x)
        {
            // Assumes a 20-pixel header and 18-pixel rows, landing 5 pixels into the row. Row 1
            // gives y = 20 + 18 + 5 = 43.
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, 20 + row * 18 + 5, 0);
            // OnMouseDown is protected, so it is invoked the way a real press would reach the
            // tree.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { e });
        }

        private static TreeListDropdown Bound(out TreeList tree, out PopupContainerEdit edit, params string[] items)
        {
            TreeListDropdown dropdown = new TreeListDropdown();
            tree = All(dropdown).OfType<TreeList>().Single();
            edit = All(dropdown).OfType<PopupContainerEdit>().Single();
            dropdown.DataSource = items.ToList();
            dropdown.DataBind();
            // Everything starts checked, so the edit shows "All".
            dropdown.CheckAll();
            dropdown.SetEditValueText();
            return dropdown;
        }

        [Fact]
        public void UncheckingARequirement_AndClosing_ReportsTheChangeAndTheRemainingRequirements()
        {
            TreeList tree;
            PopupContainerEdit edit;
            TreeListDropdown dropdown = Bound(out tree, out edit, "Allowable costs", "Cash management", "Eligibility");
            List<bool> closings = new List<bool>();
            dropdown.onEditClosed += changed => closings.Add(changed);
            Assert.Equal("All", edit.EditValue);

            // A press on row 1's text, away from the check box, still unchecks "Cash management".
            Press(tree, 1, 200);
            edit.ClosePopup();

            Assert.Equal(new[] { true }, closings);
            Assert.Equal(new[] { "Allowable costs", "Eligibility" }, dropdown.GetSelectedList());
            Assert.Equal("Allowable costs, Eligibility", edit.EditValue);
        }

        [Fact]
        public void APressOnTheCheckBoxTogglesOnce_AndClosingWithTheSameSetReportsNoChange()
        {
            TreeList tree;
            PopupContainerEdit edit;
            TreeListDropdown dropdown = Bound(out tree, out edit, "A", "B");
            List<bool> closings = new List<bool>();
            dropdown.onEditClosed += changed => closings.Add(changed);

            Press(tree, 0, 5);
            Assert.False(tree.Nodes[0].Checked);
            // A second press restores the check. Closing compares the checked set, not the number
            // of presses.
            Press(tree, 0, 5);
            Assert.True(tree.Nodes[0].Checked);
            edit.ClosePopup();

            Assert.Equal(new[] { false }, closings);
            Assert.Equal("All", dropdown.GetSelectedValues());
        }
    }
}
