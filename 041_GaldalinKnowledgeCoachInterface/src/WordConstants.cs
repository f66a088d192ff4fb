/*
 * Holds bookmark name prefixes and fixed texts for the Word text model.
 */
namespace Galdalin.KnowledgeCoach.Interface {
    /// <summary>
    /// Various constants used in the Word Text model.
    /// </summary>
    public class WordConstants {
        /// <summary>
        /// The other T-prefixed names here (TH_, TD_, TP_) also start with this single T, so a
        /// StartsWith("T") test matches them too.
        /// </summary>
        public const string RowBookmarkNamePrefix = "T";
        public const string HeaderBookmarkNamePrefix = "TH_";
        /// <summary>
        /// Equal to TableBookmarkNamePrefix, just as BookmarkNamePrefix equals
        /// ParagraphBookmarkNamePrefix.
        /// </summary>
        public const string GenericTableBookmarkNamePrefix = "TD_";
        public const string TipBookmarkNamePrefix = "TP_";
        public const string TableBookmarkNamePrefix = "TD_";
        public const string EmptyRowBookmarkNamePrefix = "ER_";
        public const string ParagraphBookmarkNamePrefix = "PR_";
        public const string BookmarkNamePrefix = "PR_";
        public const string NonEditableNamePrefix = "NE_";
        public const string MissingProgramStepTitle = "You must enter the description for your program step";
        public const string RiskIncompleteDiagnostic = "Risk Incomplete";
        public const string InsertWPReference = "WPReference";
        public const string OpenWPReference = "OpenWPRef";
    }
}
