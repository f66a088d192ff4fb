/*
 * Contract a view implements to expose its ID, title, a nullable dialog result, and one or several
 * settings as strings for analytics.
 */
using System.Collections.Generic;

namespace MELRILIX.CommonUIFramework.Controls.Dialogs
{
    public interface IAnalyticsSupportedView
    {
        string GetViewID();

        string GetSingleValueSettingForAnalytics();

        bool? DialogResult { get; }

        Dictionary<string, string> GetMultiValueSettingsForAnalytics();

        string Title { get; }
    }
}
