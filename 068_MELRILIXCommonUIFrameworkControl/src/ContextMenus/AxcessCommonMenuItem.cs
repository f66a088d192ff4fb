/*
 * Menu item that asks Analytics to traverse two levels when finding its view ID, and publishes an
 * analytics event with its Header after normal click handling.
 */
using System.Windows.Controls;
namespace MELRILIX.CommonUIFramework.Controls.ContextMenus
{
  public class AxcessCommonMenuItem : MenuItem
  {
    public AxcessCommonMenuItem()
    {
      Analytics.SetNumLevelsToTraverseForViewID(this, 2);
    }

    protected override void OnClick()
    {
      base.OnClick();

      PublishAnalytics();
    }

    protected virtual void PublishAnalytics()
    {
      Analytics.PublishAnalytics<MenuItem>(this, this.Header, true, false);
    }
  }
}
