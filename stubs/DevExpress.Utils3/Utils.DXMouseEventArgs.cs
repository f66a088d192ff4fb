// Stand-in for the vendor's utilities library (DevExpress.Utils): the mouse event arguments a grid view raises, whose
// Handled flag the trial balance UI's column setup and consolidate dialogs (129) set once they have dealt with a click.
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta)
            : base(buttons, clicks, x, y, delta)
        {
        }

        public bool Handled { get; set; }

        /// <summary>The arguments themselves when they are already DXMouseEventArgs, else a copy that can carry Handled.</summary>
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e)
        {
            return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        }
    }
}
