/*
 * Runs the staff e-mail dialog modally: it builds view and presenter over the context, wires them
 * together, and reports whether the user confirmed.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.UI.StaffEmail
{
  public class StaffEmailOrchstrator
  {
    public bool Run(StaffGuid staffGuid)
    {
      using (var context = Context.Instance)
      {
        using (var view = new StaffEmailView())
        {
          var presenter = new StaffEmailPresenter(view, context, staffGuid);
          view.Attach(presenter);
          // True only for OK; Cancel or closing the window yields false.
          return view.ShowDialog() == System.Windows.Forms.DialogResult.OK;
        }
      }
    }
  }
}
