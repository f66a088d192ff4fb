/*
 * Plain holder for the e-mail text, used as a data-binding source.
 */
namespace Galdalin.Engagement.UI.StaffEmail
{
  public class StaffEmailViewModel
  {
    public StaffEmailViewModel(string textEmail)
    {
      TextEmail = textEmail;
    }

    public string TextEmail { get; set; }
  }
}
