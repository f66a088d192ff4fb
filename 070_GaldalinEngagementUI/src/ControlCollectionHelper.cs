/*
 * Pushes each control's bound values back to their data sources.
 */
using System.Windows.Forms;

namespace Galdalin.Engagement.UI
{
  public static class ControlCollectionHelper
  {
    public static void WriteAllToViewModel(Control.ControlCollection controls)
    {
      // Only direct children are visited; controls nested inside containers are not recursed into.
      foreach (Control control in controls)
      {
        foreach (Binding binding in control.DataBindings)
        {
          try
          {
            binding.WriteValue();
          }
          catch { }
        }
      }
    }
  }
}
