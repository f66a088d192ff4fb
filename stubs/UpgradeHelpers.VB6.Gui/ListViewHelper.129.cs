// Stands in for UpgradeHelpers.VB6.Gui's ListViewHelper as the trial balance UI's (129) designers start it: an
// ISupportInitialize component that the designer brackets with BeginInit/EndInit; it holds no deferred settings.
using System.ComponentModel;

namespace UpgradeHelpers.VB6.Gui
{
    public partial class ListViewHelper : ISupportInitialize
    {
        public void BeginInit() { }

        public void EndInit() { }
    }
}
