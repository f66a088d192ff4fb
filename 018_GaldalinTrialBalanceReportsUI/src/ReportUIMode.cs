/*
 * Declares a two-value mode enum for the report UI.
 */
namespace Galdalin.TrialBalance.Reports.UI
{
    public enum ReportUIMode
    {
        /// <summary>
        /// Value zero, so an unset ReportUIMode reads as New.
        /// </summary>
        New,
        Edit
    }
}
