namespace Galdalin.Engagement.BL.Entities.Helpers
{
    /// <summary>
    /// Provides convenient methods to work with the WorkpaperType represent a specific workpaper type.
    /// </summary>
    public static class WorkpaperTypeHelper
    {
        /// <summary>
        /// true if the workpaper type is a TrialBalance pre-6.0 or post-6.0 type, false otherise
        /// </summary>
        /// <param name="wpType">Workpaper Type</param>
        public static bool IsTrialBalance(this Enums.WorkpaperType wpType)
        {
            // A type cannot satisfy both checks, since the two switch lists share no members, so
            // the order of the checks does not affect the result.
            return IsTrialBalancePost60Format(wpType) || IsTrialBalancePre60Format(wpType);
        }

        /// <summary>
        /// true if the workpaper type is a TrialBalance post-6.0, false otherise
        /// </summary>
        /// <param name="wpType">Workpaper Type</param>
        public static bool IsTrialBalancePost60Format(this Enums.WorkpaperType wpType)
        {
            // Only these four types count; every other value, including values not defined in the
            // enum, falls to default and returns false.
            switch (wpType)
            {
                case Enums.WorkpaperType.StandardTrialBalance:
                case Enums.WorkpaperType.WriteupTrialBalance:
                case Enums.WorkpaperType.ConsolidatedTrialBalance:
                case Enums.WorkpaperType.FundTrialBalance:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// true if the workpaper type is a TrialBalance pre-6.0, false otherise
        /// </summary>
        /// <param name="wbType">Workpaper Type</param>
        public static bool IsTrialBalancePre60Format(this Enums.WorkpaperType wbType)
        {
            // Matches only the pre-6.0 members; a type added to the post-6.0 list needs its
            // pre-6.0 counterpart added here for IsTrialBalance to cover both formats.
            switch (wbType)
            {
                case Enums.WorkpaperType.StandardTrialBalancePre60:
                case Enums.WorkpaperType.WritupTrialBalaancePre60:
                case Enums.WorkpaperType.ConsolidatedTrialBalancePre60:
                case Enums.WorkpaperType.FundTrialBalancePre60:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// true if the workpaper type is a TB or FS report, false otherise
        /// </summary>
        /// <param name="wpType">Workpaper Type</param>
        public static bool IsReport(this Enums.WorkpaperType wpType)
        {
            // Five report types match; trial balance types themselves are not reports, so IsReport
            // and IsTrialBalance never both return true.
            return wpType == Enums.WorkpaperType.TrialBalanceReport
                || wpType == Enums.WorkpaperType.JournalEntryReport
                || wpType == Enums.WorkpaperType.FinancialStatementReport
                || wpType == Enums.WorkpaperType.WriteupReport
                || wpType == Enums.WorkpaperType.ConolidatedReport;
        }
    }
}
