// Stands in for UpgradeHelpers.VB6.Gui's SSTabHelper: the VB6 SSTab's Tab property (the selected tab's index) on a
// WinForms TabControl, as the trial balance import (009) calls it.
using System.Windows.Forms;

namespace UpgradeHelpers.VB6.Gui
{
    public static class SSTabHelper
    {
        public static int GetSelectedIndex(TabControl tabControl) => tabControl.SelectedIndex;

        public static void SetSelectedIndex(TabControl tabControl, int index) => tabControl.SelectedIndex = index;
    }
}
