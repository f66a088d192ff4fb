/*
 * Window base that reports analytics on close. It notes the creation time as a field initializer,
 * stamps the close time in OnClosed, and passes the open duration to a static publisher. The
 * publisher gathers the view ID, optional settings, title, dialog result and elapsed seconds into
 * a dictionary and sends it through AnalyticsProvider.PublishAsync. Derived windows can override
 * the three Get methods to change the ID and settings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
namespace MELRILIX.CommonUIFramework.Controls.Dialogs
{
  /// <summary>
  /// Base class for Axcess windows, which manages publishing of Analytics data.
  /// Call base.OnClosed if you override this method!
  /// </summary>
  public abstract class AxcessCommonWindowBase : Window, IAnalyticsSupportedView
  {
    public virtual string GetViewID()
    {
      // The default ID is the full type name, so each derived window class reports under its own
      // ID.
      return GetType().FullName;
    }

    public virtual string GetSingleValueSettingForAnalytics()
    {
      return null;
    }

    public virtual Dictionary<string, string> GetMultiValueSettingsForAnalytics()
    {
      return null;
    }

    Nullable<bool> IAnalyticsSupportedView.DialogResult
    {
      get
      {
        return DialogResult;
      }
    }

    protected override void OnClosed(EventArgs e)
    {
      _timeWindowClose = DateTime.Now;

      PublishAnalytics();

      base.OnClosed(e);
    }

    private void PublishAnalytics()
    {
      PublishAnalytics(this, _timeWindowClose - _timeWindowCreated);
    }

    internal static void PublishAnalytics(IAnalyticsSupportedView view, TimeSpan? elapsedTime)
    {
      try
      {
        // A null view or a blank view ID sends nothing.
        if (view == null)
        {
          return;
        }

        string viewId = view.GetViewID();

        if (String.IsNullOrWhiteSpace(viewId))
        {
          return;
        }
        else
        {
          Nullable<bool> dialogResult = view.DialogResult;
          string optionValue = view.GetSingleValueSettingForAnalytics();
          // Math.Abs turns a negative span positive and the cast truncates: 90.6 seconds gives 90,
          // and anything under one second gives 0 with no ElapsedTimeSec entry.
          int elapsedTimeInSec = elapsedTime == null ? 0 : (int)Math.Abs(elapsedTime.Value.TotalSeconds);
          bool isDialog = view is Window || view is UserControl;
          // The keys added below overwrite same-named entries returned by the derived settings.
          Dictionary<string, string> viewSettings = view.GetMultiValueSettingsForAnalytics() ?? new Dictionary<string, string>();

          if (!String.IsNullOrWhiteSpace(optionValue))
          {
            viewSettings["Options"] = optionValue;
          }

          string title = null;

          if (view is UIElement)
          {
            // A title from Analytics.GetTitle takes precedence over the window's own Title.
            title = Analytics.GetTitle((UIElement)view);
          }

          if (!string.IsNullOrWhiteSpace(title))
          {
            viewSettings["Title"] = title;
          }
          else if (!string.IsNullOrWhiteSpace(view.Title))
          {
            viewSettings["Title"] = view.Title;
          }

          if (dialogResult != null)
          {
            viewSettings["DialogResult"] = dialogResult.ToString();
          }

          if (isDialog)
          {
            viewSettings["OwnerType"] = "Window";
          }

          if (elapsedTimeInSec > 0)
          {
            viewSettings["ElapsedTimeSec"] = elapsedTimeInSec.ToString();
          }

          // Windows and user controls are published with the interactive-action limit; other views
          // are not.
          bool limitDuringAnIteractiveAction = isDialog;

          ELDETEC.Axcess.Analytics.AnalyticsProvider.PublishAsync(viewId, viewSettings, limitDuringAnIteractiveAction);
        }
      }
      catch (Exception ex)
      {
        // Other exceptions are swallowed, so a failed publish does not stop the close; only an
        // exception with an empty message is rethrown.
        if (ex.Message == string.Empty)
          throw;
      }
    }

    private readonly DateTime _timeWindowCreated = DateTime.Now;
    private System.DateTime _timeWindowClose;
  }
}
