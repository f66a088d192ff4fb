/*
 * Button base that runs normal click handling first, then publishes an analytics event carrying
 * the button's Content; derived classes may override the publishing step.
 */
using System.Windows.Controls;
namespace MELRILIX.CommonUIFramework.Controls.Buttons
{
  public abstract class AxcessCommonButtonBase : Button
  {
    protected override void OnClick()
    {
      base.OnClick();

      PublishAnalytics();
    }

    protected virtual void PublishAnalytics()
    {
      Analytics.PublishAnalytics<Button>(this, this.Content, true, false);
    }
  }
}
