namespace Galdalin.TrialBalance.BL.TBLink
{
    /// <summary>
    /// Special case constants.
    /// </summary>
    public static class TBLinkConstants
    {
        /// <summary> IndexColumn = -1 </summary>
        public const int IndexColumn = -1;

        /// <summary> DescriptionColumn = -2 </summary>
        public const int DescriptionColumn = -2;

        /// <summary> JournalEntryNumberColumn = -3 </summary>
        public const int JournalEntryNumberColumn = -3;

        /// <summary> #VALUE! </summary>
        public const string POUND_VALUE = "#VALUE!";
    }
}
