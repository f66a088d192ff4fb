/*
 * Maps a workpaper type code to the default on/off state of four report options, each by exact,
 * case-sensitive matching against fixed codes; any other code, including null, falls to default
 * and yields false.
 */
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
	public partial class LegacyReportPropertiesView : LegacyReportPropertiesView_Base, ILegacyReportPropertiesView, IGenericBaseView<LegacyReportPropertiesPresenter>
	{
        private bool GetSummaryDefault(string workpaperType)
        {
            switch (workpaperType)
            {
                case "SACLS": return true;
                case "SAOLS": return true;
                default: return false;
            }
        }

        /// <summary>
        /// UACLS and UAOLS turn this on, while SACLS and SAOLS, which turn on the summary default,
        /// leave it off.
        /// </summary>
        private bool GetSubgroupsDefault(string workpaperType)
        {
            switch (workpaperType)
            {
                case "UACLS": return true;
                case "UAOLS": return true;
                default: return false;
            }
        }

        /// <summary>
        /// Matches the same three codes as GetSumOfAccountGroupsDefault, so both defaults are on or
        /// off together for every type.
        /// </summary>
        private bool GetClassifiedDefault(string workpaperType)
        {
            switch (workpaperType)
            {
                case "DACLS": return true;
                case "SACLS": return true;
                case "UACLS": return true;
                default: return false;
            }
        }

        private bool GetSumOfAccountGroupsDefault(string workpaperType)
        {
            switch (workpaperType)
            {
                case "DACLS": return true;
                case "SACLS": return true;
                case "UACLS": return true;
                default: return false;
            }
        }
    }
}
