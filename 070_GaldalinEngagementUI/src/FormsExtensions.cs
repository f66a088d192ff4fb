/*
 * Form-level counterpart: a null form is ignored; otherwise the form's top-level controls get
 * their bindings written.
 */
using System.Windows.Forms;

namespace Galdalin.Engagement.UI
{
  public static class FormsExtensions
  {
    public static void WriteAllToViewModel(this Form form)
    {
      if (form == null) return;

      ControlCollectionHelper.WriteAllToViewModel(form.Controls);
    }
  }
}
