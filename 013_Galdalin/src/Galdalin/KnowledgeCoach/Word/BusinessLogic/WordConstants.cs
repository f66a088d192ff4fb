/*
 * Holds shared string constants: bookmark name prefixes, a program-step prompt, a risk diagnostic
 * label and two reference identifiers.
 */
namespace Galdalin.KnowledgeCoach.Word.BusinessLogic
{
	public class WordConstants
	{
		/// <summary>
		/// Names beginning with TH_, TP_ or TD_ also begin with this prefix.
		/// </summary>
		public const string RowBookmarkNamePrefix = "T";
		public const string HeaderBookmarkNamePrefix = "TH_";
		public const string GenericTableBookmarkNamePrefix = "TD_";
		public const string TipBookmarkNamePrefix = "TP_";
		/// <summary>
		/// Equals GenericTableBookmarkNamePrefix, just as BookmarkNamePrefix equals
		/// ParagraphBookmarkNamePrefix.
		/// </summary>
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
