// Stands in for Infragistics' UltraPanel (Infragistics4.Win.Misc.v11.2): a WinForms Panel whose child controls go into
// its ClientArea, a panel filling it.
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraPanel : Panel
    {
        public UltraPanel()
        {
            ClientArea = new Panel { Dock = DockStyle.Fill };
            Controls.Add(ClientArea);
        }

        public Panel ClientArea { get; private set; }
    }
}
