/*
 * Stops Ctrl+Tab, Ctrl+PageDown and Ctrl+PageUp from switching tabs by marking the key press as
 * handled. Every other key goes on to the normal TabControl handling.
 */
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Aspects.Dependencies;
using PostSharp.Aspects.Serialization;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.Import
{
    public class TabControlWithSuppressedKeyboardNavigation : TabControl
    {
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Keys.Next is PageDown and Keys.Prior is PageUp, so PageDown is listed twice;
            // Ctrl+Shift+Tab also matches because KeyCode ignores Shift.
            if (e.Control && (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Next || e.KeyCode == Keys.PageDown ||
                              e.KeyCode == Keys.Prior))
                e.SuppressKeyPress = true;
            else
                base.OnKeyDown(e);
        }
    }
}
