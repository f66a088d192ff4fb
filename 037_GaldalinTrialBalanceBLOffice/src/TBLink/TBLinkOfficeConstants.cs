/*
 * Shared worksheet positions, consolidation levels, summary labels and formula length limits for
 * TB link handling; the level and label constants stay internal to this assembly.
 */
namespace Galdalin.TrialBalance.BL.Office.TBLink
{
    public static class TBLinkOfficeConstants
    {
        /// <summary>
        /// Fixed header row and column positions within the sheet layout.
        /// </summary>
        public const int ROW_HEADER = 10;
        public const int COLUMN_LINKTYPE_FUNDSHEET = 1;
        public const int COLUMN_LINKTYPE_OLDSHEET = 3;
        public const int COLUMN_TARGET = 5;

        internal const int CONSOLIDATION_LEVEL_GROUP = 1;
        internal const int CONSOLIDATION_LEVEL_SUBGROUP = 2;

        internal const string FUNDSUBGROUP_SUMMARY = "Fund Sub-Group Summary";
        internal const string FUNDGROUP_SUMMARY = "Fund Group Summary";

        /// <summary>
        /// Each freeze-link limit sits below its matching formula limit: 540 against 850 for Xls,
        /// and 7265 against 7570 otherwise.
        /// </summary>
        public const int FormulaMaximumCharForXls = 850;
        public const int FormulaMaximumCharToFreezeLinkForXls = 540;

        public const int FormulaMaximumChar = 7570;
        public const int FormulaMaximumCharToFreezeLink = 7265;
    }
}
