/*
 * Shows two side-by-side client record grids with action buttons, all built by
 * InitializeComponent.
 */
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.DataMigration.Client.Review
{
    public partial class ClientNoMatchUserControl : UserControl
    {
        public ClientNoMatchUserControl()
        {
            // Must run before any use of the grids or buttons, which are null until it creates
            // them.
            InitializeComponent();
        }
    }
}
