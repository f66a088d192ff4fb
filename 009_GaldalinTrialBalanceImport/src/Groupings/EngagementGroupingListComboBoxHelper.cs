namespace Galdalin.TrialBalance.Import.Groupings
{
    using Galdalin.TrialBalance.BL.Entities;
    using System.Linq;
    using System.Windows.Forms;
    using UpgradeHelpers.VB6.Gui;

    /// <summary>
    /// Used to populate combobox with names of groupings lists.
    /// </summary>
    internal class EngagementGroupingListComboBoxHelper
    {
        /// <summary>
        /// Populates engagement grouping lists combo box using engagement grouping lists stored in model.
        /// </summary>
        internal static void PopulateEngagementGroupingListComboBox(ComboBox engagementGroupingListComboBox,
            ITrialBalanceEntity trialBalanceEntity)
        {
            try
            {
                // Clears the list first, so calling this again replaces the entries rather than
                // adding to them.
                engagementGroupingListComboBox.Items.Clear();
                foreach (var groupingList in trialBalanceEntity.GroupingLists
                    // here we skip lists that are used in tax return 
                    .Where(gl => gl.TaxEntityNumber == 0)
                    .OrderBy(gl => gl.Sequence))
                {
                    engagementGroupingListComboBox.AddItem(groupingList.Name);
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
