/*
 * Extension wrapper: returns on a null collection, otherwise delegates the binding write-back to
 * ControlCollectionHelper.
 */
using System.Windows.Forms;

namespace Galdalin.Engagement.UI
{
  public static class ControlCollectionExtensions
  {
    public static void WriteAllToViewModel(this Control.ControlCollection controls)
    {
      if (controls == null) return;

      ControlCollectionHelper.WriteAllToViewModel(controls);
    }
  }
}
