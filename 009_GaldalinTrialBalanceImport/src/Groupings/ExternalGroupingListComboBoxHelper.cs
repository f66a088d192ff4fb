/*
 * Refills a combo box with grouping list names, clearing it first and skipping any name equal to
 * "GIFI".
 */
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using UpgradeHelpers.VB6.Gui;

namespace Galdalin.TrialBalance.Import.Groupings
{
    internal class ExternalGroupingListComboBoxHelper
    {
        internal static void PopulateExternalGroupingListComboBox(ComboBox externalGroupingListComboBox, List<string> groupNames)
        {
            externalGroupingListComboBox.Items.Clear();
            // The comparison is ordinal and case-sensitive, so other spellings are still added, in
            // the order of the source list.
            foreach (string name in groupNames.Where(name => name != "GIFI"))
            {
                externalGroupingListComboBox.AddItem(name);
            }
        }
    }
}
