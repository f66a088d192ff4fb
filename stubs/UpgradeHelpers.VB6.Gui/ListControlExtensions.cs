// Stands in for UpgradeHelpers.VB6.Gui's list control extensions: VB6's AddItem on a WinForms combo box, as the trial
// balance import (009) calls it, and its List property read and written by index (an extension class of its own: ListControlHelper itself is the item data provider).
using System.Windows.Forms;

namespace UpgradeHelpers.VB6.Gui
{
    public static class ListControlExtensions
    {
        /// <summary>Adds the item at the end of the list (VB6 ComboBox.AddItem without an index).</summary>
        public static int AddItem(this ComboBox comboBox, object item)
        {
            return comboBox.Items.Add(item);
        }

        /// <summary>The text of the item at the index (VB6 ComboBox.List(index) read).</summary>
        public static string GetListItem(this ComboBox comboBox, int index)
        {
            return comboBox.GetItemText(comboBox.Items[index]);
        }

        /// <summary>Replaces the item at the index by the text (VB6 ComboBox.List(index) written).</summary>
        public static void SetListItem(this ComboBox comboBox, int index, string text)
        {
            comboBox.Items[index] = text;
        }
    }
}
